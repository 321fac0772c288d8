/*
 * Wraps a SAPFullLoadApplicationControl as Grasshopper goo; a parameterless instance wraps a newly
 * built control, and copies hand the same Value to the base constructor without cloning it here.
 * Display text comes from Value.ToString, so Value must be non-null when shown.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class GH_FullLoadApplicationControl : GH_Goo<SAPFullLoadApplicationControl>
    {
        public GH_FullLoadApplicationControl() : base(new SAPFullLoadApplicationControl()) { }
        public GH_FullLoadApplicationControl(SAPFullLoadApplicationControl a) : base(a) { }
        public GH_FullLoadApplicationControl(GH_FullLoadApplicationControl a) : base(a.Value) { }
        /// <summary>
        /// Every conversion request fails and leaves target at its default, so this value cannot be
        /// cast to any other Grasshopper type.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_FullLoadApplicationControl(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural Load Application Control"; } }
        public override string TypeName { get { return "StrLoadAppCtrl"; } }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
}
