namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Options of a model sent to the analysis program.
    /// </summary>
    public class SAPModelOptions
    {
        public SAPModelOptions() { }
        public override string ToString()
        {
            return "Model Options";
        }
    }
}
