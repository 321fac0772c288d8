/*
 * Wraps a PatternAndFactorMultiStep as Grasshopper goo; a parameterless instance holds a new one,
 * copies forward the same Value to the base, every cast fails and text comes from Value.ToString.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class GH_PatternAndFactorMultiStep : GH_Goo<PatternAndFactorMultiStep>
    {
        public GH_PatternAndFactorMultiStep() : base(new PatternAndFactorMultiStep()) { }
        public GH_PatternAndFactorMultiStep(PatternAndFactorMultiStep a) : base(a) { }
        public GH_PatternAndFactorMultiStep(GH_PatternAndFactorMultiStep a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_PatternAndFactorMultiStep(this); }
        public override bool IsValid { get { return true; } }
        /// <summary>
        /// Description and name both return the wrapped type's class name unchanged.
        /// </summary>
        public override string TypeDescription { get { return "PatternAndFactorMultiStep"; } }
        public override string TypeName { get { return "PatternAndFactorMultiStep"; } }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
}
