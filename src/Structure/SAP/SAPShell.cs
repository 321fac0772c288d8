/*
 * Turns a shell area property into calls on the analysis program's area-property interface. A
 * plain shell is defined by one material and thickness; a layered one by its list of layers, whose
 * thicknesses are summed at construction. AddToModel writes the shell first, then its layers,
 * modifiers and design settings, so each later call names a property that already exists. Only the
 * shell and layer calls decide the result it returns.
 */
using System.Collections.Generic;
using System.Drawing;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Shell area property, plain or layered, with optional stiffness modifiers and concrete
    /// design settings.
    /// </summary>
    public class SAPShell : SAPAreaProp
    {
        /// <summary>
        /// Stiffness, mass and weight modifiers of a shell, in the order the analysis program takes them.
        /// </summary>
        public class PROP_SHELL_MOD
        {
            /// <summary>
            /// Every factor defaults to 1, so a new modifier object leaves each stiffness, mass and
            /// weight unchanged.
            /// </summary>
            public double mMembraneXF = 1, mMembraneYF = 1, mMembraneXYF = 1;
            public double mBendingXM = 1, mBendingYM = 1, mBendingXYM = 1;
            public double mShearXV = 1, mShearYV = 1;
            public double mMassPerArea = 1, mWeightPerArea = 1;
            public PROP_SHELL_MOD() { }
            public PROP_SHELL_MOD(double f11, double f22, double f12, double m11, double m22, double m12, double v13, double v23, double mass, double weight)
            {
                mMembraneXF = f11; mMembraneYF = f22; mMembraneXYF = f12;
                mBendingXM = m11; mBendingYM = m22; mBendingXYM = m12;
                mShearXV = v13; mShearYV = v23;
                mMassPerArea = mass; mWeightPerArea = weight;
            }
            internal double[] ToArray()
            {
                // The array order is fixed: membrane, bending, shear, then mass and weight, ten
                // values in all.
                return new double[] { mMembraneXF, mMembraneYF, mMembraneXYF, mBendingXM, mBendingYM, mBendingXYM, mShearXV, mShearYV, mMassPerArea, mWeightPerArea };
            }
            public override string ToString()
            {
                return "Shell Modifiers " + string.Join(",", ToArray());
            }
        }
        /// <summary>
        /// Concrete shell design: rebar material, layout and the covers when two layers are used.
        /// </summary>
        public class ShellDesign
        {
            // Numbered as the component's menu lists them; the program numbers the two-direction layout 2.
            public enum LayoutOptions { Default = 0, CoveredInTwoDirections = 1 }
            public string Material = "";
            public LayoutOptions Layout = LayoutOptions.Default;
            /// <summary>
            /// Set only by the constructor that takes covers, which also selects the two-direction
            /// layout; otherwise they stay 0 but are still sent.
            /// </summary>
            public double CoverTop1, CoverTop2, CoverBot1, CoverBot2;
            public ShellDesign() { }
            public ShellDesign(string material, LayoutOptions layout)
            {
                Material = material;
                Layout = layout;
            }
            public ShellDesign(string material, double coverTop1, double coverTop2, double coverBot1, double coverBot2)
            {
                Material = material;
                Layout = LayoutOptions.CoveredInTwoDirections;
                CoverTop1 = coverTop1; CoverTop2 = coverTop2;
                CoverBot1 = coverBot1; CoverBot2 = coverBot2;
            }
            public override string ToString()
            {
                return "Shell Design " + Material + " " + Layout.ToString();
            }
        }
        internal ShellType mType = ShellType.Shell;
        internal bool mDrillingDOF = false;
        /// <summary>
        /// Scaled and sent beside the membrane thickness; 0 unless a constructor sets it.
        /// </summary>
        internal double mBendingThickness = 0;
        internal PROP_SHELL_MOD mModifier = null;
        /// <summary>
        /// Null for a plain shell; AddToModel writes layers only when this list holds at least one.
        /// </summary>
        internal List<SapShellMaterialLayer> mLayers = null;
        public ShellDesign mShellDesign = null;

        internal SAPShell(int id, string name) : base(id, name) { }
        public SAPShell(string name, ShellType type, bool drill, StructMaterial material, double angle, double thickness, double bending, Color color, PROP_SHELL_MOD mod)
            : this(0, name, type, drill, material == null ? "" : material.Name, angle, thickness, bending, color, mod)
        {
            // A null material gives an empty material name and leaves mMatIndex as the base set
            // it.
            if (material != null)
                mMatIndex = material.mId;
        }
        public SAPShell(int id, string name, ShellType type, bool drill, string material, double angle, double thickness, double bending, Color color, PROP_SHELL_MOD mod)
            : base(id, name)
        {
            mType = type;
            mDrillingDOF = drill;
            mMaterial = material;
            mMaterialAngle = angle;
            mThickness = thickness;
            mBendingThickness = bending;
            m_Color = color;
            mModifier = mod;
        }
        public SAPShell(string name, List<SapShellMaterialLayer> layers, Color color, PROP_SHELL_MOD mod)
            : base(0, name)
        {
            mType = ShellType.ShellLayered;
            mLayers = layers;
            m_Color = color;
            mModifier = mod;
            // The total thickness is the sum of the layer thicknesses, e.g. 0.02 + 0.2 + 0.02
            // gives 0.24; an empty list gives 0 and a null list throws.
            foreach (SapShellMaterialLayer l in layers)
                mThickness += l.Thickness;
        }
        /// <summary>
        /// Writes the shell, its layers, modifiers and design settings. Lengths are multiplied by scale.
        /// </summary>
        internal override bool AddToModel(cSapModel sap, double scale, double unit)
        {
            cPropArea pa = sap.PropArea;
            // Shell is sent as type 1 and ShellLayered as 6; any other type goes as its own enum
            // value. An empty colour goes as -1.
            int ret = pa.SetShell_1(Name, mType == ShellType.Shell ? 1 : mType == ShellType.ShellLayered ? 6 : (int)mType, mDrillingDOF, MaterialName(), mMaterialAngle, mThickness * scale, mBendingThickness * scale, m_Color.IsEmpty ? -1 : ggBasic.ToRGB(m_Color), "", "");
            if (mLayers != null && mLayers.Count > 0)
            {
                int n = mLayers.Count;
                string[] names = new string[n], mats = new string[n];
                double[] dist = new double[n], thick = new double[n], angles = new double[n];
                int[] types = new int[n], ips = new int[n], s11 = new int[n], s22 = new int[n], s12 = new int[n];
                for (int i = 0; i < n; i++)
                {
                    SapShellMaterialLayer l = mLayers[i];
                    names[i] = l.Name; mats[i] = l.Material;
                    // Distances and thicknesses are lengths and are scaled; material angles are
                    // not.
                    dist[i] = l.Distance * scale; thick[i] = l.Thickness * scale; angles[i] = l.MaterialAngle;
                    types[i] = (int)l.Type; ips[i] = l.NumIntegrationPoints;
                    // The layer behaviour enums count from 0 and the program counts from 1, so the
                    // first enum value goes as 1.
                    s11[i] = (int)l.S11 + 1; s22[i] = (int)l.S22 + 1; s12[i] = (int)l.S12 + 1;
                }
                // This overwrites ret, so for a layered shell the layer call's result decides
                // success.
                ret = pa.SetShellLayer_1(Name, ref n, ref names, ref dist, ref thick, ref types, ref ips, ref mats, ref angles, ref s11, ref s22, ref s12);
            }
            if (mModifier != null)
            {
                double[] mods = mModifier.ToArray();
                // The result of the modifier call is not checked.
                pa.SetModifiers(Name, ref mods);
            }
            if (mShellDesign != null)
            {
                ShellDesign d = mShellDesign;
                // CoveredInTwoDirections is sent as 2 and Default as 0; the covers are lengths and
                // are scaled.
                pa.SetShellDesign(Name, d.Material, d.Layout == ShellDesign.LayoutOptions.CoveredInTwoDirections ? 2 : 0, d.CoverTop1 * scale, d.CoverTop2 * scale, d.CoverBot1 * scale, d.CoverBot2 * scale);
            }
            if (ret != 0)
                ggBasic.printMessage("Failed to add shell property " + Name);
            return ret == 0;
        }
        public override string ToString()
        {
            return "Shell " + Name + " " + mType.ToString() + " t=" + mThickness.ToString(ggBasic.niDOT);
        }
    }
}
