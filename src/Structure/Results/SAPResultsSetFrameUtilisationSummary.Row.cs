namespace ZenviNia.Structure.Results
{
    public abstract partial class SAPResultsSetFrameUtilisationSummary
    {
        /// <summary>
        /// Row of a frame design summary table.
        /// </summary>
        public new class Row : SAPResultsSetSectionUtilisationSummary.Row
        {
        }
    }
}
