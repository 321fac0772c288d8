/*
 * Carries a set of buckling load factors through Grasshopper on the shared result wrapper base. A
 * parameterless instance wraps a newly constructed set, and other instances take a set or another
 * wrapper's value.
 */
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSetBucklingFactors : GH_GG_Goo<ResultSetBucklingFactors>
    {
        public GH_ResultSetBucklingFactors()
            : base(new ResultSetBucklingFactors())
        {
        }

        public GH_ResultSetBucklingFactors(ResultSetBucklingFactors a)
            : base(a)
        {
        }

        public GH_ResultSetBucklingFactors(GH_ResultSetBucklingFactors a)
            : base(a.Value)
        {
        }

        /// <summary>
        /// The duplicate is a new wrapper around the same Value.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new GH_ResultSetBucklingFactors(this);
        }

        public override string TypeDescription
        {
            get { return "Structural Result Set Buckling Load Factors"; }
        }

        public override string TypeName
        {
            get { return "StrResultSetBucklingLoadFactors"; }
        }
    }
}
