/*
 * Runs a hidden Grasshopper component that, while its toggle input is true, fills empty model
 * lists through pelnoVan.ModelDecompose. It turns the returned string lists into a summary tree,
 * one branch per list. The filled lists are wrapped item by item in Grasshopper goo types and sent
 * to numbered outputs. The indices in SolveInstance follow the registration order in
 * RegisterOutputParams, whose layout differs from the sibling decompose components, so the two
 * methods must be edited together.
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
	public class ggModelDecomposeSS2SAP_OBSOLETE : ggGHCompProject, ggGHStaged
	{
		/// <summary>
		/// Same name and ggMD nickname as the other decompose components. Only ComponentGuid
		/// distinguishes this one.
		/// </summary>
		public ggModelDecomposeSS2SAP_OBSOLETE()
			: base(mPref + "Model Decompose", "ggMD", "Decompose Existing Model, WARNING WORK IN PROGRESS NOT ALL FIELDS BEING POPULATED")
		{
		}
		/// <summary>
		/// Hidden exposure removes the component from the toolbar but still lets saved documents
		/// load it.
		/// </summary>
		public override GH_Exposure Exposure => GH_Exposure.hidden;
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			// Defaults to true, so the decomposition runs whenever the input is left unwired.
			pManager.AddBooleanParameter("Active Toggle", "A", "Active Toggle", GH_ParamAccess.item, true);
		}

		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			// Index layout: summary 0, nodes 1, frames 2, areas 3, materials 4, section properties
			// 5, area properties 6, load patterns 7, load cases 8, lists 10.
			pManager.AddTextParameter("Model Summary", "S", "Model Summary", GH_ParamAccess.tree);
			pManager.AddGeometryParameter("Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
			// The frame output takes its name from ggCreateFrame.mLabel and its nickname from the
			// label's first character. mLabel must therefore be at least one character long, or
			// Substring throws when outputs are registered.
			pManager.AddGeometryParameter(ggCreateFrame.mLabel + "Elements", ggCreateFrame.mLabel.Substring(0, 1), ggCreateFrame.mLabel + "Elements", GH_ParamAccess.list);
			pManager.AddGeometryParameter("Area Elements", "A", "Area Elements", GH_ParamAccess.list);
			pManager.AddGenericParameter("Materials", "M", "Materials", GH_ParamAccess.list);
			pManager.AddGenericParameter("Section Properties", "P", "Section Properties", GH_ParamAccess.list);
			pManager.AddGenericParameter("Area Properties", "A", "Area Properties", GH_ParamAccess.list);
			pManager.AddGenericParameter("Load Patterns", "L", "Load Patterns", GH_ParamAccess.list);
			pManager.AddGenericParameter("Load Cases", "L", "Load Cases", GH_ParamAccess.list);
			pManager.AddGenericParameter("Constraints", "C", "Constraints NOT IMPLEMENTED YET", GH_ParamAccess.list);
			pManager.AddGenericParameter("Lists/Groups", "L", "Lists/Groups", GH_ParamAccess.list);
			pManager.AddGeometryParameter("Axis", "Axis", "Axis NOT IMPLEMENTED YET", GH_ParamAccess.list);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_Boolean toggle = null;
			// The && short-circuits, so toggle.Value is read only after GetData succeeds. A
			// missing or false toggle leaves every output without data.
			if (DA.GetData(0, ref toggle) && toggle.Value)
			{
				// All ten lists are created empty and handed to ModelDecompose. After the call,
				// their contents are what the loops below wrap.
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
			
				GH_Structure<GH_String> summaryout = new GH_Structure<GH_String>();
				// Each inner summary list goes to branch {i}. For example, three inner lists
				// produce paths {0}, {1} and {2}, each holding that list's strings in order.
				for (int i = 0; i < res.Count; i++)
				{
					List<string> s = res[i];
					List<GH_String> strs = new List<GH_String>(s.Count);
					for (int j = 0; j < s.Count; j++)
						strs.Add(new GH_String(s[j]));
					summaryout.AppendRange(strs, new GH_Path(i));
				}
				DA.SetDataTree(0, summaryout);
				// The wrapping loops keep source order, so the Nth output item is the Nth object
				// ModelDecompose put into the list.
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

				// Load patterns become GH_LoadCase goo, and analysis cases below become
				// GH_AnalysisCase.
				List<GH_LoadCase> glps = new List<GH_LoadCase>(loadpatterns.Count);
				for (int i = 0; i < loadpatterns.Count; i++)
					glps.Add(new GH_LoadCase(loadpatterns[i]));
				List<GH_AnalysisCase> glcs = new List<GH_AnalysisCase>(analysiscases.Count);
				for (int i = 0; i < analysiscases.Count; i++)
					glcs.Add(new GH_AnalysisCase(analysiscases[i]));
				List<GH_List> glsts = new List<GH_List>(lists.Count);
				for (int i = 0; i < lists.Count; i++)
					glsts.Add(new GH_List(lists[i]));
				// These indices must match the registration order above, because reordering
				// outputs there shifts them.
				DA.SetDataList(1, gnds);
				DA.SetDataList(2, gbms);
				DA.SetDataList(3, gms);
				DA.SetDataList(4, gsms);
				DA.SetDataList(5, gsps);
				DA.SetDataList(6, g2dps);
				DA.SetDataList(7, glps);
				DA.SetDataList(8, glcs);
				// Lists/Groups is the eleventh registered output here, so its index is 10 rather
				// than the 11 used by the component with a combinations output.
				DA.SetDataList(10, glsts);
			}
		}
		/// <summary>
		/// Delegates entirely to the base writer, since there is no component-specific state to
		/// store.
		/// </summary>
		public override bool Write(GH_IO.Serialization.GH_IWriter writer)
		{
			return base.Write(writer);
		}
		/// <summary>
		/// Saved documents locate the component by this GUID, so it must not change.
		/// </summary>
		public override Guid ComponentGuid => new Guid("{BC0A8476-58BF-4504-B716-E71E948BE3AC}");

		protected override System.Drawing.Bitmap Icon => Properties.Resources.GWAExtract;
	}
}
