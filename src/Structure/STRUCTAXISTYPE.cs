/*
 * Kinds of coordinate system an axis of the model can have.
 */
namespace ZenviNia.Structure
{
    public enum STRUCTAXISTYPE
    {
        GRID,
        CART,
        Local
    }
}
