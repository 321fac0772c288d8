/*
 * Carries the concrete data of a material and writes it with stresses scaled and strains and
 * angles unscaled.
 */
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Concrete data of a material: compressive strength, lightweight and shear strength factor,
    /// stress-strain curve, strains and the friction and dilatation angles.
    /// </summary>
    public class SapMaterialParamsConcrete : SapMaterialParams
    {
        public enum ConcreteSSType { UserDefined, Parametric_Simple, Parametric_Mander }
        internal double mFc;
        internal bool mLightweight;
        public double mFcsFactor = 1;
        public ConcreteSSType mConcreteSSType = ConcreteSSType.Parametric_Simple;
        public double mStrainAtfc = 0.002219, mStrainUltimate = 0.005, mFinalSlope = -0.1, mFrictionAngle = 0, mDilationAngle = 0;

        /// <summary>
        /// Whether or not it is set by weight, the weight starts at a fixed default that a caller
        /// can change.
        /// </summary>
        public SapMaterialParamsConcrete(double fc, bool lightweight, bool setByWeight)
        {
            mSAPMaterialType = SAPMaterialType.Concrete;
            mFc = fc;
            mLightweight = lightweight;
            mSetByWeight = setByWeight;
            mWeight = 23563.1;
        }
        internal override int Apply(cSapModel model, string name, double stressFactor)
        {
            // fc is sent both as the strength and as its expected value, each times stressFactor.
            // The curve type goes as its enum value counted from 0, so Parametric_Simple goes as
            // 1.
            return model.PropMaterial.SetOConcrete_2(name, mFc * stressFactor, mFc * stressFactor, mLightweight, mFcsFactor, (int)mConcreteSSType, 2, mStrainAtfc, mStrainUltimate, mFinalSlope, mFrictionAngle, mDilationAngle, 0);
        }
    }
}
