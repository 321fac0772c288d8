/*
 * Holds the settings of a modal case: the bounds on the number of modes, an optional initial case
 * and the loads applied. The full constructor copies the given load entries into its own list, and
 * a null list leaves that list empty.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Base of the modal cases: mode counts, initial case and applied loads.
    /// </summary>
    public class SAPLoadCaseModal : SAPLoadCase
    {
        /// <summary>
        /// The name-only and parameterless constructors keep these bounds of 12 maximum and 1
        /// minimum modes.
        /// </summary>
        internal int mMaxModes = 12, mMinModes = 1;
        internal SAPLoadCase mInitialCase = null;
        internal List<SAPModalCaseAppliedLoad> mAppliedLoads = new List<SAPModalCaseAppliedLoad>();

        public SAPLoadCaseModal() { }
        public SAPLoadCaseModal(string name) : base(name) { }
        public SAPLoadCaseModal(string name, int maxModes, int minModes, SAPLoadCase initial, List<SAPModalCaseAppliedLoad> appliedLoads) : base(name)
        {
            mMaxModes = maxModes;
            mMinModes = minModes;
            mInitialCase = initial;
            if (appliedLoads != null)
                mAppliedLoads.AddRange(appliedLoads);
        }
    }
}
