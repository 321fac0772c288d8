/*
 * Grasshopper component that turns a list of curve elements and a list of load cases into 1D
 * element-force result queries, one per case. SolveInstance reads the elements and the cases
 * first, and it stops without output if either list yields no data. It then reads six force and
 * moment toggles and two option toggles. For each case it passes the element IDs, the case ID and
 * a combination flag to pelnoVan.createResultForce1d. The queries it returns are GH_ResultsExtract
 * objects, the same type the solver component in this document takes on its Result Queries input.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using GH_IO.Serialization;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
	public class ggQuery1dForce : GH_Component
	{
		public ggQuery1dForce()
			: base(ggGH.mPref + "Query" + ggGH.mLabelBeam + "Force", "ggQuery" + ggGH.mLabelBeam + "For", "Query " + ggGH.mLabelBeam + " Element Forces", ggGH.mGHCat, ggGH.mGHSubCat + "Solver")
		{
		}

		public override GH_Exposure Exposure
		{
			get { return GH_Exposure.quinary; }
		}

		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Curve Elements", "E", "Curve Elements", GH_ParamAccess.list);
			// Flattening gathers elements from every tree branch into one list, so a single solve
			// covers all of them.
			pManager[0].DataMapping = GH_DataMapping.Flatten;
			pManager.AddGenericParameter("Load Case", "C", "Load Case", GH_ParamAccess.list);
			// Each component toggle defaults to false, so an unconnected toggle leaves that force
			// or moment out of the query.
			pManager.AddBooleanParameter("P", "P", "Axial force", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("V2", "V2", "Shear force in the local 2 direction", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("V3", "V3", "shear force in the local 3", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("T", "T", "Torsion", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("M2", "M2", "Moment about the local 2-axis", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("M3", "M3", "Moment about the local 3-axis", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Absolute Values", "A", "Absolute Values", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Intermediate Values", "I", "Intermediate Values", GH_ParamAccess.item, false);
		}

		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			List<GH_Beam> elementList = new List<GH_Beam>();
			// When GetDataList finds no data it returns false, and the output stays unset.
			if (DA.GetDataList<GH_Beam>(0, elementList))
			{
				List<GH_LoadAggregate> cases = new List<GH_LoadAggregate>();
				if (DA.GetDataList<GH_LoadAggregate>(1, cases))
				{
					bool fx = false;
					bool fy = false;
					bool fz = false;
					bool mxx = false;
					bool myy = false;
					bool mzz = false;
					DA.GetData<bool>(2, ref fx);
					DA.GetData<bool>(3, ref fy);
					DA.GetData<bool>(4, ref fz);
					DA.GetData<bool>(5, ref mxx);
					DA.GetData<bool>(6, ref myy);
					DA.GetData<bool>(7, ref mzz);
					// Only the element IDs go into the queries, in input order, and duplicates are
					// kept.
					List<int> els = elementList.ConvertAll<int>(x => x.Value.ID);
					bool absolute = false;
					bool intermediate = false;
					DA.GetData<bool>(8, ref absolute);
					// The absolute flag goes in through the constructor, while the intermediate
					// flag is set on mIntermediate afterwards. Both must be on the option before
					// the queries below are built.
					Results1DOption option = new Results1DOption(absolute);
					DA.GetData<bool>(9, ref intermediate);
					option.mIntermediate = intermediate;
					// This builds one extract per case, in case order. For example, with cases [A,
					// B] where B is a GH_LoadCaseCombo, there are two queries and only the second
					// gets true as its last argument.
					List<GH_ResultsExtract> extracts = cases.ConvertAll<GH_ResultsExtract>(aggregate =>
						new GH_ResultsExtract(pelnoVan.createResultForce1d(els, aggregate.Value.ID, fx, fy, fz, mxx, myy, mzz, option, aggregate is GH_LoadCaseCombo)));
					DA.SetDataList(0, extracts);
				}
			}
		}

		public override bool Write(GH_IWriter writer)
		{
			// Adds nothing to the base serialization.
			return base.Write(writer);
		}

		public override Guid ComponentGuid
		{
			// Grasshopper matches saved components to this class by this GUID, so changing it
			// stops existing definitions from finding the component.
			get { return new Guid("{88bf8f42-33fc-41fe-be2b-5430b4f64a7b}"); }
		}

		protected override System.Drawing.Bitmap Icon
		{
			get { return ZenviNia.Properties.Resources.BeamAttribute; }
		}
	}
}
