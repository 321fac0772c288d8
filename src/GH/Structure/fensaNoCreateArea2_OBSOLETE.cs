/*
 * Wraps a closed or open polyline perimeter as a structural area element for Grasshopper, hidden
 * from the toolbar. SolveInstance reads the optional property, the required perimeter curve, the
 * optional direction and the optional mesh options, then passes them to pelnoVan.allocateArea. It
 * outputs the area and the nodes that the call fills in. Each allocated area ID goes into
 * mExistData, and ClearData hands every one back to pelnoVan.releaseFE before the next solve, so
 * allocation and release stay paired.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using System.Drawing;

using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using ZenviNia.GGRhino;
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    public class fensaNoCreateArea2_OBSOLETE : ggGHCompStructureElement
    {
        public fensaNoCreateArea2_OBSOLETE()
            : base(ggGH.mPref + "CreateAreaPerimeter", "ggCAP", "Create Area by Perimeter Curve")
        {
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Input order fixes the indices that SolveInstance reads: 0 property, 1 perimeter, 2
            // direction, 3 attributes, 4 mesh options.
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddCurveParameter("Perimeter", "R", "Perimeter", GH_ParamAccess.item);
            pManager.AddVectorParameter("Direction", "D", "Orientation Direction", GH_ParamAccess.item);
            pManager.AddGenericParameter("Attributes", "A", "Area Attributes. For Etabs Wall or Slab Atributes Accepted", GH_ParamAccess.item);
            // Only the perimeter at index 1 stays required, so the component does nothing until a
            // curve is connected. Index 4 is marked separately below because it does not exist
            // until it is added.
            pManager[0].Optional = pManager[2].Optional = pManager[3].Optional = true;
            pManager.AddGenericParameter("Mesh Options", "M", "Optional Mesh Options", GH_ParamAccess.item);
            pManager[4].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Area", "A", "Structural Area", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // When the property input is empty or is not a Struct2DProp, prop stays null and is
            // still passed on to allocateArea.
            GH_Struct2dProp p = null;
            Struct2DProp prop = null;
            if (DA.GetData(0, ref p))
                if (p != null)
                    prop = p.Value as Struct2DProp;

            GH_Curve gp = null;
            if (DA.GetData(1, ref gp))
            {
                // Any curve that cannot be read as a polyline, such as an arc or a NURBS, stops
                // the solve with an error and produces no output.
                if (gp.Value.TryGetPolyline(out Polyline pl) == false)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Perimeter must be polyline!");
                    return;
                }
                // Count is the number of points. A closed triangle stores its first point again at
                // the end, giving 4, while a two-point line gives 2 and is rejected.
                if (pl.Count < 3)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Polyline perimeter must have 3 or more vertex");
                    return;
                }
                // With no direction connected, Vector3d.Unset goes to allocateArea unchanged.
                Vector3d orientation = Vector3d.Unset;
                GH_Vector gh = null;
                if (DA.GetData(2, ref gh))
                    orientation = gh.Value;
                // The transform is applied to the extracted polyline in place after validation, so
                // the vertex check above runs on untransformed points.
                pl.Transform(GGRhino.GGRhino.mXformFromCAD);
                List<StructNode> nodes = new List<StructNode>();
                SAPMeshOptions mo = null;
                GH_SAPMeshOptions gmo = null;
                if (DA.GetData(4, ref gmo))
                    mo = gmo.Value;
                // The node list is filled through the ref argument. The name is passed empty.
                SAPArea sa = pelnoVan.allocateArea(prop, pl, "", orientation, mo, ref nodes);
                // A null result exits before any output is set and before any ID is recorded, so
                // ClearData has nothing to release for this solve.
                if (sa == null)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid perimeter!");
                    return;
                }
                DA.SetData(0, new GH_SAPArea(sa));
                // Each StructNode is wrapped as a GH_Node so that it can travel on the list output
                // N.
                List<GH_Node> ghn = new List<GH_Node>(nodes.Count);
                for (int i = 0; i < nodes.Count; i++)
                    ghn.Add(new GH_Node(nodes[i]));
                DA.SetDataList(1, ghn);
                // Records the ID so that ClearData can give the area back to pelnoVan later.
                mExistData.Add(sa.ID);
            }
        }
        /// <summary>
        /// Releases every area allocated since the last clear, then empties the list so that no ID
        /// is released twice. It then defers to the base class.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseFE(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// The GUID identifies the component in saved definitions, so changing it breaks files that
        /// already use it.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{0ED3F9EB-D5B6-46D1-8C35-0304F429BC48}"); }
        }

        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.Area; } }
    }
}
