namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Shell types, numbered by position as the value lists show them; the program's code is 1
    /// for Shell and 6 for ShellLayered.
    /// </summary>
    public enum ShellType
    {
        Shell = 0,
        ShellLayered = 1
    }
}
