/*
 * Carries a set of modal frequency results through Grasshopper. The wrapper class name is plural
 * while the wrapped type is singular. GH_ResultsExtract.convert picks this wrapper for matching
 * results.
 */
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSetModalFreqs : GH_GG_Goo<ResultSetModalFreq>
    {
        public GH_ResultSetModalFreqs()
            : base(new ResultSetModalFreq())
        {
        }

        public GH_ResultSetModalFreqs(ResultSetModalFreq a)
            : base(a)
        {
        }

        public GH_ResultSetModalFreqs(GH_ResultSetModalFreqs a)
            : base(a.Value)
        {
        }

        /// <summary>
        /// The duplicate is a new wrapper around the same Value.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new GH_ResultSetModalFreqs(this);
        }

        public override string TypeDescription
        {
            get { return "Structural ResultSetModalFrequencies"; }
        }

        public override string TypeName
        {
            get { return "StrResultSetModalFrequencies"; }
        }
    }
}
