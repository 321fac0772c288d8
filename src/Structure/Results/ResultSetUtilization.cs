namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Design utilization per element.
    /// </summary>
    public class ResultSetUtilization : ResultSet
    {
        public ResultSetUtilization() { }
    }
}
