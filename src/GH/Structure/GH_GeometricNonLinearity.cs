/*
 * Carries a SAPGeometricNonLinearity choice as Grasshopper data through GH_SSIEnum; a
 * parameterless instance starts at PDeltaAndLargeDisplacements, the other constructor takes any
 * member.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Rhino.Geometry;
using ZenviNia.GGRhino;
using ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    public class GH_GeometricNonLinearity : GH_SSIEnum<SAPGeometricNonLinearity>
    {
        public GH_GeometricNonLinearity() : base(SAPGeometricNonLinearity.PDeltaAndLargeDisplacements) { }
        public GH_GeometricNonLinearity(SAPGeometricNonLinearity a) : base(a) { }
    }
}
