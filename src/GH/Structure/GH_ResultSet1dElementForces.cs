/*
 * Wraps a ResultSet1dElementForces in a Grasshopper goo so that beam force results can pass along
 * component wires. TypeName and TypeDescription supply the labels Grasshopper shows for it.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSet1dElementForces : GH_GG_Goo<ResultSet1dElementForces>
    {
        /// <summary>
        /// With no argument the wrapper holds a newly constructed ResultSet1dElementForces, so
        /// Value is not null from the start.
        /// </summary>
        public GH_ResultSet1dElementForces() : base(new ResultSet1dElementForces()) { }
        public GH_ResultSet1dElementForces(ResultSet1dElementForces obj) : base(obj) { }
        /// <summary>
        /// Builds a new wrapper around the other wrapper's Value. Duplicate relies on this
        /// constructor.
        /// </summary>
        public GH_ResultSet1dElementForces(GH_ResultSet1dElementForces obj) : base(obj.Value) { }
        public override IGH_Goo Duplicate()
        {
            return new GH_ResultSet1dElementForces(this);
        }
        public override string TypeDescription
        {
            get
            {
                return ("Structural Result Beam Forces");
            }
        }
        public override string TypeName
        {
            get
            {
                return "StrResultBeamForces";
            }
        }
    }
}
