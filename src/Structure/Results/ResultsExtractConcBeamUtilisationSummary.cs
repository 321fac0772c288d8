/*
 * Asks the concrete design for the beam summary of each listed frame and appends that frame's
 * stations to one result set. A frame is skipped when the model or the frame is missing or the
 * design call returns nonzero. Every list in the set therefore holds one entry per kept frame, in
 * the order of mIDs.
 */
using System.Collections.Generic;
using System.Linq;
using SAP2000v1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.Results
{
    // Query of the concrete beam design summary: per frame (and its analysis section), at each
    // station the governing combination and required area of top, bottom, shear and torsion steel.
    public class ResultsExtractConcBeamUtilisationSummary : ResultsExtract
    {
        /// <summary>
        /// Case 0 and no combination are passed on, since the summary is read per frame from the
        /// design and no result case is selected here.
        /// </summary>
        public ResultsExtractConcBeamUtilisationSummary(List<int> frames, StructureAnalysisModel mb) : base(frames, 0, false, mb) { }
        internal override object GetPlaceholderResult(cSapModel model, string unit, string loadcase)
        {
            SAPResultsSetConcBeamUtilisationSummary r = new SAPResultsSetConcBeamUtilisationSummary();
            foreach (int id in mElements)
            {
                SAPFrame f = mSAP == null ? null : mSAP.AnalysisData.mFrames[id];
                int n = 0;
                // The arrays start empty only to fill the ref parameters; the design call replaces
                // them.
                string[] names = new string[0], top = new string[0], bot = new string[0], v = new string[0], tl = new string[0], tt = new string[0], errors = new string[0], warnings = new string[0];
                double[] loc = new double[0], topA = new double[0], botA = new double[0], vA = new double[0], tlA = new double[0], ttA = new double[0];
                if (f == null || model.DesignConcrete.GetSummaryResultsBeam(f.Name, ref n, ref names, ref loc, ref top, ref topA, ref bot, ref botA, ref v, ref vA, ref tl, ref tlA, ref tt, ref ttA, ref errors, ref warnings, eItemType.Objects) != 0)
                    continue;
                r.mIDs.Add(id);
                r.mDesignSections.Add(f.AnalysisSection);
                // Take(n) keeps only the n stations the call reports, so with n = 0 each list
                // added for this frame is empty.
                r.mLocation.Add(loc.Take(n).ToList());
                r.mTopCombo.Add(top.Take(n).ToList()); r.mTopArea.Add(topA.Take(n).ToList());
                r.mBotCombo.Add(bot.Take(n).ToList()); r.mBotArea.Add(botA.Take(n).ToList());
                r.mVmajorCombo.Add(v.Take(n).ToList()); r.mVmajorArea.Add(vA.Take(n).ToList());
                r.mTLCombo.Add(tl.Take(n).ToList()); r.mTLArea.Add(tlA.Take(n).ToList());
                r.mTTCombo.Add(tt.Take(n).ToList()); r.mTTArea.Add(ttA.Take(n).ToList());
                r.mErrorSummary.Add(errors.Take(n).ToList()); r.mWarningSummary.Add(warnings.Take(n).ToList());
            }
            return r;
        }
    }
}
