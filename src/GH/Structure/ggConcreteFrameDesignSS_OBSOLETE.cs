/*
 * Runs a structural analysis and a concrete frame design in one step and returns the results to
 * Grasshopper as data trees. SolveInstance reads the enable flag, model file, design code, load
 * combinations, design groups, result queries and solver options. It packs the combinations and
 * groups into a design-inputs object and passes everything, with two empty result lists, to
 * pelnoVan.Design, which fills those lists and a log string. The lists are then turned into trees
 * for the two result outputs. SolveInstance reads inputs by position, so it depends on the order
 * in which RegisterInputParams adds them.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
	public class ggConcreteFrameDesignSS_OBSOLETE : ggGHButtonComponentSolveBase
	{
        public ggConcreteFrameDesignSS_OBSOLETE() : base(ggGH.mPref + "ConcreteFrameDesign", "ggCD", "This component will execute Structural Analysis Solution and Concrete Frame Design process.  Advisable to have only one design component per model and manage result extraction using list access in Grasshopper.", ggGH.mGHCat, ggGH.mGHSubCat + "Verify") { }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, but definitions that already
        /// contain it still load and run.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        /// <summary>
        /// Supplies the button caption to the base class.
        /// </summary>
        public override string getButtonText() { return "Run Design"; }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
            // This order fixes indices 0 to 9, which SolveInstance reads by number. Inserting or
            // reordering a parameter means changing every DA.GetData index below, and it breaks
            // wiring in saved definitions.
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Model File", "F", "Folder or file name for saved model (file name should end with .sdb)", GH_ParamAccess.item, "");
            pManager.AddBooleanParameter("New Model", "N", "New Model", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Design Code", "C", "Design Code", GH_ParamAccess.item);
            pManager.AddGenericParameter("Design Groups", "G", "Design Groups. ***NOT Available. This is not yet Available through the API", GH_ParamAccess.list);
            pManager.AddGenericParameter("Strength Combinations", "S", "Strength Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Crack Width Combinations", "D", "Deflection Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Analysis Result Queries", "AQ", "Analysis Result Queries", GH_ParamAccess.list);
            pManager.AddGenericParameter("Design Result Queries", "DQ", "Design Result Queries", GH_ParamAccess.list);

            // Indices 4 to 8 are the five list inputs. Flattening merges any incoming tree into
            // one list, so a single SolveInstance call sees every item.
            IGH_Param p0 = pManager[4], p1 = pManager[5], p2 = pManager[6];
            IGH_Param p3 = pManager[7], p4 = pManager[8];
            p0.DataMapping = p1.DataMapping = p2.DataMapping = p3.DataMapping = p4.DataMapping = GH_DataMapping.Flatten;

            // Solver options is added after the flattening step, so it keeps default mapping and
            // takes index 9.
            pManager.AddGenericParameter("Solver Options", "O", "Solver Options", GH_ParamAccess.item);

            // Inputs 4 to 9 are optional, so the component can run with no groups, queries or
            // options. The design code at index 3 stays required.
            IGH_Param opt0 = pManager[4], opt1 = pManager[5], opt2 = pManager[6], opt3 = pManager[7];
            pManager[8].Optional = pManager[9].Optional = true;
            opt3.Optional = opt2.Optional = opt1.Optional = opt0.Optional = true;
        }
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Analysis Results", "RA", "Analysis Results", GH_ParamAccess.tree);
			pManager.AddGenericParameter("Design Results", "RD", "Design Results", GH_ParamAccess.tree);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // open is never read from an input and is always passed as true. isnew keeps its
            // default of true only until input 2 is read.
            bool open = true, isnew = true, sa = false;
            List<List<object>> analysisResults = new List<List<object>>(), concBeamResults = new List<List<object>>();
            string log = "";
            // A true Enabled input sets the inherited mEnabled flag and forces a run on every
            // solve, without the button.
            DA.GetData(0, ref sa);
            if (sa)
                mEnabled = true;
            // The non-short-circuit | calls ButtonActivate on every solve, even when Enabled
            // already forces the run.
            if (ButtonActivate() | sa)
                try
                {
                    string file = "";
                    DA.GetData(1, ref file);
                    // An empty file name passes. Any other name must end in .sdb in any letter
                    // case, so model.SDB is accepted, while model.sap stops the solve with no
                    // outputs set.
                    if (file != "" && !file.ToLower().EndsWith(".sdb"))
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "File must have extension .sdb");
                        return;
                    }

                    DA.GetData(2, ref isnew);
                    List<GH_LoadCaseCombo> strengthcombos = new List<GH_LoadCaseCombo>(), deflectcombos = new List<GH_LoadCaseCombo>();
                    List<GH_List> designgroups = new List<GH_List>();
                    DA.GetDataList(4, designgroups); DA.GetDataList(5, strengthcombos); DA.GetDataList(6, deflectcombos);
                    // Design needs at least one strength or crack width combination; design groups
                    // alone are not enough.
                    if (deflectcombos.Count == 0 && strengthcombos.Count == 0)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "No Load Combinations to Design against");
                        return;
                    }

                    // This restraint has all six flags false and goes into the solve options
                    // below.
                    GH_NodeRestraint grestraint = new GH_NodeRestraint(new ZenviNia.Structure.StructNodeRestraint(false, false, false, false, false, false));

                    GH_DesignCode ghdc = null;
                    // Without a design code nothing is designed, but the output lines after the
                    // try still run and publish empty trees and an empty log.
                    if (DA.GetData(3, ref ghdc))
                    {
                        List<GH_ResultsExtract> analysisqueries = new List<GH_ResultsExtract>(), designqueries = new List<GH_ResultsExtract>();
                        DA.GetDataList(7, analysisqueries);
                        // Unwraps the Grasshopper wrappers to the plain ResultsExtract queries
                        // that Design consumes.
                        List<ZenviNia.Structure.Results.ResultsExtract> aqrs = analysisqueries.ConvertAll(x => x.Value);
                        DA.GetDataList(8, designqueries);
                        List<ZenviNia.Structure.Results.ResultsExtract> dqrs = designqueries.ConvertAll(x => x.Value);

                        // A default options object is created first, so that when the optional
                        // input 9 is empty it stays in place and opts.Value still has something to
                        // supply.
                        GH_SolverOptions opts = new GH_SolverOptions();
                        DA.GetData(9, ref opts);
                        // The solve options get an empty load case list, the all-false restraint
                        // and the chosen solver options.
                        SolveOptions so = new SolveOptions(new List<SAPLoadCase>(), grestraint.Value, opts.Value);

                        ZenviNia.Structure.Design.SAPDesignCode.SAPDesignInputs dbs = new ZenviNia.Structure.Design.SAPDesignCode.SAPDesignInputs();
                        // The as casts turn any item of another type into a null entry instead of
                        // throwing.
                        dbs.DesignGroups.AddRange(designgroups.ConvertAll(x => x.Value as ZenviNia.Structure.StructLists.StructList));
                        dbs.DeflectionCombinations.AddRange(deflectcombos.ConvertAll(x => x.Value as ZenviNia.Structure.StructLoads.StructLoadCaseCombination));
                        dbs.StrengthCombinations.AddRange(strengthcombos.ConvertAll(x => x.Value as ZenviNia.Structure.StructLoads.StructLoadCaseCombination));

                        // Design fills analysisResults and concBeamResults in place and writes
                        // into log, which is why both lists start empty.
                        pelnoVan.Design(file, isnew, open, false, so, aqrs, analysisResults, dqrs, concBeamResults, ghdc.Value, dbs, ref log);
                    }
                }
                catch (Exception ex) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Error in conducting analysis or extracting result.  If you have closed SAP application, please restart Rhino/Grasshoper and retry.  Else please contact Dana for assistance " + ex.Message); return; }
            // This is reached after a run, a skipped run or a missing design code. The early
            // returns in the try and the catch leave all three outputs unset.
            DA.SetDataTree(0, GH_ResultsExtract.convert(analysisResults));
            DA.SetDataTree(1, GH_ResultsExtract.convert(concBeamResults));
            DA.SetData(2, log);
        }
		/// <summary>
		/// Adds nothing to the base serialisation.
		/// </summary>
		public override bool Write(GH_IO.Serialization.GH_IWriter writer)
		{
			return base.Write(writer);
		}
		/// <summary>
		/// Grasshopper matches saved components by this GUID, so it must stay fixed.
		/// </summary>
		public override Guid ComponentGuid { get { return new Guid("{CFD2665C-19FE-49DB-802B-31FF02517573}"); } }
		protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
	}
}
