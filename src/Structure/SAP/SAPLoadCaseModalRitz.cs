/*
 * Configures a Ritz-vector modal case in a SAP2000 model. ApplyToModel creates the case, sets the
 * mode counts and the optional initial case, and then sends the applied loads as parallel arrays
 * built from the same list. It sends no eigen parameters, and each load supplies its
 * mMaximumCycles and mDynamicParRatio instead of a static correction flag.
 */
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
            Model.LoadCases.ModalRitz.SetCase(Name);
            Model.LoadCases.ModalRitz.SetNumberModes(Name, mMaxModes, mMinModes);
            if (mInitialCase != null)
                Model.LoadCases.ModalRitz.SetInitialCase(Name, mInitialCase.Name);
            // With an empty applied-load list, no SetLoads call is made.
            if (mAppliedLoads.Count > 0)
            {
                string[] typ = mAppliedLoads.Select(x => x.mLoadType.ToString()).ToArray();
                string[] loadname = mAppliedLoads.Select(x => x.BuildDescription()).ToArray();
                // The int array named type carries each load's mMaximumCycles, and sfact carries
                // its mDynamicParRatio; they reach SetLoads in that order.
                int[] type = mAppliedLoads.Select(x => x.mMaximumCycles).ToArray();
                double[] sfact = mAppliedLoads.Select(x => x.mDynamicParRatio).ToArray();
                Model.LoadCases.ModalRitz.SetLoads(Name, mAppliedLoads.Count, ref typ, ref loadname, ref type, ref sfact);
            }
            return true;
        }
    }
}
