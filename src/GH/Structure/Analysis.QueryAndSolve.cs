/*
 * Grasshopper components that pull results from, or run an analysis in, an external structural
 * analysis application. Every component follows the same path. Wrapped inputs such as
 * GH_ResultsExtract, GH_LoadAggregate, GH_NodeRestraint and GH_SolverOptions are unwrapped through
 * their Value into plain lists and option objects. A pelnoVan call then fills a List<List<object>>
 * of results. GH_ResultsExtract.convert turns that list into a data tree for output. Work runs
 * only when the component's button is pressed (ButtonActivate) or a boolean input is true.
 * Otherwise outputs are left unset or set empty, depending on the component.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Results;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;
using System;
using System.IO;
using Grasshopper.Kernel.Types;
using System.Collections.Generic;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Visible query component. The model input only gates execution: it must be present and baked,
    /// but it is not handed to pelnoVan.query, which receives just the list of result queries.
    /// </summary>
    public class fensaNoQueryResults : ggGHButtonComponentNonSolve
    {
        public fensaNoQueryResults() : base(ggGH.mPref + "Query", "ggQ", "This component will extract results from SAP/Etabs Application, most applicable to existing models so use Solve component for GH generated.", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        /// <summary>
        /// The button label is built from ggPluginBasic.mStrModelType, so it follows whichever
        /// application type the plugin is configured for.
        /// </summary>
        public override string getButtonText() { return "Query " + ggPluginBasic.mStrModelType; }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Model", "M", "Analysed Model to Query Results From", GH_ParamAccess.item);
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Enabled", "E", "Execute Queries from open Model", GH_ParamAccess.item, false);
            // Flatten collapses any incoming tree on the model input into a single branch before
            // SolveInstance is called.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
        }
        
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Tree access is needed because GH_ResultsExtract.convert produces one branch per
            // inner results list.
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<List<object>> results = new List<List<object>>();
            string log = "";
            bool active = false;
            GH_StructModel model = null;
            // A missing model (GetData returns false), a null model and an unbaked model all stop
            // with the same warning before any query runs, so the Results output is never set in
            // those cases.
            if (DA.GetData<GH_StructModel>(0, ref model))
            {
                if(model == null || !model.Value.mBaked)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Model Needs to be Baked and/or Analyzed");
                    return;
                }
            }
            else
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Model Needs to be Baked and/or Analyzed");
                return;
            }
            // Enabled defaults to false, so without a wired true value only the button can trigger
            // the query.
            DA.GetData<bool>(2, ref active);
            if (ButtonActivate() || active)
            {
                try
                {
                    List<GH_ResultsExtract> extracts = new List<GH_ResultsExtract>();
                    DA.GetDataList<GH_ResultsExtract>(1, extracts);
                    // Each wrapper's Value is copied into a plain list sized to the input count,
                    // because pelnoVan.query takes ResultsExtract objects rather than their
                    // Grasshopper wrappers.
                    List<ResultsExtract> temp = new List<ResultsExtract>(extracts.Count);
                    for (int i = 0; i < extracts.Count; i++)
                        temp.Add(extracts[i].Value);
                    // The results list passed here is the one converted on the next line; log is
                    // passed by ref so the call can append to it.
                    pelnoVan.query(temp, results, false, ref log);
                    // Each inner List<object> from results becomes its own branch of the output
                    // tree.
                    DA.SetDataTree(0, GH_ResultsExtract.convert(results));
                }
                catch (Exception e)
                {
                    // Any exception from unwrapping, querying or converting ends up here. Its
                    // message is appended to the error text, and the output is left unset.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in extracting result.  If you have closed SAP application, please restart Rhino/Grasshoper and retry.  Else please contact Alex for assistance " + e.Message);
                }

            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Only the base class state is serialized; this component adds nothing of its own to
            // saved files.
            return base.Write(writer);
        }
        /// <summary>
        /// Grasshopper uses this GUID to match saved definitions to the component. Changing it
        /// stops existing files from loading this component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{D024ACFD-657F-4799-AEC4-62B8E5C31396}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
    }
        /// <summary>
        /// Hidden query variant without a model input. The inputs shift down one slot: queries are
        /// at 0 and Enabled is at 1.
        /// </summary>
        public class fensaNoQueryResults_OBSOLETE : ggGHButtonComponentNonSolve
    {
        public fensaNoQueryResults_OBSOLETE() : base(ggGH.mPref + "Query", "ggQ", "This component will extract results from SAP/Etabs Application, most applicable to existing models so use Solve component for GH generated.", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        public override string getButtonText() { return "Query " + ggPluginBasic.mStrModelType; }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Enabled", "E", "Execute Queries from open Model", GH_ParamAccess.item, false);
            // Index 0 is the query list here, so this Flatten applies to the queries rather than
            // to a model.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
        }
        
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<List<object>> results = new List<List<object>>();
            string log = "";
            bool active = false;
            // Same trigger rule as the visible query component: the button or a true Enabled
            // value. If neither is set, nothing is output.
            DA.GetData<bool>(1, ref active);
            if (ButtonActivate() || active)
            {
                try
                {
                    List<GH_ResultsExtract> extracts = new List<GH_ResultsExtract>();
                    DA.GetDataList<GH_ResultsExtract>(0, extracts);
                    List<ResultsExtract> temp = new List<ResultsExtract>(extracts.Count);
                    for (int i = 0; i < extracts.Count; i++)
                        temp.Add(extracts[i].Value);
                    pelnoVan.query(temp, results, false, ref log);
                    DA.SetDataTree(0, GH_ResultsExtract.convert(results));
                }
                catch (Exception e)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in extracting result.  If you have closed SAP application, please restart Rhino/Grasshoper and retry.  Else please contact Alex for assistance " + e.Message);
                }

            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("41395783-2922-4281-8222-b6f8c966422b"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
    }
    /// <summary>
    /// Hidden solver variant that takes a baked model. It stores the solve options on that model,
    /// marks the model analysed when the solve reports success, and passes the model on together
    /// with the results and the log.
    /// </summary>
    public class fensaNoSolve5_OBSOLETE : ggGHButtonComponentNonSolve
    {
        public fensaNoSolve5_OBSOLETE() : base(ggGH.mPref + "Solver", "ggS", "This component will execute Structural Analysis solution process and query results.  Advisable to have only one solver component per model and manage result extraction using list access in Grasshopper.", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        public override string getButtonText() { return "Solve " + ggPluginBasic.mStrModelType; }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Active", "A", "Set to True to override button function", GH_ParamAccess.item, false); //0
            pManager.AddGenericParameter("Model", "M", "Model Output from Bake Component for Analysis", GH_ParamAccess.item); //1
            pManager.AddGenericParameter("Load Cases or Combs", "C", "Structural Load Cases or Combinations. By Default All cases will be run.", GH_ParamAccess.list);
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            // Both list inputs are flattened, so cases and queries arrive as single flat lists
            // whatever tree shape is wired in.
            pManager[2].DataMapping = pManager[3].DataMapping = GH_DataMapping.Flatten;
            // The restraint parameter carries persistent data built from six false flags, so the
            // input still yields a restraint when nothing is connected.
            ggParamNodeRestraint restrain = new ggParamNodeRestraint();
            restrain.SetPersistentData(new GH_NodeRestraint(new StructNodeRestraint(false, false, false, false, false, false)));
            pManager.AddParameter(restrain, "Global Node Restraint", "R", "Global Restraint", GH_ParamAccess.item);
            pManager.AddGenericParameter("Solver Options", "O", "Solver Options", GH_ParamAccess.item);
            
            // Cases, queries and options may be left unwired. Active has a default value; only the
            // model must be supplied.
            pManager[2].Optional = pManager[3].Optional = pManager[5].Optional=true;            
        }
        
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Model", "M", "Analysed Model to transfer to Design Components", GH_ParamAccess.item);
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.tree);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool run = false;
            List<List<object>> results = new List<List<object>>();
            string log = "";
            GH_StructModel model = null;
            // Both the no-data case and the null or unbaked case abort the solution, so no
            // downstream component receives stale output.
            if (DA.GetData<GH_StructModel>(1, ref model))
            {
                if (model == null || !model.Value.mBaked)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Model Needs to be Baked");
                    DA.AbortComponentSolution();
                    return;
                }
                // The document path is resolved against the open Grasshopper document and
                // ggPluginBasic.mExt. This is written back into the model's own bake options, so
                // the resolved path stays on the shared model object.
                model.Value.mBakeOptions.DocumentPath = ggGHBasic.filePathWithGhDefault(model.Value.mBakeOptions.DocumentPath, OnPingDocument(), ggPluginBasic.mExt, true);
            }
            else { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Model Needs to be Baked"); DA.AbortComponentSolution(); return;}
                        
            // Active defaults to false; the button or a true Active value is required to solve.
            DA.GetData<bool>(0, ref run);
            if(ButtonActivate() || run)
            {
                try
                {
                    List<GH_LoadAggregate> cases = new List<GH_LoadAggregate>();
                    List<SAPLoadCase> loadcases = new List<SAPLoadCase>();
                    // If no cases are connected, GetDataList returns false and loadcases stays
                    // empty; that empty list is still passed into SolveOptions.
                    if (DA.GetDataList<GH_LoadAggregate>(2, cases))
                    {
                        for (int i = 0; i < cases.Count; i++)
                        {
                            // An aggregate that is a GH_AnalysisCase contributes its single
                            // SAPLoadCase. Any other aggregate is treated as a combination whose
                            // Cases() are all appended. For example, a combination of two cases
                            // adds two entries. A case wired directly and also inside a
                            // combination is added twice, because AddRange does not skip
                            // duplicates.
                            if (cases[i] as GH_AnalysisCase != null)
                                loadcases.Add((SAPLoadCase)(cases[i] as GH_AnalysisCase).Value);
                            else
                            {
                                List< SAPLoadCase> sub = ((cases[i] as GH_LoadCaseCombo).Value as StructLoadCaseCombination).Cases();
                                loadcases.AddRange(sub);
                            }
                        }
                    }
                    List<GH_ResultsExtract> extracts = new List<GH_ResultsExtract>();
                    DA.GetDataList<GH_ResultsExtract>(3, extracts);
                    List<ResultsExtract> temp = new List<ResultsExtract>(extracts.Count);
                    for (int i = 0; i < extracts.Count; i++)
                        temp.Add(extracts[i].Value);
                    // Default wrappers are created first so that, when GetData finds nothing,
                    // restraint and options still hold usable values for the SolveOptions
                    // constructor.
                    GH_NodeRestraint restraint = new GH_NodeRestraint();
                    DA.GetData<GH_NodeRestraint>(4, ref restraint);
                    GH_SolverOptions options = new GH_SolverOptions();
                    DA.GetData<GH_SolverOptions>(5, ref options);
                    // Load cases, global restraint and solver settings are bundled into one
                    // SolveOptions object. This same object is stored on the model and passed to
                    // the solver.
                    SolveOptions analysisoptions = new SolveOptions(loadcases, restraint.Value, options.Value);
                    // The options are assigned before solving, so the model keeps them even when
                    // solve returns false.
                    model.Value.mSolveOptions = analysisoptions;
                    // mAnalysed is set only on a true return. A false return leaves the flag as it
                    // was, but execution continues to the outputs.
                    if (pelnoVan.solve(model.Value.mBakeOptions, false, null, analysisoptions, temp, results, ref log))
                        model.Value.mAnalysed = true;
                    // All three outputs are set regardless of the solve's return value; only an
                    // exception skips them.
                    DA.SetData(0, model);
                    DA.SetDataTree(1, GH_ResultsExtract.convert(results));
                    DA.SetData(2, log);
                }
                catch (Exception e)
                {
                    // The application name from ggGH.mApplication is inserted into the message, so
                    // it matches the configured target.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  If you have closed" + ggGH.mApplication + "application, please restart Rhino/Grasshoper and retry.  Else please contact support@vendor.example for assistance " + e.Message);
                }
            }
            else
                DA.AbortComponentSolution();
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{81C7C8FF-11F1-45B8-9C36-56830352A286}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
    }
    /// <summary>
    /// Hidden solver variant that builds its own BakeOptions from a save path, an optional template
    /// and a new-model flag, instead of taking a baked model.
    /// </summary>
    public class fensaNoSolveSS4_OBSOLETE : ggGHButtonComponentSolveBase
    {
        public fensaNoSolveSS4_OBSOLETE() : base(ggGH.mPref + "Solver", "ggS", "This component will execute Structural Analysis solution process and query results.  Advisable to have only one solver component per model and manage result extraction using list access in Grasshopper.", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        public override string getButtonText() { return "Solve " + ggPluginBasic.mStrModelType; }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled", GH_ParamAccess.item, false);//0
            // The help text for this input includes ggGHBasic.filePathInfo, so it describes how
            // the path is resolved for the configured extension.
            pManager.AddTextParameter("Save Path", "F", "Optional Input for Saving " + ggPluginBasic.mStrModelType + "Model. "+ ggGHBasic.filePathInfo(ggPluginBasic.mExt), GH_ParamAccess.item); ;//1
            pManager.AddTextParameter("Template Path", "T", "Optional Input Template Document file name (file name should end with " + ggPluginBasic.mExt +")", GH_ParamAccess.item);//2
            pManager.AddBooleanParameter("New Model", "N", "New Model", GH_ParamAccess.item, true); //3
            pManager.AddGenericParameter("Load Cases or Combs", "C", "Structural Load Cases or Combinations", GH_ParamAccess.list); //4
            ggParamNodeRestraint restrain = new ggParamNodeRestraint();
            restrain.SetPersistentData(new GH_NodeRestraint(new StructNodeRestraint(false, false, false, false, false, false)));
            pManager.AddParameter(restrain, "Global Node Restraint", "R", "Global Restraint", GH_ParamAccess.item); //5
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);//6
            pManager[4].DataMapping = pManager[6].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Solver Options", "O", "Solver Options", GH_ParamAccess.item);//7
            pManager[1].Optional = pManager[2].Optional = pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.tree);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool createNew = true;
            bool copy = true;
            bool run = false;
            List<List<object>> results = new List<List<object>>();
            string log = "";
            // mEnabled is set to true once Enabled reads true. Nothing in this method sets it back
            // to false.
            if (DA.GetData<bool>(0, ref run) && run) { mEnabled = true; }
            if (ButtonActivate() || run)
            {
                try
                {
                    string file = "";
                    string template = "";
                    DA.GetData<string>(1, ref file);
                    // Resolution happens even when input 1 is empty, using the open Grasshopper
                    // document and the plugin extension to produce a path.
                    file = ggGHBasic.filePathWithGhDefault(file, OnPingDocument(), ggPluginBasic.mExt, true);
                    // The template is checked only when one is supplied. The comparison lowercases
                    // only the template, so "Model" plus mExt in upper case passes only if mExt
                    // itself is lower case. A failing check throws into the catch below.
                    if (DA.GetData<string>(2, ref template) && !string.IsNullOrEmpty(template) && !template.ToLower().EndsWith(ggPluginBasic.mExt))
                        throw new Exception("XXX Template File extension should end with " + ggPluginBasic.mExt);
                    DA.GetData<bool>(3, ref createNew);

                    List<GH_LoadAggregate> cases = new List<GH_LoadAggregate>();
                    List<SAPLoadCase> loadcases = new List<SAPLoadCase>();
                    // Unlike the model-based solver, having no cases here is an error, and the
                    // method returns before any output is set.
                    if (!DA.GetDataList<GH_LoadAggregate>(4, cases))
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No Load Cases/Combos to Analzye");
                        return;
                    }
                    for (int i = 0; i < cases.Count; i++)
                    {
                        if (cases[i] as GH_AnalysisCase != null)
                            loadcases.Add((SAPLoadCase)(cases[i] as GH_AnalysisCase).Value);
                        else
                        {
                            List<SAPLoadCase> sub = ((cases[i] as GH_LoadCaseCombo).Value as StructLoadCaseCombination).Cases();
                            loadcases.AddRange(sub);
                        }
                    }
                    GH_NodeRestraint restraint = new GH_NodeRestraint();
                    DA.GetData<GH_NodeRestraint>(5, ref restraint);
                    List<GH_ResultsExtract> extracts = new List<GH_ResultsExtract>();
                    DA.GetDataList<GH_ResultsExtract>(6, extracts);
                    List<ResultsExtract> temp = new List<ResultsExtract>(extracts.Count);
                    for (int i = 0; i < extracts.Count; i++)
                        temp.Add(extracts[i].Value);
                    GH_SolverOptions options = new GH_SolverOptions();
                    DA.GetData<GH_SolverOptions>(7, ref options);
                    SolveOptions analysisoptions = new SolveOptions(loadcases, restraint.Value, options.Value);
                    // A fresh BakeOptions carries only NewFile, DocumentPath and TemplatePath;
                    // copy stays true for this call.
                    StructureAnalysisModel.BakeOptions bakeOptions = new StructureAnalysisModel.BakeOptions();
                    bakeOptions.NewFile = createNew; bakeOptions.DocumentPath = file;
                    bakeOptions.TemplatePath = template;
                    // The return value is not used; results and log are output whatever the solve
                    // reports.
                    pelnoVan.solve(bakeOptions, copy, null, analysisoptions, temp, results, ref log);
                }
                catch (Exception e)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  If you have closed SAP application, please restart Rhino/Grasshoper and retry.  Else please contact Alex for assistance " + e.Message);
                    // On an exception the method returns before the output lines, so the Results
                    // and Log outputs are left unset.
                    return;
                }
            }

            DA.ParameterTargetPath(0);
            // When the component was not triggered, execution still reaches here, so it outputs an
            // empty results tree and an empty log rather than nothing.
            DA.SetDataTree(0, GH_ResultsExtract.convert(results));
            DA.SetData(1, log);
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{87AE8767-5532-414B-B3FA-1A7A5D1AEE40}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
    }
    /// <summary>
    /// Hidden solver variant with no button, derived from ggGHSolveBase. It runs only while Enabled
    /// is true and resolves its .sdb save path itself before calling pelnoVan.solve.
    /// </summary>
    public class fensaNoSolveSS3_OBSOLETE : ggGHSolveBase
    {
        public fensaNoSolveSS3_OBSOLETE() : base(ggGH.mPref + "Solver", "ggS", "This component will execute Structural Analysis solution process and query results.  Advisable to have only one solver component per model and manage result extraction using list access in Grasshopper.", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled", GH_ParamAccess.item, false);//0
            pManager.AddTextParameter("Model File", "F", "Folder or file name for saved model (file name should end with .sdb)", GH_ParamAccess.item, "");//1
            pManager.AddBooleanParameter("New Model", "N", "New Model", GH_ParamAccess.item, true); //2
            pManager.AddGenericParameter("Structural Load Cases or Combinations", "C", "Structural Load Cases or Combinations", GH_ParamAccess.list); //3
            ggParamNodeRestraint restrain = new ggParamNodeRestraint();
            restrain.SetPersistentData(new GH_NodeRestraint(new StructNodeRestraint(false, false, false, false, false, false)));
            pManager.AddParameter(restrain, "Global Node Restraint", "R", "Global Restraint", GH_ParamAccess.item); //4
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);//5
            pManager[3].DataMapping = pManager[5].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Solver Options", "O", "Solver Options", GH_ParamAccess.item);//6
            
            // Only the solver options may be left unwired. Every other input either has a default
            // or is required.
            pManager[6].Optional = true;// global options
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.tree);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool createNew = true;
            bool copy = true;
            // The GH_Boolean wrapper starts false, so when the Enabled input has no data the check
            // below returns immediately.
            GH_Boolean run = new GH_Boolean(false);
            List<List<object>> results = new List<List<object>>();
            string log = "";
            
            if (DA.GetData<GH_Boolean>(0, ref run) && run.Value) { mEnabled = true; }
            // A false Enabled value returns before any output is set, so downstream components
            // keep seeing no data from this component.
            if (!run.Value) return;
            
            try
            {
                string file = "";
                DA.GetData<string>(1, ref file);
                // Path resolution works as follows. "C:\m\a.sdb" gives folder "C:\m", name "a" and
                // extension ".sdb". An empty input with the document saved as "D:\p\x.gh" gives
                // "D:\p\x.sdb". An empty input with an unsaved document gives the temp folder plus
                // "Unamed.sdb". A bare "out" has no directory, so it falls back to the document
                // folder and becomes "out.sdb".
                string folder = string.IsNullOrEmpty(file) ? "" : System.IO.Path.GetDirectoryName(file);
                // FilePath is empty when the Grasshopper document has not been saved, which
                // triggers the temp-folder and "Unamed" fallbacks.
                string thisDoc = OnPingDocument().FilePath;
                if (string.IsNullOrEmpty(folder))
                {
                    if (string.IsNullOrEmpty(thisDoc))
                        folder = System.IO.Path.GetTempPath();
                    else
                        folder = System.IO.Path.GetDirectoryName(thisDoc);
                }
                else if (!System.IO.Directory.Exists(folder))
                    System.IO.Directory.CreateDirectory(folder);
                string ext = string.IsNullOrEmpty(file) ? "" : System.IO.Path.GetExtension(file);
                string fname = string.IsNullOrEmpty(file) ? "" : System.IO.Path.GetFileNameWithoutExtension(file); ;
                // An extension is checked only when one was supplied. The comparison lowercases
                // the path, so ".SDB" is accepted, while ".txt" throws into the catch below. With
                // no extension, ".sdb" is used.
                if (!string.IsNullOrEmpty(ext))
                {
                    if (!file.ToLower().EndsWith(".sdb"))
                        throw new Exception("XXX File extension should be .sdb");
                }
                else ext = ".sdb";
                if(string.IsNullOrEmpty(fname))
                {
                    if (string.IsNullOrEmpty(thisDoc))
                        fname = "Unamed";
                    else
                        fname = System.IO.Path.GetFileNameWithoutExtension(thisDoc);
                }
                // The final path is rebuilt from the resolved folder, name and extension,
                // replacing whatever was typed in the input.
                if (!string.IsNullOrEmpty(fname))
                    file = System.IO.Path.Combine(folder, fname + ext);
                DA.GetData<bool>(2, ref createNew);

                List<GH_LoadAggregate> cases = new List<GH_LoadAggregate>();
                List<SAPLoadCase> loadcases = new List<SAPLoadCase>();
                // Having no load cases or combinations is an error here, and the method returns
                // before any output is set.
                if (!DA.GetDataList<GH_LoadAggregate>(3, cases))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No Load Cases/Combos to Analzye");
                    return;
                }
                for (int i = 0; i < cases.Count; i++)
                {
                    if (cases[i] as GH_AnalysisCase != null)
                        loadcases.Add((SAPLoadCase)(cases[i] as GH_AnalysisCase).Value);
                    else
                    {
                        List< SAPLoadCase> sub = ((cases[i] as GH_LoadCaseCombo).Value as StructLoadCaseCombination).Cases();
                        loadcases.AddRange(sub);
                    }
                }
                GH_NodeRestraint restraint = new GH_NodeRestraint();
                DA.GetData<GH_NodeRestraint>(4, ref restraint);
                List<GH_ResultsExtract> extracts = new List<GH_ResultsExtract>();
                DA.GetDataList<GH_ResultsExtract>(5, extracts);
                List<ResultsExtract> temp = new List<ResultsExtract>(extracts.Count);
                for (int i = 0; i < extracts.Count; i++)
                    temp.Add(extracts[i].Value);
                GH_SolverOptions options = new GH_SolverOptions();
                DA.GetData<GH_SolverOptions>(6, ref options);
                SolveOptions analysisoptions = new SolveOptions(loadcases, restraint.Value, options.Value);
                StructureAnalysisModel.BakeOptions bakeOptions = new StructureAnalysisModel.BakeOptions();
                bakeOptions.NewFile = createNew; bakeOptions.DocumentPath = file;
                // The solve result is ignored; results and log are output as long as no exception
                // occurs.
                pelnoVan.solve(bakeOptions, copy, null, analysisoptions, temp, results, ref log);
            }
            catch (Exception e)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  If you have closed SAP application, please restart Rhino/Grasshoper and retry.  Else please contact Alex for assistance " + e.Message);
                // Returning here skips the output lines, so a failure leaves both outputs unset
                // instead of emptied.
                return;
            }
            
            DA.ParameterTargetPath(0);
            // This runs only after a triggered, exception-free solve, because the not-triggered
            // and failing paths both return earlier.
            DA.SetDataTree(0, GH_ResultsExtract.convert(results));
            DA.SetData(1, log);
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{3D6A7728-0D0C-4154-B6FA-8D8B9423383F}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
    }
}
