/*
 * Grasshopper component that turns a list of nodes and a list of cases or combinations into
 * node-displacement result queries, one per case. It gathers the node IDs once, in input order. It
 * then calls pelnoVan.createResultNodeDisp for each case with that case's ID and a flag that is
 * true when the wrapper is a GH_LoadCaseCombo. If either input list is empty, nothing is output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
	public class ggQueryNodeDisp : GH_Component
	{
		public ggQueryNodeDisp()
			: base(ggGH.mPref + "QueryNodeDisplacements", "ggQNodeDisp", "Query Node Displacements", ggGH.mGHCat, ggGH.mGHSubCat + "Solver")
		{
		}

		public override GH_Exposure Exposure
		{
			get { return GH_Exposure.quinary; }
		}

		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Nodes", "N", "Nodes", GH_ParamAccess.list);
			// Flattening lets nodes from any branch structure end up in one ID list.
			pManager[0].DataMapping = GH_DataMapping.Flatten;
			pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
		}

		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			List<GH_Node> nodes = new List<GH_Node>();
			if (DA.GetDataList<GH_Node>(0, nodes))
			{
				List<GH_LoadAggregate> cases = new List<GH_LoadAggregate>();
				if (DA.GetDataList<GH_LoadAggregate>(1, cases))
				{
					// Duplicates are not removed, so a node connected twice appears twice in every
					// query.
					List<int> nodeIds = new List<int>(nodes.Count);
					for (int i1 = 0; i1 < nodes.Count; i1++)
						nodeIds.Add(nodes[i1].Value.ID);
					List<GH_ResultsExtract> extracts = new List<GH_ResultsExtract>(cases.Count);
					// Case order sets output order. For example, cases [Dead, Combo1] give the
					// Dead query at index 0 and the combination query, flagged true, at index 1.
					for (int i2 = 0; i2 < cases.Count; i2++)
						extracts.Add(new GH_ResultsExtract(pelnoVan.createResultNodeDisp(nodeIds, cases[i2].Value.ID, cases[i2] is GH_LoadCaseCombo)));
					DA.SetDataList(0, extracts);
				}
			}
		}

		public override Guid ComponentGuid
		{
			get { return new Guid("{34d04628-91a1-4ac9-8044-704c8f7bd878}"); }
		}

		protected override System.Drawing.Bitmap Icon
		{
			get { return ZenviNia.Properties.Resources.NodeAttribute; }
		}
	}
}
