/*
 * Carries a structural loads Result through Grasshopper on the shared result wrapper base. A
 * parameterless instance wraps a newly constructed Result.
 */
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultsStore : GH_GG_Goo<Result>
    {
        public GH_ResultsStore()
            : base(new Result())
        {
        }

        public GH_ResultsStore(Result a)
            : base(a)
        {
        }

        public GH_ResultsStore(GH_ResultsStore a)
            : base(a.Value)
        {
        }

        /// <summary>
        /// The duplicate is a new wrapper around the same Value.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new GH_ResultsStore(this);
        }

        public override string TypeDescription
        {
            get { return "Structural Results"; }
        }

        public override string TypeName
        {
            get { return "StrResults"; }
        }
    }
}
