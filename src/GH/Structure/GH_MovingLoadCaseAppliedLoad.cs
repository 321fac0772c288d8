/*
 * Wraps a moving-load-case applied-load value as Grasshopper goo. The value cannot be cast to any
 * other type and always counts as valid. Write stores nothing and reports success, while Read
 * restores nothing and reports failure.
 */
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.SAP;
using GH_IO.Serialization;
using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
    public class GH_MovingLoadCaseAppliedLoad : GH_Goo<SAPLoadCaseMoving.SAPMovingLoadApplied>
    {
        /// <summary>
        /// Wraps a newly constructed instance so that Value starts out non-null.
        /// </summary>
        public GH_MovingLoadCaseAppliedLoad() : base(new SAPLoadCaseMoving.SAPMovingLoadApplied()) { }
        public GH_MovingLoadCaseAppliedLoad(SAPLoadCaseMoving.SAPMovingLoadApplied s) : base(s) { }
        /// <summary>
        /// Copy constructor used by Duplicate; it passes the source's Value to the base.
        /// </summary>
        public GH_MovingLoadCaseAppliedLoad(GH_MovingLoadCaseAppliedLoad a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target)
        {
            // No conversion exists, so every target is reset to its default.
            target = default(T);
            return false;
        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_MovingLoadCaseAppliedLoad(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "MovingLoadCaseAppliedLoad"; } }
        public override string TypeName { get { return "MovingLoadCaseAppliedLoad"; } }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
}
