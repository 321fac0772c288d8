/*
 * Builds one material layer for a layered shell property and outputs it as a
 * GH_ShellMaterialLayer, which feeds the ShellLayers list of ggCreateProp2dLayers. Name, distance,
 * thickness and material gate the solve through nested checks. Distance and thickness are scaled
 * from CAD units when the layer is built. Then the shell type, integration points, angle,
 * directional flag and the S11, S22 and S12 behaviours are set on it, each only when its input
 * yields data. The layer name matters downstream, where duplicate names within one property are
 * rejected.
 */
using System;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Grasshopper object creates a material layer for a layered shell property
    /// </summary>
    /// <seealso cref="Grasshopper.Kernel.GH_Component" />
    public class ggCreateShellPropLayer : ggCreateProp2dAbstract
    {
    /// <summary>
    /// Initializes a new instance of the <see cref="ggCreateShellPropLayer" /> class.
    /// </summary>
    public ggCreateShellPropLayer()
            : base(ggGH.mPref + "Create Shell Prop Material Layer", "ggSPML", "Create Shell Property material Layer")
        {
        }

        /// <summary>
        /// SolveInstance reads these by fixed index 0 to 10, so reordering parameters here must be
        /// matched there.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of Layer", GH_ParamAccess.item);
            pManager.AddNumberParameter("Distance", "D", "Distance", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thickness", "t", "Thickness of 2D Property", GH_ParamAccess.item);
            string[] sTypes = Enum.GetNames(typeof(SapShellMaterialLayer.ShellType));
            // Index 3 defaults to 0, which SolveInstance maps to enum value 1 through its +1
            // offset.
            pManager.AddIntegerParameter("Shell Type", "T", "Shell Type" + ggGHBasic.summarizeEnum(sTypes), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, sTypes);
            // When nothing is connected the default of 2 is what GetData returns and what is
            // assigned to the layer.
            pManager.AddIntegerParameter("IntegrationPoints", "P", "Number of integration points", GH_ParamAccess.item, 2);
            // Read at index 5, before angle and the behaviours, because the layer cannot be built
            // without a material name.
            pManager.AddGenericParameter("Material", "M", "Material", GH_ParamAccess.item);
            pManager.AddNumberParameter("Material Angle", "A", "Material Angle", GH_ParamAccess.item, 0);
            // Defaults to true, matching the initial value of b in SolveInstance.
            pManager.AddBooleanParameter("Directional", "D", "Type is Direction if true", GH_ParamAccess.item, true);
            sTypes = Enum.GetNames(typeof(SapShellMaterialLayer.MaterialBehaviour));
            // The three behaviour inputs are cast straight to MaterialBehaviour without an offset
            // and default to Linear.
            pManager.AddIntegerParameter("S11", "S11", "S11 Material Behaviour " + ggGHBasic.summarizeEnum(sTypes), GH_ParamAccess.item, (int)SapShellMaterialLayer.MaterialBehaviour.Linear);
            ggGHBasic.setIntParameterWithEnum(pManager[8] as Param_Integer, sTypes);
            pManager.AddIntegerParameter("S22", "S22", "S22 Material Behaviour " + ggGHBasic.summarizeEnum(sTypes), GH_ParamAccess.item, (int)SapShellMaterialLayer.MaterialBehaviour.Linear);
            ggGHBasic.setIntParameterWithEnum(pManager[9] as Param_Integer, sTypes);
            pManager.AddIntegerParameter("S12", "S12", "S12 Material Behaviour " + ggGHBasic.summarizeEnum(sTypes), GH_ParamAccess.item, (int)SapShellMaterialLayer.MaterialBehaviour.Linear);
            ggGHBasic.setIntParameterWithEnum(pManager[10] as Param_Integer, sTypes);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA"> The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            try
            {
                string sName = "";
                if (DA.GetData(0, ref sName))
                {
                    double d = 0, t = 0;
                    // The && short-circuits: if distance is missing, thickness is not read and
                    // nothing is output.
                    if (DA.GetData(1, ref d) && DA.GetData(2, ref t))
                    {
                        // itype first holds the shell type index and is later reused for each
                        // behaviour read; ip holds the integration point count.
                        int itype = 0, ip = 0;
                        DA.GetData(3, ref itype);
                        IGH_Goo ghm = null;
                        if (DA.GetData(5, ref ghm))
                        {
                            string sMat = "";
                            // Only a name reaches the layer: a material object contributes its
                            // Name, other input must cast to a string.
                            GH_StructMaterial gsm = ghm as GH_StructMaterial;
                            if (gsm != null)
                                sMat = gsm.Value.Name;
                            else if (!ghm.CastTo<string>(out sMat))
                            { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Material"); return; }
                            // Distance and thickness are both scaled; with a factor of 0.001, d =
                            // 100 and t = 50 become 0.1 and 0.05.
                            double cct = GGRhino.GGRhino.mScaleFromCAD;
                            SapShellMaterialLayer lay = new SapShellMaterialLayer(sName, d * cct, t * cct, sMat);
                            // The shell type input is the enum's index; its values start at 1.
                            lay.Type = (SapShellMaterialLayer.ShellType)(itype + 1);
                            // Left as the constructor sets it if GetData yields nothing.
                            if (DA.GetData(4, ref ip))
                                lay.NumIntegrationPoints = ip;
                            double a = 0;
                            if (DA.GetData(6, ref a))
                                lay.MaterialAngle = a;
                            // Starts true so an empty input would not flip the flag; GetData
                            // assigns only when it has data.
                            bool b = true;
                            if (DA.GetData(7, ref b))
                                lay.Directional = b;
                            // itype is overwritten here, so the shell type must already be applied
                            // by this point, as it is above.
                            if (DA.GetData(8, ref itype))
                            {
                                try { lay.S11 = (SapShellMaterialLayer.MaterialBehaviour)itype; } catch { }
                            }
                            if (DA.GetData(9, ref itype))
                            {
                                try { lay.S22 = (SapShellMaterialLayer.MaterialBehaviour)itype; } catch { }
                            }
                            if (DA.GetData(10, ref itype))
                            {
                                try { lay.S12 = (SapShellMaterialLayer.MaterialBehaviour)itype; } catch { }
                            }
                            // One layer per solve; ggCreateProp2dLayers collects several into a
                            // list.
                            DA.SetData(0, new GH_ShellMaterialLayer(lay));
                        }
                    }
                }
            }
            catch (Exception e) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.Message + " " + e.StackTrace); }
        }

        /// <summary>
        /// Overrides the outputs so that this component exposes a material layer rather than a
        /// shell property.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Shell Material Layer", "P", "Shell Property", GH_ParamAccess.item);
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Saved definitions reference the component by this GUID, so it must stay fixed.
            get { return new Guid("2535ec11-e854-4837-9835-1538e6fcba4d"); }
        }
    }
}
