using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Which states of a nonlinear case are kept as results.
    /// </summary>
    public class SAPResultsSavedOptions
    {
        public bool mSaveMultiple = true;
        public int mMinSavedStates = 10;
        public int mMaxSavedStates = 100;
        public bool mPositiveOnly = true;

        public SAPResultsSavedOptions() { }
        internal int Apply(cSapModel model, string caseName)
        {
            return model.LoadCases.StaticNonlinear.SetResultsSaved(caseName, mSaveMultiple, mMinSavedStates, mMaxSavedStates, mPositiveOnly);
        }
    }
}
