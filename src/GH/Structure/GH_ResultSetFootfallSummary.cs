/*
 * Carries a footfall summary result set through Grasshopper on the shared result wrapper base. A
 * parameterless instance wraps a newly constructed summary, and other instances take a summary or
 * another wrapper's value.
 */
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSetFootfallSummary : GH_GG_Goo<ResultSetFootfallSummary>
    {
        public GH_ResultSetFootfallSummary()
            : base(new ResultSetFootfallSummary())
        {
        }

        public GH_ResultSetFootfallSummary(ResultSetFootfallSummary a)
            : base(a)
        {
        }

        public GH_ResultSetFootfallSummary(GH_ResultSetFootfallSummary a)
            : base(a.Value)
        {
        }

        /// <summary>
        /// The duplicate is a new wrapper around the same Value.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new GH_ResultSetFootfallSummary(this);
        }

        public override string TypeDescription
        {
            get { return "Structural Result Set Footfall Summary"; }
        }

        public override string TypeName
        {
            get { return "StrResultSetFootfall Summary"; }
        }
    }
}
