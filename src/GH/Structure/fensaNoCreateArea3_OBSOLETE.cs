/*
 * Builds a structural area from a polyline perimeter, like its neighbours in this folder, and adds
 * an edge-constraint flag. The component is hidden from the toolbar. After the perimeter is
 * validated and transformed, pelnoVan.allocateArea creates the area and fills the node list. Only
 * then is the boolean from input 3 written to the area's mGenerateEdgeConstraint. Allocated IDs
 * are kept in mExistData and released through pelnoVan.releaseFE in ClearData, so every successful
 * solve is matched by a release before the next one.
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
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    public class fensaNoCreateArea3_OBSOLETE : ggGHCompStructureElement
    {
        public fensaNoCreateArea3_OBSOLETE()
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
            // The constraints input has a default of false, so it supplies a value even when it is
            // left unconnected and does not need to be optional.
            pManager.AddBooleanParameter("Constraints", "C", "Generate Edge Constraints", GH_ParamAccess.item, false);
            // Property and direction are optional here; the perimeter stays required. Mesh options
            // at index 4 are made optional after they are added.
            pManager[0].Optional = pManager[2].Optional = true;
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
            // The property ends up null if the input is missing or holds something other than a
            // Struct2DProp, and null is passed to allocateArea.
            GH_Struct2dProp p = null;
            Struct2DProp prop = null;
            if (DA.GetData(0, ref p))
                if (p != null)
                    prop = p.Value as Struct2DProp;

            GH_Curve gp = null;
            if (DA.GetData(1, ref gp))
            {
                // Only curves that convert to a polyline are accepted; otherwise an error is
                // raised and nothing is output.
                if (gp.Value.TryGetPolyline(out Polyline pl) == false)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Perimeter must be polyline!");
                    return;
                }
                // Count includes the repeated closing point, so a closed triangle counts 4. An
                // open path of two points is refused.
                if (pl.Count < 3)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Polyline perimeter must have 3 or more vertex");
                    return;
                }
                Vector3d orientation = Vector3d.Unset;
                GH_Vector gh = null;
                if (DA.GetData(2, ref gh))
                    orientation = gh.Value;
                // The polyline is transformed only after it has passed both checks, and only the
                // extracted copy changes, not the input curve.
                pl.Transform(GGRhino.GGRhino.mXformFromCAD);
                List<StructNode> nodes = new List<StructNode>();
                SAPMeshOptions mo = null;
                GH_SAPMeshOptions gmo = null;
                if(DA.GetData(4, ref gmo))
                    mo = gmo.Value;
                // Without mesh options, mo is null. A null return from allocateArea is reported as
                // an invalid perimeter.
                SAPArea sa = pelnoVan.allocateArea(prop, pl, "", orientation, mo, ref nodes);
                if (sa == null)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid perimeter!");
                    return;
                }
                // The flag is applied after allocation because it is set on the returned area. If
                // GetData fails, the area keeps whatever value allocateArea gave it.
                bool addConstraints = false;
                if (DA.GetData(3, ref addConstraints))
                    sa.mGenerateEdgeConstraint = addConstraints;
                DA.SetData(0, new GH_SAPArea(sa));
                // ConvertAll wraps each node in the same order that allocateArea filled them in.
                List<GH_Node> ghn = nodes.ConvertAll((x) => new GH_Node(x));
                DA.SetDataList(1, ghn);
                // Stores the ID so that ClearData can hand the area back.
                mExistData.Add(sa.ID);
            }
        }
        /// <summary>
        /// Releases each stored area ID, then clears the list before the base class clears outputs,
        /// so an ID is never released twice.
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
        /// Saved definitions find this component by this GUID, so it must stay fixed.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("001bb9c7-fe84-4af6-ba77-be439d694630"); }
        }

        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.Area; } }
    }
}
