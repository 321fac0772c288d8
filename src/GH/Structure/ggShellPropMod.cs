/*
 * Builds two shell attribute objects from the SAPShell types: a set of ten modifiers and a
 * concrete rebar design. The modifier component reads each factor with a default of 1 and passes
 * all ten to SAPShell.PROP_SHELL_MOD in a fixed order. The design component needs a material and a
 * layout index. Only the CoveredInTwoDirections layout reads the four cover distances, which must
 * all be present and are multiplied by GGRhino.mScaleFromCAD before being stored. Other layouts
 * are built from the material name and the layout alone.
 */
using System;
using Grasshopper.Kernel;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggShellPropMod : ggGHCompStructureAttributes
    {
        public ggShellPropMod() : base(ggGH.mPref + "Shell Property Modifier", "ggSPM", "Create Shell Property Modifier") { }

        public override GH_Exposure Exposure => GH_Exposure.quinary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Inputs 0–9 are, in order, membrane f11, f22 and f12, bending m11, m22 and m12, shear
            // v13 and v23, then mass and weight. SolveInstance reads them back by these indices,
            // and each defaults to 1.
            pManager.AddNumberParameter("Membrane f11 Modifier", "f11", "Membrane f11 Modifier", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Membrane f22 Modifier", "f22", "Membrane f22 Modifier", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Membrane f12 Modifier", "f12", "Membrane f12 Modifier", GH_ParamAccess.item, 1);

            pManager.AddNumberParameter("Bending m11 Modifier", "m11", "Bending m11 Modifier", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Bending m22 Modifier", "m22", "Bending m22 Modifier", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Bending m12 Modifier", "m12", "Bending m12 Modifier", GH_ParamAccess.item, 1);

            pManager.AddNumberParameter("Shear v13 Modifier", "v13", "Shear v13 Modifier", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Shear v23 Modifier", "v23", "Shear v23 Modifier", GH_ParamAccess.item, 1);

            pManager.AddNumberParameter("Mass Modifier", "M", "Mass Modifier", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Weight Modifier", "W", "Weight Modifier", GH_ParamAccess.item, 1);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Shell Property Modifier", "M", "Shell Property Modifier", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Locals also start at 1, matching the registered defaults.
            double dF11Mod = 1, dF22Mod = 1, dF12Mod = 1;
            double dM11Mod = 1, dM22Mod = 1, dM12Mod = 1;
            double dV13Mod = 1, dV23Mod = 1;
            double dMassMod = 1, dWeightMod = 1;

            DA.GetData(0, ref dF11Mod);
            DA.GetData(1, ref dF22Mod);
            DA.GetData(2, ref dF12Mod);

            DA.GetData(3, ref dM11Mod);
            DA.GetData(4, ref dM22Mod);
            DA.GetData(5, ref dM12Mod);

            DA.GetData(6, ref dV13Mod);
            DA.GetData(7, ref dV23Mod);

            DA.GetData(8, ref dMassMod);
            DA.GetData(9, ref dWeightMod);
            // Argument order mirrors the input order; reordering either side would silently give a
            // factor to the wrong quantity.
            SAPShell.PROP_SHELL_MOD toMod = new SAPShell.PROP_SHELL_MOD(dF11Mod, dF22Mod, dF12Mod, dM11Mod, dM22Mod, dM12Mod, dV13Mod, dV23Mod, dMassMod, dWeightMod);
            DA.SetData(0, new GH_ShellPropMod(toMod));
        }
        public override Guid ComponentGuid => new Guid("{27599538-D012-452c-A621-FFDCD700A6F8}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.props;
    }


    /// <summary>
    /// Concrete design component for shells; the outcome depends on the layout chosen.
    /// </summary>
    public class ggShellDesign : ggGHCompStructureAttributes
    {
        public ggShellDesign() : base(ggGH.mPref + "Shell Design", "ggSD", "Create Shell Concrete Design") { }
        public override GH_Exposure Exposure => GH_Exposure.quinary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Material", "M", "Rebar Material", GH_ParamAccess.item);
            // Layout is entered as an integer. The LayoutOptions names are added to the input
            // description and are also passed to setIntParameterWithEnum for the same input.
            string[] ids = Enum.GetNames(typeof(SAPShell.ShellDesign.LayoutOptions));
            pManager.AddIntegerParameter("Layout", "L", "Rebar Layout " + ggGHBasic.summarizeEnum(ids), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Grasshopper.Kernel.Parameters.Param_Integer, ids);
            // The cover inputs are optional because only the two-direction layout reads them.
            pManager.AddNumberParameter("CoverTop1", "T", "Cover to centroid of steel Top Bar Direction 1", GH_ParamAccess.item);
            pManager.AddNumberParameter("CoverTop2", "T", "Cover to centroid of steel Top Bar Direction 2", GH_ParamAccess.item);
            pManager.AddNumberParameter("CoverBot1", "B", "Cover to centroid of steel Bottom Bar Direction 1", GH_ParamAccess.item);
            pManager.AddNumberParameter("CoverBot2", "B", "Cover to centroid of steel Bottom Bar Direction 2", GH_ParamAccess.item);
            pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Shell Design", "D", "Shell Design", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructMaterial mat = null;
            // If either the material or the layout cannot be read, the component sets no output
            // and adds no message.
            if (DA.GetData(0, ref mat))
            {
                int id = 0;
                if (DA.GetData(1, ref id))
                {
                    SAPShell.ShellDesign.LayoutOptions l = 0;
                    try
                    {
                        // The integer is taken as the enum's underlying value, so index 0 selects
                        // the LayoutOptions member whose value is 0.
                        l = (SAPShell.ShellDesign.LayoutOptions)id;
                    }
                    catch { }
                    SAPShell.ShellDesign sd = null;
                    if (l == SAPShell.ShellDesign.LayoutOptions.CoveredInTwoDirections)
                    {
                        double dCT1 = 0, dCT2 = 0, dCB1 = 0, dCB2 = 0;
                        // All four covers are required. The first missing one stops the remaining
                        // reads through short-circuiting and raises an error.
                        if (!DA.GetData(2, ref dCT1) || !DA.GetData(3, ref dCT2) || !DA.GetData(4, ref dCB1) || !DA.GetData(5, ref dCB2))
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Must provide all cover values");
                            return;
                        }
                        // Each cover is multiplied by mScaleFromCAD. For example, if the factor
                        // were 0.001, a top cover of 50 would be stored as 0.05.
                        double dScale = GGRhino.GGRhino.mScaleFromCAD;
                        // The design keeps only the material's name, not the material object
                        // itself.
                        sd = new SAPShell.ShellDesign(mat.Value.Name, dCT1 * dScale, dCT2 * dScale, dCB1 * dScale, dCB2 * dScale);
                    }
                    else sd = new SAPShell.ShellDesign(mat.Value.Name, l);
                    DA.SetData(0, new GH_ShellDesign(sd));
                }
            }
        }
        public override Guid ComponentGuid => new Guid("d17227eb-aaa1-4689-bb53-71078f79e70a");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.props;

    }
}
