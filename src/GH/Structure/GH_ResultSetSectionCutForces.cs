/*
 * Carries a SAP section cut force result set through Grasshopper on the shared result wrapper
 * base. A parameterless instance wraps a newly constructed set, and GH_ResultsExtract.convert
 * picks this wrapper for matching results.
 */
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSetSectionCutForces : GH_GG_Goo<SAPResultsSetSectionCut>
    {
        public GH_ResultSetSectionCutForces()
            : base(new SAPResultsSetSectionCut())
        {
        }

        public GH_ResultSetSectionCutForces(SAPResultsSetSectionCut a)
            : base(a)
        {
        }

        public GH_ResultSetSectionCutForces(GH_ResultSetSectionCutForces a)
            : base(a.Value)
        {
        }

        /// <summary>
        /// The duplicate is a new wrapper around the same Value.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new GH_ResultSetSectionCutForces(this);
        }

        public override string TypeDescription
        {
            get { return "Structural Result Set Section Cut Forces"; }
        }

        public override string TypeName
        {
            get { return "StrResultSetSectionCutForces"; }
        }
    }
}
