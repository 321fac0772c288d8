/*
 * Runs a hidden Grasshopper component that, while its toggle input is true, hands a set of empty
 * lists to pelnoVan.ModelDecompose and publishes what comes back. The returned string lists become
 * the summary tree. Each filled list is then wrapped item by item in its matching Grasshopper goo
 * type and written to a numbered output. SolveInstance refers to outputs by index, so those
 * indices depend on the registration order in RegisterOutputParams and must change together with
 * it.
 */
using System;
using Grasshopper.Kernel;
using Rhino.Geometry;
using System.Collections.Generic;
using ZenviNia.Structure;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.StructLists;
using System.Linq;
using ZenviNia.Structure.SAP;
using System.Data;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using Grasshopper.Kernel.Parameters.Hints;
using ZenviNia.GH;

using static ZenviNia.GH.ggGH;
namespace ZenviNia.GH.Structure
{
	public class fensaNoModelDecompose_OBSOLETE : ggGHCompProject, ggGHStaged
	{
		/// <summary>
		/// The name is the shared mPref prefix plus "Model Decompose", and the nickname is ggMD.
		/// Both are identical on the sibling decompose components, so only ComponentGuid tells them
		/// apart.
		/// </summary>
		public fensaNoModelDecompose_OBSOLETE()
			: base(mPref + "Model Decompose", "ggMD", "Decompose Existing Model, WARNING WORK IN PROGRESS NOT ALL FIELDS BEING POPULATED")
		{
		}
		/// <summary>
		/// Hidden exposure keeps the component off the toolbar, while documents that already
		/// contain it can still load it by its GUID.
		/// </summary>
		public override GH_Exposure Exposure => GH_Exposure.hidden;
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			// The input defaults to true, so an unwired component runs the decomposition on every
			// solve.
			pManager.AddBooleanParameter("Active Toggle", "A", "Active Toggle", GH_ParamAccess.item, true);
		}

		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			// Registration order fixes the indices used in SolveInstance: summary 0, nodes 1,
			// frames 2, areas 3, materials 4, section properties 5, area properties 6, load
			// patterns 7, load cases 8, combinations 9, lists 11.
			pManager.AddTextParameter("Model Summary", "S", "Model Summary", GH_ParamAccess.tree);
			pManager.AddGeometryParameter("Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
			pManager.AddGeometryParameter("Frame Elements", "F", "Frame Elements", GH_ParamAccess.list);
			pManager.AddGeometryParameter("Area Elements", "A", "Area Elements", GH_ParamAccess.list);
			pManager.AddGenericParameter("Materials", "M", "Materials", GH_ParamAccess.list);
			pManager.AddGenericParameter("Section Properties", "P", "Section Properties", GH_ParamAccess.list);
			pManager.AddGenericParameter("Area Properties", "A", "Area Properties", GH_ParamAccess.list);
			pManager.AddGenericParameter("Load Patterns", "L", "Load Patterns", GH_ParamAccess.list);
			pManager.AddGenericParameter("Load Cases", "L", "Load Cases", GH_ParamAccess.list);
			pManager.AddGenericParameter("Load Combinations", "L", "Load Combinations", GH_ParamAccess.list);
			pManager.AddGenericParameter("Constraints", "C", "Constraints NOT IMPLEMENTED YET", GH_ParamAccess.list);
			pManager.AddGenericParameter("Lists/Groups", "L", "Lists/Groups", GH_ParamAccess.list);
			pManager.AddGeometryParameter("Axis", "Axis", "Axis NOT IMPLEMENTED YET", GH_ParamAccess.list);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			bool toggle = false;
			// GetData returns false when no value arrives. That case, like a false toggle, skips
			// all work, and no output receives data in that solve.
			if (DA.GetData(0, ref toggle) && toggle)
			{
				// These lists start empty and are passed to ModelDecompose. Only what ends up in
				// them after the call reaches the outputs, and its return value supplies the
				// summary lines.
				List<ZenviNia.Structure.StructNode> nodes = new List<ZenviNia.Structure.StructNode>();
				List<ZenviNia.Structure.Elements.IStructBeam> elements = new List<ZenviNia.Structure.Elements.IStructBeam>();
				List<ZenviNia.Structure.SAP.SAPArea> areas = new List<ZenviNia.Structure.SAP.SAPArea>();
				List<ZenviNia.Structure.StructMaterial> materials = new List<ZenviNia.Structure.StructMaterial>();
				List<ZenviNia.Structure.Props.StructPropSec> sdmats = new List<ZenviNia.Structure.Props.StructPropSec>();
				List<ZenviNia.Structure.Props.Struct2DProp> sd2Ds = new List<ZenviNia.Structure.Props.Struct2DProp>();
				List<ZenviNia.Structure.StructLists.StructList> lists = new List<ZenviNia.Structure.StructLists.StructList>();
				List<ZenviNia.Structure.StructLoads.StructLoadCaseCombination> combinations = new List<ZenviNia.Structure.StructLoads.StructLoadCaseCombination>();
				List<ZenviNia.Structure.SAP.SAPLoadPattern> loadpatterns = new List<ZenviNia.Structure.SAP.SAPLoadPattern>();
				List<ZenviNia.Structure.SAP.SAPLoadCase> analysiscases = new List<ZenviNia.Structure.SAP.SAPLoadCase>();
				List<List<string>> res = pelnoVan.ModelDecompose(nodes, elements, areas, materials, sdmats, sd2Ds, lists, loadpatterns, analysiscases, combinations);
			
				// Each inner list of res becomes its own branch at path {id}. For example, a res
				// holding lists of 3 and 1 strings gives branch {0} with 3 items and branch {1}
				// with 1.
				GH_Structure<GH_String> summaryout = new GH_Structure<GH_String>();
				for (int id = 0; id < res.Count; id++)
				{
					List<string> s = res[id];
					List<GH_String> strs = new List<GH_String>(s.Count);
					for (int i = 0; i < s.Count; i++)
						strs.Add(new GH_String(s[i]));
					summaryout.AppendRange(strs, new GH_Path(id));
				}
				DA.SetDataTree(0, summaryout);
				// Each model object is wrapped one by one in list order, so output item i matches
				// source entry i. Each capacity is preset to the source count to avoid regrowth.
				List<GH_Node> gnds = new List<GH_Node>(nodes.Count);
				for (int i = 0; i < nodes.Count; i++)
					gnds.Add(new GH_Node(nodes[i]));
				List<GH_Beam> gbms = new List<GH_Beam>(elements.Count);
				for (int i = 0; i < elements.Count; i++)
					gbms.Add(new GH_Beam(elements[i]));
				List<GH_FiniteElem> gms = new List<GH_FiniteElem>(areas.Count);
				for (int i = 0; i < areas.Count; i++)
					gms.Add(new GH_FiniteElem(areas[i]));
				List<GH_StructMaterial> gsms = new List<GH_StructMaterial>(materials.Count);
				for (int i = 0; i < materials.Count; i++)
					gsms.Add(new GH_StructMaterial(materials[i]));
				List<GH_StructPropSec> gsps = new List<GH_StructPropSec>(sdmats.Count);
				for (int i = 0; i < sdmats.Count; i++)
					gsps.Add(new GH_StructPropSec(sdmats[i]));
				List<GH_Struct2dProp> g2dps = new List<GH_Struct2dProp>(sd2Ds.Count);
				for (int i = 0; i < sd2Ds.Count; i++)
					g2dps.Add(new GH_Struct2dProp(sd2Ds[i]));

				// Load patterns are wrapped as GH_LoadCase, while analysis cases further down use
				// GH_AnalysisCase, so outputs 7 and 8 carry different goo types.
				List<GH_LoadCase> glps = new List<GH_LoadCase>(loadpatterns.Count);
				for (int i = 0; i < loadpatterns.Count; i++)
					glps.Add(new GH_LoadCase(loadpatterns[i]));
				List<GH_AnalysisCase> glcs = new List<GH_AnalysisCase>(analysiscases.Count);
				for (int i = 0; i < analysiscases.Count; i++)
					glcs.Add(new GH_AnalysisCase(analysiscases[i]));
				List<GH_LoadCaseCombo> glcoms = new List<GH_LoadCaseCombo>(combinations.Count);
				for (int i = 0; i < combinations.Count; i++)
					glcoms.Add(new GH_LoadCaseCombo(combinations[i]));
				List<GH_List> glsts = new List<GH_List>(lists.Count);
				for (int i = 0; i < lists.Count; i++)
					glsts.Add(new GH_List(lists[i]));

				// These indices must stay aligned with RegisterOutputParams, because inserting or
				// reordering an output there shifts every later index.
				DA.SetDataList(1, gnds);
				DA.SetDataList(2, gbms);
				DA.SetDataList(3, gms);
				DA.SetDataList(4, gsms);
				DA.SetDataList(5, gsps);
				DA.SetDataList(6, g2dps);
				DA.SetDataList(7, glps);
				DA.SetDataList(8, glcs);
				DA.SetDataList(9, glcoms);
				// Lists/Groups is the twelfth registered output, hence index 11.
				DA.SetDataList(11, glsts);
			}
		}
		/// <summary>
		/// Writes only what the base component writes, since this component holds no extra state of
		/// its own to persist.
		/// </summary>
		public override bool Write(GH_IO.Serialization.GH_IWriter writer)
		{
			return base.Write(writer);
		}
		/// <summary>
		/// Identifies this component in saved documents, so changing it stops existing files from
		/// finding it.
		/// </summary>
		public override Guid ComponentGuid => new Guid("{CED04B0E-EE0E-4860-89A0-10AB5D7A3D02}");

		protected override System.Drawing.Bitmap Icon => Properties.Resources.GWAExtract;
	}
}
