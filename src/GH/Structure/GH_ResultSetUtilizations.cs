/*
 * Carries a utilisation result set through Grasshopper on the shared result wrapper base. A
 * parameterless instance wraps a newly constructed set, and other instances take a set or another
 * wrapper's value.
 */
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSetUtilizations : GH_GG_Goo<ResultSetUtilization>
    {
        public GH_ResultSetUtilizations()
            : base(new ResultSetUtilization())
        {
        }

        public GH_ResultSetUtilizations(ResultSetUtilization a)
            : base(a)
        {
        }

        public GH_ResultSetUtilizations(GH_ResultSetUtilizations a)
            : base(a.Value)
        {
        }

        /// <summary>
        /// The duplicate is a new wrapper around the same Value.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new GH_ResultSetUtilizations(this);
        }

        public override string TypeDescription
        {
            get { return "Structural ResultSetUtilizations"; }
        }

        public override string TypeName
        {
            get { return "StrResultSetModalUtilizations"; }
        }
    }
}
