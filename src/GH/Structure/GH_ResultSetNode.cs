/*
 * Carries a node result set through Grasshopper on the shared result wrapper base. A parameterless
 * instance wraps a newly constructed set, and GH_ResultsExtract.convert picks this wrapper for
 * matching results.
 */
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSetNode : GH_GG_Goo<ResultSetNode>
    {
        public GH_ResultSetNode()
            : base(new ResultSetNode())
        {
        }

        public GH_ResultSetNode(ResultSetNode a)
            : base(a)
        {
        }

        public GH_ResultSetNode(GH_ResultSetNode a)
            : base(a.Value)
        {
        }

        /// <summary>
        /// The duplicate is a new wrapper around the same Value.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new GH_ResultSetNode(this);
        }

        public override string TypeDescription
        {
            get { return "Structural ResultSetNodeDisp"; }
        }

        public override string TypeName
        {
            get { return "StrResultSetNodeDisp"; }
        }
    }
}
