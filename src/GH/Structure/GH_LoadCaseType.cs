/*
 * Carries a SAPLoadPattern.LOADTYPE as Grasshopper data through GH_SSIEnum; without an argument it
 * holds DEAD, like GH_LoadCase's default pattern.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Rhino.Geometry;
using ZenviNia.GGRhino;
using ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    public class GH_LoadCaseType : GH_SSIEnum<SAPLoadPattern.LOADTYPE>
    {
        public GH_LoadCaseType() : base(SAPLoadPattern.LOADTYPE.DEAD) { }
        public GH_LoadCaseType(SAPLoadPattern.LOADTYPE a) : base(a) { }
    }
}
