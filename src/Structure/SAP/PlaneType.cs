namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Plane element type codes of the analysis program.
    /// </summary>
    public enum PlaneType
    {
        Membrane = 1
    }
}
