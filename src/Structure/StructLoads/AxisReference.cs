/*
 * Reference axes for loads; Global and Local alias GLOBAL and LOCAL.
 */
namespace ZenviNia.Structure.StructLoads
{
    public enum AxisReference
    {
        GLOBAL,
        LOCAL,
        PROJECTED,
        LOCAL_1,
        Global = GLOBAL,
        Local = LOCAL
    }
}
