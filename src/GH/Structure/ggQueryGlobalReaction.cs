/*
 * Grasshopper component that builds a single global-reaction result query from one analysis case,
 * load case or combination. It passes the case's Name, not its ID, to
 * pelnoVan.createResultGlobalReaction, together with a flag that is true when the input wrapper is
 * a GH_LoadCaseCombo.
 */
using System;
using Grasshopper.Kernel;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
	public class ggQueryGlobalReaction : GH_Component
	{
		public ggQueryGlobalReaction()
			: base(ggGH.mPref + "QueryGlobalReaction", "ggQGlobalReact", "Query Global Reaction", ggGH.mGHCat, ggGH.mGHSubCat + "Solver")
		{
		}

		public override GH_Exposure Exposure
		{
			get { return GH_Exposure.quinary; }
		}

		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.item);
		}

		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_LoadAggregate loadCase = null;
			// If no case arrives the output stays unset. One case always gives exactly one query.
			if (DA.GetData<GH_LoadAggregate>(0, ref loadCase))
				DA.SetData(0, new GH_ResultsExtract(pelnoVan.createResultGlobalReaction(loadCase.Value.Name, loadCase is GH_LoadCaseCombo)));
		}

		public override bool Write(GH_IWriter writer)
		{
			return base.Write(writer);
		}

		public override Guid ComponentGuid
		{
			get { return new Guid("{6C46A409-7942-44A7-B8FA-495266E23BE3}"); }
		}

		protected override System.Drawing.Bitmap Icon
		{
			get { return ZenviNia.Properties.Resources.NodeAttribute; }
		}
	}
}
