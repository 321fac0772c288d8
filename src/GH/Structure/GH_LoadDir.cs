/*
 * Wraps a StructLoadDirection as Grasshopper goo; a parameterless instance points along global Z,
 * built from AxisReference.GLOBAL and DIRECTION.Z. Copies pass the same Value to the base
 * constructor, text comes from Value.ToString, and every conversion to another type fails, leaving
 * target at its default.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    public class GH_LoadDir : GH_Goo<StructLoadDirection>
    {
        public GH_LoadDir() : base(new StructLoadDirection(AxisReference.GLOBAL, ZenviNia.Structure.DIRECTION.Z)) { }
        public GH_LoadDir(StructLoadDirection a) : base(a) { }
        public GH_LoadDir(GH_LoadDir a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_LoadDir(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural Load Direction"; } }
        public override string TypeName { get { return "StrLoadDir"; } }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
}
