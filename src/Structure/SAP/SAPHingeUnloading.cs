namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Hinge unloading method of a nonlinear case. The pickers number the members by position, so
    /// each has a value of its own; the program's code is the value modulo 3 plus one (zeroUnload
    /// is sent as Unloadx, Static as LoadCaseInitial).
    /// </summary>
    public enum SAPHingeUnloading
    {
        Unloadx = 0,
        LoadCaseInitial = 1,
        OriginalStiffness = 2,
        zeroUnload = 3,
        Static = 4
    }
}
