/*
 * Reads the steel or, when mColdFormed is set, the cold formed design summary of each listed
 * frame. Only the first reported row per frame is kept, and the smallest and largest ratio over
 * the kept frames are tracked. A frame is skipped when the model or frame is missing, the call
 * returns nonzero or there are no rows, so all lists stay aligned with mIDs.
 */
using System.Collections.Generic;
using System.Linq;
using SAP2000v1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.Results
{
    // Query of the steel or cold formed design summary of frames: per frame its design section
    // (its analysis section) and governing ratio, with its kind, location, combination, errors and warnings.
    public class ResultsExtractFrameUtilisationSummary : ResultsExtract
    {
        internal bool mColdFormed;

        public ResultsExtractFrameUtilisationSummary(List<int> frames, bool coldFormed, StructureAnalysisModel mb) : base(frames, 0, false, mb)
        {
            mColdFormed = coldFormed;
        }
        internal override object GetPlaceholderResult(cSapModel model, string unit, string loadcase)
        {
            // The subclass of the set follows the same flag that chooses the design interface
            // below.
            SAPResultsSetFrameUtilisationSummary r = mColdFormed ? (SAPResultsSetFrameUtilisationSummary)new SAPResultsSetColdFormedUtilisationSummary() : new SAPResultsSetSteelUtilisationSummary();
            bool first = true;
            foreach (int id in mElements)
            {
                SAPFrame f = mSAP == null ? null : mSAP.AnalysisData.mFrames[id];
                int n = 0;
                string[] names = new string[0], combos = new string[0], errors = new string[0], warnings = new string[0];
                double[] ratio = new double[0], location = new double[0];
                int[] type = new int[0];
                // Both design interfaces take the same arguments; n < 1 guards the [0] reads
                // below.
                if (f == null || (mColdFormed ? model.DesignColdFormed.GetSummaryResults(f.Name, ref n, ref names, ref ratio, ref type, ref location, ref combos, ref errors, ref warnings, eItemType.Objects)
                    : model.DesignSteel.GetSummaryResults(f.Name, ref n, ref names, ref ratio, ref type, ref location, ref combos, ref errors, ref warnings, eItemType.Objects)) != 0 || n < 1)
                    continue;
                r.mIDs.Add(id);
                r.mDesignSections.Add(f.AnalysisSection);
                r.mRatio.Add(ratio[0]);
                // The type code is shifted down by one and clamped to 0..5 before it is named
                // through the enum, e.g. code 1 gives 0, code 0 also 0 and code 9 gives 5.
                r.mRatioType.Add(((SAPResultsSetFrameUtilisationSummary.RatioType)System.Math.Max(0, System.Math.Min(type[0] - 1, 5))).ToString());
                r.mLocation.Add(location[0]);
                r.mCases.Add(combos[0]);
                r.mErrorSummaries.Add(errors[0]);
                r.mWarningSummaries.Add(warnings[0]);
                // The first flag seeds max and min with the first kept ratio instead of the set's
                // initial values.
                r.mMax = first ? ratio[0] : System.Math.Max(r.mMax, ratio[0]);
                r.mMin = first ? ratio[0] : System.Math.Min(r.mMin, ratio[0]);
                first = false;
            }
            return r;
        }
    }
}
