namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Base of the damping of a steady state or PSD case.
    /// </summary>
    public class SAPResponseAnalysisDamping
    {
        public SAPResponseAnalysisDamping() { }
    }
}
