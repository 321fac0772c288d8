using System;
using System.Collections.Generic;
using SAP2000v1;
using ZenviNia.Ifc;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Isotropic material: type, elastic modulus E (mElasticModulus), Poisson's ratio ν
    /// (mPoisson), mass density ρ (mDensity), thermal coefficient (mThermalCoeff), shear modulus G
    /// and yield stress Fy, in SI units.
    /// </summary>
    public class StructMaterial : StructObj
    {
        public enum MaterialTypes
        {
            UNDEF,
            STEEL,
            CONCRETE,
            ALUMINIUM
        }
        internal MaterialTypes mMaterialType = MaterialTypes.UNDEF;
        internal double mElasticModulus;
        internal double mPoisson;
        internal double mDensity;
        internal double mThermalCoeff;
        internal double mG;
        internal double mFy;
        /// <summary>
        /// True for a material of the analysis program's library, which need not be defined there.
        /// </summary>
        internal bool IsCatalouge;

        public StructMaterial() { }
        public StructMaterial(int id, string name) : base(id, name) { }

        public double E { get { return mElasticModulus; } set { mElasticModulus = value; } }
        public double ν { get { return mPoisson; } set { mPoisson = value; } }
        internal double mν { get { return mPoisson; } set { mPoisson = value; } }
        public double ρ { get { return mDensity; } set { mDensity = value; } }
        public double G { get { return mG; } set { mG = value; } }
        public double Fy { get { return mFy; } set { mFy = value; } }
        public double α { get { return mThermalCoeff; } set { mThermalCoeff = value; } }

        /// <summary>
        /// A new material of undefined type and no properties.
        /// </summary>
        public static StructMaterial Default()
        {
            return new StructMaterial(0, "");
        }

        /// <summary>
        /// Defines the material in the analysis program: type, isotropic properties (moduli scaled
        /// as stresses by unitFactor / scaleFactor²) and mass density (unitFactor / scaleFactor⁴). A
        /// material of the program's own kind bakes itself.
        /// </summary>
        internal bool AddToModel(cSapModel model, double scaleFactor, double unitFactor, StructureAnalysisModel.BakeFactory factory)
        {
            SapMaterial sm = this as SapMaterial;
            if (sm != null)
                return sm.BakeToModel(model, scaleFactor, unitFactor, factory);
            eMatType t = mMaterialType == MaterialTypes.STEEL ? eMatType.Steel : mMaterialType == MaterialTypes.CONCRETE ? eMatType.Concrete : mMaterialType == MaterialTypes.ALUMINIUM ? eMatType.Aluminum : eMatType.NoDesign;
            double stress = unitFactor / scaleFactor / scaleFactor;
            int ret = model.PropMaterial.SetMaterial(m_Name, t, m_Color.IsEmpty ? -1 : ggBasic.ToRGB(m_Color), "", Guid == System.Guid.Empty ? "" : Guid.ToString());
            model.PropMaterial.SetMPIsotropic(m_Name, mElasticModulus * stress, mPoisson, mThermalCoeff, 0);
            model.PropMaterial.SetWeightAndMass(m_Name, 2, mDensity * stress / scaleFactor / scaleFactor, 0);
            return ret == 0;
        }

        /// <summary>
        /// Reads a material record: "MAT", id, name, type, then E, ν, ρ, G, thermal coefficient and
        /// Fy as far as given. Null for any other record.
        /// </summary>
        internal static StructMaterial parseFields(List<string> f)
        {
            int id;
            if (f == null || f.Count < 3 || string.Compare(f[0], "MAT", true) != 0 || !int.TryParse(f[1], out id))
                return null;
            StructMaterial m = new StructMaterial(id, f[2]);
            if (f.Count > 3)
                Enum.TryParse(f[3], true, out m.mMaterialType);
            double[] v = new double[6];
            for (int i = 0; i < 6 && i + 4 < f.Count; i++)
                double.TryParse(f[i + 4], System.Globalization.NumberStyles.Float, ggBasic.ni, out v[i]);
            m.mElasticModulus = v[0]; m.mPoisson = v[1]; m.mDensity = v[2]; m.mG = v[3]; m.mThermalCoeff = v[4]; m.mFy = v[5];
            return m;
        }

        /// <summary>
        /// The IFC material of this name in the registry, made and registered when missing: a
        /// steel material when a yield stress is set, else a mechanical one.
        /// </summary>
        internal IfcMaterial createIfcMaterial(DatabaseIfc db, StructureModel.IfcObjectRegistry reg)
        {
            IfcMaterial m;
            if (reg.MaterialsByName.TryGetValue(Name, out m))
                return m;
            m = new IfcMaterial(db, Name);
            m.Category = mMaterialType.ToString();
            double g = mG < 1e-5 && mPoisson > -1 ? mElasticModulus / (2 * (1 + mPoisson)) : mG;
            if (mFy > 0)
                m.SetSteel(0, mElasticModulus, g, mPoisson, mThermalCoeff, mDensity, mFy, 0, 0, 0, 0, 0, new List<int>());
            else
                m.SetMechanical(0, mElasticModulus, g, mPoisson, mThermalCoeff, mDensity, new List<int>());
            reg.MaterialsByName[Name] = m;
            return m;
        }

        public override string ToString()
        {
            return "MAT " + mId.ToString() + " " + m_Name + " " + mMaterialType.ToString() + " " + mElasticModulus.ToString(ggBasic.ni) + " " + mPoisson.ToString(ggBasic.ni) + " " + mDensity.ToString(ggBasic.ni) + " " + mG.ToString(ggBasic.ni) + " " + mThermalCoeff.ToString(ggBasic.ni) + " " + mFy.ToString(ggBasic.ni);
        }
    }
}
