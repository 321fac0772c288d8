using System.Collections.Generic;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.StructLoads
{
    // A case or a combination of cases whose results can be asked for.
    public class StructLoadAggregate : StructAnalysisCase
    {
        public StructLoadAggregate() { }
        public StructLoadAggregate(int id, string name) : base(id, name) { }
        // The analysis cases this stands for: an analysis case is its own case.
        internal virtual List<SAPLoadCase> Cases()
        {
            List<SAPLoadCase> ret = new List<SAPLoadCase>();
            if (this is SAPLoadCase lc)
                ret.Add(lc);
            return ret;
        }
    }
}
