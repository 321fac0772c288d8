/*
 * Reads frame internal forces from SAP2000 for one load case or combination. It returns them
 * either as one set holding all six components or as one set per chosen component. Each frame's
 * stations are read once, and the same kept stations and values, made absolute if the options ask,
 * feed both the combined set and the six single-component sets. The constructor used decides which
 * of these are returned.
 */
using System.Collections.Generic;
using System.Linq;
using SAP2000v1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Query of frame internal forces: all six in one set, or one set per chosen component.
    /// </summary>
    public class ResultsExtract1dForce : ResultsExtract
    {
        /// <summary>
        /// This stays true unless the component-choosing constructor is used. In that case
        /// mComponents picks the returned sets in the order Fx, Fy, Fz, Mxx, Myy, Mzz.
        /// </summary>
        internal bool mAll = true;
        internal bool[] mComponents = { true, true, true, true, true, true };
        internal Results1DOption Options = new Results1DOption();

        public ResultsExtract1dForce(List<int> elements, int resultcase, Results1DOption opt, bool combo, StructureAnalysisModel mb) : base(elements, resultcase, combo, mb)
        {
            Options = opt ?? new Results1DOption();
        }
        public ResultsExtract1dForce(List<int> elements, int resultcase, bool fx, bool fy, bool fz, bool mxx, bool myy, bool mzz, Results1DOption opt, bool combo, StructureAnalysisModel mb)
            : this(elements, resultcase, opt, combo, mb)
        {
            mAll = false;
            mComponents = new bool[] { fx, fy, fz, mxx, myy, mzz };
        }
        /// <summary>
        /// Reads the forces at each station of each frame, made absolute when the options ask;
        /// without intermediate stations only the first and last are kept.
        /// </summary>
        internal List<object> ExtractFrameForces(cSapModel model, string forceUnits, string lengthUnits)
        {
            string combo = "";
            // The returned flag is not checked, so when the case is not found every set carries an
            // empty case name.
            GetResultCombo(model, ref combo);
            ResultSet1dElementForces all = new ResultSet1dElementForces(mElements, combo, "Forces", forceUnits + "," + forceUnits + lengthUnits);
            string[] labels = { "Fx", "Fy", "Fz", "Mxx", "Myy", "Mzz" };
            // The first three sets are forces in force units, and the last three are moments in
            // force times length, for example "kN" and "kNm".
            List<ResultSet1dElements> sets = Enumerable.Range(0, 6).Select(i => new ResultSet1dElements(mElements, combo, labels[i], i < 3 ? forceUnits : forceUnits + lengthUnits)).ToList();
            foreach (int id in mElements)
            {
                SAPFrame f = mSAP == null ? null : mSAP.AnalysisData.mFrames[id];
                int n = 0;
                string[] obj = new string[0], elm = new string[0], lc = new string[0], st = new string[0];
                double[] objSta = new double[0], elmSta = new double[0], sn = new double[0], p = new double[0], v2 = new double[0], v3 = new double[0], t = new double[0], m2 = new double[0], m3 = new double[0];
                // A frame that is not in the model, or whose read returns non-zero, adds no row.
                // The rows in every set therefore follow the frames actually read, not every id in
                // mElements.
                if (f == null || model.Results.FrameForce(f.Name, eItemTypeElm.ObjectElm, ref n, ref obj, ref objSta, ref elm, ref elmSta, ref lc, ref st, ref sn, ref p, ref v2, ref v3, ref t, ref m2, ref m3) != 0)
                    continue;
                // With intermediate stations off, five stations keep indices 0 and 4, one station
                // keeps just 0, and zero stations keep nothing.
                List<int> keep = Enumerable.Range(0, n).Where(i => Options.mIntermediate || i == 0 || i == n - 1).ToList();
                List<double> pos = keep.Select(i => objSta[i]).ToList();
                // SAP2000's P, V2, V3, T, M2 and M3 map in order to Fx, Fy, Fz, Mxx, Myy and Mzz.
                // Absolute values are taken on all stations before any are dropped.
                double[][] comp = { p, v2, v3, t, m2, m3 };
                if (Options.mAbsolute)
                    comp = comp.Select(a => a.Select(System.Math.Abs).ToArray()).ToArray();
                all.mPos.Add(pos);
                all.mStepTypes.Add(keep.Select(i => st[i]).ToList());
                all.mResultFx.Add(keep.Select(i => comp[0][i]).ToList()); all.mResultFy.Add(keep.Select(i => comp[1][i]).ToList()); all.mResultFz.Add(keep.Select(i => comp[2][i]).ToList());
                all.mResultMxx.Add(keep.Select(i => comp[3][i]).ToList()); all.mResultMyy.Add(keep.Select(i => comp[4][i]).ToList()); all.mResultMzz.Add(keep.Select(i => comp[5][i]).ToList());
                for (int c = 0; c < 6; c++)
                {
                    List<double> vals = keep.Select(i => comp[c][i]).ToList();
                    ResultSet1dElements s = sets[c];
                    s.mPos.Add(pos);
                    s.mResults.Add(vals);
                    // Max and min start at minus and plus infinity, and they stay there if no
                    // frame gave any values.
                    if (vals.Count > 0)
                    {
                        s.mMax = System.Math.Max(s.mMax, vals.Max());
                        s.mMin = System.Math.Min(s.mMin, vals.Min());
                    }
                }
            }
            if (mAll)
                return new List<object> { all };
            // For example, choosing only fy and mzz returns two sets, Fy first and then Mzz.
            return Enumerable.Range(0, 6).Where(c => mComponents[c]).Select(c => (object)sets[c]).ToList();
        }
    }
}
