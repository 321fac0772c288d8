/*
 * Extends a link property with per-direction nonlinear flags, nonlinear stiffness and gap
 * openings. DefineLink writes these in one SetGap call, together with the base link's degrees of
 * freedom, fixity, linear stiffness, damping and its two distances. GapDirParameters holds the
 * same values for a single direction.
 */
using System.Linq;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Gap link property: per direction, the nonlinear stiffness and the initial gap opening.
    /// </summary>
    public class SAPSectGapLink : SAPSectLink
    {
        /// <summary>
        /// Parameters of one direction of a gap link.
        /// </summary>
        public class GapDirParameters
        {
            public double Ke, Ce, K, dis;
            public bool NonLinear;

            public GapDirParameters() { }
            public GapDirParameters(double ke, double ce, bool nonLinear, double k, double opening)
            {
                Ke = ke; Ce = ce; NonLinear = nonLinear; K = k; dis = opening;
            }
            public override string ToString()
            {
                return "Gap Ke=" + Ke.ToString(ggBasic.niDOT) + " K=" + K.ToString(ggBasic.niDOT) + " Open=" + dis.ToString(ggBasic.niDOT);
            }
        }
        /// <summary>
        /// One entry per link degree of freedom. The constructor replaces these arrays with the
        /// references it is given.
        /// </summary>
        internal bool[] mNonLinear = new bool[6];
        internal double[] mK = new double[6], mOpening = new double[6];

        public SAPSectGapLink(string name, bool[] dof, bool[] fixity, bool[] nonLinear, double[] ke, double[] ce, double[] k, double[] opening, double dj2, double dj3, double mass, double ri1, double ri2, double ri3, double length, double area, string notes)
            : base(name, dof, fixity, ke, ce, dj2, dj3, mass, ri1, ri2, ri3, length, area, notes)
        {
            mNonLinear = nonLinear; mK = k; mOpening = opening;
        }
        internal override int DefineLink(cSapModel sap, double scale, double unit)
        {
            bool[] dof = mDOF, fix = mFixed, nl = mNonLinear;
            // Only the first three openings (the translations) are multiplied by scale:
            // {0.01,0,0,0.002,0,0} at scale 1000 gives {10,0,0,0.002,0,0}. Both stiffnesses and
            // the damping pass unscaled.
            double[] ke = mKe, ce = mCe, k = mK, dis = mOpening.Select((x, i) => i < 3 ? x * scale : x).ToArray();
            return sap.PropLink.SetGap(Name, ref dof, ref fix, ref nl, ref ke, ref ce, ref k, ref dis, mDj2 * scale, mDj3 * scale, Notes, Guid == System.Guid.Empty ? "" : Guid.ToString());
        }
    }
}
