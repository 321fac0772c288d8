namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Shell type codes of the analysis program.
    /// </summary>
    public enum ShellType
    {
        Shell = 1,
        ShellLayered = 6
    }
}
