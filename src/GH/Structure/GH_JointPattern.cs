/*
 * Wraps a JointPattern object as Grasshopper goo, showing the pattern's Name as its text and
 * refusing every conversion to another type.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class GH_JointPattern : GH_Goo<JointPattern>
    {
        public GH_JointPattern() : base(new JointPattern()) { }
        public GH_JointPattern(JointPattern a) : base(a) { }
        /// <summary>
        /// Hands a.Value straight to the base constructor, so the copy wraps the object the source
        /// wraps; Duplicate relies on this.
        /// </summary>
        public GH_JointPattern(GH_JointPattern a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        /// <summary>
        /// Value and Value.Name must both be non-null here; a null at either step throws
        /// NullReferenceException instead of giving text.
        /// </summary>
        public override string ToString() { return Value.Name.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_JointPattern(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP/ETABS JointPattern"; } }
        public override string TypeName { get { return "SAP_ETABS_JointPattern"; } }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
}
