/*
 * Carries a 2D element principal stress result set through Grasshopper. A parameterless instance
 * wraps a newly constructed set, and GH_ResultsExtract.convert picks this wrapper for matching
 * results before it tests for 1D element results.
 */
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSetPrincipalStress : GH_GG_Goo<ResultSet2dElementsPrincipalStress>
    {
        public GH_ResultSetPrincipalStress()
            : base(new ResultSet2dElementsPrincipalStress())
        {
        }

        public GH_ResultSetPrincipalStress(ResultSet2dElementsPrincipalStress a)
            : base(a)
        {
        }

        public GH_ResultSetPrincipalStress(GH_ResultSetPrincipalStress a)
            : base(a.Value)
        {
        }

        /// <summary>
        /// The duplicate is a new wrapper around the same Value, with no separate clone step.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new GH_ResultSetPrincipalStress(this);
        }

        public override string TypeDescription
        {
            get { return "Structural ResultSetPrincipalStress"; }
        }

        public override string TypeName
        {
            get { return "StrResultSetPrincipalStress"; }
        }
    }
}
