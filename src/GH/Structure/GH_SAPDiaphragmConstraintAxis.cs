/*
 * Wraps a SAPConstraintAxis.AXIS value through GH_SSIEnum; the parameterless constructor selects
 * Z, the other passes the given axis to the base.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Rhino.Geometry;
using ZenviNia.GGRhino;
using ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    public class GH_SAPDiaphragmConstraintAxis : GH_SSIEnum<SAPConstraintAxis.AXIS>
    {
        public GH_SAPDiaphragmConstraintAxis() : base(SAPConstraintAxis.AXIS.Z) { }
        public GH_SAPDiaphragmConstraintAxis(SAPConstraintAxis.AXIS a) : base(a) { }
    }
}
