/*
 * Wraps a single moving-load path segment as Grasshopper goo. It cannot be cast, always reports
 * itself valid, writes nothing to the archive, and reports failure when read.
 */
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.SAP;
using GH_IO.Serialization;
using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
    public class GH_MovingLoadPathSegment : GH_Goo<SAPMovingLoadPathSegment>
    {
        /// <summary>
        /// Default wraps a segment built from two zero arguments, so Value is never null after
        /// construction.
        /// </summary>
        public GH_MovingLoadPathSegment() : base(new SAPMovingLoadPathSegment(0, 0)) { }
        public GH_MovingLoadPathSegment(SAPMovingLoadPathSegment s) : base(s) { }
        /// <summary>
        /// Copy constructor used by Duplicate; it hands the source's Value to the base.
        /// </summary>
        public GH_MovingLoadPathSegment(GH_MovingLoadPathSegment a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        /// <summary>
        /// Display text is taken from the segment's own ToString.
        /// </summary>
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_MovingLoadPathSegment(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "MovingLoadPathSegment"; } }
        public override string TypeName { get { return "MovingLoadPathSegment"; } }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
}
