/*
 * Steel material for the analysis model, with yield and ultimate stresses, strains and a
 * hysteresis model held in fields. BakeToModel first asks the model for steel data under the
 * material's name; when that call returns 0, the material is left as it is and true is returned.
 * Otherwise it defines a steel material with m_Color and the description, sets the isotropic
 * properties with the modulus scaled, and writes the density as stored.
 */
using System;
using Rhino.Geometry;
using System.Windows.Forms;
using System.Xml.Serialization;
using SAP2000v1;
using System.ServiceModel;

namespace ZenviNia.Structure.SAP
{
    public class SapMaterialSteel : SapMaterial
    {
        public enum StressStrainHysteresis { Elastic, Kinematic, Takeda }

        internal double Fy;
        internal double Fu;
        internal double EffectiveYieldStress;
        internal double EffectiveTensileStress;
        internal bool IsFinalSlopeDefined;
        internal double StrainAtHardening;
        internal double StrainAtMaxStress;
        internal double StrainAtRupture;
        internal double FinalSlope;
        internal double ShearModulusRatio;
        internal StressStrainHysteresis HysteresisModel = StressStrainHysteresis.Kinematic;
        public SapMaterialSteel() : base() { }
        public SapMaterialSteel(int id, string Name, double E, double ν, double G, double ρ, double α, double DampingRatio)
            : base(id, Name, E, ν, G, ρ, α, DampingRatio) { }
        /// <summary>
        /// Hides SapMaterial.Parse, splitting the text on SAP_NDELIMITER.
        /// </summary>
        public static new SapMaterial Parse(string str) { return parseFields(str.Split(SAP_NDELIMITER.ToCharArray())); }
        internal override bool BakeToModel(cSapModel model, double LengthFactor, double ForceFactor, StructureAnalysisModel.BakeFactory bf)
        {
            double fy = 0, fu = 0, eFy = 0, eFu = 0;
            double strainAtHardening = 0, strainAtMaxStress = 0, strainAtRupture = 0, finalSlope = 0;
            int ssType = 0, ssHysType = 0;
            if (model.PropMaterial.GetOSteel_1(m_Name, ref fy, ref fu, ref eFy, ref eFu, ref ssType, ref ssHysType, ref strainAtHardening, ref strainAtMaxStress, ref strainAtRupture, ref finalSlope, 0) == 0)
                return true;
            int col = ggBasic.ToRGB(m_Color);
            model.PropMaterial.SetMaterial(m_Name, SAP2000v1.eMatType.Steel, col, mDescription, "");
            // The modulus is multiplied by ForceFactor and divided twice by LengthFactor, e.g. 200
            // * 2 / 4 / 4 = 25.
            model.PropMaterial.SetMPIsotropic(m_Name, mElasticModulus * ForceFactor / LengthFactor / LengthFactor, mPoisson, mThermalCoeff, 0);
            // Density is passed without any factor, with mode 2.
            model.PropMaterial.SetWeightAndMass(m_Name, 2, mDensity, 0);
            return true;
        }
        public static SapMaterial parseFields(string[] fields)
        {
            string nm = fields[0];
            return null;
        }
    }
}
