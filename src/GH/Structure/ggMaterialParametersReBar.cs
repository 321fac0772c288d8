/*
 * A Grasshopper component that turns rebar design inputs into a SapMaterialParamsRebar and outputs
 * it as GH_MaterialParams for a user-defined material component. The inputs are four strengths, a
 * weight option, stress-strain and hysteresis curve types, curve strains, final slope and a
 * Caltrans defaults flag. The four strengths go to the constructor converted from MPa to Pa. The
 * remaining values are written into the material's fields after construction. Every read tolerates
 * a missing value, so an output is produced on every solve.
 */
using System;



using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using System.Drawing;

using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.GGRhino;
using static ZenviNia.Structure.SAP.SapMaterialParamsRebar;

namespace ZenviNia.GH.Structure
{
    public class ggMaterialParametersReBar : ggGHCompStructureAttributeMaterial
    {
        public ggMaterialParametersReBar() : base(ggGH.mPref + "MaterialParamsRebar", "ggMPRB", "Generate Rebar Material Parameters for input into the user defined Material Component.") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary | GH_Exposure.obscure; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Fy", "Fy", "The minimum yield stress MPa", GH_ParamAccess.item, 415);
            pManager.AddNumberParameter("Fu", "Fu", "The minimum tensile stress. MPa", GH_ParamAccess.item, 620);
            pManager.AddNumberParameter("EFy", "EFy", "The expected yield stress. MPa", GH_ParamAccess.item, 455);
            pManager.AddNumberParameter("EFu", "EFu", "The expected tensile stress. MPa", GH_ParamAccess.item, 680);
            pManager.AddBooleanParameter("Set by Weight", "W", "Set the Material by Weight Desity, rather than Mass Density", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Weight", "W", "The Weight of the material kN/m3", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(SapMaterialParamsRebar.SSType));
            // The curve type is passed as the integer value of SSType and defaults to 1. The
            // hysteresis type below works the same way with HysType.
            pManager.AddIntegerParameter("SS Curve Type", "SC", "The stress-strain curve type: " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 1);
            ggGHBasic.setIntParameterWithEnum(pManager[6] as Grasshopper.Kernel.Parameters.Param_Integer, names);
            names = Enum.GetNames(typeof(SapMaterialParamsRebar.HysType));
            pManager.AddIntegerParameter("HysS Curve Type", "SC", "The stress-strain hysteresis type: " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 1);
            ggGHBasic.setIntParameterWithEnum(pManager[7] as Grasshopper.Kernel.Parameters.Param_Integer, names);

            pManager.AddNumberParameter("Strain at Hardening", "S", "This item applies only when parametric stress-strain curves are used and when UseCaltransSSDefaults is False. It is the strain at the onset of strain hardening", GH_ParamAccess.item, 0.01);
            pManager.AddNumberParameter("Strain Ultimate", "U", "This item applies only when parametric stress-strain curves are used and when UseCaltransSSDefaults is False. It is the ultimate strain capacity. This item must be larger than the StrainAtHardening item", GH_ParamAccess.item, 0.09);
            pManager.AddNumberParameter("Final Slope", "S", "This item applies only to parametric stress-strain curves. It is a multiplier on the material modulus of elasticity, E. This value multiplied times E gives the final slope of the curve.", GH_ParamAccess.item, -0.01);
            pManager.AddBooleanParameter("UseCaltransSSDefaults", "C", "If this item is True, the program uses Caltrans default controlling strain values, which are bar size dependent", GH_ParamAccess.item, false);

            // Apart from the weight, each optional input also carries a default. A missing weight
            // leaves whatever the constructor set.
            pManager[2].Optional = pManager[4].Optional = pManager[5].Optional = pManager[9].Optional = pManager[10].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Material Params", "M", "Structural Material Params. Wire into a User defined Material Component to Set Material Type", GH_ParamAccess.item); }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These locals repeat the input defaults, so a failed read still gives 415, 620, 455
            // and 680 MPa.
            double fy = 415, fu = 620, efy = 455, efu = 680, w = 0;
            bool setByWeight = false;
            DA.GetData(0, ref fy);
            DA.GetData(1, ref fu);
            DA.GetData(2, ref efy);
            DA.GetData(3, ref efu);
            DA.GetData(4, ref setByWeight);
            // Each stress is multiplied by 10^6 to go from MPa to Pa, so a yield of 415 becomes
            // 415,000,000.
            SapMaterialParamsRebar mat = new SapMaterialParamsRebar(fy * Math.Pow(10, 6), fu * Math.Pow(10, 6), efy * Math.Pow(10, 6), efu * Math.Pow(10, 6), setByWeight);
            // The weight is read only when setByWeight is true, and is converted from kN/m3 to
            // N/m3. For example, 78.5 becomes 78500.
            if (setByWeight && DA.GetData(5, ref w))
                mat.mWeight = w * 1000;
                // One variable serves both curve types. If input 7 yields nothing, the hysteresis
                // type takes the stress-strain value just read.
                int ssType = 0;
            DA.GetData(6, ref ssType);
            try { mat.mSSType = (SapMaterialParamsRebar.SSType)ssType; }
            catch (Exception) { }
            DA.GetData(7, ref ssType);
            try { mat.mHysType = (SapMaterialParamsRebar.HysType)ssType; }
            catch (Exception) { }
            // These reads write directly into the material's fields. Their defaults are 0.01,
            // 0.09, -0.01 and false.
            DA.GetData(8, ref mat.mStrainAtHardening);
            DA.GetData(9, ref mat.mStrainUltimate);
            DA.GetData(10, ref mat.mFinalSlope);
            DA.GetData(11, ref mat.mUseCaltransSSDefaults);
            GH_MaterialParams gh = new GH_MaterialParams(mat);
            DA.SetData(0, gh);
        }

        /// <summary>
        /// Defers entirely to the base serialization.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        public override Guid ComponentGuid { get { return new Guid("{3E1A2380-1F3C-406C-A24D-A91016731AC8}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.rhMaterial; } }
    }
}
