namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// Directions within the plane of an area element: the two in-plane axes and the normal.
    /// </summary>
    public enum DIRECTION2d
    {
        X,
        Y,
        ZZ
    }
}
