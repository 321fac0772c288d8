namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// How a section cut is defined: by a group of objects or by quadrilaterals.
    /// </summary>
    public enum SAPSectionCutType
    {
        Group,
        ADVANCED
    }
}
