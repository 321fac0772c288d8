/*
 * Writes an orthotropic material to the analysis program. It first creates the material by name
 * with its colour and description, then sets the three moduli, Poisson's ratios, thermal
 * coefficients and shear moduli, and then its mass.
 */
using System.Drawing;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Orthotropic material: moduli, Poisson's ratios, thermal coefficients and shear moduli per
    /// axis.
    /// </summary>
    public class SapMaterialOrtho : SapMaterial
    {
        internal double[] mE, mU, mA, mGs;

        public SapMaterialOrtho(int id, string name, double e1, double e2, double e3, double u12, double u13, double u23, double ρ, double a1, double a2, double a3, double g12, double g13, double g23)
            : base(id, name, e1, u12, g12, ρ, a1, 0)
        {
            mE = new double[] { e1, e2, e3 };
            mU = new double[] { u12, u13, u23 };
            mA = new double[] { a1, a2, a3 };
            mGs = new double[] { g12, g13, g23 };
        }
        public Color Color { get { return m_Color; } set { m_Color = value; } }
        internal override bool BakeToModel(cSapModel model, double LengthFactor, double ForceFactor, StructureAnalysisModel.BakeFactory bf)
        {
            // The stress scale comes from the force and length factors: ForceFactor 1 and
            // LengthFactor 1000 give 1e-6.
            double stress = ForceFactor / LengthFactor / LengthFactor;
            int ret = model.PropMaterial.SetMaterial(m_Name, eMatType.NoDesign, m_Color.IsEmpty ? -1 : ggBasic.ToRGB(m_Color), mDescription, "");
            // Moduli and shear moduli are scaled as stresses; ratios and thermal coefficients are
            // sent as unscaled copies.
            double[] e = { mE[0] * stress, mE[1] * stress, mE[2] * stress }, u = (double[])mU.Clone(), a = (double[])mA.Clone(), g = { mGs[0] * stress, mGs[1] * stress, mGs[2] * stress };
            model.PropMaterial.SetMPOrthotropic(m_Name, ref e, ref u, ref a, ref g, 0);
            // Density is scaled by the stress factor divided by the square of the length factor,
            // which gives 1e-12 for the factors above; only the first call's result is returned.
            model.PropMaterial.SetWeightAndMass(m_Name, 2, mDensity * stress / LengthFactor / LengthFactor, 0);
            return ret == 0;
        }
    }
}
