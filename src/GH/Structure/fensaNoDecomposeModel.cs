using System;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.GGRhino;
using Grasshopper.Kernel;
using ZenviNia.Structure.SAP;
using System.Windows.Forms;
using ZenviNia.Structure;
using Grasshopper.Kernel.Geometry.Delaunay;
using ZenviNia.Structure.Elements;
using GH_IO.Serialization;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Component to decompose SAP2000 model stored within grasshopper data, exposing the underlying elements and information for further use
    /// </summary>
    public class fensaNoDecomposeModel : ggGHButtonComponentSolveBase, ggGHImportModel
    {
        /// <summary>
        /// Create new fensaNoDecomposeModel
        /// </summary>
        public fensaNoDecomposeModel() : base(ggGH.mPref + "ModelDecompose", "ggMD", "Decompose Model after solve or import", ggGH.mGHCat, ggGH.mGHSubCat) { }
        /// <summary>
        /// The exposure of the component within the Grasshopper GUI
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.primary | GH_Exposure.obscure;
        /// <summary>
        /// The default text to put in the Grasshopper component button overriding method
        /// </summary>
        /// <returns>The default text to put in the Grasshopper component button</returns>
        public override string getButtonText()
        {
            // The button text follows the current model type name, so it changes with
            // ggPluginBasic.mStrModelType.
            return "Decompose " + ggPluginBasic.mStrModelType;
        }
        /// <summary>
        /// Register Rhino grasshopper input parameters
        /// </summary>
        /// <param name="pManager">Rhino Grasshopper input parameter manager</param>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The Model input has no default, so it stays null until something is wired in.
            pManager.AddGenericParameter("Model", "M", "Model Output typically from Solve Component where nodes and finite elements might be added", GH_ParamAccess.item);
            // Active defaults to false. Setting it to true runs the decomposition without the
            // button.
            pManager.AddBooleanParameter("Active", "A", "Set to True to override button function", GH_ParamAccess.item, false);
        }
        /// <summary>
        /// Register Rhino grasshopper output parameters
        /// </summary>
        /// <param name="pManager">Rhino Grasshopper output parameter manager</param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // SolveInstance writes outputs by index, so this registration order must match the
            // indices used there.
            pManager.AddGenericParameter("Model", "M", "The application Model COM/API Object which can be wired into the Analysis or Design Component", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Points", "P", "Structural Model Points", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Frame Elements", "F", "Frame Elements", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Area Elements", "A", "Area Elements", GH_ParamAccess.list);
            pManager.AddGenericParameter("Material", "M", "Materials", GH_ParamAccess.list);
            pManager.AddGenericParameter("Frame Properties", "F", "Frame Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Area Properties", "A", "Area Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Patterns", "P", "Load Patterns", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Cases", "C", "Load Cases", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Combinations", "C", "Load Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Constraints", "C", "Constraints NOT IMPLEMENTED YET", GH_ParamAccess.list);
            pManager.AddGenericParameter("Groups", "G", "Groups", GH_ParamAccess.list);
            pManager.AddGenericParameter("Axis", "Axis", "Axis" + ggGHBasic.NotImplementedMsg(), GH_ParamAccess.list);
        }
        /// <summary>
        /// Solve instance to compose data trees as grasshopper input and output
        /// </summary>
        /// <param name="DA">Rhino Grasshopper data access object</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool bEnabled = false;
            GH_StructModel mod = null;
            // The return value is ignored. mod stays null when nothing is supplied and is only
            // checked once activated.
            DA.GetData(0, ref mod);
            // A true Active input sets mEnabled. This method never sets it back to false.
            if (DA.GetData(1, ref bEnabled) && bEnabled)
                mEnabled = true;
            if (ButtonActivate() || bEnabled)
            {
                // The null check sits inside the activation branch, so an unwired model only warns
                // when a decomposition is requested.
                if (mod == null)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "No Model provided!");
                    return;
                }
                List<StructNode> nodes = new List<StructNode>();
                List<IStructBeam> frames = new List<IStructBeam>();
                List<SAPArea> sapAreas = new List<SAPArea>();
                List<StructMaterial> mats = new List<StructMaterial>();
                List<StructPropSec> secs = new List<StructPropSec>();
                List<Struct2DProp> areas = new List<Struct2DProp>();
                List<StructList> rays = new List<StructList>();
                List<ZenviNia.Structure.StructLoads.StructLoadCaseCombination> combos = new List<ZenviNia.Structure.StructLoads.StructLoadCaseCombination>();
                List<SAPLoadPattern> loadPats = new List<SAPLoadPattern>();
                List<SAPLoadCase> loadCases = new List<SAPLoadCase>();
                List<string> log = new List<string>();
                // The lists are filled by extractModelCOM, and mod is not passed to it. Any
                // messages it adds to log become warnings, one per entry.
                pelnoVan.extractModelCOM(nodes, frames, sapAreas, mats, secs, areas, rays, loadPats, loadCases, combos, log);
                foreach (string stLog in log)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, stLog);
                // The model passes through unchanged on output 0 so it can be wired onward.
                DA.SetData(0, mod);
                // Each element is wrapped in its Grasshopper goo type. Each index matches the
                // registration order above.
                DA.SetDataList(1, nodes.ConvertAll(x => new GH_Node(x)));
                DA.SetDataList(2, frames.ConvertAll(x => new GH_Beam(x)));
                DA.SetDataList(3, sapAreas.ConvertAll(x => new GH_SAPArea(x)));
                DA.SetDataList(4, mats.ConvertAll(x => new GH_StructMaterial(x)));
                DA.SetDataList(5, secs.ConvertAll(x => new GH_StructPropSec(x)));
                DA.SetDataList(6, areas.ConvertAll(x => new GH_Struct2dProp(x)));
                DA.SetDataList(7, loadPats.ConvertAll(x => new GH_LoadCase(x)));
                DA.SetDataList(8, loadCases.ConvertAll(x => new GH_AnalysisCase(x)));
                DA.SetDataList(9, combos.ConvertAll(x => new GH_LoadCaseCombo(x)));
                // The StructList entries go to the Groups output at index 11.
                DA.SetDataList(11, rays.ConvertAll(x => new GH_List(x)));
            }
        }
        /// <summary>
        /// Write the component to a GH_IWriter object
        /// </summary>
        /// <param name="writer">The GH_IWriter object to write the component to</param>
        /// <returns>True on success, False on failure</returns>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Nothing beyond the base component state is persisted.
            return base.Write(writer);
        }
        /// <summary>
        /// Identifies this GUID associated to the grasshopper component - IMMUTABLE
        /// </summary>
        public override Guid ComponentGuid => new Guid("a5aec501-57fe-43b0-94f1-27f5815bb6b8");
        /// <summary>
        /// Grasshopper icon associated to this component
        /// </summary>
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.GWAExtract;
    }
}
