/*
 * Grasshopper component that turns a list of nodes and a list of cases or combinations into node
 * reaction-force result queries, one per case. It gathers the node IDs once and shares them across
 * all queries. Each case is identified by its Name rather than its ID. The combination flag comes
 * from testing the unwrapped StructLoadAggregate against StructLoadCaseCombination, not from
 * testing the Grasshopper wrapper type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using GH_IO.Serialization;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
	public class ggQueryNodeReactF : GH_Component
	{
		public ggQueryNodeReactF()
			: base(ggGH.mPref + "QueryNodeReactionForce", "ggQNodeReactF", "Query Node Reaction Force", ggGH.mGHCat, ggGH.mGHSubCat + "Solver")
		{
		}

		public override GH_Exposure Exposure
		{
			get { return GH_Exposure.quinary; }
		}

		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Nodes", "N", "Nodes", GH_ParamAccess.list);
			// Flattening gathers nodes from every branch into a single list.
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
					// The IDs keep node order, and repeated nodes are kept.
					List<int> nodeIds = nodes.ConvertAll<int>(x => x.Value.ID);
					List<GH_ResultsExtract> extracts = new List<GH_ResultsExtract>(cases.Count);
					for (int i1 = 0; i1 < cases.Count; i1++)
					{
						// Unwrapping here lets the combination test look at the model object
						// itself. A combination is recognised even if it arrives in a wrapper
						// other than GH_LoadCaseCombo.
						StructLoadAggregate lc = cases[i1].Value;
						bool isCmb = lc is StructLoadCaseCombination;
						// For example, two nodes and one combination named "C1" give one query
						// with both IDs, the name "C1" and the flag true.
						extracts.Add(new GH_ResultsExtract(pelnoVan.createResultNodeReactionF(nodeIds, lc.Name, isCmb)));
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
			get { return new Guid("{96a49e51-578c-4dc3-84e3-be91cedab1f6}"); }
		}

		protected override System.Drawing.Bitmap Icon
		{
			get { return ZenviNia.Properties.Resources.NodeAttribute; }
		}
	}
}
