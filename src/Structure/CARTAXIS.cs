/*
 * Enumerates the coordinate axes X, Y and Z, plus a lowercase x.
 */
namespace ZenviNia.Structure
{
    public enum CARTAXIS
    {
        X,
        Y,
        Z,
        x
    }
}
