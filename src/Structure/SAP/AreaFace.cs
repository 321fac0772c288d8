namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Face of an area element a surface load acts on.
    /// </summary>
    public enum AreaFace
    {
        Undefined,
        Top,
        Bottom
    }
}
