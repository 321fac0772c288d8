/*
 * Wraps SAPNonLinearSolutionOptions as Grasshopper goo; a parameterless instance holds new
 * options, conversions always fail and text comes from Value.ToString.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class GH_NonLinearSolutionOptions : GH_Goo<SAPNonLinearSolutionOptions>
    {
        public GH_NonLinearSolutionOptions() : base(new SAPNonLinearSolutionOptions()) { }
        public GH_NonLinearSolutionOptions(SAPNonLinearSolutionOptions a) : base(a) { }
        public GH_NonLinearSolutionOptions(GH_NonLinearSolutionOptions a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        public override string ToString() { return Value.ToString(); }
        /// <summary>
        /// The copy constructor passes a.Value on without cloning it in this class, so both
        /// wrappers refer to the same options object when it is a reference type.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_NonLinearSolutionOptions(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Non Linear Solution Options"; } }
        public override string TypeName { get { return "NLSolOpt"; } }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
}
