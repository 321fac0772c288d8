/*
 * Carries a SAPHingeUnloading choice as Grasshopper data through GH_SSIEnum, starting from Unloadx
 * when built without an argument.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Rhino.Geometry;
using ZenviNia.GGRhino;
using ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    public class GH_HingeUnloading : GH_SSIEnum<SAPHingeUnloading>
    {
        public GH_HingeUnloading() : base(SAPHingeUnloading.Unloadx) { }
        public GH_HingeUnloading(SAPHingeUnloading a) : base(a) { }
    }
}
