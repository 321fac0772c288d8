using System.Collections.Generic;
using System.Linq;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Isotropic material sent to the analysis program, with its damping ratio, description and
    /// the type-specific data that make it steel, concrete or rebar there.
    /// </summary>
    public class SapMaterial : StructMaterial
    {
        public enum SapMaterialStdSteel { A992Fy50 = 1, EN10025GradeS355 }
        public enum SapMaterialStdConcrete { Fc5000CustomARI523 = 1, _3000Psi }
        public enum SapMaterialStdRebar { GradeBars40 = 1, A615GR60_Bar }
        public enum SapMaterialStdTendon { Gr250270LRelaxation = 1, FREYSSINET }
        public enum SapMaterialStdAluminium { PureAluminium = 1, _6061 }
        public enum SapMaterialStdColdFormed { ColdFormedA500GR = 1, STEEL }
        internal static string SAP_NDELIMITER = "|";
        internal static double cdDefaultE = 2.05e11;
        internal string mDescription = "";
        internal double mDampingRatio = 0;
        internal SapMaterialParams mParams = null;

        public SapMaterial() { }
        public SapMaterial(int id, string Name, double E, double ν, double G, double ρ, double α, double DampingRatio) : base(id, Name)
        {
            mElasticModulus = E; mPoisson = ν; mG = G; mDensity = ρ; mThermalCoeff = α;
            mDampingRatio = DampingRatio;
        }
        public SapMaterial(int id, string Name, double E, double ν, double G, double ρ, double α, double DampingRatio, SapMaterialParams parameters)
            : this(id, Name, E, ν, G, ρ, α, DampingRatio)
        {
            mParams = parameters;
        }
        public string Description { get { return mDescription; } set { mDescription = value ?? ""; } }
        /// <summary>
        /// Type in the analysis program: that of the type-specific data, else from the material type.
        /// </summary>
        internal SAPMaterialType mSAPMaterialType
        {
            get
            {
                if (mParams != null && mParams.mSAPMaterialType != SAPMaterialType.NoDesign)
                    return mParams.mSAPMaterialType;
                return mMaterialType == MaterialTypes.STEEL ? SAPMaterialType.Steel : mMaterialType == MaterialTypes.CONCRETE ? SAPMaterialType.Concrete : SAPMaterialType.NoDesign;
            }
        }
        /// <summary>
        /// Reads the form ToString writes: the material record fields, then the damping ratio and
        /// the description.
        /// </summary>
        public static SapMaterial Parse(string str)
        {
            List<string> f = str.Split(SAP_NDELIMITER.ToCharArray()).ToList();
            StructMaterial m = parseFields(f);
            if (m == null)
                return null;
            SapMaterial s = new SapMaterial(m.mId, m.Name, m.mElasticModulus, m.mPoisson, m.mG, m.mDensity, m.mThermalCoeff, 0) { mMaterialType = m.mMaterialType, mFy = m.mFy };
            if (f.Count > 10)
                double.TryParse(f[10], System.Globalization.NumberStyles.Float, ggBasic.ni, out s.mDampingRatio);
            if (f.Count > 11)
                s.mDescription = f[11];
            return s;
        }
        public override string ToString()
        {
            return string.Join(SAP_NDELIMITER, "MAT", mId.ToString(), m_Name, mMaterialType.ToString(), mElasticModulus.ToString(ggBasic.ni), mPoisson.ToString(ggBasic.ni), mDensity.ToString(ggBasic.ni),
                mG.ToString(ggBasic.ni), mThermalCoeff.ToString(ggBasic.ni), mFy.ToString(ggBasic.ni), mDampingRatio.ToString(ggBasic.ni), mDescription);
        }
        /// <summary>
        /// Defines the material: type, isotropic properties (the modulus multiplied by
        /// ForceFactor and divided twice by LengthFactor), mass per volume (that factor divided twice
        /// more by LengthFactor) or weight, damping and type-specific data.
        /// </summary>
        internal virtual bool BakeToModel(cSapModel model, double LengthFactor, double ForceFactor, StructureAnalysisModel.BakeFactory bf)
        {
            cPropMaterial pm = model.PropMaterial;
            double stress = ForceFactor / LengthFactor / LengthFactor;
            int ret = pm.SetMaterial(m_Name, (eMatType)(int)mSAPMaterialType, m_Color.IsEmpty ? -1 : ggBasic.ToRGB(m_Color), mDescription, Guid == System.Guid.Empty ? "" : Guid.ToString());
            pm.SetMPIsotropic(m_Name, mElasticModulus * stress, mPoisson, mThermalCoeff, 0);
            if (mParams != null && mParams.mSetByWeight)
                pm.SetWeightAndMass(m_Name, 1, mParams.mWeight * stress / LengthFactor, 0);
            else
                pm.SetWeightAndMass(m_Name, 2, mDensity * stress / LengthFactor / LengthFactor, 0);
            if (mDampingRatio != 0)
                pm.SetDamping(m_Name, mDampingRatio, 0, 0, 0);
            if (mParams != null)
                mParams.Apply(model, m_Name, stress);
            return ret == 0;
        }
    }
}
