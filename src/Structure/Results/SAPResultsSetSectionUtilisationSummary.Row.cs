namespace ZenviNia.Structure.Results
{
    public abstract partial class SAPResultsSetSectionUtilisationSummary
    {
        /// <summary>
        /// Row of a design summary table.
        /// </summary>
        public class Row
        {
        }
    }
}
