namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Hinge unloading method of a nonlinear case; the program's code is the value plus one.
    /// </summary>
    public enum SAPHingeUnloading
    {
        Unloadx = 0,
        zeroUnload = 0,
        LoadCaseInitial = 1,
        Static = 1,
        OriginalStiffness = 2
    }
}
