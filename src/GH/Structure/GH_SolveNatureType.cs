/*
 * Carries a SAPSolverOptions.Nature value through GH_SSIEnum, with Linear as the value of an
 * instance built without an argument.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Rhino.Geometry;
using ZenviNia.GGRhino;
using ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    public class GH_SolveNatureType : GH_SSIEnum<SAPSolverOptions.Nature>
    {
        public GH_SolveNatureType() : base(SAPSolverOptions.Nature.Linear) { }
        public GH_SolveNatureType(SAPSolverOptions.Nature a) : base(a) { }
    }
}
