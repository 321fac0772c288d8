/*
 * Carries a 2D element result set through Grasshopper. A parameterless instance wraps an empty,
 * newly constructed set, and GH_ResultsExtract.convert produces these for matching results.
 */
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSet2dElements : GH_GG_Goo<ResultSet2dElements>
    {
        public GH_ResultSet2dElements()
            : base(new ResultSet2dElements())
        {
        }

        public GH_ResultSet2dElements(ResultSet2dElements a)
            : base(a)
        {
        }

        public GH_ResultSet2dElements(GH_ResultSet2dElements a)
            : base(a.Value)
        {
        }

        /// <summary>
        /// The duplicate is a new wrapper around the same Value.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new GH_ResultSet2dElements(this);
        }

        public override string TypeDescription
        {
            get { return "Structural ResultSet2dElements"; }
        }

        public override string TypeName
        {
            get { return "StrResultSet2dElements"; }
        }
    }
}
