using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Linear link property: linked and fixed directions, effective stiffness and damping per
    /// direction, shear distances, mass and inertias, and the length and area the properties
    /// are defined for.
    /// </summary>
    public class SAPSectLink : SAPSect
    {
        /// <summary>
        /// Which stiffness linear and modal cases use, and the stiffness for viscous damping.
        /// </summary>
        public class StiffnessOptions
        {
            public enum StiffnessLinearModalLoadCases { Elastic, Initial, EffectiveStiffness }
            public enum StiffnessViscousDamping { Initial, Tangent }
            public static class STIFFNESSTYPELINEAR
            {
                public const StiffnessLinearModalLoadCases Elastic = StiffnessLinearModalLoadCases.Elastic;
            }
            public StiffnessLinearModalLoadCases mStiffnessLinearModalLoadCases = StiffnessLinearModalLoadCases.Elastic;
            public StiffnessViscousDamping mStiffnessViscousDamping = StiffnessViscousDamping.Initial;
            public double mDampingFactor = 1;

            public StiffnessOptions() { }
            public override string ToString()
            {
                return "Link Stiffness " + mStiffnessLinearModalLoadCases.ToString() + " " + mStiffnessViscousDamping.ToString();
            }
        }
        internal bool[] mDOF = new bool[6], mFixed = new bool[6];
        internal double[] mKe = new double[6], mCe = new double[6];
        internal double mDj2, mDj3, mMass, mRI1, mRI2, mRI3, mLength, mArea;
        public StiffnessOptions mStiffnessOptions = null;

        public SAPSectLink() { mIsLinkProperty = true; }
        public SAPSectLink(string name, bool[] dof, bool[] fixity, double[] ke, double[] ce, double dj2, double dj3, double mass, double ri1, double ri2, double ri3, double length, double area, string notes)
            : base(0, name)
        {
            mIsLinkProperty = true;
            mDOF = dof; mFixed = fixity; mKe = ke; mCe = ce;
            mDj2 = dj2; mDj3 = dj3; mMass = mass; mRI1 = ri1; mRI2 = ri2; mRI3 = ri3; mLength = length; mArea = area;
            Notes = notes ?? "";
        }
        /// <summary>
        /// Writes the link's own definition; mass, inertias and the length and area are shared by
        /// every link type. Lengths go by the length scale, the area by its square.
        /// </summary>
        internal virtual int DefineLink(cSapModel sap, double scale, double unit)
        {
            bool[] dof = mDOF, fix = mFixed;
            double[] ke = mKe, ce = mCe;
            return sap.PropLink.SetLinear(Name, ref dof, ref fix, ref ke, ref ce, mDj2 * scale, mDj3 * scale, false, false, Notes, Guid == System.Guid.Empty ? "" : Guid.ToString());
        }
        internal override bool ImportToSap2000(cSapModel sap, StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
        {
            int ret = DefineLink(sap, options.ScaleFactor, options.UnitFactor);
            sap.PropLink.SetWeightAndMass(Name, 0, mMass, mRI1, mRI2, mRI3);
            sap.PropLink.SetSpringData(Name, mLength * options.ScaleFactor, mArea * options.ScaleFactor * options.ScaleFactor);
            if (ret != 0)
                ggBasic.printMessage("Failed to add link property " + Name);
            return ret == 0;
        }
        public override string ToString()
        {
            return "Link " + Name;
        }
    }
}
