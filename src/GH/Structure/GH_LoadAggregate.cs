/*
 * Wraps a StructLoadAggregate as Grasshopper goo and serves as the base of GH_LoadCaseCombo and
 * GH_AnalysisCase, which supply their own names and Duplicate. A parameterless instance wraps a
 * new StructLoadAggregate, and IsValid reports true even when Value is null.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    public class GH_LoadAggregate : GH_Goo<StructLoadAggregate>
    {
        public GH_LoadAggregate() : base(new StructLoadAggregate()) { }
        public GH_LoadAggregate(StructLoadAggregate a) : base(a) { }
        public GH_LoadAggregate(GH_LoadAggregate a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        public override string ToString() { return Value.ToString(); }
        /// <summary>
        /// A subclass that does not override this gets a plain GH_LoadAggregate back and loses its
        /// own type.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_LoadAggregate(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural Load Case Combination"; } }
        public override string TypeName { get { return "StrLoadCaseCombo"; } }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
}
