namespace ZenviNia.Structure.StructLoads
{
    // Directions within the plane of an area element: the two in-plane axes and the normal.
    public enum DIRECTION2d
    {
        X,
        Y,
        ZZ
    }
}
