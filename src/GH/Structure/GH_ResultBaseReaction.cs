/*
 * Wraps a ResultBaseReaction as Grasshopper goo; a parameterless instance holds a new reaction,
 * copies forward the same Value to the base, and text comes from Value.ToString.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultBaseReaction : GH_Goo<ResultBaseReaction>
    {
        public GH_ResultBaseReaction() : base(new ResultBaseReaction()) { }
        public GH_ResultBaseReaction(ResultBaseReaction a) : base(a) { }
        public GH_ResultBaseReaction(GH_ResultBaseReaction a) : base(a.Value) { }
        /// <summary>
        /// Any target type is refused and set to its default, so a base reaction cannot be cast to
        /// numbers or other Grasshopper types.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_ResultBaseReaction(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural Result Base Reaction"; } }
        public override string TypeName { get { return "StrResultBaseReaction"; } }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
}
