/*
 * Five Grasshopper components each gather user inputs and turn them into one SAPMeshOptions value
 * that describes how area objects are meshed. Each one calls a different static factory on
 * SAPMeshOptions: general divide, max area, cookie-cut lines or perimeter points. Each
 * SolveInstance uses a required first input as a gate and then reads the optional inputs by index.
 * It multiplies length values by GGRhino.GGRhino.mScaleFromCAD, casts the group input to
 * StructList and wraps the result in GH_SAPMeshOptions on output 0. The input order registered in
 * RegisterInputParams must stay aligned with the GetData indices in SolveInstance, and the hidden
 * obsolete class fills the options it lacks with fixed values.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.SAP;
using Grasshopper.GUI;
using System.Diagnostics.SymbolStore;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
	/// <summary>
	/// Builds options from SAPMeshOptions.GeneralAreaDivide: a maximum object size, an optional
	/// sub-mesh size, an optional group and four boolean flags for local axes and restraints on
	/// added points.
	/// </summary>
	public class ggAreaMeshGeneralDivide : ggGHCompStructureAttributes
	{
		public ggAreaMeshGeneralDivide()
		  : base(ggGH.mPref + "AreaMeshGeneralDivide", "ggAMGD", "Create General Mesh Divide option for Area meshing")
		{ }
		/// <summary>
		/// GH_Exposure.quinary places the component in the fifth section of its ribbon panel, as
		/// for the other three visible components in this file.
		/// </summary>
		public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			pManager.AddNumberParameter("Size", "S", "Maximum Size of Divided Object", GH_ParamAccess.item,0);
			// The -1 default lies in the range the description calls disabled, so sub-meshing
			// stays off unless a positive size is supplied.
			pManager.AddNumberParameter("SubMeshSize", "S", "SubMeshSize, disabled if zero or less", GH_ParamAccess.item, -1);
			// No default is registered here, so when nothing is connected GetData on this index
			// returns false and the group stays null.
			pManager.AddGenericParameter("Meshing Group", "G", "Group containing points or lines for division, defaults to ALL if not provided", GH_ParamAccess.item);
			pManager.AddBooleanParameter("Local Axes for added Points Edge", "A", "Make same local axes on edge if adjacent corners have same local axis", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Local Axes for added Points Face", "A", "Make same local axes on face if corners all have same local axis", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Restraint/Constraint for added Points Edge", "R", "Add Restraint/Constraint on new edge points if adjacent corners have same", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Restraint/Constraint for added Points Face", "R", "Add Restraint/Constraint local axes on new face points if corners all have same", GH_ParamAccess.item, false);
			// Only input 0 stays required; inputs 1 to 6 fall back to their registered defaults or
			// to the initial values of the locals in SolveInstance.
			pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
		}

		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Mesh Options", "M", "SAP Area Mesh Options", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_Number size = null;
			// Starts at -1, the same as the registered default, so a sub size that yields no data
			// still reaches the factory as -1.
			GH_Number subSize = new(-1);
			// Size gates everything: if input 0 yields no data, no output is set for this solve.
			if (DA.GetData(0, ref size))
			{
				DA.GetData(1, ref subSize);
				GH_List group = null;
				StructList group2 = null;
                // The as cast gives null when the group's value is not a StructList, so a wrong
                // type acts like a missing group instead of throwing.
                if (DA.GetData(2, ref group))
                    group2 = group.Value as StructList;
				// The initial false values match the registered defaults and remain in place for
				// any flag that yields no data.
				GH_Boolean b1 = new GH_Boolean(false), b2 = new GH_Boolean(false), b3 = new GH_Boolean(false), b4 = new GH_Boolean(false);
				DA.GetData(3, ref b1);
				DA.GetData(4, ref b2);
				DA.GetData(5, ref b3);
				DA.GetData(6, ref b4);
                // Both lengths are multiplied by the same mScaleFromCAD factor; with a factor of
                // 1000, Size 2 passes 2000 and the default sub size -1 passes -1000. The flags b1
                // to b4 pass in input order 3 to 6.
                SAPMeshOptions meshOptions = SAPMeshOptions.GeneralAreaDivide(group2, size.Value * GGRhino.GGRhino.mScaleFromCAD, subSize.Value * GGRhino.GGRhino.mScaleFromCAD, b1.Value, b2.Value, b3.Value, b4.Value);
                DA.SetData(0, new GH_SAPMeshOptions(meshOptions));
			}
		}

		public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
		/// <summary>
		/// The GUID identifies the component in saved definitions, so it must not change.
		/// </summary>
		public override Guid ComponentGuid { get { return new Guid("{3A09F40E-FDFB-40eb-AB13-A2802C3AA82D}"); } }
		protected override System.Drawing.Bitmap Icon { get { return ggGH.mAddFE; } }
	}
	/// <summary>
	/// Builds options from SAPMeshOptions.MaxArea using two maximum edge sizes, one for each edge
	/// direction named in the input descriptions, plus the shared group and flag inputs.
	/// </summary>
	public class ggAreaMeshMaxArea : ggGHCompStructureAttributes
	{
		public ggAreaMeshMaxArea()
		  : base(ggGH.mPref + "AreaMeshMaxArea", "ggAMMA", "Create Mesh Max Area for Area meshing")
		{ }
		public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			pManager.AddNumberParameter("Size1", "1", "It is the maximum size of objects created along the edge of the meshed area object that runs from point 1 to point 2.", GH_ParamAccess.item, 0);
			pManager.AddNumberParameter("Size2", "2", "It is the maximum size of objects created along the edge of the meshed area object that runs from point 1 to point 3.", GH_ParamAccess.item, 0);
			pManager.AddGenericParameter("Meshing Group", "G", "Group containing points or lines for division, defaults to all if not provided", GH_ParamAccess.item);
			pManager.AddBooleanParameter("Local Axes for added Points Edge", "A", "Make same local axes on edge if adjacent corners have same local axis", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Local Axes for added Points Face", "A", "Make same local axes on face if corners all have same local axis", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Restraint/Constraint for added Points Edge", "R", "Add Restraint/Constraint on new edge points if adjacent corners have same", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Restraint/Constraint for added Points Face", "R", "Add Restraint/Constraint local axes on new face points if corners all have same", GH_ParamAccess.item, false);
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
        }

		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Mesh Options", "M", "SAP Area Mesh Options", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			double maxSize = 0;
			// The gate on input 0 works as in the other components: if Size1 yields no data, no
			// output is set.
			if (DA.GetData(0, ref maxSize))
			{
				// Seeded with Size1 so that, if input 1 yields no data, GetData leaves the value
				// unchanged and both edges use Size1; for example, Size1 = 3 alone gives 3 and 3
				// before scaling.
				double maxSize2 = maxSize;
				DA.GetData(1, ref maxSize2);
				GH_List group = null;
				StructList group2 = null;
                if (DA.GetData(2, ref group))
                    group2 = group.Value as StructList;
                // These are plain bools, unlike the GH_Boolean wrappers in
                // ggAreaMeshGeneralDivide, and GetData converts the input into either form.
                bool b1 = false, b2 = false, b3 = false, b4 = false;
				DA.GetData(3, ref b1);
				DA.GetData(4, ref b2);
                DA.GetData(5, ref b3);
                DA.GetData(6, ref b4);
                // Both edge sizes are lengths, so both are scaled, and the flags pass in input
                // order 3 to 6.
                SAPMeshOptions meshMax = SAPMeshOptions.MaxArea(group2, maxSize * GGRhino.GGRhino.mScaleFromCAD, maxSize2 * GGRhino.GGRhino.mScaleFromCAD, b1, b2, b3, b4);
                DA.SetData(0, new GH_SAPMeshOptions(meshMax));
			}
		}

		public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

		public override Guid ComponentGuid { get { return new Guid("ea5679cf-e037-4f3b-b9f7-544e180dd462"); } }
		protected override System.Drawing.Bitmap Icon { get { return ggGH.mAddFE; } }
	}
	/// <summary>
	/// Builds options from SAPMeshOptions.CookieCutLines, where the group's lines cut the area and
	/// may be extended to its edges, with an optional sub-mesh size and the four flags.
	/// </summary>
	public class ggAreaMeshCookieCutLines : ggGHCompStructureAttributes
	{
		public ggAreaMeshCookieCutLines()
		  : base(ggGH.mPref + "AreaMeshCookieCutLines", "ggAMCCL", "Create Mesh by Cookie Cut Lines")
		{ }
		public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			pManager.AddBooleanParameter("Extend", "E", "Extend all lines to intersect area edges", GH_ParamAccess.item, false);
			pManager.AddNumberParameter("SubMeshSize", "S", "SubMeshSize, disabled if zero or less", GH_ParamAccess.item, -1);
			pManager.AddGenericParameter("Meshing Group", "G", "Group containing points or lines for division, defaults to ALL if not provided", GH_ParamAccess.item);
			pManager.AddBooleanParameter("Local Axes for added Points Edge", "A", "Make same local axes on edge if adjacent corners have same local axis", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Local Axes for added Points Face", "A", "Make same local axes on face if corners all have same local axis", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Restraint/Constraint for added Points Edge", "R", "Add Restraint/Constraint on new edge points if adjacent corners have same", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Restraint/Constraint for added Points Face", "R", "Add Restraint/Constraint local axes on new face points if corners all have same", GH_ParamAccess.item, false);
			pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
		}

		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Mesh Options", "M", "SAP Area Mesh Options", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			double subMeshSize = -1;
			bool fL = false, fP = false, fLE = false, fLF = false, extend = false;
			// The Extend boolean is the gate here; because it registers a default of false, it
			// normally yields data even when unconnected.
			if (DA.GetData(0, ref extend))
			{
				DA.GetData(1, ref subMeshSize);
				GH_List group = null;
				StructList group2 = null;
				if (DA.GetData(2, ref group))
					group2 = group.Value as StructList;
				DA.GetData(3, ref fL);
				DA.GetData(4, ref fP);
				DA.GetData(5, ref fLE);
				DA.GetData(6, ref fLF);
				// Only the sub-mesh size is a length, so it alone is scaled; fL, fP, fLE and fLF
				// pass in input order 3 to 6.
				SAPMeshOptions meshMaxArea = SAPMeshOptions.CookieCutLines(group2, extend, subMeshSize * GGRhino.GGRhino.mScaleFromCAD, fL, fP, fLE, fLF);
				DA.SetData(0, new GH_SAPMeshOptions(meshMaxArea));
			}
		}

		public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
		public override Guid ComponentGuid { get { return new Guid("7d6df0a6-b028-4d9b-86e2-32e4c3c4cd50"); } }
		protected override System.Drawing.Bitmap Icon { get { return ggGH.mAddFE; } }
	}
	/// <summary>
	/// Builds options from SAPMeshOptions.PerimeterPoints, where edge points come from line
	/// intersections, from points lying on the edges, or both, as chosen by the first two booleans.
	/// </summary>
	public class ggAreaMeshPerimPoints : ggGHCompStructureAttributes
	{
		public ggAreaMeshPerimPoints()
		  : base(ggGH.mPref + "AreaMeshPerimPoints", "ggAMPP", "Create Mesh area based on points on area edges")
		{ }
		public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			pManager.AddBooleanParameter("PointOnEdgeFromLine", "L", "If it is True, points on the area object edges are determined from intersections of straight line objects included in the group specified by the Group item with the area object edges", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("PointOnEdgeFromPoint", "P", "it is True, points on the area object edges are determined from point objects included in the group specified by the Group item that lie on the area object edges.", GH_ParamAccess.item, false);
			pManager.AddNumberParameter("SubMeshSize", "S", "SubMeshSize, disabled if zero or less", GH_ParamAccess.item, -1);
			pManager.AddGenericParameter("Meshing Group", "G", "Group containing points or lines for division, defaults to ALL if not provided", GH_ParamAccess.item);
			pManager.AddBooleanParameter("Local Axes for added Points Edge", "A", "Make same local axes on edge if adjacent corners have same local axis", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Local Axes for added Points Face", "A", "Make same local axes on face if corners all have same local axis", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Restraint/Constraint for added Points Edge", "R", "Add Restraint/Constraint on new edge points if adjacent corners have same", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Restraint/Constraint for added Points Face", "R", "Add Restraint/Constraint local axes on new face points if corners all have same", GH_ParamAccess.item, false);
			// This component has eight inputs, so input 7 is marked optional as well; input 1 is
			// optional too, but SolveInstance still needs it to yield data.
			pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = true;
		}

		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Mesh Options", "M", "SAP Area Mesh Options", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			bool pOnEdgeFromL = false, pOnEdgeFromP = false;
			// Both edge-source booleans must yield data, and && skips reading input 1 when input 0
			// fails.
			if (DA.GetData(0, ref pOnEdgeFromL) && DA.GetData(1, ref pOnEdgeFromP))
			{
				double subMeshSize = -1;
				// Indices are shifted by one against the other components because of the extra
				// boolean: sub-mesh size is 2, group is 3 and the flags are 4 to 7.
				DA.GetData(2, ref subMeshSize);
				bool fL = false, fP = false, fLE = false, fLF = false;
				GH_List group = null;
				StructList groupList = null;
                if (DA.GetData(3, ref group))
                    groupList = group.Value as StructList;
                DA.GetData(4, ref fL);
				DA.GetData(5, ref fP);
				DA.GetData(6, ref fLE);
				DA.GetData(7, ref fLF);
                SAPMeshOptions meshMaxArea = SAPMeshOptions.PerimeterPoints(groupList, pOnEdgeFromL, pOnEdgeFromP, subMeshSize * GGRhino.GGRhino.mScaleFromCAD, fL, fP, fLE, fLF);
				DA.SetData(0, new GH_SAPMeshOptions(meshMaxArea));
			}
		}

		public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
		public override Guid ComponentGuid { get { return new Guid("77cb660e-b9fd-4ddd-b963-bf1ebf74fe7a"); } }
		protected override System.Drawing.Bitmap Icon { get { return ggGH.mAddFE; } }
	}

    /// <summary>
    /// Hidden predecessor of ggAreaMeshPerimPoints with the same name and nickname but its own
    /// GUID, so the two are separate components; it takes only the two booleans and the group.
    /// </summary>
    public class ggAreaMeshPerimPoints_OBSOLETE : ggGHCompStructureAttributes
    {
        public ggAreaMeshPerimPoints_OBSOLETE()
          : base(ggGH.mPref + "AreaMeshPerimPoints", "ggAMPP", "Create Mesh area based on points on area edges")
        { }
        /// <summary>
        /// GH_Exposure.hidden keeps this component off the ribbon.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("PointOnEdgeFromLine", "L", "If it is True, points on the area object edges are determined from intersections of straight line objects included in the group specified by the Group item with the area object edges", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("PointOnEdgeFromPoint", "P", "it is True, points on the area object edges are determined from point objects included in the group specified by the Group item that lie on the area object edges.", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Meshing Group", "G", "Group containing points or lines for division, defaults to ALL if not provided", GH_ParamAccess.item);
            // Only the group is marked optional, and both booleans carry defaults of false.
            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Mesh Options", "M", "SAP Area Mesh Options", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool pOnEdgeFromL = false, pOnEdgeFromP = false;
            if (DA.GetData(0, ref pOnEdgeFromL) && DA.GetData(1, ref pOnEdgeFromP))
            {
                GH_List group = null;
                StructList groupList = null;
                if (DA.GetData(2, ref group))
                    groupList = group.Value as StructList;
                // The options this class has no inputs for are passed as fixed values: sub-mesh
                // size 0, unscaled, and all four flags false.
                SAPMeshOptions meshMaxArea = SAPMeshOptions.PerimeterPoints(groupList, pOnEdgeFromL, pOnEdgeFromP, 0, false, false, false, false);
                DA.SetData(0, new GH_SAPMeshOptions(meshMaxArea));
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// Saved definitions find this component through this GUID, which differs from the visible
        /// PerimPoints component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("da52abfd-5719-49c3-b61b-cb58bc79e40c"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mAddFE; } }
    }
}
