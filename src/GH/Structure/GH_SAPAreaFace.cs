/*
 * Carries an AreaFace value as Grasshopper data through GH_SSIEnum, holding AreaFace.Undefined
 * when constructed without an argument.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Rhino.Geometry;
using ZenviNia.GGRhino;
using ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    public class GH_SAPAreaFace : GH_SSIEnum<AreaFace>
    {
        public GH_SAPAreaFace() : base(AreaFace.Undefined) { }
        public GH_SAPAreaFace(AreaFace a) : base(a) { }
    }
}
