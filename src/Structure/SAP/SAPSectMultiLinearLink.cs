/*
 * Builds a multi-linear link property in the analysis program from the base link fields, a
 * per-direction nonlinear flag and a list of force-deformation curves, each paired by index with a
 * direction number. DefineLink picks the plastic or the elastic call from mPlastic, then sends
 * each curve's points with its hysteresis type and parameters. The inherited import step calls
 * DefineLink before it sets mass and spring data.
 */
using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Multi-linear elastic or plastic link property: per nonlinear direction a force-deformation
    /// curve and, when plastic, its hysteresis type and parameters.
    /// </summary>
    public class SAPSectMultiLinearLink : SAPSectLink
    {
        /// <summary>
        /// Parameters of one direction of a multi-linear link.
        /// </summary>
        public class MultiLinearDirParameters
        {
            // Numbered as the component lists them (from 0); the analysis program counts from 1.
            public enum MyType { Kinematic, Takeda, Pivot, Concrete, BRBHardening, Isotropic, Degrading }
            public double Ke, Ce, A1, A2, B1, B2, Eta;
            public bool NonLinear;
            public SAPForceDeformationDefinition forceDeformationDefinition;
            /// <summary>
            /// Sent as the program's number by adding one, so the default Isotropic (5) goes as 6.
            /// </summary>
            public MyType Type = MyType.Isotropic;

            public MultiLinearDirParameters() { }
            public MultiLinearDirParameters(double ke, double ce, bool nonLinear, SAPForceDeformationDefinition curve, MyType type, double a1, double a2, double b1, double b2, double eta)
            {
                Ke = ke; Ce = ce; NonLinear = nonLinear; forceDeformationDefinition = curve; Type = type;
                A1 = a1; A2 = a2; B1 = b1; B2 = b2; Eta = eta;
            }
            public override string ToString()
            {
                return "MultiLinear Ke=" + Ke.ToString(ggBasic.niDOT) + " " + Type.ToString();
            }
        }
        internal bool[] mNonLinear = new bool[6];
        internal bool mPlastic = false;
        /// <summary>
        /// Direction numbers as the program counts them, one for each entry of mCurves at the same
        /// index; 1 to 3 are treated as translations when deformations are scaled.
        /// </summary>
        internal List<int> mCurveDOFs = new List<int>();
        internal List<MultiLinearDirParameters> mCurves = new List<MultiLinearDirParameters>();

        public SAPSectMultiLinearLink(string name, bool[] dof, bool[] fixity, bool[] nonLinear, double[] ke, double[] ce, bool plastic, List<int> curveDOFs, List<MultiLinearDirParameters> curves, double dj2, double dj3, double mass, double ri1, double ri2, double ri3, double length, double area, string notes)
            : base(name, dof, fixity, ke, ce, dj2, dj3, mass, ri1, ri2, ri3, length, area, notes)
        {
            mNonLinear = nonLinear; mPlastic = plastic;
            // Both lists are copied, so later changes to the caller's lists don't reach the
            // property; a null list throws here.
            mCurveDOFs.AddRange(curveDOFs);
            mCurves.AddRange(curves);
        }
        /// <summary>
        /// Forces go as given, in the model's force units like the stiffness; deformations of the
        /// translational directions from the document's length units to the model's.
        /// </summary>
        internal override int DefineLink(cSapModel sap, double scale, double unit)
        {
            bool[] dof = mDOF, fix = mFixed, nl = mNonLinear;
            double[] ke = mKe, ce = mCe;
            string guid = Guid == System.Guid.Empty ? "" : Guid.ToString();
            // DefineLink returns this call's code; the results of the point calls below are not
            // added to it.
            int ret = mPlastic ? sap.PropLink.SetMultiLinearPlastic(Name, ref dof, ref fix, ref nl, ref ke, ref ce, mDj2 * scale, mDj3 * scale, Notes, guid)
                : sap.PropLink.SetMultiLinearElastic(Name, ref dof, ref fix, ref nl, ref ke, ref ce, mDj2 * scale, mDj3 * scale, Notes, guid);
            // Pairs curves and directions by index and stops at the shorter list, so extra entries
            // in either list are not written.
            for (int i = 0; i < mCurves.Count && i < mCurveDOFs.Count; i++)
            {
                MultiLinearDirParameters p = mCurves[i];
                if (p.forceDeformationDefinition == null)
                    continue;
                // Force and deformation lists of different lengths are cut to the shorter one: 4
                // forces and 3 deformations give 3 points.
                int n = System.Math.Min(p.forceDeformationDefinition.Force.Count, p.forceDeformationDefinition.Deformation.Count);
                double[] f = new double[n], d = new double[n];
                for (int j = 0; j < n; j++)
                {
                    f[j] = p.forceDeformationDefinition.Force[j];
                    // Only translations are scaled: with mScaleFromCAD 0.001 and scale 1, a
                    // deformation of 50 on direction 2 goes as 0.05, while on direction 5 it stays
                    // 50.
                    d[j] = p.forceDeformationDefinition.Deformation[j] * (mCurveDOFs[i] <= 3 ? GGRhino.GGRhino.mScaleFromCAD * scale : 1);
                }
                sap.PropLink.SetMultiLinearPoints(Name, mCurveDOFs[i], n, ref f, ref d, (int)p.Type + 1, p.A1, p.A2, p.B1, p.B2, p.Eta);
            }
            return ret;
        }
    }
}
