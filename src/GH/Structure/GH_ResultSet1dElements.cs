/*
 * Wraps a ResultSet1dElements in a Grasshopper goo so that 1D element result sets can pass between
 * components. TypeName and TypeDescription label it in the interface.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSet1dElements : GH_GG_Goo<ResultSet1dElements>
    {
        /// <summary>
        /// The parameterless form starts with a newly constructed ResultSet1dElements rather than a
        /// null Value.
        /// </summary>
        public GH_ResultSet1dElements() : base(new ResultSet1dElements()) { }
        public GH_ResultSet1dElements(ResultSet1dElements obj) : base(obj) { }
        /// <summary>
        /// Builds a new wrapper from the other wrapper's Value. Duplicate goes through here.
        /// </summary>
        public GH_ResultSet1dElements(GH_ResultSet1dElements obj) : base(obj.Value) { }
        public override IGH_Goo Duplicate()
        {
            return new GH_ResultSet1dElements(this);
        }
        public override string TypeDescription
        {
            get
            {
                return ("Structural ResultSet1dElements");
            }
        }
        public override string TypeName
        {
            get
            {
                return "StrResultSet1dElements";
            }
        }
    }
}
