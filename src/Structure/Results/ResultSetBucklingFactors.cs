namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Buckling factors of the modes of a case.
    /// </summary>
    public class ResultSetBucklingFactors : ResultSet
    {
        public ResultSetBucklingFactors() { }
    }
}
