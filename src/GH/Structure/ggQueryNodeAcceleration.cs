/*
 * Grasshopper component that turns a list of nodes and a list of analysis cases into
 * node-acceleration result queries, one per case. It collects the node IDs once and shares them
 * across every query. Each case adds its own ID and a flag that is true when its wrapper is a
 * GH_LoadCaseCombo. Both input lists must yield data, or the output is left unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
	public class ggQueryNodeAcceleration : GH_Component
	{
		public ggQueryNodeAcceleration()
			: base(ggGH.mPref + "QueryNodeAcceleration", "ggQNodeAcc", "Query node accelearations from response spectrum or time history analysis", ggGH.mGHCat, ggGH.mGHSubCat + "Solver")
		{
		}

		public override GH_Exposure Exposure
		{
			get { return GH_Exposure.quinary; }
		}

		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Nodes", "N", "Nodes", GH_ParamAccess.list);
			// Flattening merges nodes from all branches so that each query covers every connected
			// node.
			pManager[0].DataMapping = GH_DataMapping.Flatten;
			pManager.AddGenericParameter("Case", "C", "Analysis Case", GH_ParamAccess.list);
		}

		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.list);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			List<GH_Node> nodes = new List<GH_Node>();
			if (DA.GetDataList<GH_Node>(0, nodes))
			{
				List<GH_LoadAggregate> cases = new List<GH_LoadAggregate>();
				if (DA.GetDataList<GH_LoadAggregate>(1, cases))
				{
					// The list is pre-sized to the node count. The IDs keep input order, and
					// repeated nodes give repeated IDs.
					List<int> nodeIds = new List<int>(nodes.Count);
					for (int i1 = 0; i1 < nodes.Count; i1++)
						nodeIds.Add(nodes[i1].Value.ID);
					List<GH_ResultsExtract> extracts = new List<GH_ResultsExtract>(cases.Count);
					// For example, 3 nodes and 2 cases give two queries, each carrying the same
					// three node IDs.
					for (int i2 = 0; i2 < cases.Count; i2++)
						extracts.Add(new GH_ResultsExtract(pelnoVan.createResultNodeAcceleration(nodeIds, cases[i2].Value.ID, cases[i2] is GH_LoadCaseCombo)));
					DA.SetDataList(0, extracts);
				}
			}
		}

		public override bool Write(GH_IWriter writer)
		{
			return base.Write(writer);
		}

		public override Guid ComponentGuid
		{
			get { return new Guid("{75892CA5-B765-402B-B288-0C8DAC803EA4}"); }
		}

		protected override System.Drawing.Bitmap Icon
		{
			get { return ZenviNia.Properties.Resources.NodeAttribute; }
		}
	}
}
