/*
 * Wraps SAPResponseSpectrumModalCombOptions as Grasshopper goo, setting Value in each constructor
 * body after the base default constructor runs. Unlike its neighbours it keeps GH_Goo's own
 * CastTo, Read and Write, and its ToString returns fixed text instead of describing the options.
 */
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    public class GH_ResponseSpectrumOptions : GH_Goo<SAPResponseSpectrumModalCombOptions>
    {
        public GH_ResponseSpectrumOptions() { Value = new SAPResponseSpectrumModalCombOptions(); }
        public GH_ResponseSpectrumOptions(GH_ResponseSpectrumOptions ba) { Value = ba.Value; }
        public GH_ResponseSpectrumOptions(SAPResponseSpectrumModalCombOptions ba) { Value = ba; }
        public override string ToString() { return "SAPResponseSpectrumOptions"; }
        public override IGH_Goo Duplicate() { return new GH_ResponseSpectrumOptions(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAPResponseSpectrumOptions"; } }
        public override string TypeName { get { return "SAPResponseSpectrumOptions"; } }
    }
}
