namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Footfall response summary per node.
    /// </summary>
    public class ResultSetFootfallSummary : ResultSet
    {
        public ResultSetFootfallSummary() { }
    }
}
