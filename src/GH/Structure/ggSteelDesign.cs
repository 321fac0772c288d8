/*
 * Grasshopper components that take a baked structural model, a design code, design groups and load
 * combinations, and run analysis and steel design through pelnoVan.Design when a button is pressed
 * or the Enabled input is true. SolveInstance first checks that the model is baked and resolves
 * its document path, then gathers the flattened list inputs into a SAPDesignCode.SAPDesignInputs
 * and a SolveOptions. pelnoVan.Design fills two result lists and a log, and
 * GH_ResultsExtract.convert turns each result list into an output tree. The two classes share the
 * same flow and differ in their outputs, in aborting and in how the return value of Design is
 * used.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

using GH_IO.Serialization;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Design;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Visible design component that also passes the input model through as its first output, so
    /// later design components can take it up.
    /// </summary>
    public class ggSteelDesign : ggGHButtonComponentNonSolve
    {
        public ggSteelDesign() : base(ggGH.mPref + "SteelFrameDesign", "ggSD", "This component will execute Structural Analysis solution and Steel Design process.", ggGH.mGHCat, ggGH.mGHSubCat + "Verify") { }
        /// <summary>
        /// Primary exposure puts the component in the first toolbar section of its subcategory.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        /// <summary>
        /// The base button component shows this label on its button; pressing it makes
        /// ButtonActivate return true on the next solve.
        /// </summary>
        public override string getButtonText()
        {
            return "Run Design";
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            
            // Defaults to false, so by default a solve only runs when the button is pressed.
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Model", "M", " Model Output from Bake Component for Analysis", GH_ParamAccess.item);
            pManager.AddGenericParameter("Design Code", "C", "Design Code", GH_ParamAccess.item);
            pManager.AddGenericParameter("Design Groups", "G", "Design Groups", GH_ParamAccess.list);
            pManager.AddGenericParameter("Deflection Combos", "D", "Deflection Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Strength Combos", "S", "Strength Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Design Result Queries", "DQ", "Design Result Queries", GH_ParamAccess.list);
            pManager.AddGenericParameter("Analysis Result Queries", "AQ", "Analysis Result Queries", GH_ParamAccess.list);
            // Indices 3 to 7 may be left unconnected; in that case GetDataList leaves the matching
            // list empty instead of stopping the solve.
            pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = true;
            // Flatten merges every branch of these inputs into one list, so tree structure on the
            // groups, combinations or queries is ignored.
            pManager[3].DataMapping = pManager[4].DataMapping = pManager[5].DataMapping = pManager[6].DataMapping = pManager[7].DataMapping = GH_DataMapping.Flatten;
        }

        /// <summary>
        /// Output order here sets the indices used by the SetData calls: 0 model, 1 design tree, 2
        /// analysis tree, 3 log.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Model", "M", "Analysed Model to transfer to Design Components", GH_ParamAccess.item);
            pManager.AddGenericParameter("Design Results", "RD", "Design Results", GH_ParamAccess.tree);
            pManager.AddGenericParameter("Analysis Results", "RA", "Analysis Results", GH_ParamAccess.tree);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }
        /// <summary>
        /// Validates the model on every solve, but analysis and design run only when triggered, and
        /// only if a design code arrives and at least one combination list is non-empty.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool Solve = false;
            string Log = "";
            GH_StructModel gh_sm = null;
            // A missing model and an unbaked model give the same warning, and the solution is
            // aborted so downstream components get no data.
            if (DA.GetData(1, ref gh_sm))
            {
                if (gh_sm.Value == null || !gh_sm.Value.mBaked)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Model Needs to be Baked");
                    DA.AbortComponentSolution();
                    return;
                }
                // Rewrites the model's DocumentPath on every solve, using the current Grasshopper
                // document and the plugin extension, so the Design call below receives the
                // resolved path.
                gh_sm.Value.mBakeOptions.DocumentPath = ggGHBasic.filePathWithGhDefault(gh_sm.Value.mBakeOptions.DocumentPath, OnPingDocument(), ggPluginBasic.mExt, true);
            }
            else
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Model Needs to be Baked");
                DA.AbortComponentSolution();
                return;
            }
            // The return value is ignored; if nothing is connected, Solve keeps its default of
            // false.
            DA.GetData(0, ref Solve);
            // Either trigger is enough; with neither, the else branch aborts the solution, so no
            // stale outputs are passed on.
            if (ButtonActivate() || Solve)
            {
                try
                {
                    GH_DesignCode ghCode = null;
                    // If no design code arrives, the whole block is skipped and no outputs or
                    // messages are set.
                    if (DA.GetData(2, ref ghCode))
                    {
                        List<List<object>> resDesign = new List<List<object>>(), resAnalysis = new List<List<object>>();
                        List<GH_LoadCaseCombo> comboD = new List<GH_LoadCaseCombo>(), comboS = new List<GH_LoadCaseCombo>();
                        List<GH_List> design = new List<GH_List>();
                        DA.GetDataList(3, design);
                        DA.GetDataList(4, comboD);
                        DA.GetDataList(5, comboS);
                        // Either list alone is enough, for example two deflection combos and no
                        // strength combos; only when both are empty does it return with an error
                        // and no outputs.
                        if(comboD.Count == 0 && comboS.Count == 0)
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No Load Combinations to Design against");
                            return;
                        }
                        List<GH_ResultsExtract> outputsDesign = new List<GH_ResultsExtract>(), outputsAnalysis = new List<GH_ResultsExtract>();
                        // The queries are read in the order 7 then 6, but each goes to its own
                        // list, so the order has no effect.
                        DA.GetDataList(7, outputsAnalysis);
                        DA.GetDataList(6, outputsDesign);
                        // All six flags are false; these defaults are replaced whenever the model
                        // carries its own solve options.
                        StructNodeRestraint loadDistribution = new StructNodeRestraint(false, false, false, false, false, false);
                        SolveOptions opts = new(new List<SAPLoadCase>(), loadDistribution, new SAPSolverOptions());
                        if (gh_sm.Value.mSolveOptions != null)
                            opts = new SolveOptions(gh_sm.Value.mSolveOptions);
                        SAPDesignCode.SAPDesignInputs dInput = new();
                        // The `as` casts give null entries for items whose Value is not of the
                        // target type, rather than throwing.
                        dInput.DesignGroups.AddRange(design.ConvertAll<StructList>(x => x.Value as StructList));
                        dInput.DeflectionCombinations.AddRange(comboD.ConvertAll<StructLoadCaseCombination>(x=>x.Value as StructLoadCaseCombination));
                        dInput.StrengthCombinations.AddRange(comboS.ConvertAll<StructLoadCaseCombination>(x => x.Value as StructLoadCaseCombination));
                        // The two result lists and Log are filled by this call; a false return
                        // only adds an error, and the outputs are still set from whatever was
                        // collected.
                        if (!pelnoVan.Design(gh_sm.Value.mBakeOptions.DocumentPath, false, false, gh_sm.Value.mBakeOptions.AttachToInstance, opts,  outputsAnalysis.ConvertAll(x => x.Value),
                            resAnalysis,  outputsDesign.ConvertAll(x => x.Value), resDesign, ghCode.Value, dInput, ref Log))
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Design failed, please check the resultant model");
                        // The same GH_StructModel wrapper goes out, including the DocumentPath
                        // written above.
                        DA.SetData(0, gh_sm);
                        // Each inner list of resDesign becomes a branch of the output tree, as
                        // built by GH_ResultsExtract.convert.
                        DA.SetDataTree(1, GH_ResultsExtract.convert(resDesign));
                        DA.SetDataTree(2, GH_ResultsExtract.convert(resAnalysis));
                        DA.SetData(3, Log);
                    }             
                }
                catch (Exception ex)
                {
                    // Any exception from the design run or the tree conversion ends up here;
                    // outputs set before the throw stay, and the message includes the exception
                    // text.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  If you have closed SAP application, please restart Rhino/Grasshoper and retry.  Else please contact Alex for assistance " + ex.Message);
                }
            }
            else
                DA.AbortComponentSolution();
        }
        /// <summary>
        /// Adds nothing of its own; saving is left entirely to the base component.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// This fixed GUID is what saved Grasshopper files use to find this component, so it must
        /// not change.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{2DC61CEC-93F1-4256-9485-0F7B3D89AE08}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ggGH.mBeamAtt;
            }
        }
    }
    /// <summary>
    /// Same name, nickname and flow as ggSteelDesign, but with no model output, so its output
    /// indices are shifted down by one.
    /// </summary>
    public class ggSteelDesignSS2_OBSOLETE : ggGHButtonComponentNonSolve
    {
        public ggSteelDesignSS2_OBSOLETE() : base(ggGH.mPref + "SteelFrameDesign", "ggSD", "This component will execute Structural Analysis solution and Steel Design process.", ggGH.mGHCat, ggGH.mGHSubCat + "Verify") { }
        /// <summary>
        /// Hidden exposure keeps it off the toolbar, while documents that already hold it can still
        /// load it by its GUID.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        public override string getButtonText()
        {
            return "Run Design";
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {

            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Model", "M", " Model Output from Bake Component for Analysis", GH_ParamAccess.item);
            pManager.AddGenericParameter("Design Code", "C", "Design Code", GH_ParamAccess.item);
            pManager.AddGenericParameter("Design Groups", "G", "Design Groups", GH_ParamAccess.list);
            pManager.AddGenericParameter("Deflection Combos", "D", "Deflection Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Strength Combos", "S", "Strength Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Design Result Queries", "DQ", "Design Result Queries", GH_ParamAccess.list);
            pManager.AddGenericParameter("Analysis Result Queries", "AQ", "Analysis Result Queries", GH_ParamAccess.list);
            pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = true;
            pManager[3].DataMapping = pManager[4].DataMapping = pManager[5].DataMapping = pManager[6].DataMapping = pManager[7].DataMapping = GH_DataMapping.Flatten;
        }

        /// <summary>
        /// Output order here: 0 design tree, 1 analysis tree, 2 log.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Design Results", "RD", "Design Results", GH_ParamAccess.tree);
            pManager.AddGenericParameter("Analysis Results", "RA", "Analysis Results", GH_ParamAccess.tree);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }
        /// <summary>
        /// Unlike ggSteelDesign, a missing or unbaked model just returns and no abort is called,
        /// and when not triggered the method ends without aborting.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool Solve = false;
            string Log = "";
            GH_StructModel gh_sm = null;
            if (DA.GetData(1, ref gh_sm))
            {
                if (gh_sm.Value == null || !gh_sm.Value.mBaked)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Model Needs to be Baked");
                    // Returning without setting data leaves the outputs empty for this solve.
                    return;
                }
                gh_sm.Value.mBakeOptions.DocumentPath = ggGHBasic.filePathWithGhDefault(gh_sm.Value.mBakeOptions.DocumentPath, OnPingDocument(), ggPluginBasic.mExt, true);
            }
            else
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Model Needs to be Baked");
                return;
            }
            DA.GetData(0, ref Solve);
            if (ButtonActivate() || Solve)
            {
                try
                {
                    GH_DesignCode ghCode = null;
                    if (DA.GetData(2, ref ghCode))
                    {
                        List<List<object>> resDesign = new List<List<object>>(), resAnalysis = new List<List<object>>();
                        List<GH_LoadCaseCombo> comboD = new List<GH_LoadCaseCombo>(), comboS = new List<GH_LoadCaseCombo>();
                        List<GH_List> design = new List<GH_List>();
                        DA.GetDataList(3, design);
                        DA.GetDataList(4, comboD);
                        DA.GetDataList(5, comboS);
                        if (comboD.Count == 0 && comboS.Count == 0)
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No Load Combinations to Design against");
                            return;
                        }
                        List<GH_ResultsExtract> outputsDesign = new List<GH_ResultsExtract>(), outputsAnalysis = new List<GH_ResultsExtract>();
                        DA.GetDataList(7, outputsAnalysis);
                        DA.GetDataList(6, outputsDesign);
                        StructNodeRestraint loadDistribution = new StructNodeRestraint(false, false, false, false, false, false);
                        SolveOptions opts = new(new List<SAPLoadCase>(), loadDistribution, new SAPSolverOptions());
                        if (gh_sm.Value.mSolveOptions != null)
                            opts = new SolveOptions(gh_sm.Value.mSolveOptions);
                        SAPDesignCode.SAPDesignInputs dInput = new();
                        dInput.DesignGroups.AddRange(design.ConvertAll<StructList>(x => x.Value as StructList));
                        dInput.DeflectionCombinations.AddRange(comboD.ConvertAll<StructLoadCaseCombination>(x => x.Value as StructLoadCaseCombination));
                        dInput.StrengthCombinations.AddRange(comboS.ConvertAll<StructLoadCaseCombination>(x => x.Value as StructLoadCaseCombination));
                        // The boolean result is not read, so no failure message is raised here;
                        // outputs are set from the filled lists either way.
                        pelnoVan.Design(gh_sm.Value.mBakeOptions.DocumentPath, false, false, gh_sm.Value.mBakeOptions.AttachToInstance, opts, outputsAnalysis.ConvertAll(x => x.Value),
                            resAnalysis, outputsDesign.ConvertAll(x => x.Value), resDesign, ghCode.Value, dInput, ref Log);
                        // Index 0 here is the design tree, matching the shorter output list
                        // registered above.
                        DA.SetDataTree(0, GH_ResultsExtract.convert(resDesign));
                        DA.SetDataTree(1, GH_ResultsExtract.convert(resAnalysis));
                        DA.SetData(2, Log);
                    }
                }
                catch (Exception ex)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  If you have closed SAP application, please restart Rhino/Grasshoper and retry.  Else please contact Alex for assistance " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Calls the base Write only, as in ggSteelDesign.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid
        {
            // Differs from ggSteelDesign's GUID, so both classes can be loaded side by side
            // despite their shared name.
            get { return new Guid("{073D46F3-9697-4370-961C-65A4BF6BA41C}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // Reuses the same icon as ggSteelDesign.
                return ggGH.mBeamAtt;
            }
        }
    }
}
