/*
 * Extends GH_AnalysisCase for SAPLoadCaseNonLinear values, keeping the aggregate base behaviour
 * while non-linear cases report their own names and duplicate as their own type.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class GH_AnalysisCaseNL : GH_AnalysisCase
    {
        public GH_AnalysisCaseNL() { }
        public GH_AnalysisCaseNL(SAPLoadCaseNonLinear a) : base(a) { }
        /// <summary>
        /// Goes through GH_AnalysisCase's copy constructor, which forwards a.Value to the aggregate
        /// base.
        /// </summary>
        public GH_AnalysisCaseNL(GH_AnalysisCaseNL a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_AnalysisCaseNL(this); }
        public override string TypeDescription { get { return "Structural Analysis Case Non Linear"; } }
        public override string TypeName { get { return "StrAnalysisCaseNL"; } }
    }
}
