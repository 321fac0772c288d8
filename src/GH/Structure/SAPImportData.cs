/*
 * Three hidden Grasshopper components each read a model file and expose its contents as output
 * lists. Each one checks that the path exists. It then passes empty lists to
 * pelnoVan.extractModel, which fills them with nodes, beams, areas, materials, section and area
 * properties, lists, load patterns, cases, combinations and error strings. Each list is then
 * wrapped in its GH_ type and written to a fixed output index. The insert flag is passed through
 * to extractModel. The two classes that keep it in mAppendDatabase call pelnoVan.resetDatabase
 * from ClearData, so the flag must be recorded during the solve before a later clear can undo it.
 */
using GH_IO.Serialization;

using Grasshopper.Kernel;

using System;
using System.Collections.Generic;
using System.IO;

using Grasshopper.Kernel.Parameters;
using System.Drawing;
using System.Windows.Forms;

using Rhino.Collections;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.SAP;

using Rhino.Geometry;





namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Runs the import only when ButtonActivate() returns true or the Active input is true, rather
    /// than on every solve.
    /// </summary>
    public class fensaNoImportDataSS3_OBSOLETE : ggGHButtonComponentSolveBase, ggGHImportModel
    {
        /// <summary>
        /// Records the insert flag of the last import that ran, not of the last solve; ClearData
        /// reads it to decide whether to reset the database, then sets it back to false.
        /// </summary>
        bool mAppendDatabase = false;
        // Constructor
        public fensaNoImportDataSS3_OBSOLETE() : base(ggGH.mPref + "ImportData", "ggID", "Import Structural Analaysis Data", ggGH.mGHCat, ggGH.mGHSubCat) { }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar while documents that already contain
        /// it can still load it.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        /// <summary>
        /// Builds the button caption from ggPluginBasic.mStrModelType, so the label follows
        /// whatever model type that field holds.
        /// </summary>
        public override string getButtonText()
        {
            return "Import " + ggPluginBasic.mStrModelType;
        }
        /// <summary>
        /// Input order is relied on by index in SolveInstance: 0 is the path, 1 is the insert flag
        /// and 2 is the Active override.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("FilePath", "F", "FilePath", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Database Insert", "I", "Insert Data into Grasshopper Plugin Database"
                + ", else used for reference", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Active", "A", "Set to True to override button function", GH_ParamAccess.item, false);
        }
        /// <summary>
        /// Output indices 0 to 11 are written by position in SolveInstance, so inserting or
        /// reordering a parameter here shifts every SetDataList index below.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Nodes", "Nodes", "Structural Model Nodes", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Curve Elements", "Curve El", "Curve Elements", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Area Elements", "Area El", "Area Elements", GH_ParamAccess.list);
            pManager.AddGenericParameter("Material", "Materials", "Materials", GH_ParamAccess.list);
            pManager.AddGenericParameter("Section Properties", "SecProps", "Section Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Area Properties", "AreaProps", "Area Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Patterns", "LoadPatterns", "Load Patterns", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Cases", "LoadCases", "Load Cases", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Combinations", "LoadCombs", "Load Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Constraints", "Constraints", "Constraints NOT IMPLEMENTED YET", GH_ParamAccess.list);
            pManager.AddGenericParameter("Lists/Groups", "Lists", "Lists/Groups", GH_ParamAccess.list);
            pManager.AddGenericParameter("Axis", "Axis", "Axis" + ggGHBasic.NotImplementedMsg(), GH_ParamAccess.list);
        }
        /// <summary>
        /// A missing file is reported before the activation check, so the remark appears even when
        /// no import was requested.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string filePath = "";
            bool b = false;
            // The return value is not checked; with no path connected filePath stays empty,
            // File.Exists("") returns false, and the component reports "File not found!".
            DA.GetData(0, ref filePath);
            if (!File.Exists(filePath))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "File not found!");
                return;
            }

            // The flag is copied to a field when an import runs so that ClearData can later tell
            // whether this component wrote into the shared plugin database.
            bool append = false;
            DA.GetData(1, ref append);
            DA.GetData(2, ref b);
            // Either trigger is enough: a true Active input re-imports on every solve even without
            // a button press.
            if (ButtonActivate() || b)
            {
                mAppendDatabase = append;
                List<StructNode> nodes = new List<StructNode>();
                List<IStructBeam> beams = new List<IStructBeam>();
                List<SAPArea> areas = new List<SAPArea>();
                List<StructMaterial> mss = new List<StructMaterial>();
                List<StructPropSec> secs = new List<StructPropSec>();
                List<Struct2DProp> pans = new List<Struct2DProp>();
                List<StructList> lsts = new List<StructList>();
                List<StructLoadCaseCombination> combs = new List<StructLoadCaseCombination>();
                List<SAPLoadPattern> patterns = new List<SAPLoadPattern>();
                List<SAPLoadCase> cases = new List<SAPLoadCase>();
                List<string> errors = new List<string>();
                // The empty string is passed as the second argument, and mAppendDatabase tells
                // extractModel whether to insert into the plugin database; all result lists and
                // the errors list are filled in place.
                pelnoVan.extractModel(filePath, "", mAppendDatabase, nodes, beams, areas, mss, secs, pans, lsts, patterns, cases, combs, errors);
                // Extraction problems are reported as remarks, one per string, and do not stop the
                // outputs below from being set.
                foreach (string s in errors)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, s);
                // Each domain object is wrapped in its Grasshopper goo type so it can travel
                // through wires; load patterns go out as GH_LoadCase and analysis cases as
                // GH_AnalysisCase.
                DA.SetDataList(0, nodes.ConvertAll(x => new GH_Node(x)));
                DA.SetDataList(1, beams.ConvertAll(x => new GH_Beam(x)));
                DA.SetDataList(2, areas.ConvertAll(x => new GH_SAPArea(x)));
                DA.SetDataList(3, mss.ConvertAll(x => new GH_StructMaterial(x)));
                DA.SetDataList(4, secs.ConvertAll(x => new GH_StructPropSec(x)));
                DA.SetDataList(5, pans.ConvertAll(x => new GH_Struct2dProp(x)));
                DA.SetDataList(6, patterns.ConvertAll(x => new GH_LoadCase(x)));
                DA.SetDataList(7, cases.ConvertAll(x => new GH_AnalysisCase(x)));
                DA.SetDataList(8, combs.ConvertAll(x => new GH_LoadCaseCombo(x)));
                // Lists are written to index 10 because index 9 is the Constraints output.
                DA.SetDataList(10, lsts.ConvertAll(x => new GH_List(x)));
            }
        }
        /// <summary>
        /// During a partial solution only the component's outputs are cleared, and the database
        /// written by an earlier import is left in place.
        /// </summary>
        public override void ClearData()
        {
            if (ggGHEventHandler.Instance.mPartSolution)
                base.ClearData();
            else
            {
                // The flag is reset before resetDatabase runs, so a second ClearData without a new
                // import does not reset again.
                if (mAppendDatabase)
                {
                    mAppendDatabase = false;
                    // Clears the database reached through pelnoVan, which removes data inserted by
                    // any import, not only this component's.
                    pelnoVan.resetDatabase();
                    Grasshopper.Kernel.GH_Document doc = OnPingDocument();
                    // A new solution that expires all objects is requested only when the document
                    // exists and reports the Process step, so components that read the cleared
                    // database recompute.
                    if (doc != null && doc.SolutionState == Grasshopper.Kernel.GH_ProcessStep.Process)
                        doc.NewSolution(true);
                }
                base.ClearData();
            }
        }
        /// <summary>
        /// Only base serialization is written; mAppendDatabase is not stored, so after a document
        /// is reopened it stays false until the next import runs.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// The GUID identifies this component in saved documents; changing it stops existing
        /// definitions from finding the component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{4A2E2E62-3D3C-4718-A177-FB73B2EA6CF7}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.GWAExtract; } }
    }


    /// <summary>
    /// Imports on every solve that supplies an existing path; it has no button or Active input.
    /// </summary>
    public class fensaNoImportDataSS2_OBSOLETE : ggGHCompProject, ggGHImportModel
    {
        /// <summary>
        /// Holds the insert flag read on the most recent solve that had a path, for use by
        /// ClearData.
        /// </summary>
        bool mAppendDatabase = false;
        // Constructor
        public fensaNoImportDataSS2_OBSOLETE() : base(ggGH.mPref + "ImportData", "ggID", "Import Structural Analaysis Data") { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("FilePath", "F", "FilePath", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Database Insert", "I", "Insert Data into Grasshopper Plugin Database"
                + ", else used for reference", GH_ParamAccess.item, true);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Nodes", "Nodes", "Structural Model Nodes", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Curve Elements", "Curve El", "Curve Elements", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Area Elements", "Area El", "Area Elements", GH_ParamAccess.list);
            pManager.AddGenericParameter("Material", "Materials", "Materials", GH_ParamAccess.list);
            pManager.AddGenericParameter("Section Properties", "SecProps", "Section Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Area Properties", "AreaProps", "Area Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Patterns", "LoadPatterns", "Load Patterns", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Cases", "LoadCases", "Load Cases", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Combinations", "LoadCombs", "Load Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Constraints", "Constraints", "Constraints NOT IMPLEMENTED YET", GH_ParamAccess.list);
            pManager.AddGenericParameter("Lists/Groups", "Lists", "Lists/Groups", GH_ParamAccess.list);
            pManager.AddGenericParameter("Axis", "Axis", "Axis" + ggGHBasic.NotImplementedMsg(), GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string filePath = "";
            // When no path is supplied, nothing is read and no output is set.
            if (DA.GetData(0, ref filePath))
            {
                if (!File.Exists(filePath))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "File not found!");
                    return;
                }

                // The input is read straight into the field, so the flag ClearData sees is the one
                // from this solve; the input defaults to true.
                DA.GetData(1, ref mAppendDatabase);

                List<StructNode> nodes = new List<StructNode>();
                List<IStructBeam> beams = new List<IStructBeam>();
                List<SAPArea> areas = new List<SAPArea>();
                List<StructMaterial> mss = new List<StructMaterial>();
                List<StructPropSec> secs = new List<StructPropSec>();
                List<Struct2DProp> pans = new List<Struct2DProp>();
                List<StructList> lsts = new List<StructList>();
                List<StructLoadCaseCombination> combs = new List<StructLoadCaseCombination>();
                List<SAPLoadPattern> patterns = new List<SAPLoadPattern>();
                List<SAPLoadCase> cases = new List<SAPLoadCase>();
                List<string> errors = new List<string>();
                // Same extraction call as the button variant, with the field value deciding
                // database insertion.
                pelnoVan.extractModel(filePath, "", mAppendDatabase, nodes, beams, areas, mss, secs, pans, lsts, patterns, cases, combs, errors);
                foreach (string s in errors)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, s);
                DA.SetDataList(0, nodes.ConvertAll(x => new GH_Node(x)));
                DA.SetDataList(1, beams.ConvertAll(x => new GH_Beam(x)));
                DA.SetDataList(2, areas.ConvertAll(x => new GH_SAPArea(x)));
                DA.SetDataList(3, mss.ConvertAll(x => new GH_StructMaterial(x)));
                DA.SetDataList(4, secs.ConvertAll(x => new GH_StructPropSec(x)));
                DA.SetDataList(5, pans.ConvertAll(x => new GH_Struct2dProp(x)));
                DA.SetDataList(6, patterns.ConvertAll(x => new GH_LoadCase(x)));
                DA.SetDataList(7, cases.ConvertAll(x => new GH_AnalysisCase(x)));
                DA.SetDataList(8, combs.ConvertAll(x => new GH_LoadCaseCombo(x)));
                // Lists go to index 10, after the Constraints output at index 9, matching the
                // output order registered above.
                DA.SetDataList(10, lsts.ConvertAll(x => new GH_List(x)));
            }
        }
        /// <summary>
        /// Mirrors the button variant: outside a partial solution, an import that inserted data
        /// triggers pelnoVan.resetDatabase and a document-wide re-solve.
        /// </summary>
        public override void ClearData()
        {
            if (ggGHEventHandler.Instance.mPartSolution)
                base.ClearData();
            else
            {
                if (mAppendDatabase)
                {
                    mAppendDatabase = false;
                    pelnoVan.resetDatabase();
                    Grasshopper.Kernel.GH_Document doc = OnPingDocument();
                    if (doc != null && doc.SolutionState == Grasshopper.Kernel.GH_ProcessStep.Process)
                        doc.NewSolution(true);
                }
                base.ClearData();
            }
        }
        /// <summary>
        /// The insert flag is not serialized here, so it starts as false after load until the next
        /// solve reads the input.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// This GUID must stay distinct from the other two import components so saved documents
        /// resolve to the right class.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{423DACB8-61C6-4A6D-A08B-49909389B82C}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.GWAExtract; } }
    }


    /// <summary>
    /// Imports on every solve with an existing path but keeps no insert flag and has no ClearData
    /// override, so it never resets the database itself.
    /// </summary>
    public class fensaNoImportDataSS_OBSOLETE : ggGHCompProject, ggGHImportModel
    {

        // Constructor
        public fensaNoImportDataSS_OBSOLETE() : base(ggGH.mPref + "ImportData", "ggID", "Import Structural Analaysis Data") { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("FilePath", "F", "FilePath", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Database Insert", "I", "Insert Data into Grasshopper Plugin Database"
                + ", else used for reference", GH_ParamAccess.item, true);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Nodes", "Nodes", "Structural Model Nodes", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Curve Elements", "Curve El", "Curve Elements", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Area Elements", "Area El", "Area Elements", GH_ParamAccess.list);
            pManager.AddGenericParameter("Material", "Materials", "Materials", GH_ParamAccess.list);
            pManager.AddGenericParameter("Section Properties", "SecProps", "Section Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Area Properties", "AreaProps", "Area Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Patterns", "LoadPatterns", "Load Patterns", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Cases", "LoadCases", "Load Cases", GH_ParamAccess.list);
            // This variant registers no Load Combinations output, so Constraints sits at index 8,
            // Lists at 9 and Axis at 10.
            pManager.AddGenericParameter("Constraints", "Constraints", "Constraints NOT IMPLEMENTED YET", GH_ParamAccess.list);
            pManager.AddGenericParameter("Lists/Groups", "Lists", "Lists/Groups", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Axis", "Axis", "Axis NOT IMPLEMENTED YET", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string filePath = "";
            if (DA.GetData(0, ref filePath))
            {
                if (!File.Exists(filePath))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "File not found!");
                    return;
                }

                // A local flag is used because this class has no ClearData that would need to read
                // it later.
                bool append = false;
                DA.GetData(1, ref append);

                List<StructNode> nodes = new List<StructNode>();
                List<IStructBeam> beams = new List<IStructBeam>();
                // Area elements are output through the general finite-element interface rather
                // than as SAPArea.
                List<IStructFiniteElement> areas = new List<IStructFiniteElement>();
                List<StructMaterial> mss = new List<StructMaterial>();
                List<StructPropSec> secs = new List<StructPropSec>();
                List<Struct2DProp> pans = new List<Struct2DProp>();
                List<StructList> lsts = new List<StructList>();
                List<StructLoadCaseCombination> combs = new List<StructLoadCaseCombination>();
                List<SAPLoadPattern> patterns = new List<SAPLoadPattern>();
                List<SAPLoadCase> cases = new List<SAPLoadCase>();
                List<string> errors = new List<string>();
                // extractModel takes a List<SAPArea>, and a List<IStructFiniteElement> cannot be
                // passed in its place because List<T> is invariant, so areas are collected here
                // first.
                List<SAPArea> sapAreas = new List<SAPArea>();
                pelnoVan.extractModel(filePath, "", append, nodes, beams, sapAreas, mss, secs, pans, lsts, patterns, cases, combs, errors);
                // Copies the extracted areas into the interface-typed list; for example, three
                // SAPArea results become three entries wrapped as GH_FiniteElem below.
                areas.AddRange(sapAreas);
                foreach (string s in errors)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, s);
                DA.SetDataList(0, nodes.ConvertAll(x => new GH_Node(x)));
                DA.SetDataList(1, beams.ConvertAll(x => new GH_Beam(x)));
                DA.SetDataList(2, areas.ConvertAll(x => new GH_FiniteElem(x)));
                DA.SetDataList(3, mss.ConvertAll(x => new GH_StructMaterial(x)));
                DA.SetDataList(4, secs.ConvertAll(x => new GH_StructPropSec(x)));
                DA.SetDataList(5, pans.ConvertAll(x => new GH_Struct2dProp(x)));
                DA.SetDataList(6, patterns.ConvertAll(x => new GH_LoadCase(x)));
                DA.SetDataList(7, cases.ConvertAll(x => new GH_AnalysisCase(x)));
                // Lists go to index 9 here, following the shorter output order of this variant.
                DA.SetDataList(9, lsts.ConvertAll(x => new GH_List(x)));
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// Each of the three import components has its own GUID, which keeps older saved documents
        /// loading against the matching class.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{D1DDDFE1-EDA6-4D65-842F-DE6A40C41FB2}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.GWAExtract; } }
    }
}
