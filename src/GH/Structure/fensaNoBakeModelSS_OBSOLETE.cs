using System;
using Rhino.Geometry;
using Grasshopper.Kernel;
using System.Windows.Forms;
using ZenviNia.Structure;
using System.Linq;
using ZenviNia.Ifc;
using ZenviNia.GGRhino;
using ZenviNia.Structure.Elements;
using Grasshopper.Kernel.Geometry.Delaunay;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Component for creating and baking a model of the structural design to SAP2000
    /// </summary>
    public class fensaNoBakeModelSS_OBSOLETE : fensaNoBakeModel
    {
        /// <summary>
        /// Create new SAP2000 Bake Model component
        /// </summary>
        public fensaNoBakeModelSS_OBSOLETE() : base()
        { }
        /// <summary>
        /// Hidden exposure keeps the component off the ribbon, while files that already hold it
        /// still load it through its GUID.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        /// <summary>
        /// Get Button text from component
        /// </summary>
        /// <returns></returns>
        public override string getButtonText() { return "Bake Model"; }
        /// <summary>
        /// Register Rhino grasshopper input parameters
        /// </summary>
        /// <param name="pManager">Rhino Grasshopper input parameter manager</param>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            string[] strU = Enum.GetNames(typeof(StructureAnalysisModel.UNITS));
            // The input is the integer value of the UNITS enum and defaults to kip_in_F.
            // Reordering the enum members would change what a stored integer means in saved
            // definitions.
            pManager.AddIntegerParameter("Units", "U", "Units" + ggGHBasic.summarizeEnum(strU), GH_ParamAccess.item, (int)StructureAnalysisModel.UNITS.kip_in_F);
            // Index 0 assumes Units is the first registered input. Keep it first or update this
            // index.
            ggGHBasic.setIntParameterWithEnum(pManager[0] as Grasshopper.Kernel.Parameters.Param_Integer, strU);
            pManager.AddTextParameter("Template Path", "T", "Template Model FilePath", GH_ParamAccess.item, "");
            pManager.AddBooleanParameter("New Model", "N", "New Model Each Bake", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Tag for Update", "T", "Tag Model Elements for Update/Replacement", GH_ParamAccess.item, true);
        }
        /// <summary>
        /// Register Rhino grasshopper output parameters
        /// </summary>
        /// <param name="pManager">Rhino Grasshopper output parameter manager</param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Log", "L", "Log of Bake" + ggGHBasic.NotImplementedMsg(), GH_ParamAccess.item);
            pManager.AddBooleanParameter("Succeeded", "S", "Succeeded", GH_ParamAccess.item);
            pManager.AddGenericParameter("API Object", "M", "The application COM/API Object" + ggGHBasic.NotImplementedMsg(), GH_ParamAccess.item);
        }
        /// <summary>
        /// Solve instance to compose data trees as grasshopper input and output
        /// </summary>
        /// <param name="DA">Rhino Grasshopper data access object</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string tempPath = "";
            bool bNew = true, update = true;
            string apPath = "";
            int iU = 0;
            DA.GetData(0, ref iU);
            StructureAnalysisModel.UNITS units = StructureAnalysisModel.UNITS.N_mm_C;
            try { units = (StructureAnalysisModel.UNITS)iU; } catch (Exception) { }
            // Units and UpdateTag are written to shared static state on pelnoVan before the bake
            // runs. Any other code that reads pelnoVan sees the last values set here.
            pelnoVan.Units = units;
            DA.GetData(1, ref tempPath);
            DA.GetData(2, ref bNew);
            DA.GetData(3, ref update);
            pelnoVan.UpdateTag = update;
            StructureAnalysisModel.BakeOptions options = new StructureAnalysisModel.BakeOptions();
            options.NewFile = bNew;
            options.TemplatePath = tempPath;
            options.ApplicationPath = apPath;
            try
            {
                // The bake runs only on a button press or menu click. Otherwise the solution is
                // aborted, so outputs are not set on ordinary recomputes.
                if (ButtonActivate() || MenuActivate())
                {
                    string stLog = "";
                    // bakeVirtual adds its messages to stLog. Any non-empty result is raised as a
                    // single warning, not as an error.
                    pelnoVan.bakeVirtual(options, ref stLog);
                    if (!string.IsNullOrEmpty(stLog))
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, stLog);
                }
                else
                    DA.AbortComponentSolution();
            }
            catch (Exception e) { base.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, ggGH.mPref + e.Message + e.StackTrace); }
        }
        /// <summary>
        /// Set additional menu items for Grasshopper right click menu on component
        /// </summary>
        /// <param name="menu">The Grasshopper right click menu in which to insert additional components</param>
        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            Menu_AppendSeparator(menu);
            // Settings are ensured before the menu items are built, so LicenseSuppression is read
            // from an existing settings object.
            ggGHSettingsDocObject.EnsureSettings(this);
            Menu_AppendItem(menu, "Suppress License Warnings", this.LicenseToggle, true, pelnoVan.LicenseSuppression);
            Menu_AppendSeparator(menu);
            Menu_AppendItem(menu, "Bake Model", Menu_Clicked, true);
            ToolStripMenuItem stripBake = Menu_AppendItem(menu, "Export Model to IFC");
            Menu_AppendItem(stripBake.DropDown, "Export Model to IFC4", BakeToIFC4);
            Menu_AppendItem(stripBake.DropDown, "Export Model to IFC2x3", BakeToIFC2x3);
            Menu_AppendItem(menu, "Open Model in " + ggGH.mApplication, OpenMenu_Clicked);
            Menu_AppendItem(menu, "New" + ggGH.mApplication + "Application", NewMenu_Clicked);
            ToolStripMenuItem menuComponents = Menu_AppendItem(menu, ggGH.mPref + " Components");
            Menu_AppendItem(menuComponents.DropDown, "Select all " + ggGH.mPref + " Components", SelectSSI);
            Menu_AppendItem(menuComponents.DropDown, "Enable all " + ggGH.mPref + " Components", EnableSSI);
            Menu_AppendItem(menuComponents.DropDown, "Disble all " + ggGH.mPref + " Components", DisableSSI);
            Menu_AppendItem(menuComponents.DropDown, "Enable Preview all " + ggGH.mPref + " Components", EnablePreviewSSI);
            Menu_AppendItem(menuComponents.DropDown, "Disble Preview all " + ggGH.mPref + " Components", DisablePreviewSSI);
            Menu_AppendItem(menu, "Minimize Component Unique Identifiers", MinimizeUniqueIDs);
        }
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            // Registers this instance as the static bake target while the file loads, before its
            // settings are read.
            ggBakeAbstract.mBake = this;
            bool bClip = false;
            ggGHSettingsDocObject settings = ggGHSettingsDocObject.EnsureSettings(this);
            // ClipSummary is optional. When the key is absent, PlaceInClipboard keeps its current
            // value.
            if (reader.TryGetBoolean("ClipSummary", ref bClip))
                settings.BakeOptions.PlaceInClipboard = bClip;
            // The base class reads last, after the settings above have been applied.
            return base.Read(reader);
        }
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// Identifies this GUID associated to the grasshopper component
        /// </summary>
        public override Guid ComponentGuid => new Guid("{1930B419-BB39-4921-A586-5A691DB05FF2}");
        /// <summary>
        /// Grasshopper icon associated to this component
        /// </summary>
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.BakeStructure;
    }
}
