using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Analysis case wrapper reusing the aggregate base. Duplicate is overridden, so duplicates
    /// keep the analysis case wrapper type.
    /// </summary>
    public class GH_AnalysisCase : GH_LoadAggregate
    {
        /// <summary>
        /// Relies on the base default, so the value is a plain aggregate, not an analysis case.
        /// </summary>
        public GH_AnalysisCase() { }
        public GH_AnalysisCase(SAPLoadCase a) : base(a) { }
        public GH_AnalysisCase(GH_AnalysisCase a) : base(a.Value) { }
        public override string TypeDescription { get { return "Structural AnalysisCase"; } }
        public override string TypeName { get { return "StrAnalysisCase"; } }
        public override IGH_Goo Duplicate() { return new GH_AnalysisCase(this); }
    }
}
