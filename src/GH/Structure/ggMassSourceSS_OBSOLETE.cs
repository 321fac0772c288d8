/*
 * A hidden component builds a mass source from a name, two inclusion flags and an optional list of
 * load patterns with factors. It outputs the source as goo and registers it with pelnoVan,
 * recording its ID. ClearData releases each recorded ID and empties the list before the base
 * clear.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using ZenviNia.GGRhino;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using Rhino;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
	public class ggMassSourceSS_OBSOLETE : ggGHComp
	{
		public ggMassSourceSS_OBSOLETE() : base(ggGH.mPref + "MassSource", "ggMS", "Create Mass Source", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign") { }
		public override GH_Exposure Exposure => GH_Exposure.hidden;
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
			pManager.AddBooleanParameter("Elem Mass", "M", "If this item is True then element self mass is included in the mass", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Mass Mass", "M", "If this item is True then assigned masses are included in the mass", GH_ParamAccess.item, true);
			pManager.AddGenericParameter("Struct Load Patterns", "P", "Struct Load Patterns", GH_ParamAccess.list);
			pManager.AddNumberParameter("Load Factors", "F", "Load Case Factors", GH_ParamAccess.list);
			pManager[3].Optional = pManager[4].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("MassSource", "M", "Mass Source to be provided to SAP/Etabs Load Case", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			string name = ""; ;
			// Inputs 1 and 2 are read into selfBeam and selfColumn, which take those argument
			// positions in the SAPMassSource constructor. user becomes true only when a pattern
			// list is supplied.
			bool selfBeam = true, selfColumn = true, user = false;
			List<SAPLoadPattern> loadPatterns = new List<SAPLoadPattern>();
			List<double> factors = new List<double>();
			if (DA.GetData(0, ref name))
			{
				DA.GetData(1, ref selfBeam);
				DA.GetData(2, ref selfColumn);
				List<GH_LoadCase> gpatterns = new List<GH_LoadCase>();
				if (DA.GetDataList(3, gpatterns))
				{
					user = true;
					List<double> fctrs = new List<double>();
					DA.GetDataList(4, fctrs);
					// Each pattern gets a factor. Missing factors default to 1 and extra factors
					// are ignored, so three patterns with factors [0.5] give [0.5, 1, 1].
					loadPatterns = new List<SAPLoadPattern>(gpatterns.Count);
					factors = new List<double>(gpatterns.Count);
					for (int i = 0; i < gpatterns.Count; i++)
					{
						loadPatterns.Add(gpatterns[i].Value);
						if (i < fctrs.Count)
							factors.Add(fctrs[i]);
						else
							factors.Add(1);
					}
				}
				// Without patterns, empty lists are passed and user stays false. The fifth
				// argument is always false.
				SAPMassSource ssmass = new SAPMassSource(name, selfBeam, selfColumn, user, false, loadPatterns, factors);
				GH_MassSource res = new GH_MassSource(ssmass);
				DA.SetData(0, res);
				pelnoVan.allocateMassSource(ssmass);
				// The ID is recorded so that releaseMassSource can undo the allocation in
				// ClearData.
				mExistData.Add(ssmass.ID);
			}
		}
		public override Guid ComponentGuid { get => new Guid("{3FA63BDB-5DFA-4EDE-A042-B09B14B365A2}"); }
		protected override System.Drawing.Bitmap Icon { get => Properties.Resources.TributoryLoad; }
		public override void ClearData()
		{
			foreach (int i in mExistData)
				pelnoVan.releaseMassSource(i);
			mExistData.Clear();
			base.ClearData();
		}
	}
}
