namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Material types of the analysis program, numbered as it numbers them.
    /// </summary>
    public enum SAPMaterialType
    {
        Steel = 1,
        Concrete = 2,
        NoDesign = 3,
        Rebar = 6
    }
}
