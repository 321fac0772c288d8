using System;
using System.Collections.Generic;
using System.Linq;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A modal load case where multiple Ritz-vectors are generated
    /// </summary>
    public class SAPLoadCaseModalRitz : SAPLoadCaseModal
    {
        public SAPLoadCaseModalRitz() : base() { }
        public SAPLoadCaseModalRitz(string name) : base(name) { }
        public SAPLoadCaseModalRitz(string name, int maxModes, int minModes, SAPLoadCase initial, List<SAPModalCaseAppliedLoad> appliedLoads) : base(name, maxModes, minModes, initial, appliedLoads) { }
        public override string ToString()
        {
            return "RITZ (" + Name.Replace("DEFAULT_MODAL", "") + ")";
        }
        internal override bool ApplyToModel(cSapModel Model, double m)
        {
            // Defines the case first, because every following call refers to it by Name.
            Model.LoadCases.ModalRitz.SetCase(Name);
            Model.LoadCases.ModalRitz.SetNumberModes(Name, eoe, eof);
            if (eog != null)
                Model.LoadCases.ModalRitz.SetInitialCase(Name, eog.Name);
            // With no loads the call is skipped, leaving any loads already on the case untouched.
            if (eoh.Count > 0)
            {
                string[] typ = eoh.Select(x => x.mLoadType.ToString()).ToArray();
                string[] loadname = eoh.Select(x => x.BuildDescription()).ToArray();
                // The maximum cycles go in the integer array and the dynamic participation ratio
                // in the double array; the four arrays share one index per load.
                int[] type = eoh.Select(x => x.mMaximumCycles).ToArray();
                double[] sfact = eoh.Select(x => x.mDynamicParRatio).ToArray();
                Model.LoadCases.ModalRitz.SetLoads(Name, eoh.Count, ref typ, ref loadname, ref type, ref sfact);
            }
            return true;
        }
    }
}
