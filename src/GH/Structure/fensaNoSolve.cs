/*
 * Runs the structural analysis for a baked model and returns the model, the extracted results as a
 * data tree, and the solver log. SolveInstance first checks the model on input 1 and resolves its
 * document path. It then goes on only when the button was pressed or the Active input is true, and
 * otherwise aborts the solution. It gathers load cases (expanding combinations into their cases),
 * result queries, the global restraint, solver options and modifications, then stores the
 * assembled SolveOptions on the model. Finally it calls pelnoVan.solve, which fills the result
 * rows and the log.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Rhino.DocObjects;
using System.Drawing;
using ZenviNia.Structure;
using SAP = ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Button-driven solver component; getButtonText labels the button with
    /// ggPluginBasic.mStrModelType.
    /// </summary>
    public class fensaNoSolve : ggGHButtonComponentNonSolve
    {
        public fensaNoSolve() : base(ggGH.mPref + "Solver", "ggS", "This component will execute Structural Analysis solution process and query results.  Advisable to have only one solver component per model and manage result extraction using list access in Grasshopper.", ggGH.mGHCat, ggGH.mGHSubCat  + "Solver") { }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        public override string getButtonText() { return "Solve " + ggPluginBasic.mStrModelType; }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // A true value lets the solve run on every solution without the button being pressed.
            pManager.AddBooleanParameter("Active", "A", "Set to True to override button function", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Model", "M", "Model Output from Bake Component for Analysis", GH_ParamAccess.item);
            pManager.AddGenericParameter("Load Cases or Combs", "C", "Structural Load Cases or Combinations. By Default All cases will be run.", GH_ParamAccess.list);
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            // Flattening delivers all branches of the case and query inputs as a single list per
            // solution.
            pManager[2].DataMapping = pManager[3].DataMapping = GH_DataMapping.Flatten;
            ggParamNodeRestraint par1 = new ggParamNodeRestraint();
            // Persistent data of a restraint with all six flags false gives input 4 a value even
            // when nothing is connected, so it is not marked optional.
            par1.SetPersistentData(new GH_NodeRestraint(new StructNodeRestraint(false, false, false, false, false, false)));
            pManager.AddParameter(par1, "Global Point Restraint", "R", "Global Restraint applied to all Points", GH_ParamAccess.item);
            pManager.AddGenericParameter("Solver Options", "O", "Solver Options", GH_ParamAccess.item);
            pManager.AddGenericParameter("Modifications", "M", "Modifications", GH_ParamAccess.list);
            IGH_Param par3 = pManager[2];
            IGH_Param par4 = pManager[3];
            // Load cases, queries, solver options and modifications are optional; only the model
            // must be supplied.
            par4.Optional = pManager[5].Optional = pManager[6].Optional = par3.Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Model", "M", "Analysed Model to transfer to Design Components", GH_ParamAccess.item);
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.tree);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool bActive = false;
            // pelnoVan.solve fills this with one inner list per result row, and
            // GH_ResultsExtract.convert turns it into the output tree.
            List<List<object>> data = new List<List<object>>();
            string log = "";
            GH_StructModel mod = null;
            // A missing model and a null model both take the else branch: warning, abort, return.
            if (DA.GetData(1, ref mod) && mod != null)
            {
                if (!mod.Value.mBaked)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Model Needs to be Baked");
                    DA.AbortComponentSolution();
                    return;
                }
                else
                    DA.GetData(0, ref bActive);
                // The model's DocumentPath is rewritten before the button check, so the path is
                // resolved on every solution, even when no solve follows.
                mod.Value.mBakeOptions.DocumentPath = ggGHBasic.filePathWithGhDefault(mod.Value.mBakeOptions.DocumentPath, OnPingDocument(), ggPluginBasic.mExt, true);
            }
            else
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Model Needs to be Baked");
                DA.AbortComponentSolution();
                return;
            }
            if (ButtonActivate() || bActive)
            {
                try
                {
                    List<GH_LoadAggregate> loadCases = new List<GH_LoadAggregate>();
                    List<SAP.SAPLoadCase> cases = new List<SAP.SAPLoadCase>();
                    // When nothing is connected, cases stays empty and is passed on as an empty
                    // list.
                    if (DA.GetDataList(2, loadCases))
                    {
                        for (int i = 0; i < loadCases.Count; i++)
                        { 
                            // Any item that is not a GH_AnalysisCase is treated as a
                            // GH_LoadCaseCombo and contributes all of its cases. For example, one
                            // case plus a two-case combination yields three entries, and a case
                            // listed both ways appears twice.
                            GH_AnalysisCase gha = loadCases[i] as GH_AnalysisCase;
                            if (gha != null)
                                cases.Add((SAP.SAPLoadCase)gha.Value);
                            else
                            {
                                ZenviNia.Structure.StructLoads.StructLoadCaseCombination comb = (loadCases[i] as GH_LoadCaseCombo).Value as ZenviNia.Structure.StructLoads.StructLoadCaseCombination;
                                List<SAP.SAPLoadCase> combcases = comb.Cases();
                                cases.AddRange(combcases);
                            }
                        }
                    }
                    List<GH_ResultsExtract> queries = new List<GH_ResultsExtract>();
                    DA.GetDataList(3, queries);
                    List<ZenviNia.Structure.Results.ResultsExtract> res = new List<ZenviNia.Structure.Results.ResultsExtract>(queries.Count);
                    for (int i = 0; i < queries.Count; i++)
                        res.Add(queries[i].Value);
                    // These defaults stand in when inputs 4 or 5 supply nothing.
                    GH_NodeRestraint res2 = new GH_NodeRestraint();
                    DA.GetData(4, ref res2);
                    GH_SolverOptions opts = new GH_SolverOptions();
                    DA.GetData(5, ref opts);
                    List<IGH_StructureModification> mods = new List<IGH_StructureModification>();
                    List<ZenviNia.Structure.ModifyModel> modify = new List<ZenviNia.Structure.ModifyModel>();
                    if (DA.GetDataList(6, mods))
                        modify.AddRange(mods.Select(x => x.GetModification()));
                    SolveOptions solveOptions = new SolveOptions(cases, res2.Value, opts.Value);
                    // SolveOptions are stored on the model before solving, so the output model
                    // carries them even when solve returns false.
                    mod.Value.mSolveOptions = solveOptions;
                    // mAnalysed is set only when solve reports success; the three outputs below
                    // are set whatever solve returns.
                    if (pelnoVan.solve(mod.Value.mBakeOptions, false, modify, solveOptions, res, data, ref log))
                        mod.Value.mAnalysed = true;
                    DA.SetData(0, mod);
                    DA.SetDataTree(1, GH_ResultsExtract.convert(data));
                    DA.SetData(2, log);
                }
                catch (Exception e)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  If you have closed" + ggGH.mApplication + "application, please restart Rhino/Grasshoper and retry.  Else please contact support@vendor.example for assistance " + e.Message);
                }
            }
            else
                DA.AbortComponentSolution();
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }
        public override Guid ComponentGuid => new Guid("3505075e-595b-4e21-b6b2-81c3cbad32c5"); 
        protected override System.Drawing.Bitmap Icon => ggGH.mBeamAtt;
    }
}
