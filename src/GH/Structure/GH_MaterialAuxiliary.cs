/*
 * Grasshopper components that build structural material objects for the SAP-based structure model,
 * plus two persistent parameters that let a user pick a standard steel or rebar grade from a
 * canvas menu. The steel-parameters component converts MPa and kN/m3 inputs to SI units on a
 * SapMaterialParamsSteel and outputs it wrapped, ready to feed the Material Params input of the
 * elastic isotropic component. The creator components either build a SapMaterial from numeric
 * inputs or ask pelnoVan to allocate a standard grade, then output the result as
 * GH_StructMaterial. Components that record allocations in mExistData hand each one back through
 * pelnoVan.releaseMaterial when their data is cleared. The parameter classes keep a snapshot of
 * their persistent value so that Escape in the menu can restore it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using Grasshopper;
using Grasshopper.GUI;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using GH_IO.Serialization;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Collects steel strengths, weight and stress-strain settings into a SapMaterialParamsSteel;
    /// it builds no material on its own and only feeds the user defined material component.
    /// </summary>
    public class ggMaterialParametersSteel :ggGHCompStructureAttributeMaterial
    {
        public ggMaterialParametersSteel() : base(ggGH.mPref + "MaterialParamsSteel", "ggMPSteel", "Generate Steel Material Parameters for input into the user defined Material Component.") { }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.secondary | GH_Exposure.obscure; }
        }

        /// <summary>
        /// Registration order fixes the indices that SolveInstance reads and that the pManager[n]
        /// lookups below rely on, so inserting an input shifts every later index.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The four strength inputs are entered in MPa and scaled to pascals in SolveInstance.
            pManager.AddNumberParameter("Fy", "Fy", "The minimum yield stress MPa", GH_ParamAccess.item, 248);
            pManager.AddNumberParameter("Fu", "Fu", "The minimum tensile stress. MPa", GH_ParamAccess.item, 399);
            pManager.AddNumberParameter("EFy", "EFy", "The expected yield stress. MPa", GH_ParamAccess.item, 372);
            pManager.AddNumberParameter("EFu", "EFu", "The expected tensile stress. MPa", GH_ParamAccess.item, 439);
            // Input 5 is read only when this flag is true; otherwise the material keeps whatever
            // the params constructor derives for the false case.
            pManager.AddBooleanParameter("Set by Weight", "W", "Set the Material by Weight Density, rather than Mass Density", GH_ParamAccess.item, false);
            // Weight has no default, so it holds data only when wired or set by the user.
            pManager.AddNumberParameter("Weight", "W", "The Weight of the material kN/m3", GH_ParamAccess.item);

            // The enum names supply both the description text and the value list on the integer
            // parameter; the chosen integer is cast straight to the enum, so the default 1 selects
            // the member whose underlying value is 1.
            string[] sNames = Enum.GetNames(typeof(SapMaterialParamsSteel.SSType));
            pManager.AddIntegerParameter("SS Curve Type", "SC", "The stress-strain curve type: " + ggGHBasic.summarizeEnum(sNames), GH_ParamAccess.item, 1);
            // Index 6 is the SS Curve Type input added on the line above; the cast to
            // Param_Integer depends on AddIntegerParameter creating that type.
            ggGHBasic.setIntParameterWithEnum(pManager[6] as Param_Integer, sNames);
            sNames = Enum.GetNames(typeof(SapMaterialParamsSteel.HysType));
            // Index 7 is this hysteresis input, so the setIntParameterWithEnum call below must
            // follow this registration.
            pManager.AddIntegerParameter("HysS Curve Type", "SC", "The stress-strain hysteresis type: " + ggGHBasic.summarizeEnum(sNames), GH_ParamAccess.item, 1);
            ggGHBasic.setIntParameterWithEnum(pManager[7] as Param_Integer, sNames);
            pManager.AddNumberParameter("Strain at Hardening", "H", "This item applies only when parametric stress-strain curves are used and when UseCaltransSSDefaults is False. It is the strain at the onset of strain hardening", GH_ParamAccess.item, 0.02);
            pManager.AddNumberParameter("Strain at Max Stress", "S", "This item applies only when parametric stress-strain curves are used and when UseCaltransSSDefaults is False. It is the ultimate strain capacity. This item must be larger than the StrainAtHardening item", GH_ParamAccess.item, 0.14 );
            pManager.AddNumberParameter("Strain at Rupture", "R", "This item applies only when parametric stress-strain curves are used and when UseCaltransSSDefaults is False. It is the ultimate strain capacity. This item must be larger than the StrainAtHardening item", GH_ParamAccess.item, 0.20);
            // A negative multiplier gives a descending final branch; the default -0.01 makes that
            // slope -1% of E.
            pManager.AddNumberParameter("Final Slope", "S", "This item applies only to parametric stress-strain curves. It is a multiplier on the material modulus of elasticity, E. This value multiplied times E gives the final slope of the curve.", GH_ParamAccess.item, -0.01);

            // Marks EFy, Set by Weight, Weight, Strain at Max Stress and Strain at Rupture
            // optional; the remaining inputs stay required, so the component does not solve while
            // any of them lacks data.
            pManager[2].Optional = pManager[4].Optional = pManager[5].Optional = pManager[9].Optional = pManager[10].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Material Params", "M", "Structural Material Params. Wire into a User defined Material Component to Set Material Type", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These fallbacks apply only when GetData yields nothing; an input left at its
            // registered default still supplies that default (248, 399, 372, 439), not these
            // numbers.
            double dFy = 415, dFu = 620, dEFy = 455, dEFu = 680;
            bool bSetbyWeight = false;
            double dWeight = 0;
            DA.GetData(0, ref dFy);
            DA.GetData(1, ref dFu);
            DA.GetData(2, ref dEFy);
            DA.GetData(3, ref dEFu);
            DA.GetData(4, ref bSetbyWeight);

            // Multiplying by 10^6 turns MPa into pascals, e.g. Fy 248 becomes 2.48e8 Pa.
            SapMaterialParamsSteel p = new SapMaterialParamsSteel(dFy * Math.Pow(10,6), dFu * Math.Pow(10, 6), dEFy * Math.Pow(10, 6), dEFu * Math.Pow(10, 6), bSetbyWeight);
            // Weight is applied only when the flag is true and input 5 actually has data; ×1000
            // turns kN/m3 into N/m3, e.g. 77 becomes 77000.
            if(bSetbyWeight)
                if (DA.GetData(5, ref dWeight))
                    p.mWeight = dWeight * 1000;

            // assignments
            int iTemp = 0;
            // iTemp is shared by both enum reads, so if input 7 supplies nothing, the hysteresis
            // type is taken from the integer read for the curve type.
            DA.GetData(6, ref iTemp);
            // Casting an int to an enum does not check range in C#; an integer with no named
            // member is stored as an unnamed enum value rather than throwing.
            try {p.mSSType = (SapMaterialParamsSteel.SSType)iTemp;}
            catch (Exception) { }
            DA.GetData(7, ref iTemp);
            try {p.mHysType = (SapMaterialParamsSteel.HysType)iTemp;}
            catch (Exception) { }
            // The strain and slope values are written straight into the params fields by ref, so
            // an input without data leaves the value set by the params constructor.
            DA.GetData(8, ref p.mStrainAtHardening);
            DA.GetData(9, ref p.mStrainAtMaxStress);
            DA.GetData(10, ref p.mStrainAtRupture);
            DA.GetData(11, ref p.mFinalSlope);

            // Wrapping in GH_MaterialParams lets the generic output carry the params into the
            // Material Params input of ggCreateEIMaterial.
            GH_MaterialParams gh = new GH_MaterialParams(p);
            DA.SetData(0, gh);
        }
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{45FCBAB4-10C9-422A-9262-AEEE0448F8F7}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.rhMaterial; } }
    }


    /// <summary>
    /// Builds an elastic isotropic SapMaterial from name, stiffness, density, thermal and damping
    /// inputs, optionally carrying steel or other params, and registers it with pelnoVan.
    /// </summary>
    public class ggCreateEIMaterial : ggGHCompStructureAttributeMaterial
    {
        public ggCreateEIMaterial() : base(ggGH.mPref + "Material Create-ElasticIsotropic", "ggEIM", "Create Elastic Isotropic Material") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddTextParameter("Desc", "D", "Desc", GH_ParamAccess.item, "");
            pManager.AddNumberParameter("Elastic Modulus", "E", "Elastic Modulus Pascal", GH_ParamAccess.item, ZenviNia.Structure.SAP.SapMaterial.cdDefaultE);
            pManager.AddNumberParameter("Poisson's Ratio", "ν", "Poisson's Ratio", GH_ParamAccess.item, 0.3);
            pManager.AddNumberParameter("Shear Modulus", "G", "Shear Modulus Pascal, 0 autocalc G = E /(2*1+ν)", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Density", "ρ", "Density kg/m3", GH_ParamAccess.item, 7850);
            pManager.AddNumberParameter("Coefficient of Thermal expansion", "α", "Coefficient of Thermal expansion / degree celsius", GH_ParamAccess.item, 1.2e-5);
            pManager.AddNumberParameter("Damping Ratio", "%", "Damping Ratio", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Material Params", "P", "Material Parameters. Provide appropriate material Parameters to set Material Type and advanced Analysis and Design Characteristics.", GH_ParamAccess.item);
            pManager[8].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item); }
        /// <summary>
        /// Each material allocated by earlier solves is released through pelnoVan before the list
        /// is emptied and base data is cleared, so no handle remains in mExistData afterwards.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMaterial(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // When input 8 is not wired this empty wrapper stays in place, and its Value is what
            // reaches the SapMaterial constructor.
            GH_MaterialParams matParam = new GH_MaterialParams();
            string sName = null, sDesc = null;
            double dE = 0, dNu = 0, dG = 0, dA = 0, dRho = 0, dDamping = 0;
            // Name is the only input without a default; without it nothing is read, allocated or
            // output.
            if (DA.GetData(0, ref sName))
            {
                DA.GetData(1, ref sDesc);
                DA.GetData(2, ref dE);
                DA.GetData(3, ref dNu);
                // G is derived first from E and ν so that a G input without data still leaves a
                // sensible value, e.g. E = 2.0e11 Pa, ν = 0.3 gives G = 2.0e11 / 2.6 ≈ 7.69e10 Pa.
                dG = dE / (2.0 * (1 + dNu));
                DA.GetData(4, ref dG);
                // The registered default of 0 means autocalculate, so G is recomputed from E and
                // ν; a nonzero input is used unchanged.
                if (dG == 0)
                    dG = dE / (2.0 * (1 + dNu));
                DA.GetData(5, ref dRho);
                DA.GetData(6, ref dA);
                DA.GetData(7, ref dDamping);
                DA.GetData(8, ref matParam);
                // Argument order follows the constructor: id 0, name, E, ν, G, density, thermal
                // coefficient, damping, then the params value.
                SapMaterial m = new SapMaterial(0, sName, dE, dNu, dG, dRho, dA, dDamping, matParam.Value);
                m.Description = sDesc;
                // The handle returned by allocateMaterial is kept so ClearData can release it; the
                // output wraps the SapMaterial itself, not the handle.
                mExistData.Add(pelnoVan.allocateMaterial(m, false));
                GH_StructMaterial m_gh = new GH_StructMaterial(m);
                DA.SetData(0, m_gh);
            }
        }
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{07F8600F-8842-470C-8B5D-B64E385DDC66}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.rhMaterial; } }
    }

    /// <summary>
    /// Hidden variant of the elastic isotropic creator with no Material Params input; it still
    /// allocates and releases materials in the same way.
    /// </summary>
    public class ggCreateEIMaterialSS_OBSOLETE : ggGHCompStructureAttributes
    {
        public ggCreateEIMaterialSS_OBSOLETE() : base(ggGH.mPref + "Material Create-ElasticIsotropic", "ggEIM", "Create Elastic Isotropic Material") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddTextParameter("Desc", "D", "Desc", GH_ParamAccess.item, "");
            // Defaults to 2.05e11 Pa for E, where the current component uses
            // SapMaterial.cdDefaultE.
            pManager.AddNumberParameter("Elastic Modulus Pa", "E", "Elastic Modulus Pascal", GH_ParamAccess.item, 2.05e11);
            pManager.AddNumberParameter("Poisson's Ratio", "ν", "Poisson's Ratio", GH_ParamAccess.item, 0.3);
            pManager.AddNumberParameter("Shear Modulus Pa", "G", "Shear Modulus Pascal, 0 autocalc G = E /(2*1+ν)", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Density", "ρ", "Density kg/m3", GH_ParamAccess.item, 7850);
            pManager.AddNumberParameter("Coefficient of Thermal expansion", "α", "Coefficient of Thermal expansion / degree celsius", GH_ParamAccess.item, 1.2e-5);
            pManager.AddNumberParameter("Damping Ratio", "%", "Damping Ratio", GH_ParamAccess.item, 0);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item); }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMaterial(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sName = null, sDesc = null;
            double dE = 0, dNu = 0, dG = 0, dA = 0, dRho = 0, dDamping = 0;
            if (DA.GetData(0, ref sName))
            {
                DA.GetData(1, ref sDesc);
                DA.GetData(2, ref dE);
                DA.GetData(3, ref dNu);
                // Same shear modulus rule as the current component: the precomputed value survives
                // an empty input, and an input of 0 forces recomputation from E and ν.
                dG = dE / (2.0 * (1.0 + dNu));
                DA.GetData(4, ref dG);
                if (dG == 0)
                    dG = dE / (2.0 * (1 + dNu));
                DA.GetData(5, ref dRho);
                DA.GetData(6, ref dA);
                DA.GetData(7, ref dDamping);
                // The constructor overload without params is used, so the material carries no
                // extra type information.
                SapMaterial m = new SapMaterial(0, sName, dE, dNu, dG, dRho, dA, dDamping);
                m.Description = sDesc;
                mExistData.Add(pelnoVan.allocateMaterial(m, false));
                GH_StructMaterial m_gh = new GH_StructMaterial(m);
                DA.SetData(0, m_gh);
            }
        }
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{5190868c-e558-4ff0-bc68-1c27613102db}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.rhMaterial; } }
    }

    /// <summary>
    /// Shared base for the standard-material creators; its only logic is the ClearData override
    /// that releases each entry in mExistData before base clearing.
    /// </summary>
    public abstract class ggCreateSAPMaterialBase : ggGHCompStructureAttributeMaterial, ggGHFirstSolve
    {
        protected ggCreateSAPMaterialBase(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription) { }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMaterial(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
    /// <summary>
    /// Hidden component that turns a standard steel selection into a GH_StructMaterial via
    /// pelnoVan.allocateSteel.
    /// </summary>
    public class ggCreateSteel_OBSOLETE : ggCreateSAPMaterialBase
    {
        public ggCreateSteel_OBSOLETE() : base(ggGH.mPref + "Material Std-Steel", "ggSteel", "Create Structural Steel") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Seeding persistent data with a default GH_StdSteel means the input has a value even
            // when nothing is wired, so SolveInstance runs straight away.
            ParamStructStandardSteel p = new ParamStructStandardSteel();
            p.SetPersistentData(new GH_StdSteel());
            pManager.AddParameter(p, "Standard Steel", "S", "Standard Structure Steel", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StdSteel val = null;
            // Output is produced only when the input yields a GH_StdSteel; its Value is passed to
            // the allocator unchanged.
            if (DA.GetData(0, ref val))
                DA.SetData(0, new GH_StructMaterial( pelnoVan.allocateSteel( val.Value)));
        }
        public override Guid ComponentGuid { get { return new Guid("{3C13AFA7-5BE8-4be2-9B2E-000D98D83FAB}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.rhMaterial; } }
    }

    /// <summary>
    /// Hidden component that allocates a standard rebar material from the selection held by
    /// ParamStructStandardRebar.
    /// </summary>
    public class ggCreateRebar_OBSOLETE : ggCreateSAPMaterialBase
    {
        public ggCreateRebar_OBSOLETE() : base(ggGH.mPref + "Material Std-Rebar", "ggRebar", "Create Structural Rebar") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            ParamStructStandardRebar p = new ParamStructStandardRebar();
            // A default GH_StdRebar as persistent data lets the component solve without a wired
            // input.
            p.SetPersistentData(new GH_StdRebar());
            pManager.AddParameter(p, "Standard Structure Rebar", "R", "Standard Structure Rebar", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StdRebar val = null;
            if (DA.GetData(0, ref val))
            {
                // allocateRebar may return null for a grade it does not handle; that case yields
                // an error message and leaves the output empty.
                StructMaterial mat = pelnoVan.allocateRebar(val.Value);
                if (mat != null)
                    DA.SetData(0, new GH_StructMaterial(mat));
                else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized material, please contact Robin");
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{BEB2CF8E-4ADD-4037-959C-66CEB60EB7AA}"); } }
    }

    /// <summary>
    /// Hidden component that allocates a standard tendon material in the same way as the rebar
    /// creator.
    /// </summary>
    public class ggCreateTendonMaterial_OBSOLETE : ggCreateSAPMaterialBase
    {
        public ggCreateTendonMaterial_OBSOLETE() : base(ggGH.mPref + "Material Std-Tendon", "ggTend", "Create Structural Tendon") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            ParamStructStandardTendon p = new ParamStructStandardTendon();
            p.SetPersistentData(new GH_StdTendon());
            pManager.AddParameter(p, "Standard Structure Tendon", "S", "Standard Structure Tendon", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StdTendon val = null;
            if (DA.GetData(0, ref val))
            {
                // A null from allocateTendon is reported as an error and produces no output.
                StructMaterial mat = pelnoVan.allocateTendon(val.Value);
                if (mat != null)
                    DA.SetData(0, new GH_StructMaterial(mat));
                else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized material, please contact Robin");
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{BA85B5F6-8675-40c7-ADBB-1DD65AB238B3}"); } }
    }


    /// <summary>
    /// Hidden concrete creator; it derives from ggGHCompStructureAttributes rather than
    /// ggCreateSAPMaterialBase, so it has no ClearData release logic of its own.
    /// </summary>
    public class ggCreateConcrete_OBSOLETE : ggGHCompStructureAttributes
    {
        public ggCreateConcrete_OBSOLETE() : base(ggGH.mPref + "Material Std-Concrete", "ggConc", "Create Structural Concrete") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            ParamStructStandardConcrete p = new ParamStructStandardConcrete();
            // The default GH_StdConcrete persistent value lets the component solve unwired.
            p.SetPersistentData(new GH_StdConcrete());
            pManager.AddParameter(p, "Standard Concrete", "C", "Standard Concrete", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StdConcrete val = null;
            if (DA.GetData(0, ref val))
                DA.SetData(0, new GH_StructMaterial(pelnoVan.allocateConcrete(val.Value)));
        }
        public override Guid ComponentGuid { get { return new Guid("{C8AE3EB7-E797-429a-9E13-F135123D2E07}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.rhMaterial; } }
    }
#region User Data Params
    /// <summary>
    /// Persistent parameter holding one standard steel grade, edited through a custom control in
    /// its context menu instead of a prompt.
    /// </summary>
    public class ParamStructStandardSteel : GH_PersistentParam<GH_StdSteel>
    {
        /// <summary>
        /// Snapshot of the persistent data taken when the menu is built or opened; Escape restores
        /// from it.
        /// </summary>
        protected List<GH_StdSteel> m_old_options = new List<GH_StdSteel>();
        public ParamStructStandardSteel() : base(new GH_InstanceDescription("Standard Structure Steel", "N", "Standard Structure Steel", ggGH.mGHCat, ggGH.mGHSubCat + "Attributes")) { }

        public override Guid ComponentGuid { get { return new Guid("{820E6746-699D-4452-AB0E-0A28B1DF655E}"); } }
        protected override Bitmap Icon { get { return ZenviNia.Properties.Resources.NodeRestraint; } }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        #region GUI Access
        /// <summary>
        /// Builds the menu item with the steel picker, preloads the control with the current value,
        /// and takes a snapshot for undo on Escape.
        /// </summary>
        protected override System.Windows.Forms.ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            System.Windows.Forms.ToolStripMenuItem toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Steel");
            ZenviNia.Forms.StructureStandardSteelUI control = new ZenviNia.Forms.StructureStandardSteelUI();

            //if it's got something, get it - you can use First as we're single value (second value is ignored)
            if (PersistentData.DataCount == 1)
                control.setArgs(PersistentData.get_FirstItem(true).Value);
            else
                control.setArgs(SapMaterial.SapMaterialStdSteel.EN10025GradeS355);

            //backup old options
            m_old_options = new List<GH_StdSteel>();
            foreach (GH_StdSteel strng in PersistentData)
                m_old_options.Add(strng);

            // Key presses inside the embedded control are routed to Menu_LoftOptionsKeyDown, which
            // commits or restores the value.
            Menu_AppendCustomItem(toolStripMenuItem.DropDown, (System.Windows.Forms.Control)control, new GH_MenuCustomControl.KeyDownEventHandler(Menu_LoftOptionsKeyDown), true);
            // The snapshot is dropped on close and taken again when the menu reopens.
            toolStripMenuItem.DropDownClosed += Menu_LoftOptionsClosed;
            toolStripMenuItem.DropDownOpening += (sd, ev) =>
            {
                m_old_options = new List<GH_StdSteel>();
                foreach (GH_StdSteel o in PersistentData)
                    m_old_options.Add(o);
            };

            return toolStripMenuItem;
        }
        /// <summary>
        /// Emptying the snapshot on close means Escape after closing restores nothing until
        /// DropDownOpening takes a fresh one.
        /// </summary>
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            m_old_options.Clear();
        }
        /// <summary>
        /// Setting multiple values by prompt is refused, and a single prompt just supplies a
        /// default GH_StdSteel, so the menu control is the real editor.
        /// </summary>
        protected override GH_GetterResult Prompt_Plural(ref List<GH_StdSteel> values) { return GH_GetterResult.cancel; }
        protected override GH_GetterResult Prompt_Singular(ref GH_StdSteel value) { value = new GH_StdSteel(); return GH_GetterResult.success; }
        #endregion
        #region Menu Callbacks
        /// <summary>
        /// Enter commits the control's selection; Escape or Cancel puts back the snapshot; other
        /// keys change nothing.
        /// </summary>
        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Enter:
                    // Clearing before appending keeps the parameter at exactly one value, which
                    // the DataCount == 1 check in the menu builder expects.
                    PersistentData.Clear();
                    PersistentData.Append(new GH_StdSteel(((ZenviNia.Forms.StructureStandardSteelUI)(sender.Control)).getArgs()));
                    // Expiring with recompute true pushes the new grade downstream to the material
                    // components immediately.
                    this.ExpireSolution(true);
                    break;
                case System.Windows.Forms.Keys.Escape:
                case System.Windows.Forms.Keys.Cancel:
                    // The snapshot replaces the current data even if it is empty, in which case
                    // the parameter ends with no value.
                    PersistentData.Clear();
                    if (m_old_options != null)
                        PersistentData.AppendRange(m_old_options);
                    this.ExpireSolution(true);

                    break;
            }
        }
        #endregion//CallBacks
    }

    /// <summary>
    /// Rebar counterpart of ParamStructStandardSteel with the same snapshot, commit and restore
    /// flow.
    /// </summary>
    public class ParamStructStandardRebar : GH_PersistentParam<GH_StdRebar>
    {
        /// <summary>
        /// Holds the rebar data to restore on Escape; refilled each time the menu is built or
        /// opened.
        /// </summary>
        protected List<GH_StdRebar> m_old_options = new List<GH_StdRebar>();
        public ParamStructStandardRebar() : base(new GH_InstanceDescription("Standard Structure Rebar", "N", "Standard Structure Rebar", ggGH.mGHCat, ggGH.mGHSubCat + "Attributes")) { }

        public override Guid ComponentGuid { get { return new Guid("{2DD0C7EF-3027-40ec-93BB-1FBA12426863}"); } }
        protected override Bitmap Icon { get { return ZenviNia.Properties.Resources.NodeRestraint; } }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        #region GUI Access
        /// <summary>
        /// Builds the rebar picker menu item, preloading the control with the single current value
        /// or A615GR60_Bar otherwise.
        /// </summary>
        protected override System.Windows.Forms.ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            System.Windows.Forms.ToolStripMenuItem toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Steel");
            ZenviNia.Forms.StructureStandardRebarUI control = new ZenviNia.Forms.StructureStandardRebarUI();

            //if it's got something, get it - you can use First as we're single value (second value is ignored)
            if (PersistentData.DataCount == 1)
                control.setArgs(PersistentData.get_FirstItem(true).Value);
            else
                control.setArgs(SapMaterial.SapMaterialStdRebar.A615GR60_Bar);

            //backup old options
            m_old_options = new List<GH_StdRebar>();
            // The snapshot is a separate list of the current items, independent of later edits to
            // PersistentData.
            foreach (GH_StdRebar strng in PersistentData)
                m_old_options.Add(strng);

            // Key handling for the embedded rebar control goes through Menu_LoftOptionsKeyDown.
            Menu_AppendCustomItem(toolStripMenuItem.DropDown, (System.Windows.Forms.Control)control, new GH_MenuCustomControl.KeyDownEventHandler(Menu_LoftOptionsKeyDown), true);
            toolStripMenuItem.DropDownClosed += Menu_LoftOptionsClosed;
            // A fresh snapshot on each opening lets Escape restore the value present when the menu
            // was shown.
            toolStripMenuItem.DropDownOpening += (sd, ev) =>
            {
                m_old_options = new List<GH_StdRebar>();
                foreach (GH_StdRebar o in PersistentData)
                    m_old_options.Add(o);
            };

            return toolStripMenuItem;
        }
        /// <summary>
        /// Clearing the snapshot on close matches the steel parameter; a later restore has nothing
        /// to append until the menu reopens.
        /// </summary>
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            m_old_options.Clear();
        }

        /// <summary>
        /// Plural prompting is declined so the parameter never receives a list through the prompt
        /// path.
        /// </summary>
        protected override GH_GetterResult Prompt_Plural(ref List<GH_StdRebar> values) { return GH_GetterResult.cancel; }

        /// <summary>
        /// A singular prompt returns a default GH_StdRebar and reports success.
        /// </summary>
        protected override GH_GetterResult Prompt_Singular(ref GH_StdRebar value) { value = new GH_StdRebar(); return GH_GetterResult.success; }
        #endregion
        #region Menu Callbacks
        /// <summary>
        /// Enter replaces the data with the control's selection; Escape or Cancel restores the
        /// snapshot; both recompute the solution.
        /// </summary>
        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Enter:
                    // Clearing first keeps exactly one rebar value after the append.
                    PersistentData.Clear();
                    PersistentData.Append(new GH_StdRebar(((ZenviNia.Forms.StructureStandardRebarUI)(sender.Control)).getArgs()));
                    this.ExpireSolution(true);
                    break;
                case System.Windows.Forms.Keys.Escape:
                case System.Windows.Forms.Keys.Cancel:
                    // Restores the items captured when the menu opened, or leaves the parameter
                    // empty if the snapshot holds none.
                    PersistentData.Clear();
                    if (m_old_options != null)
                        PersistentData.AppendRange(m_old_options);
                    this.ExpireSolution(true);

                    break;
            }
        }
        #endregion//CallBacks
    }
#endregion
}
