/*
 * Selects only the modal case for output, then fills periods and frequencies, participation
 * factors and mass ratios from three separate calls. Finally it builds one deformed point list per
 * mode from each node's mode shape. A call that fails leaves its own lists empty without stopping
 * the others. Mode shapes are sized from the modes found by the period call, so they stay empty
 * when that call fails.
 */
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using SAP2000v1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Query of the modal results of a modal case: periods, frequencies, participation and the
    /// mode shapes at the model's nodes.
    /// </summary>
    public class ResultsExtractModalFreq : ResultsExtract
    {
        internal SAPLoadCase mLoadCase;

        /// <summary>
        /// No model is passed to the base; the node lookup below falls back to pelnoVan.ActiveModel
        /// when mSAP is null.
        /// </summary>
        public ResultsExtractModalFreq(SAPLoadCase loadCase) : base(new List<int>(), loadCase == null ? 0 : loadCase.ID, false, null)
        {
            mLoadCase = loadCase;
        }
        internal override object GetPlaceholderResult(cSapModel model, string unit, string loadcase)
        {
            ResultSetModalFreq r = new ResultSetModalFreq { mCase = mLoadCase == null ? "" : mLoadCase.Name, mResult = "Modal", mUnit = loadcase };
            // Deselecting first means the results below come only from this case.
            model.Results.Setup.DeselectAllCasesAndCombosForOutput();
            model.Results.Setup.SetCaseSelectedForOutput(r.mCase, true);
            int n = 0;
            string[] lc = new string[0], st = new string[0];
            double[] sn = new double[0], period = new double[0], freq = new double[0], circ = new double[0], eig = new double[0];
            if (model.Results.ModalPeriod(ref n, ref lc, ref st, ref sn, ref period, ref freq, ref circ, ref eig) == 0)
            {
                for (int i = 0; i < n; i++)
                {
                    r.mModes.Add((int)sn[i]);
                    r.mPeriods.Add(period[i]); r.mFreqs.Add(freq[i]); r.mCircFreqs.Add(circ[i]); r.mEigens.Add(eig[i]);
                }
            }
            // n, lc, st, sn and period are reused from the period call and overwritten here.
            double[] ux = new double[0], uy = new double[0], uz = new double[0], rx = new double[0], ry = new double[0], rz = new double[0], mm = new double[0], ms = new double[0];
            if (model.Results.ModalParticipationFactors(ref n, ref lc, ref st, ref sn, ref period, ref ux, ref uy, ref uz, ref rx, ref ry, ref rz, ref mm, ref ms) == 0)
            {
                for (int i = 0; i < n; i++)
                {
                    r.mTranslationParticipationFactors.Add(new Vector3d(ux[i], uy[i], uz[i]));
                    r.mRotationParticipationFactors.Add(new Vector3d(rx[i], ry[i], rz[i]));
                    r.mModalMass.Add(mm[i]); r.mModalStiff.Add(ms[i]);
                }
            }
            double[] sux = new double[0], suy = new double[0], suz = new double[0], srx = new double[0], sry = new double[0], srz = new double[0];
            // ux to rz are reused from the factor call and overwritten with the mass ratios.
            if (model.Results.ModalParticipatingMassRatios(ref n, ref lc, ref st, ref sn, ref period, ref ux, ref uy, ref uz, ref sux, ref suy, ref suz, ref rx, ref ry, ref rz, ref srx, ref sry, ref srz) == 0)
            {
                for (int i = 0; i < n; i++)
                {
                    r.mTranslationMassParticipatingRatios.Add(new Vector3d(ux[i], uy[i], uz[i]));
                    r.mTranslationMassAccumulativeParticipatingRatios.Add(new Vector3d(sux[i], suy[i], suz[i]));
                    r.mRotationMassParticipatingRatios.Add(new Vector3d(rx[i], ry[i], rz[i]));
                    r.mRotationMassAccumalativeParticipatingRatios.Add(new Vector3d(srx[i], sry[i], srz[i]));
                }
            }
            StructureAnalysisModel sm = mSAP ?? pelnoVan.ActiveModel;
            // Null slots in the node table are dropped, so mIDs lists only real nodes, in table
            // order.
            List<SapNode> nodes = sm == null ? new List<SapNode>() : sm.AnalysisData.mSapNodes.Where(x => x != null).ToList();
            r.mIDs = nodes.Select(x => x.mId).ToList();
            // One empty list per mode, so shape i matches mModes[i].
            foreach (int mode in r.mModes)
                r.mModeShapes.Add(new List<Point3d>());
            foreach (SapNode node in nodes)
            {
                int k = 0;
                string[] obj = new string[0], elm = new string[0];
                double[] u1 = new double[0], u2 = new double[0], u3 = new double[0], r1 = new double[0], r2 = new double[0], r3 = new double[0];
                // A node whose call fails gets no point, so a shape list can be shorter than mIDs.
                if (model.Results.ModeShape(node.Name, eItemTypeElm.ObjectElm, ref k, ref obj, ref elm, ref lc, ref st, ref sn, ref u1, ref u2, ref u3, ref r1, ref r2, ref r3) != 0)
                    continue;
                // Row i is taken as mode i, bounded by both counts. Only translations move the
                // point, e.g. a node at (1, 0, 0) with u = (0, 0.2, 0) gives (1, 0.2, 0).
                for (int i = 0; i < k && i < r.mModeShapes.Count; i++)
                    r.mModeShapes[i].Add(node.m_Location + new Vector3d(u1[i], u2[i], u3[i]));
            }
            return r;
        }
    }
}
