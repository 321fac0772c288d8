/*
 * Hidden Grasshopper component that runs a structural analysis and returns the results of the
 * supplied queries along with a text log. SolveInstance first checks the model file name. It then
 * expands the connected analysis cases and combinations into a flat SAPLoadCase list, and reads a
 * global restraint, the result queries and the solver options. All of this goes to pelnoVan.solve
 * together with pointList and msg, and their contents afterwards become the Results tree and the
 * Log output. Any exception in that sequence produces an error message and leaves both outputs
 * unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
	public class ggSolveSS2_OBSOLETE : ggGHSolveBase
	{
		public ggSolveSS2_OBSOLETE()
			: base(ggGH.mPref + "Solver", "ggS", "This component will execute Structural Analysis solution process and query results.  Advisable to have only one solver component per model and manage result extraction using list access in Grasshopper.", ggGH.mGHCat, ggGH.mGHSubCat + "Solver")
		{
		}

		public override GH_Exposure Exposure
		{
			// Hidden exposure keeps the component off the toolbar, but documents that already
			// contain it still load it.
			get { return GH_Exposure.hidden; }
		}

		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			pManager.AddTextParameter("Model File", "F", "Folder or file name for saved model (file name should end with .sdb)", GH_ParamAccess.item, "");
			pManager.AddBooleanParameter("New Model", "N", "New Model", GH_ParamAccess.item, true);
			pManager.AddGenericParameter("Structural Load Cases", "C", "Structural Load Case", GH_ParamAccess.list);
			ggParamNodeRestraint restraintParam = new ggParamNodeRestraint();
			// The default restraint has all six flags false, so an unconnected R input still
			// supplies a value.
			restraintParam.SetPersistentData(new GH_NodeRestraint(new StructNodeRestraint(false, false, false, false, false, false)));
			pManager.AddParameter(restraintParam, "Global Node Restraint", "R", "Global Restraint", GH_ParamAccess.item);
			pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
			// Flattening merges cases and queries from every branch into single lists.
			pManager[2].DataMapping = pManager[4].DataMapping = GH_DataMapping.Flatten;
			pManager.AddGenericParameter("Solver Options", "O", "Solver Options", GH_ParamAccess.item);
			// Only the options input is marked optional. The file name, New Model flag and
			// restraint inputs have defaults.
			pManager[5].Optional = true;
		}

		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.list);
			pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// This stays true and is passed unchanged to solve.
			bool solved = true;
			bool newFile = true;
			List<List<object>> pointList = new List<List<object>>();
			string msg = "";
			try
			{
				string fileName = "";
				DA.GetData<string>(0, ref fileName);
				// An empty name is accepted. The extension check ignores case, so "model.SDB"
				// passes while "model.txt" stops with an error.
				if (!string.IsNullOrEmpty(fileName) && !fileName.ToLower().EndsWith(".sdb"))
				{
					AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "File must have extension .sdb");
					return;
				}
				DA.GetData<bool>(1, ref newFile);
				List<GH_LoadAggregate> loadCaseList = new List<GH_LoadAggregate>();
				List<SAPLoadCase> lcs = new List<SAPLoadCase>();
				if (!DA.GetDataList<GH_LoadAggregate>(2, loadCaseList))
				{
					AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No Load Cases/Combos to Analzye");
					return;
				}
				// Analysis cases are added as they are, and each combination is replaced by its
				// Cases(). For example, one analysis case plus a combination of two cases gives
				// three entries, and duplicates are kept.
				for (int i1 = 0; i1 < loadCaseList.Count; i1++)
				{
					GH_AnalysisCase analysisCase = loadCaseList[i1] as GH_AnalysisCase;
					if (analysisCase != null)
						lcs.Add((SAPLoadCase)analysisCase.Value);
					else
					{
						// Any item that is neither type makes the as-cast yield null, and the
						// resulting exception goes to the catch block.
						List<SAPLoadCase> cases = ((loadCaseList[i1] as GH_LoadCaseCombo).Value as StructLoadCaseCombination).Cases();
						lcs.AddRange(cases);
					}
				}
				// The wrapper is created up front so a value exists even if GetData leaves the
				// variable unchanged.
				GH_NodeRestraint globalReaction = new GH_NodeRestraint();
				DA.GetData<GH_NodeRestraint>(3, ref globalReaction);
				List<GH_ResultsExtract> reactions = new List<GH_ResultsExtract>();
				// The return value is ignored, so an empty query list still lets the analysis run.
				DA.GetDataList<GH_ResultsExtract>(4, reactions);
				List<ResultsExtract> extracts = new List<ResultsExtract>(reactions.Count);
				for (int i2 = 0; i2 < reactions.Count; i2++)
					extracts.Add(reactions[i2].Value);
				// When nothing is connected to the optional input, this freshly built wrapper is
				// what reaches SolveOptions.
				GH_SolverOptions option = new GH_SolverOptions();
				DA.GetData<GH_SolverOptions>(5, ref option);
				SolveOptions solveOptions = new SolveOptions(lcs, globalReaction.Value, option.Value);
				// The file name and the New Model flag travel inside BakeOptions. The restraint,
				// the expanded cases and the options are bundled into solveOptions.
				pelnoVan.solve(new StructureAnalysisModel.BakeOptions() { NewFile = newFile, DocumentPath = fileName }, solved, null, solveOptions, extracts, pointList, ref msg);
			}
			catch (Exception ex)
			{
				AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  If you have closed SAP application, please restart Rhino/Grasshoper and retry.  Else please contact Sam for assistance " + ex.Message);
				return;
			}
			// This is reached only if the whole try block succeeded, since the catch returns
			// before it.
			DA.SetDataTree(0, GH_ResultsExtract.convert(pointList));
			DA.SetData(1, new GH_String(msg));
		}

		public override bool Write(GH_IWriter writer)
		{
			return base.Write(writer);
		}

		public override Guid ComponentGuid
		{
			get { return new Guid("{41d2f5b6-ea5a-4188-8097-611bc94044d1}"); }
		}

		protected override System.Drawing.Bitmap Icon
		{
			get { return ggGH.mBeamAtt; }
		}
	}
}
