using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Base of the modal cases: mode counts, initial case and applied loads.
    /// </summary>
    public class SAPLoadCaseModal : SAPLoadCase
    {
        internal int eoe = 12, eof = 1;
        internal SAPLoadCase eog = null;
        internal List<SAPModalCaseAppliedLoad> eoh = new List<SAPModalCaseAppliedLoad>();

        public SAPLoadCaseModal() { }
        public SAPLoadCaseModal(string name) : base(name) { }
        public SAPLoadCaseModal(string name, int maxModes, int minModes, SAPLoadCase initial, List<SAPModalCaseAppliedLoad> appliedLoads) : base(name)
        {
            eoe = maxModes;
            eof = minModes;
            eog = initial;
            if (appliedLoads != null)
                eoh.AddRange(appliedLoads);
        }
    }
}
