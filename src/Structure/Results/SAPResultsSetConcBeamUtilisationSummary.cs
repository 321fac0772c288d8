using System.Collections.Generic;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Concrete beam design summary: per frame, at each station, the governing combination and
    /// required area of top, bottom, shear and torsion reinforcement, with its errors and warnings.
    /// </summary>
    public class SAPResultsSetConcBeamUtilisationSummary : SAPResultsSetSectionUtilisationSummary
    {
        public List<List<double>> mLocation = new List<List<double>>();
        public List<List<string>> mTopCombo = new List<List<string>>(), mBotCombo = new List<List<string>>(), mVmajorCombo = new List<List<string>>(), mTLCombo = new List<List<string>>(), mTTCombo = new List<List<string>>();
        public List<List<double>> mTopArea = new List<List<double>>(), mBotArea = new List<List<double>>(), mVmajorArea = new List<List<double>>(), mTLArea = new List<List<double>>(), mTTArea = new List<List<double>>();
        public List<List<string>> mErrorSummary = new List<List<string>>(), mWarningSummary = new List<List<string>>();

        public SAPResultsSetConcBeamUtilisationSummary() { mResult = "Concrete Beam Utilisation Summary"; }
    }
}
