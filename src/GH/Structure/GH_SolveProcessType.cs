/*
 * Carries a SAPSolverOptions.Process value through GH_SSIEnum, with Main as the value of an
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
    public class GH_SolveProcessType : GH_SSIEnum<SAPSolverOptions.Process>
    {
        public GH_SolveProcessType() : base(SAPSolverOptions.Process.Main) { }
        public GH_SolveProcessType(SAPSolverOptions.Process a) : base(a) { }
    }
}
