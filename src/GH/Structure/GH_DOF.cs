/*
 * Wraps a SAPFullLoadApplicationControl.DOF value for Grasshopper through GH_SSIEnum, with UX as
 * the value of a parameterless instance.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Rhino.Geometry;
using ZenviNia.GGRhino;
using ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    public class GH_DOF : GH_SSIEnum<SAPFullLoadApplicationControl.DOF>
    {
        public GH_DOF() : base(SAPFullLoadApplicationControl.DOF.UX) { }
        public GH_DOF(SAPFullLoadApplicationControl.DOF a) : base(a) { }
    }
}
