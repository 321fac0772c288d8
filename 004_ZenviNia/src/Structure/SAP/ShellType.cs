namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Shell type codes of the analysis program.
    /// </summary>
    public enum ShellType
    {
        Shell = 0,
        ShellLayered = 6
    }
}
