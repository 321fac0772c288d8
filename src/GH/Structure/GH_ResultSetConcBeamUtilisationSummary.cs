/*
 * Wraps a SAPResultsSetConcBeamUtilisationSummary in a Grasshopper goo so that concrete beam
 * utilisation summaries can be passed between components. The two name properties give the labels
 * shown to users.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSetConcBeamUtilisationSummary : GH_GG_Goo<SAPResultsSetConcBeamUtilisationSummary>
    {
        /// <summary>
        /// With no argument a newly constructed summary becomes Value, so Duplicate and display
        /// never start from null.
        /// </summary>
        public GH_ResultSetConcBeamUtilisationSummary() : base( new SAPResultsSetConcBeamUtilisationSummary()) { }
        public GH_ResultSetConcBeamUtilisationSummary(SAPResultsSetConcBeamUtilisationSummary obj) : base(obj) { }
        /// <summary>
        /// Builds a new wrapper from another wrapper's Value. Duplicate uses this constructor to
        /// make its copy.
        /// </summary>
        public GH_ResultSetConcBeamUtilisationSummary(GH_ResultSetConcBeamUtilisationSummary obj) : base(obj.Value) { }
        public override IGH_Goo Duplicate()
        {
            return new GH_ResultSetConcBeamUtilisationSummary(this);
        }
        public override string TypeDescription
        {
            get
            {
                return ("StructuralResultSetConcBeamUtilisationSummary");
            }
        }
        public override string TypeName
        {
            get
            {
                return "StrResultSetConcBeamUtilisationSummary";
            }
        }
    }
}
