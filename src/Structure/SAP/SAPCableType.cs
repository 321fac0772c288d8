namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// How a cable's shape is defined; the program's code is the value plus one.
    /// </summary>
    public enum SAPCableType
    {
        MinTensionI,
        MinTensionJ,
        TensionI,
        TensionJ,
        ForceDensity,
        ModulusArea,
        EquivalentArea
    }
}
