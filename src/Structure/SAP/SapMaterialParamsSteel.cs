/*
 * Carries the steel data of a material and writes it with its four stresses scaled and its strains
 * unscaled.
 */
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Steel data of a material: yield and tensile stresses, expected values, stress-strain curve
    /// and hysteresis.
    /// </summary>
    public class SapMaterialParamsSteel : SapMaterialParams
    {
        public enum SSType { UserDefined, Parametric_Simple, Parametric_Park }
        public enum HysType { Elastic, Kinematic, Takeda, Pivot, Concrete, BRB_Hardening, Degrading }
        internal double mFy, mFu, mEFy, mEFu;
        public SSType mSSType = SSType.Parametric_Simple;
        public HysType mHysType = HysType.Kinematic;
        public double mStrainAtHardening = 0.02, mStrainAtMaxStress = 0.1, mStrainAtRupture = 0.2, mFinalSlope = -0.1;

        public SapMaterialParamsSteel(double fy, double fu, double efy, double efu, bool setByWeight)
        {
            mSAPMaterialType = SAPMaterialType.Steel;
            mFy = fy; mFu = fu; mEFy = efy; mEFu = efu;
            mSetByWeight = setByWeight;
            // The weight starts at a fixed default whether or not setByWeight is true.
            mWeight = 76972.86;
        }
        internal override int Apply(cSapModel model, string name, double stressFactor)
        {
            // Each stress is multiplied by stressFactor: fu 450 with a factor of 1e6 goes as
            // 4.5e8. Both enums go as their values counted from 0, so Parametric_Simple and
            // Kinematic each go as 1.
            return model.PropMaterial.SetOSteel_1(name, mFy * stressFactor, mFu * stressFactor, mEFy * stressFactor, mEFu * stressFactor, (int)mSSType, (int)mHysType, mStrainAtHardening, mStrainAtMaxStress, mStrainAtRupture, mFinalSlope, 0);
        }
    }
}
