namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Operation of a construction stage; the program's code is the value plus one.
    /// </summary>
    public enum SAPStageOperationType
    {
        ADD = 0,
        RemoveObjects = 1,
        LoadIfNewUniform = 2,
        LOAD = 2,
        LoadUniform = 3,
        LOAD_ADD = 3,
        ChangeFrameProperty = 4,
        ChangeFramePropertyWithAge = 7,
        Change_Section_Properties_and_Age = 10
    }
}
