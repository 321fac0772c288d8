/*
 * Splits a node result set into its parts: node IDs, case, result name, unit, the per-node results
 * as vectors, and the max and min vectors. If the input is missing or not a GH_ResultSetNode,
 * SolveInstance returns before writing, leaving all outputs empty.
 */
using ZenviNia.Structure;
using ZenviNia.Structure.Results;
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZenviNia.GH.Structure
{
	public class ggResultNodeDecompose : GH_Component
	{
		public ggResultNodeDecompose() : base(ggGH.mPref + "DecomposeResultSetNode", "ggRDN", "Decompose Node Set Result", ggGH.mGHCat, ggGH.mGHSubCat + "Solver")
		{ }
		public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Result Set", "R", "Node Result Set", GH_ParamAccess.item);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddIntegerParameter("Node IDs", "I", "Node IDs", GH_ParamAccess.list);
			pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.item);
			pManager.AddTextParameter("Result", "R", "Result", GH_ParamAccess.item);
			pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.item);
			pManager.AddVectorParameter("Result as Vector", "V", "Result as Vector", GH_ParamAccess.item);
			pManager.AddVectorParameter("Max", "M", "Max", GH_ParamAccess.item);
			pManager.AddVectorParameter("Min", "M", "Min", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_ResultSetNode wrapper = null;
			if (!DA.GetData<GH_ResultSetNode>(0, ref wrapper))
				return;	
			ResultSetNode resultSet = wrapper.Value;
			// IDs, case, result name and unit are passed as raw values and converted by
			// Grasshopper to the registered output types.
			DA.SetDataList(0, resultSet.mIDs);
			DA.SetData(1, resultSet.mCase);
			DA.SetData(2, resultSet.mResult);
			DA.SetData(3, resultSet.mUnit);
			// Capacity is preset to the result count; each entry of mResults becomes one GH_Vector
			// in the same order.
			List<Grasshopper.Kernel.Types.GH_Vector> results = new List<Grasshopper.Kernel.Types.GH_Vector>(resultSet.mResults.Count);
			for (int i = 0; i < resultSet.mResults.Count; i++)
				results.Add(new Grasshopper.Kernel.Types.GH_Vector(resultSet.mResults[i]));
			DA.SetDataList(4, results);
			// Max and min are written as single vectors for the whole set, not per node.
			DA.SetData(5, resultSet.mMax);
			DA.SetData(6, resultSet.mMin);
		}
		public override bool Write(GH_IO.Serialization.GH_IWriter writer)
		{
			return base.Write(writer);
		}
		public override Guid ComponentGuid { get { return new Guid("{b6b2e506-3377-48f2-8d95-1576a982c9f8}"); } }
		protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.NodeAttribute; } }
	}
}
