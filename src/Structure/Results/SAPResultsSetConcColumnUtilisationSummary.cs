using System.Collections.Generic;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Concrete column design summary: per frame, whether PMM values are areas or ratios, and at
    /// each station the governing combinations, PMM area and ratio, shear areas, errors and
    /// warnings.
    /// </summary>
    public class SAPResultsSetConcColumnUtilisationSummary : SAPResultsSetSectionUtilisationSummary
    {
        public List<int> mMyOption = new List<int>();
        public List<List<double>> mLocation = new List<List<double>>();
        public List<List<string>> mPMMCombo = new List<List<string>>(), mVMajorCombo = new List<List<string>>(), mVMinorCombo = new List<List<string>>();
        public List<List<double>> mPMMArea = new List<List<double>>(), mPMMRatio = new List<List<double>>(), mAVMajor = new List<List<double>>(), mAVMinor = new List<List<double>>();
        public List<List<string>> mErrorSummary = new List<List<string>>(), mWarningSummary = new List<List<string>>();

        public SAPResultsSetConcColumnUtilisationSummary() { mResult = "Concrete Column Utilisation Summary"; }
    }
}
