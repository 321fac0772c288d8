/*
 * Wraps a moving-load path as Grasshopper goo so that paths can be passed between components. Like
 * the other wrappers here, it casts to nothing and is always valid. Write stores nothing, and Read
 * reports failure.
 */
using System.Collections.Generic;

using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.SAP;
using GH_IO.Serialization;
using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
    public class GH_MovingLoadPath : GH_Goo<SAPMovingLoadPath>
    {
        /// <summary>
        /// Default path has an empty name and an empty segment list; the remaining arguments are
        /// passed exactly as written.
        /// </summary>
        public GH_MovingLoadPath() : base(new SAPMovingLoadPath("", new List<SAPMovingLoadPathSegment>(), 0, true, 10)) { }
        public GH_MovingLoadPath(SAPMovingLoadPath s) : base(s) { }
        /// <summary>
        /// Copy constructor used by Duplicate; the new goo takes the source's Value.
        /// </summary>
        public GH_MovingLoadPath(GH_MovingLoadPath a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        /// <summary>
        /// Text comes from the wrapped path's own ToString.
        /// </summary>
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_MovingLoadPath(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "MovingLoadPath"; } }
        public override string TypeName { get { return "MovingLoadPath"; } }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
}
