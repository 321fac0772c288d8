/*
 * Carries a node mass result through Grasshopper using the shared result wrapper base. A
 * parameterless instance wraps a result built from 0 and an empty string.
 */
using Rhino.Geometry;
using Grasshopper.Kernel.Geometry;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultNodeMass : GH_GG_Goo<ResultNodeMass>
    {
        public GH_ResultNodeMass()
            : base(new ResultNodeMass(0, ""))
        {
        }

        public GH_ResultNodeMass(ResultNodeMass a)
            : base(a)
        {
        }

        public GH_ResultNodeMass(GH_ResultNodeMass a)
            : base(a.Value)
        {
        }

        /// <summary>
        /// The copy is a new wrapper around this Value.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new GH_ResultNodeMass(this);
        }

        public override string TypeDescription
        {
            get { return "Structural ResultNodeMass"; }
        }

        public override string TypeName
        {
            get { return "StrResultNodeMass"; }
        }
    }
}
