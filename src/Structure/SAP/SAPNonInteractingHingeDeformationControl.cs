using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Deformation controlled non-interacting hinge: the points A to E of its force-deformation
    /// curve, hinge length, hysteresis and the scaling of forces and displacements.
    /// </summary>
    public class SAPNonInteractingHingeDeformationControl : SAPNonInteractingHingeControl
    {
        public enum HYTERESISTYPE { Isotropic, Kinematic, Takeda, Pivot, Concrete, BRBHardening, Degrading }
        /// <summary>
        /// Points of the curve: X deformation, Y force over yield.
        /// </summary>
        public class SAPDisplacementControlParams
        {
            public Point3d mNegE = new Point3d(-0.2, -8, 0), mNegD = new Point3d(-0.2, -6, 0), mNegC = new Point3d(-1.25, -6, 0), mNegB = new Point3d(-1, 0, 0);
            public Point3d mPosA = Point3d.Origin;
            public Point3d mPosB = new Point3d(1, 0, 0), mPosC = new Point3d(1.25, 6, 0), mPosD = new Point3d(0.2, 6, 0), mPosE = new Point3d(0.2, 8, 0);
            public SAPDisplacementControlParams() { }
        }
        /// <summary>
        /// Whether force and displacement use the yield values or given scale factors.
        /// </summary>
        public class SAPForceDispScaleParams
        {
            public bool mUseYieldForce = true, mUseYieldDisplacement = true;
            public double mFDPosForSF = 1, mFDNegForSF = 1, mFDPosDisSF = 1, mFDNegDisSF = 1;
            public SAPForceDispScaleParams() { }
        }
        internal SAPDisplacementControlParams mPoints;
        internal SAPForceDispScaleParams mScaling = new SAPForceDispScaleParams();
        public bool mCarryCapacityIsExtrapolated = false, mTypeIsCurvatureOrStrain = false, mRelativeLength = true;
        public double mHingeLength = 0;
        public HYTERESISTYPE mHyteresisType = HYTERESISTYPE.Isotropic;

        public SAPNonInteractingHingeDeformationControl(SAPDisplacementControlParams points, bool isSymetric)
        {
            mPoints = points;
            mIsSymetric = isSymetric;
        }
        public void setForceDisplacementSettings(SAPForceDispScaleParams p)
        {
            mScaling = p;
        }
        /// <summary>
        /// Deformation of each point, keyed by its label: X on the positive side, Y on the
        /// negative side, mirrored when the hinge is symmetric.
        /// </summary>
        internal Dictionary<string, Point2d> Deformations
        {
            get
            {
                SAPDisplacementControlParams p = mPoints ?? new SAPDisplacementControlParams();
                Point3d[] pos = { p.mPosA, p.mPosB, p.mPosC, p.mPosD, p.mPosE };
                Point3d[] neg = { p.mPosA, p.mNegB, p.mNegC, p.mNegD, p.mNegE };
                string[] labels = { "A", "B", "C", "D", "E" };
                Dictionary<string, Point2d> ans = new Dictionary<string, Point2d>();
                for (int i = 0; i < 5; i++)
                    ans[labels[i]] = new Point2d(pos[i].X, mIsSymetric ? -pos[i].X : neg[i].X);
                return ans;
            }
        }
        public override string ToString()
        {
            return "Hinge Deformation Control " + mHyteresisType.ToString();
        }
    }
}
