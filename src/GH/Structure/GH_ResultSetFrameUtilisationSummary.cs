/*
 * Wraps a SAPResultsSetFrameUtilisationSummary in a Grasshopper goo so that frame utilisation
 * summaries can be passed between components. TypeName and TypeDescription label it in the
 * interface.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSetFrameUtilisationSummary : GH_GG_Goo<SAPResultsSetFrameUtilisationSummary>
    {
        /// <summary>
        /// The default value is a new SAPResultsSetSteelUtilisationSummary, stored under the
        /// wrapper's declared SAPResultsSetFrameUtilisationSummary type.
        /// </summary>
        public GH_ResultSetFrameUtilisationSummary() : base(new SAPResultsSetSteelUtilisationSummary()) { }
        public GH_ResultSetFrameUtilisationSummary(SAPResultsSetFrameUtilisationSummary obj) : base(obj) { }
        /// <summary>
        /// Builds a new wrapper from another wrapper's Value. Duplicate relies on this constructor.
        /// </summary>
        public GH_ResultSetFrameUtilisationSummary(GH_ResultSetFrameUtilisationSummary obj) : base(obj.Value) { }
        public override IGH_Goo Duplicate()
        {
            return new GH_ResultSetFrameUtilisationSummary(this);
        }
        public override string TypeDescription
        {
            get
            {
                return ("StructuralResultSetFrameUtilisationSummary");
            }
        }
        public override string TypeName
        {
            get
            {
                return "StrResultSetFrameUtilisationSummary";
            }
        }
    }
}
