/*
 * Turns a polyline perimeter into a structural area, with the component hidden from the toolbar.
 * It has four inputs: property, perimeter, direction and mesh options at index 3. SolveInstance
 * checks that the curve is a polyline with at least three points and transforms it by
 * GGRhino.mXformFromCAD. It then calls pelnoVan.allocateArea, which returns the area and fills a
 * node list. The area ID is kept in mExistData until ClearData releases it through
 * pelnoVan.releaseFE.
 */
using Grasshopper.Kernel;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using ZenviNia.Structure.SAP;
using System.Drawing;

using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    public class fensaNoCreateAreaSS_OBSOLETE : ggGHCompStructureElement
    {
        public fensaNoCreateAreaSS_OBSOLETE()
            : base(ggGH.mPref + "CreateAreaPerimeter", "ggCAP", "Create Area by Perimeter Curve")
        {
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddCurveParameter("Perimeter", "R", "Perimeter", GH_ParamAccess.item);
            pManager.AddVectorParameter("Direction", "D", "Orientation Direction", GH_ParamAccess.item);
            // Property and direction may be left empty; the perimeter at index 1 is required. Mesh
            // options become index 3 and are marked optional after they are added.
            pManager[0].Optional = pManager[2].Optional = true;
            pManager.AddGenericParameter("Mesh Options", "M", "Optional Mesh Options", GH_ParamAccess.item);
            pManager[3].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Area", "A", "Structural Area", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // If the property input is missing or is not a Struct2DProp, prop is left null for
            // allocateArea.
            GH_Struct2dProp p = null;
            Struct2DProp prop = null;
            if (DA.GetData(0, ref p))
                if (p != null)
                    prop = p.Value as Struct2DProp;

            GH_Curve gp = null;
            if (DA.GetData(1, ref gp))
            {
                // A curve that is not a polyline ends the solve with an error.
                if (gp.Value.TryGetPolyline(out Polyline pl) == false)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Perimeter must be polyline!");
                    return;
                }
                // Point count includes the closing point of a closed polyline, so a closed
                // triangle counts 4. A two-point line counts 2 and fails.
                if (pl.Count < 3)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Polyline perimeter must have 3 or more vertex");
                    return;
                }
                Vector3d orientation = Vector3d.Unset;
                GH_Vector gh = null;
                if (DA.GetData(2, ref gh))
                    orientation = gh.Value;
                // Applies the transform to the extracted polyline after validation. The input
                // curve is not modified.
                pl.Transform(GGRhino.GGRhino.mXformFromCAD);
                List<StructNode> nodes = new List<StructNode>();
                SAPMeshOptions mo = null;
                GH_SAPMeshOptions gmo = null;
                // Mesh options come from index 3 in this component. If they are absent, null goes
                // to allocateArea.
                if(DA.GetData(3, ref gmo))
                    mo = gmo.Value;
                // A null area means allocation failed. The solve stops before any output or ID is
                // stored.
                SAPArea sa = pelnoVan.allocateArea(prop, pl, "", orientation, mo, ref nodes);
                if (sa == null)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid perimeter!");
                    return;
                }
                DA.SetData(0, new GH_SAPArea(sa));
                List<GH_Node> ghn = new List<GH_Node>(nodes.Count);
                for (int i = 0; i < nodes.Count; i++)
                    ghn.Add(new GH_Node(nodes[i]));
                DA.SetDataList(1, ghn);
                // Keeps the allocated ID so that ClearData can release it before the next solve.
                mExistData.Add(sa.ID);
            }
        }
        /// <summary>
        /// Releases each recorded ID once, empties the list, and then lets the base class clear its
        /// data.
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
        /// Saved files locate the component by this GUID.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{345050FC-84C6-4a4e-B94C-85078E3B0AAA}"); }
        }

        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.Area; } }
    }
}
