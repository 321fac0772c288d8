/*
 * Asks the concrete design for the column summary of each listed frame and appends its stations to
 * one result set, with one entry per kept frame in every list, aligned with mIDs. A frame is
 * skipped when the model or frame is missing, the call returns nonzero or it reports no station.
 */
using System.Collections.Generic;
using System.Linq;
using SAP2000v1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.Results
{
    // Query of the concrete column design summary: per frame (and its analysis section) whether
    // PMM values are areas or ratios, and at each station the governing combinations, PMM area
    // and ratio and the shear areas.
    public class ResultsExtractConcColumnUtilisationSummary : ResultsExtract
    {
        /// <summary>
        /// Case 0 and no combination are passed on; no result case is selected before the design
        /// call.
        /// </summary>
        public ResultsExtractConcColumnUtilisationSummary(List<int> frames, StructureAnalysisModel mb) : base(frames, 0, false, mb) { }
        internal override object GetPlaceholderResult(cSapModel model, string unit, string loadcase)
        {
            SAPResultsSetConcColumnUtilisationSummary r = new SAPResultsSetConcColumnUtilisationSummary();
            foreach (int id in mElements)
            {
                SAPFrame f = mSAP == null ? null : mSAP.AnalysisData.mFrames[id];
                int n = 0;
                int[] option = new int[0];
                string[] names = new string[0], pmm = new string[0], vMajor = new string[0], vMinor = new string[0], errors = new string[0], warnings = new string[0];
                double[] loc = new double[0], pmmA = new double[0], pmmR = new double[0], aMajor = new double[0], aMinor = new double[0];
                // The n < 1 check guards the option[0] read below; a frame with no stations adds
                // nothing.
                if (f == null || model.DesignConcrete.GetSummaryResultsColumn(f.Name, ref n, ref names, ref option, ref loc, ref pmm, ref pmmA, ref pmmR, ref vMajor, ref aMajor, ref vMinor, ref aMinor, ref errors, ref warnings, eItemType.Objects) != 0 || n < 1)
                    continue;
                r.mIDs.Add(id);
                r.mDesignSections.Add(f.AnalysisSection);
                // Only the first station's option is kept, one value per frame.
                r.mMyOption.Add(option[0]);
                // Take(n) trims each array to the reported station count, e.g. n = 4 keeps four
                // locations, combinations and areas for this frame.
                r.mLocation.Add(loc.Take(n).ToList());
                r.mPMMCombo.Add(pmm.Take(n).ToList()); r.mPMMArea.Add(pmmA.Take(n).ToList()); r.mPMMRatio.Add(pmmR.Take(n).ToList());
                r.mVMajorCombo.Add(vMajor.Take(n).ToList()); r.mAVMajor.Add(aMajor.Take(n).ToList());
                r.mVMinorCombo.Add(vMinor.Take(n).ToList()); r.mAVMinor.Add(aMinor.Take(n).ToList());
                r.mErrorSummary.Add(errors.Take(n).ToList()); r.mWarningSummary.Add(warnings.Take(n).ToList());
            }
            return r;
        }
    }
}
