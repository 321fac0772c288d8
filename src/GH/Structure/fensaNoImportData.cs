/*
 * Imports a structural analysis model from a file on disk into Grasshopper through two components:
 * a current one and an older one kept for saved definitions. Each run reads the file path and
 * checks that the file exists. When the button or the Active input fires, it fills a set of empty
 * lists through pelnoVan.extractModel and wraps each list for its own output. The mAppendDatabase
 * field remembers whether the last import wrote into the plugin database. ClearData reads that
 * field to decide whether to call pelnoVan.resetDatabase before the next solution.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using GH_IO.Serialization;
using Grasshopper.Kernel.Special;
using System.IO;

using StructLoads = ZenviNia.Structure.StructLoads;
using Elements = ZenviNia.Structure.Elements;
using Props = ZenviNia.Structure.Props;
using StructLists = ZenviNia.Structure.StructLists;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Current import component. The file path and the two switches drive one extraction call,
    /// whose filled lists are sent to the numbered outputs.
    /// </summary>
    public class fensaNoImportData : ggGHButtonComponentSolveBase, ggGHImportModel
    {
        /// <summary>
        /// Both classes share this name and nickname, so only the ComponentGuid tells them apart
        /// when a definition is loaded.
        /// </summary>
        public fensaNoImportData() : base(ggGH.mPref + "ImportData", "ggID", "Import Structural Analaysis Data", ggGH.mGHCat, ggGH.mGHSubCat) { }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary | GH_Exposure.obscure; } }
        /// <summary>
        /// Caption for the button drawn by the base class, built from the plugin's model type
        /// string.
        /// </summary>
        public override string getButtonText()
        { return "Import " + ggPluginBasic.mStrModelType; }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Inputs are read by index in SolveInstance (0 path, 1 database insert, 2 active, 3
            // application), so reordering them here breaks those reads.
            pManager.AddTextParameter("FilePath", "F", "FilePath", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Database Insert", "I", "Insert Data into Grasshopper Plugin Database, else used for reference", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Active", "A", "Set to True to override button function", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Application", "A", "Application folder or path to CSi app", GH_ParamAccess.item);
            // The application input may be left unwired; GetData then leaves app as the empty
            // string it was set to, and that empty string is what gets passed on.
            pManager[3].Optional = true;
        }

        /// <summary>
        /// Outputs are also written by index. Output 10 (Constraints) and output 12 (Axis) are
        /// registered but SolveInstance never sets them, so they stay empty.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Model", "M", "The application Model COM/API Object which can be wired into the Analysis or Design Component", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Points", "P", "Structural Model Points", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Frames", "F", "Curve Elements", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Areas", "A", "Area Elements", GH_ParamAccess.list);
            pManager.AddGenericParameter("Material", "M", "Materials", GH_ParamAccess.list);
            pManager.AddGenericParameter("Frame Properties", "F", "Frame Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Area Properties", "A", "Area Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Patterns", "P", "Load Patterns", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Cases", "C", "Load Cases", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Combinations", "C", "Load Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Constraints", "C", "Constraints NOT IMPLEMENTED YET", GH_ParamAccess.list);
            pManager.AddGenericParameter("Groups", "G", "Groups", GH_ParamAccess.list);
            pManager.AddGenericParameter("Axis", "Axis", "A" + ggGHBasic.NotImplementedMsg(), GH_ParamAccess.list);
        }
        /// <summary>
        /// True only after an import that ran with Database Insert on. ClearData tests it to decide
        /// whether the plugin database must be reset.
        /// </summary>
        bool mAppendDatabase = false;
        /// <summary>
        /// The existence check runs before the button check, so a bad path reports an error on
        /// every solve, even when no import was asked for.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            String reqFilepath = "";
            Boolean activateButton = false;
            DA.GetData(0, ref reqFilepath);

            if (!File.Exists(reqFilepath))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "File not found!");
                return;
            }
            DA.GetData(2, ref activateButton);
            // The import runs when either the component's button reports a press or the Active
            // input is true.
            if (ButtonActivate() | activateButton)
            {
                // The database flag is refreshed only on an actual import, so it keeps the
                // previous run's value while the component is idle.
                DA.GetData(1, ref mAppendDatabase);
                string app = "";
                DA.GetData(3, ref app);
                // Empty lists that extractModel fills in place. Their order in the call below must
                // match that method's parameters.
                List<StructNode> nodeS = new List<StructNode>();
                List<Elements.IStructBeam> eleEporter = new List<Elements.IStructBeam>();
                List<SAPArea> Area = new List<SAPArea>();
                List<StructMaterial> material = new List<StructMaterial>();
                List<Props.StructPropSec> elePropBeams = new List<Props.StructPropSec>();
                List<Props.Struct2DProp> elePropAreas = new List<Props.Struct2DProp>();
                List<StructLists.StructList> groups = new List<StructLists.StructList>();
                List<StructLoads.StructLoadCaseCombination> combinations = new List<StructLoads.StructLoadCaseCombination>();
                List<SAPLoadPattern> loadCases = new List<SAPLoadPattern>();
                List<SAPLoadCase> loadResults = new List<SAPLoadCase>();
                List<string> exceptions = new List<string>();
                // Any exception from the extraction is shown with its stack trace, and the method
                // returns before any output is set, so all outputs stay empty.
                try
                { pelnoVan.extractModel(reqFilepath, app, mAppendDatabase, nodeS, eleEporter, Area, material, elePropBeams, elePropAreas, groups, loadCases, loadResults, combinations, exceptions); }
                catch(Exception e)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.Message + " " + e.StackTrace);
                    return;
                }
                // Problems that extractModel collects without throwing are reported one by one as
                // errors, and the outputs below are still filled with whatever was extracted.
                foreach(string s in exceptions)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, s);

                // The model output holds only the source file path in its bake options, not the
                // extracted lists.
                StructureAnalysisModel.BakeOptions creationOptions = new StructureAnalysisModel.BakeOptions() { DocumentPath = reqFilepath};
                DA.SetData(0, new GH_StructModel(new StructModelContainer(true, creationOptions)));

                DA.SetDataList(1, nodeS.ConvertAll(x => new GH_Node(x)));
                DA.SetDataList(2, eleEporter.ConvertAll(x => new GH_Beam(x)));
                DA.SetDataList(3, Area.ConvertAll(x => new GH_SAPArea(x)));
                DA.SetDataList(4, material.ConvertAll(x => new GH_StructMaterial(x)));
                DA.SetDataList(5, elePropBeams.ConvertAll(x => new GH_StructPropSec(x)));
                DA.SetDataList(6, elePropAreas.ConvertAll(x => new GH_Struct2dProp(x)));
                // SAPLoadPattern items go to the "Load Patterns" output (7) and SAPLoadCase items
                // go to "Load Cases" (8), despite the local variable names.
                DA.SetDataList(7, loadCases.ConvertAll(x => new GH_LoadCase(x)));
                DA.SetDataList(8, loadResults.ConvertAll(x => new GH_AnalysisCase(x)));
                DA.SetDataList(9, combinations.ConvertAll(x => new GH_LoadCaseCombo(x)));
                // Groups go to output 11; output 10 is skipped here.
                DA.SetDataList(11, groups.ConvertAll(x => new GH_List(x)));
            }
            else
                DA.AbortComponentSolution();
        }
        /// <summary>
        /// Grasshopper calls this before each solve. When the last import wrote to the database and
        /// this is not a partial solution, the database is reset. The flag is cleared first, so a
        /// repeated call does not reset again.
        /// </summary>
        public override void ClearData()
        {
            if(!ggGHEventHandler.Instance.mPartSolution && mAppendDatabase)
            {
                mAppendDatabase = false;
                pelnoVan.resetDatabase();
                GH_Document grDoc = this.OnPingDocument();
                // When the document has already reached post-processing, a fresh solution is
                // requested with expiry. This lets downstream components run again against the
                // reset database.
                if (grDoc != null && grDoc.SolutionState == GH_ProcessStep.PostProcess)
                    grDoc.NewSolution(true);
            }
            base.ClearData();
        }
        /// <summary>
        /// Adds nothing to the base serialization, so mAppendDatabase is not saved with the
        /// document.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// Grasshopper matches saved components by this Guid, so it must stay fixed for existing
        /// definitions to reload.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("178d0ffa-694a-4f0c-9222-6f01c6bd3394"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.GWAExtract; } }
    }



    /// <summary>
    /// Older form of the import component, with three inputs. It always passes an empty application
    /// string and has no try/catch around the extraction.
    /// </summary>
    public class fensaNoImportDataSS4_OBSOLETE : ggGHButtonComponentSolveBase, ggGHImportModel
    {
        public fensaNoImportDataSS4_OBSOLETE() : base(ggGH.mPref + "ImportData", "ggID", "Import Structural Analaysis Data", ggGH.mGHCat, ggGH.mGHSubCat) { }
        /// <summary>
        /// Casting -1 sets every flag bit, which is the value of GH_Exposure.hidden. The component
        /// is kept out of the toolbar but still loads in old files.
        /// </summary>
        public override GH_Exposure Exposure { get { return unchecked((GH_Exposure)(-1)); } }
        public override string getButtonText()
        { return "Import " + ggPluginBasic.mStrModelType; }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // With no application input, the indices 0 to 2 match the current class, so the shared
            // SolveInstance logic reads the same slots.
            pManager.AddTextParameter("FilePath", "F", "FilePath", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Database Insert", "I", "Insert Data into Grasshopper Plugin Database, else used for reference", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Active", "A", "Set to True to override button function", GH_ParamAccess.item, false);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Model", "M", "The application Model COM/API Object which can be wired into the Analysis or Design Component", GH_ParamAccess.item);
            // Output order matches the current class, so the same indices are written below; only
            // some names and nicknames differ.
            pManager.AddGeometryParameter("Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Frames", "F", "Curve Elements", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Areas", "A", "Area Elements", GH_ParamAccess.list);
            pManager.AddGenericParameter("Material", "M", "Materials", GH_ParamAccess.list);
            pManager.AddGenericParameter("Frame Properties", "FP", "Frame Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Area Properties", "AP", "Area Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Patterns", "LP", "Load Patterns", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Cases", "LC", "Load Cases", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Combinations", "LC", "Load Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Constraints", "C", "Constraints NOT IMPLEMENTED YET", GH_ParamAccess.list);
            pManager.AddGenericParameter("Lists/Groups", "L", "Lists/Groups", GH_ParamAccess.list);
            pManager.AddGenericParameter("Axis", "Axis", "A" + ggGHBasic.NotImplementedMsg(), GH_ParamAccess.list);
        }
        bool mAppendDatabase = false;
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            String reqFilepath = "";
            Boolean activateButton = false;
            DA.GetData(0, ref reqFilepath);

            // As in the current class, a missing file is reported before the button state is
            // checked.
            if (!File.Exists(reqFilepath))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "File not found!");
                return;
            }
            DA.GetData(2, ref activateButton);
            if (ButtonActivate() | activateButton)
            {
                // Same database-flag handling as the current class; ClearData relies on it to
                // trigger a reset.
                DA.GetData(1, ref mAppendDatabase);
                List<StructNode> nodeS = new List<StructNode>();
                List<Elements.IStructBeam> eleEporter = new List<Elements.IStructBeam>();
                List<SAPArea> Area = new List<SAPArea>();
                List<StructMaterial> material = new List<StructMaterial>();
                List<Props.StructPropSec> elePropBeams = new List<Props.StructPropSec>();
                List<Props.Struct2DProp> elePropAreas = new List<Props.Struct2DProp>();
                List<StructLists.StructList> groups = new List<StructLists.StructList>();
                List<StructLoads.StructLoadCaseCombination> combinations = new List<StructLoads.StructLoadCaseCombination>();
                List<SAPLoadPattern> loadCases = new List<SAPLoadPattern>();
                List<SAPLoadCase> loadResults = new List<SAPLoadCase>();
                List<string> exceptions = new List<string>();
                // The empty string is passed where the current class passes the optional
                // application input. An exception thrown here is not caught in this method.
                pelnoVan.extractModel(reqFilepath, "", mAppendDatabase, nodeS, eleEporter, Area, material, elePropBeams, elePropAreas, groups, loadCases, loadResults, combinations, exceptions);
                // Collected problems are shown as errors, and the outputs are still filled
                // afterwards.
                foreach (string s in exceptions)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, s);

                StructureAnalysisModel.BakeOptions creationOptions = new StructureAnalysisModel.BakeOptions() { DocumentPath = reqFilepath };
                DA.SetData(0, new GH_StructModel(new StructModelContainer(true, creationOptions)));

                DA.SetDataList(1, nodeS.ConvertAll(x => new GH_Node(x)));
                DA.SetDataList(2, eleEporter.ConvertAll(x => new GH_Beam(x)));
                DA.SetDataList(3, Area.ConvertAll(x => new GH_SAPArea(x)));
                DA.SetDataList(4, material.ConvertAll(x => new GH_StructMaterial(x)));
                DA.SetDataList(5, elePropBeams.ConvertAll(x => new GH_StructPropSec(x)));
                DA.SetDataList(6, elePropAreas.ConvertAll(x => new GH_Struct2dProp(x)));
                DA.SetDataList(7, loadCases.ConvertAll(x => new GH_LoadCase(x)));
                DA.SetDataList(8, loadResults.ConvertAll(x => new GH_AnalysisCase(x)));
                DA.SetDataList(9, combinations.ConvertAll(x => new GH_LoadCaseCombo(x)));
                // Output 10 and output 12 are left unset here too.
                DA.SetDataList(11, groups.ConvertAll(x => new GH_List(x)));
            }
            else
                DA.AbortComponentSolution();
        }
        /// <summary>
        /// Same reset logic as the current class: the flag is cleared before resetting, so only one
        /// reset happens per import.
        /// </summary>
        public override void ClearData()
        {
            if (!ggGHEventHandler.Instance.mPartSolution && mAppendDatabase)
            {
                mAppendDatabase = false;
                pelnoVan.resetDatabase();
                GH_Document grDoc = this.OnPingDocument();
                if (grDoc != null && grDoc.SolutionState == GH_ProcessStep.PostProcess)
                    grDoc.NewSolution(true);
            }
            base.ClearData();
        }
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// A distinct Guid from the current class, so files that saved this version still resolve
        /// to it.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("e2627d0c-9a09-46c1-b494-0ca52336b716"); } }

        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.GWAExtract; } }
    }
}
