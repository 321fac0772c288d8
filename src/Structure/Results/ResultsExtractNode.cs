/*
 * Reads, for each listed node, the joint result of the kind chosen through read, keeps its first
 * row as a vector and tracks per-component extremes across nodes. A node that is missing, fails or
 * reports no rows is skipped, so mResults stays aligned with mIDs.
 */
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using SAP2000v1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.Results
{
    // Query of a vector result at nodes: displacement, velocity or acceleration (translations),
    // or reaction force or moment. Of several rows per node (steps, envelopes) the first is kept.
    public class ResultsExtractNode : ResultsExtract
    {
        /// <summary>
        /// The member order matters, because the unit table in GetPlaceholderResult is indexed by
        /// (int)mKind.
        /// </summary>
        public enum Kind { Displacement, Velocity, Acceleration, ReactionForce, ReactionMoment }
        internal Kind mKind;

        public ResultsExtractNode(List<int> nodes, int resultcase, bool combo, Kind kind, StructureAnalysisModel mb) : base(nodes, resultcase, combo, mb)
        {
            mKind = kind;
        }
        internal override object GetPlaceholderResult(cSapModel model, string unit, string loadcase)
        {
            string combo = "";
            GetResultCombo(model, ref combo);
            // Here loadcase serves as the length text and unit as the force text, e.g. unit kN and
            // loadcase m give m, m/s, m/s2, kN and kNm.
            string[] units = { loadcase, loadcase + "/s", loadcase + "/s2", unit, unit + loadcase };
            ResultSetNode r = new ResultSetNode { mCase = combo, mResult = mKind.ToString(), mUnit = units[(int)mKind] };
            foreach (int id in mElements)
            {
                SapNode node = mSAP == null ? null : mSAP.AnalysisData.mSapNodes[id];
                int n = 0;
                string[] obj = new string[0], elm = new string[0], lc = new string[0], st = new string[0];
                double[] sn = new double[0], u1 = new double[0], u2 = new double[0], u3 = new double[0], r1 = new double[0], r2 = new double[0], r3 = new double[0];
                if (node == null || read(model.Results, node.Name, ref n, ref obj, ref elm, ref lc, ref st, ref sn, ref u1, ref u2, ref u3, ref r1, ref r2, ref r3) != 0 || n < 1)
                    continue;
                // Only ReactionMoment takes the rotation columns; reaction force takes the
                // translation columns, like the motion kinds.
                Vector3d v = mKind == Kind.ReactionMoment ? new Vector3d(r1[0], r2[0], r3[0]) : new Vector3d(u1[0], u2[0], u3[0]);
                r.mIDs.Add(id);
                r.mResults.Add(v);
                // first is checked after the add, so the first kept node seeds both extremes.
                bool first = r.mResults.Count == 1;
                // Max and min are per component, so they need not equal any single result, e.g.
                // (1, 5, 0) and (3, -2, 0) give max (3, 5, 0) and min (1, -2, 0).
                r.mMax = first ? v : new Vector3d(System.Math.Max(r.mMax.X, v.X), System.Math.Max(r.mMax.Y, v.Y), System.Math.Max(r.mMax.Z, v.Z));
                r.mMin = first ? v : new Vector3d(System.Math.Min(r.mMin.X, v.X), System.Math.Min(r.mMin.Y, v.Y), System.Math.Min(r.mMin.Z, v.Z));
            }
            return r;
        }
        /// <summary>
        /// Each kind calls a joint result method with the same arguments; the default branch serves
        /// both reaction kinds.
        /// </summary>
        int read(cAnalysisResults res, string name, ref int n, ref string[] obj, ref string[] elm, ref string[] lc, ref string[] st, ref double[] sn, ref double[] u1, ref double[] u2, ref double[] u3, ref double[] r1, ref double[] r2, ref double[] r3)
        {
            switch (mKind)
            {
                case Kind.Displacement: return res.JointDispl(name, eItemTypeElm.ObjectElm, ref n, ref obj, ref elm, ref lc, ref st, ref sn, ref u1, ref u2, ref u3, ref r1, ref r2, ref r3);
                case Kind.Velocity: return res.JointVel(name, eItemTypeElm.ObjectElm, ref n, ref obj, ref elm, ref lc, ref st, ref sn, ref u1, ref u2, ref u3, ref r1, ref r2, ref r3);
                case Kind.Acceleration: return res.JointAcc(name, eItemTypeElm.ObjectElm, ref n, ref obj, ref elm, ref lc, ref st, ref sn, ref u1, ref u2, ref u3, ref r1, ref r2, ref r3);
                default: return res.JointReact(name, eItemTypeElm.ObjectElm, ref n, ref obj, ref elm, ref lc, ref st, ref sn, ref u1, ref u2, ref u3, ref r1, ref r2, ref r3);
            }
        }
    }
}
