/*
 * Grasshopper component that turns a list of nodes and a list of cases or combinations into node
 * reaction-moment result queries, one per case. It gathers the node IDs once and reuses them in
 * every query. Each case passes its ID to pelnoVan.createResultNodeReactionM, along with a flag
 * from testing whether the unwrapped aggregate is a StructLoadCaseCombination. If either input
 * yields no data, the output stays unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using GH_IO.Serialization;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
	public class ggQueryNodeReactM : GH_Component
	{
		public ggQueryNodeReactM()
			: base(ggGH.mPref + "QueryNodeReactionMoment", "ggQNodeReactM", "Query Node Reaction Moment", ggGH.mGHCat, ggGH.mGHSubCat + "Solver")
		{
		}

		public override GH_Exposure Exposure
		{
			get { return GH_Exposure.quinary; }
		}

		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Nodes", "N", "Nodes", GH_ParamAccess.list);
			// Flattening gathers nodes from every branch into one list for each solve.
			pManager[0].DataMapping = GH_DataMapping.Flatten;
			pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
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
					// The IDs keep input order, and duplicates are not removed.
					List<int> nodeIds = nodes.ConvertAll<int>(x => x.Value.ID);
					List<GH_ResultsExtract> extracts = new List<GH_ResultsExtract>(cases.Count);
					for (int i1 = 0; i1 < cases.Count; i1++)
					{
						// The combination test runs on the unwrapped model object rather than on
						// the GH_LoadAggregate wrapper.
						StructLoadAggregate lc = cases[i1].Value;
						bool isCmb = lc is StructLoadCaseCombination;
						// For example, cases [L1, Cmb] give two queries, and only the second
						// carries true.
						extracts.Add(new GH_ResultsExtract(pelnoVan.createResultNodeReactionM(nodeIds, lc.ID, isCmb)));
					}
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
			get { return new Guid("{368fe8bc-ab95-4e3f-a968-782c5da8c640}"); }
		}

		protected override System.Drawing.Bitmap Icon
		{
			get { return ZenviNia.Properties.Resources.NodeAttribute; }
		}
	}
}
