/*
 * Wraps SAPTargetForceOptions as Grasshopper goo; a parameterless instance holds new options,
 * copies forward the same Value to the base, and text comes from Value.ToString.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class GH_TargetForceOptions : GH_Goo<SAPTargetForceOptions>
    {
        public GH_TargetForceOptions() : base(new SAPTargetForceOptions()) { }
        public GH_TargetForceOptions(SAPTargetForceOptions a) : base(a) { }
        public GH_TargetForceOptions(GH_TargetForceOptions a) : base(a.Value) { }
        /// <summary>
        /// Every requested target type is refused and reset to its default, so these options
        /// convert to nothing else.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_TargetForceOptions(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Target Force Options"; } }
        public override string TypeName { get { return "TargetForceOpt"; } }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
}
