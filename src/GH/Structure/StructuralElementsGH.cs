/*
 * Grasshopper components that turn property, node and point inputs into structural shell areas
 * held in the shared pelnoVan store. ggCreateFE builds one area from three or four corners, each
 * given as a node ID, a node or a point. ggFEGenOptions packages a tolerance and quad flag, and
 * ggFEMeshBrep passes a brep, target edge length, fixed points and those options to pelnoVan's
 * mesher. Each component that creates areas records the IDs it allocates in mExistData. Its
 * ClearData hands them back through pelnoVan.releaseFE, so areas from an earlier solution are
 * released before the next one runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Parameters.Hints;
using Grasshopper.GUI;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Special;

using Rhino.Geometry;
using Rhino.Geometry.Intersect;

using ZenviNia.GGRhino;
using ZenviNia.Structure;

using GH_IO.Serialization;

using SAP = ZenviNia.Structure.SAP;
using static ZenviNia.GH.ggGH;
namespace ZenviNia.GH.Structure
{
	/// <summary>
	/// Exposes the SAP ShellType enumeration as a Grasshopper parameter through the ggEnumParam
	/// base.
	/// </summary>
	public class ggAreaType : ggEnumParam<ZenviNia.Structure.SAP.ShellType>
	{
		public ggAreaType() : base("ReferenceData", "ShellType") { }
		public override Guid ComponentGuid { get { return new Guid("{ee82444e-9caa-4cb0-a4f7-ee54e830105f}"); } }
		protected override Bitmap Icon { get { return Properties.Resources.NodeRestraint; } }
	}

	public class ggCreateFE : ggGHCompStructureElement
	{
		public ggCreateFE() : base(mPref + "CreateArea", "ggA", "Create Structural Area from points") { }

		public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
		/// <summary>
		/// Hands every area ID allocated by earlier solutions back to pelnoVan before emptying the
		/// list, so the store does not keep areas this component no longer outputs.
		/// </summary>
		public override void ClearData()
		{
			for (int i = 0; i < mExistData.Count; i++)
				pelnoVan.releaseFE(mExistData[i]);
			mExistData.Clear();
			base.ClearData();
		}

		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
			pManager.AddGenericParameter("Node", "N1", "First Node or Point", GH_ParamAccess.item);
			pManager.AddGenericParameter("Node 2", "N2", "Second Node or Point", GH_ParamAccess.item);
			pManager.AddGenericParameter("Node 3", "N3", "Third Node or Point", GH_ParamAccess.item);
			pManager.AddGenericParameter("Node 4", "N4", "Fourth Node or Point", GH_ParamAccess.item);
			pManager.AddNumberParameter("Angle", "A", "Axis orientation Angle (Degrees)", GH_ParamAccess.item, 0);
			pManager.AddBooleanParameter("Quad", "Q", "Split non-compliant Quad Elements", GH_ParamAccess.item, true);
			// Index 4 is N4 and index 5 is Angle, so only the fourth corner and the angle are
			// optional; Angle and Quad also carry default values.
			pManager[5].Optional = pManager[4].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Structure Area", "A", "Structural Area", GH_ParamAccess.list); }
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			IGH_Goo goo = null;
			if (!DA.GetData(0, ref goo))
				return;

			string sName = "";
			// The property may be struct 2D property goo or anything that casts to text. Either
			// way only its name reaches allocateFE, and any other input ends the solve with no
			// output.
			GH_Struct2dProp prop = goo as GH_Struct2dProp;
			if (prop != null)
				sName = prop.Value.Name;
			else
			{
				GH_String gs = new GH_String("");
				if (goo.CastTo<GH_String>(out gs))
					sName = gs.Value;
				else
					return;
			}

			int iIndex = 1;
			IGH_Goo goo1 = null, goo2 = null, goo3 = null, goo4 = null;
			Point3d pt1 = Point3d.Unset, pt2 = Point3d.Unset, pt3 = Point3d.Unset, pt4 = Point3d.Unset;
			// Each corner ends up as either a node ID (from an integer or a node) or a point; the
			// other side keeps its distinct negative default or Point3d.Unset.
			int iN1 = -1, iN2 = -2, iN3 = -3, iN4 = -4;
			if (!DA.GetData(iIndex++, ref goo1))
				return;
			if (goo1 is GH_Integer)
				iN1 = ((GH_Integer)goo1).Value;
			else if (goo1 is GH_Node)
				iN1 = ((GH_Node)goo1).Value.ID;
			else
			{
				Point3d pt=new Point3d();
				if (!GH_Convert.ToPoint3d(goo1, ref pt, GH_Conversion.Both))
					return;
				pt1 = pt;
			}

			if (!DA.GetData(iIndex++, ref goo2))
				return;
			if (goo2 is GH_Integer)
				iN2 = ((GH_Integer)goo2).Value;
			else if (goo2 is GH_Node)
				iN2 = ((GH_Node)goo2).Value.ID;
			else
			{
				Point3d pt = new Point3d();
				if (!GH_Convert.ToPoint3d_Primary(goo2, ref pt) && !GH_Convert.ToPoint3d_Secondary(goo2, ref pt))
					return;
				pt2 = pt;
			}

			if (!DA.GetData(iIndex++, ref goo3))
				return;
			if (goo3 is GH_Integer)
				iN3 = ((GH_Integer)goo3).Value;
			else if (goo3 is GH_Node)
				iN3 = ((GH_Node)goo3).Value.ID;
			else
			{
				Point3d pt = new Point3d();
				if (!GH_Convert.ToPoint3d_Primary(goo3, ref pt) && !GH_Convert.ToPoint3d_Secondary(goo3, ref pt))
					return;
				pt3 = pt;
			}

			// The fourth corner is optional: when absent, iN4 stays -4 and pt4 stays Unset, and
			// allocateFE receives those values. An input that is present but cannot be converted
			// to a point still ends the solve.
			if (DA.GetData(iIndex++, ref goo4))
			{
				if (goo4 is GH_Integer)
					iN4 = ((GH_Integer)goo4).Value;
				else if (goo4 is GH_Node)
					iN4 = ((GH_Node)goo4).Value.ID;
				else
				{
					Point3d pt = new Point3d();
					if (!GH_Convert.ToPoint3d_Primary(goo4, ref pt) && !GH_Convert.ToPoint3d_Secondary(goo4, ref pt))
						return;
					pt4 = pt;
				}
			}

			// Angle falls back to 0 when it cannot be read.
			GH_Number gh = null;
			if (!DA.GetData(iIndex++, ref gh))
				gh = new GH_Number(0.0);
			GH_Boolean ghSplit = new GH_Boolean(false), ghIgnore = new GH_Boolean(true);

			DA.GetData(iIndex++, ref ghIgnore);
			ZenviNia.Structure.Elements.StructElem.StructFiniteElemAtts FE = new ZenviNia.Structure.Elements.StructElem.StructFiniteElemAtts() { mDummy = ghSplit.Value };
			ZenviNia.Structure.SAP.SAPArea insertSplit = null;
			// allocateFE may return a second area through insertSplit; both IDs go into mExistData
			// so ClearData can release them later.
			ZenviNia.Structure.SAP.SAPArea SAP = pelnoVan.allocateFE(sName, iN1, iN2, iN3, iN4, pt1, pt2, pt3, pt4, null, gh.Value, ref insertSplit, FE, true);
			if (SAP != null)
			{
				List<GH_SAPArea> lFE = new List<GH_SAPArea>();
				lFE.Add(new GH_SAPArea(SAP));
				mExistData.Add(SAP.ID);
				// With a split the output is a list of two areas; otherwise the single area is set
				// as one item.
				if (insertSplit != null)
				{
					lFE.Add(new GH_SAPArea(insertSplit));
					mExistData.Add(insertSplit.ID);
					DA.SetDataList(0, lFE);
				}
				else
					DA.SetData(0, lFE[0]);
			}
		}
		public override Guid ComponentGuid { get { return new Guid("{ea1f4b0e-f793-4388-be48-5dbacd0dcf04}"); } }
		protected override System.Drawing.Bitmap Icon { get { return ggGH.mAddFE; } } 
	}

	/// <summary>
	/// Produces a FiniteElementOptions value for ggFEMeshBrep's Options input; the component is
	/// hidden from the toolbar.
	/// </summary>
	public class ggFEGenOptions : ggGHCompStructureAttributes
	{
		public ggFEGenOptions() : base(mPref + "FiniteElementGenerationOption", "ggFEO", "Options for generation of Finite Element") { Hidden = true; }
		public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
		
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddNumberParameter("Tolerance", "T", "Tolerance for locating nodes, negative denotes use Rhino Plugin value", GH_ParamAccess.item, -1.0);
			pManager.AddBooleanParameter("Quads", "Q", "Triangulate Quads with warping or aspect ratios, set to False if you wish to ignore, particularly for membrane form finding", GH_ParamAccess.item, true);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Finite Element generation options", "O", "Finite Element generation options", GH_ParamAccess.item); }
		/// <summary>
		/// Tolerance defaults to -1 and is multiplied by mScaleFromCAD before being stored.
		/// ggFEMeshBrep multiplies it back by mScaleToCAD and treats a negative stored value as a
		/// request for the document tolerance.
		/// </summary>
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			double tol = 0;
			DA.GetData(0, ref tol);
			bool ghTriangulate = false;
			DA.GetData(1, ref ghTriangulate);

			// Both lower numbers are fixed at 1 here and are not exposed as inputs.
			int iLowElem = 1, iLowNode = 1;
			GH_FiniteElemOptions o = new GH_FiniteElemOptions(new FiniteElementOptions(ghTriangulate, tol * GGRhino.GGRhino.mScaleFromCAD, iLowElem, iLowNode));
			DA.SetData(0, o);
		}

		public override Guid ComponentGuid { get { return new Guid("{1b84db6b-e43a-4f8a-b87b-7ab5e03ef6bc}"); } }
		protected override System.Drawing.Bitmap Icon { get { return ggGH.mGenFE; } } 
	}

	public class ggFEMeshBrep : ggGHCompStructureElement
	{
		public ggFEMeshBrep() : base(mPref + "BrepConvertFiniteElements", "ggBFE", "Create Structural Finite Elements from brep with plane faces") { Hidden = true; }
		public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
		/// <summary>
		/// Uses the same release pattern as ggCreateFE: every area ID from the previous solution
		/// goes back to pelnoVan before the list is cleared.
		/// </summary>
		public override void ClearData()
		{
			for (int i = 0; i < mExistData.Count; i++)
				pelnoVan.releaseFE(mExistData[i]);
			mExistData.Clear();
			base.ClearData();
		}

		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
			pManager.AddBrepParameter("Brep", "B", "Brep with planar faces", GH_ParamAccess.item);
			pManager.AddNumberParameter("Size", "S", "Target Mesh edge length", GH_ParamAccess.item);
			pManager.AddPointParameter("Points", "P", "Points to include in mesh", GH_ParamAccess.list);
			pManager.AddGenericParameter("Options", "O", "Finite Element generation Options", GH_ParamAccess.item);
			pManager[3].Optional = pManager[4].Optional = true;

		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGeometryParameter("Structure Model Areas", "A", "Structural Model Areas", GH_ParamAccess.list);
			pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			Rhino.Geometry.Brep br = null;
			GH_Struct2dProp prop = null;
			// The property must arrive as struct 2D property goo here, because its ID is what the
			// mesher receives; a plain name is not accepted as it is in ggCreateFE.
			if (!DA.GetData(0, ref prop))
				return;

			double gh = 0;
			FiniteElementOptions feOptions = new FiniteElementOptions();
			GH_FiniteElemOptions _foo = new GH_FiniteElemOptions();
			List<Point3d> lFixed = new List<Point3d>();
			int iMS = 1;
			if (!DA.GetData(1, ref br) || !DA.GetData(2, ref gh))
				return;
			DA.GetDataList(3, lFixed);
			// Without an Options input the default FiniteElementOptions is used.
			if (DA.GetData(4, ref _foo))
				feOptions = _foo.Value;
			List<StructNode> leNodes = new List<StructNode>();
			// Tolerance is converted to model units; for example, 0.005 with an mScaleToCAD of
			// 1000 gives 5. A negative stored tolerance switches to the active document's absolute
			// tolerance, or to 0.0001 when there is no active document.
			double dTol = feOptions.mToleranceMetre * ZenviNia.GGRhino.GGRhino.mScaleToCAD;
			if (feOptions.mToleranceMetre < 0)
			{
				Rhino.RhinoDoc rd = Rhino.RhinoDoc.ActiveDoc;
				if (rd != null)
					dTol = rd.ModelAbsoluteTolerance;
				else
					dTol = 0.0001;
			}
			ZenviNia.Structure.Elements.StructElem.StructFiniteElemAtts FEAtts = new ZenviNia.Structure.Elements.StructElem.StructFiniteElemAtts(feOptions.mLowElem, "", iMS, System.Drawing.Color.Empty, false, feOptions.mLowNode, null, null, dTol, 0);
			// MeshFacetedBrep returns the areas and fills leNodes with the nodes by reference.
			// Null entries in the area list are skipped and not recorded in mExistData.
			List<ZenviNia.Structure.SAP.SAPArea> leA = pelnoVan.MeshFacetedBrep(prop.Value.ID, br, FEAtts, lFixed, gh, ref leNodes, true);
			List<GH_FiniteElem> lFE = new List<GH_FiniteElem>(leA.Count);
			foreach (ZenviNia.Structure.SAP.SAPArea sa in leA)
				if(sa != null)
				{
					mExistData.Add(sa.ID);
					lFE.Add(new GH_FiniteElem(sa));
				}
			DA.SetDataList(0, lFE);
			List<GH_Node> lNode = leNodes.ConvertAll(x => new GH_Node(x));
			DA.SetDataList(1, lNode);
		}

		public override Guid ComponentGuid { get { return new Guid("A1C91870-C024-4200-A63C-0C9365B937E7"); } }
		protected override System.Drawing.Bitmap Icon { get { return ggGH.mGenFE; } } 
	}
}
