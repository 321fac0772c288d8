/*
 * Carries a concrete column utilisation summary through Grasshopper. It wraps the SAP result type
 * under a differently named wrapper class, and GH_ResultsExtract.convert picks it for matching
 * results. A parameterless instance holds a newly constructed summary.
 */
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSetConcColumnUtilisationSummary : GH_GG_Goo<SAPResultsSetConcColumnUtilisationSummary>
    {
        public GH_ResultSetConcColumnUtilisationSummary()
            : base(new SAPResultsSetConcColumnUtilisationSummary())
        {
        }

        public GH_ResultSetConcColumnUtilisationSummary(SAPResultsSetConcColumnUtilisationSummary a)
            : base(a)
        {
        }

        public GH_ResultSetConcColumnUtilisationSummary(GH_ResultSetConcColumnUtilisationSummary a)
            : base(a.Value)
        {
        }

        /// <summary>
        /// The duplicate is a new wrapper around the same Value, with no separate clone step.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new GH_ResultSetConcColumnUtilisationSummary(this);
        }

        public override string TypeDescription
        {
            get { return "StructuralResultSetConcColumnUtilisationSummary"; }
        }

        public override string TypeName
        {
            get { return "StrResultSetConcColumnUtilisationSummary"; }
        }
    }
}
