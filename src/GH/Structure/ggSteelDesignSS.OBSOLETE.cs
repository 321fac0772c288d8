/*
 * Runs structural analysis and design on demand and returns the results. When the button is
 * pressed or Enabled is true, it reads the model file, design code, design groups, deflection and
 * strength combinations, result queries and solver options. It packs these into SolveOptions and
 * SAPDesignInputs and hands them to pelnoVan.Design, together with empty lists for analysis and
 * design results. It returns early with a warning on a wrong file extension, on no combinations,
 * or on an exception. Otherwise the two result lists are output as data trees, along with the log
 * text. The component is hidden from the toolbar.
 */
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Undo;
using ZenviNia.Structure;
using System;
using System.Collections.Generic;

using SAP = ZenviNia.Structure.SAP;
using StructLoads = ZenviNia.Structure.StructLoads;
using Results = ZenviNia.Structure.Results;
using StructLists = ZenviNia.Structure.StructLists;
using Design = ZenviNia.Structure.Design;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Button-driven component; mEnabled, ButtonActivate and the button caption come from
    /// ggGHButtonComponentSolveBase.
    /// </summary>
    public class ggSteelDesignSS_OBSOLETE : ggGHButtonComponentSolveBase
    {
        public ggSteelDesignSS_OBSOLETE() : base(ggGH.mPref + "SteelDesign", "ggSD", "This component will execute Structural Analysis solution and Steel Design process.  Advisable to have only one design component per model and manage result extraction using list access in Grasshopper.", ggGH.mGHCat, ggGH.mGHSubCat + "Verify")
        { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        public override string getButtonText()
        {
            return "Run Design";
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Defaults to false, so the solve runs only from the button unless this is set true.
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled", GH_ParamAccess.item, false);
            // The empty default passes the extension check below and is handed to pelnoVan.Design
            // unchanged.
            pManager.AddTextParameter("Model File", "F", "Folder or file name for saved model (file name should end with .sdb)", GH_ParamAccess.item, "");
            pManager.AddBooleanParameter("New Model", "N", "New Model", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Design Code", "C", "Design Code", GH_ParamAccess.item);
            pManager.AddGenericParameter("Design Groups", "G", "Design Groups", GH_ParamAccess.list);
            pManager.AddGenericParameter("Deflection Combinations", "D", "Deflection Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Strength Combinations", "S", "Strength Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Analysis Result Queries", "AQ", "Analysis Result Queries", GH_ParamAccess.list);
            pManager.AddGenericParameter("Design Result Queries", "DQ", "Design Result Queries", GH_ParamAccess.list);
            // Flattening applies to design groups, deflection combinations, strength combinations,
            // result queries and design queries (indices 4, 5, 6, 7, 8).
            pManager[4].DataMapping = pManager[5].DataMapping = pManager[6].DataMapping = pManager[7].DataMapping = pManager[8].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Solver Options", "O", "Solver Options", GH_ParamAccess.item);

            // Strength combinations, both query lists and solver options are optional. Design
            // code, design groups and deflection combinations are not.
            pManager[8].Optional = pManager[9].Optional = pManager[6].Optional = pManager[7].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Analysis Results", "RA", "Analysis Results", GH_ParamAccess.tree);
            pManager.AddGenericParameter("Design Results", "RD", "Design Results", GH_ParamAccess.tree);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool newModel = true;
            bool activate = true;
            bool enabled = false;
            List<List<object>> analysisResults = new List<List<object>>();
            List<List<object>> designResults = new List<List<object>>();

            string logger = "";

            // This sets mEnabled only to true; nothing in this method resets it to false.
            if (DA.GetData(0, ref enabled) && enabled)
                mEnabled = true;
            // Without a button press and with Enabled false, the method returns before any output
            // is set.
            if(ButtonActivate() || enabled)
            {
                try
                {
                    string modelf = "";
                    DA.GetData(1, ref modelf);
                    // EndsWith here is case-sensitive, so "model.SDB" is rejected while
                    // "model.sdb" or an empty string passes.
                    if (modelf != "" && !modelf.EndsWith(".sdb"))
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "File must have extension .sdb");
                        return;
                    }
                    DA.GetData(2, ref newModel);
                    List<GH_LoadCaseCombo> defCombos = new List<GH_LoadCaseCombo>();
                    List<GH_LoadCaseCombo> strCombos = new List<GH_LoadCaseCombo>();
                    List<GH_List> designGroups = new List<GH_List>();
                    DA.GetDataList(4, designGroups);
                    DA.GetDataList(5, defCombos);
                    DA.GetDataList(6, strCombos);
                    // At least one of the two combination lists must be non-empty: zero deflection
                    // and zero strength combinations stops the run.
                    if (defCombos.Count == 0 && strCombos.Count == 0)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "No Load Combinations to Design against");
                        return;
                    }
                    // This restraint has all six flags false and is passed to SolveOptions as its
                    // restraint value.
                    GH_NodeRestraint rZ = new GH_NodeRestraint(new StructNodeRestraint(false, false, false, false, false, false));
                    GH_DesignCode rc = null;
                    // If no design code is supplied, the design call is skipped. Execution still
                    // reaches the output calls, which then emit empty trees and an empty log.
                    if (DA.GetData(3, ref rc))
                    {
                        List<GH_ResultsExtract> analysisResultQueries = new List<GH_ResultsExtract>();
                        List<GH_ResultsExtract> designResultQueries = new List<GH_ResultsExtract>();
                        DA.GetDataList(7, analysisResultQueries);
                        // Unwrapping keeps query order, so results can be matched back to the
                        // queries that requested them.
                        List<Results.ResultsExtract> analysisQueries = new List<Results.ResultsExtract>(analysisResultQueries.Count);
                        for (int q = 0; q < analysisResultQueries.Count; q++)
                            analysisQueries.Add(analysisResultQueries[q].Value);
                        DA.GetDataList(8, designResultQueries);
                        List<Results.ResultsExtract> designQueries = new List<Results.ResultsExtract>(designResultQueries.Count);
                        for (int q = 0; q < designResultQueries.Count; q++)
                            designQueries.Add(designResultQueries[q].Value);
                        GH_SolverOptions so = new GH_SolverOptions();
                        // If no solver options are connected, the default-constructed
                        // GH_SolverOptions is used.
                        DA.GetData(9, ref so);

                        // SolveOptions receives an empty load-case list.
                        SolveOptions options = new SolveOptions(new List<SAP.SAPLoadCase>(), rZ.Value, so.Value);

                        Design.SAPDesignCode.SAPDesignInputs input = new Design.SAPDesignCode.SAPDesignInputs();
                        // The as casts turn any wrapped value of another type into a null entry
                        // instead of throwing.
                        input.DesignGroups.AddRange(designGroups.ConvertAll(new Converter<GH_List, StructLists.StructList>(x => x.Value as StructLists.StructList)));
                        input.DeflectionCombinations.AddRange(defCombos.ConvertAll(new Converter<GH_LoadCaseCombo, StructLoads.StructLoadCaseCombination>(x => x.Value as StructLoads.StructLoadCaseCombination)));
                        input.StrengthCombinations.AddRange(strCombos.ConvertAll(new Converter<GH_LoadCaseCombo, StructLoads.StructLoadCaseCombination>(x => x.Value as StructLoads.StructLoadCaseCombination)));


                        // activate is always true here, and the fourth argument is fixed to false.
                        // The analysisResults and designResults lists passed in are the same lists
                        // converted to output trees afterwards.
                        pelnoVan.Design(modelf, newModel, activate, false, options, analysisQueries, analysisResults, designQueries, designResults, rc.Value, input, ref logger);
                    }
                }
                catch (Exception e)
                {
                    // The exception text is appended to the warning, and the method returns, so no
                    // outputs or log are set for this solve.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Error in conducting analysis or extracting result.  If you have closed SAP application, please restart Rhino/Grasshoper and retry.  Else please contact Alex for assistance " + e.Message);
                    return;
                }
            }
            else
            { return; }

            // Each inner list becomes one branch of the output tree through
            // GH_ResultsExtract.convert.
            DA.SetDataTree(0, GH_ResultsExtract.convert(analysisResults));
            DA.SetDataTree(1, GH_ResultsExtract.convert(designResults));
            DA.SetData(2, logger);
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{08F4E3F3-8F0C-45C0-AEAC-8B34309F2E11}"); }

        }

        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
    }
}
