/*
 * Grasshopper component that turns a polyline perimeter curve into a SAPArea through
 * pelnoVan.allocateArea and outputs that area with the StructNode list produced alongside it.
 * SolveInstance validates the curve, applies GGRhino.mXformFromCAD, allocates the area, then
 * attaches an optional spring and the edge-constraint flag before setting outputs. Each allocated
 * area's ID is stored in mExistData, and ClearData hands every stored ID to pelnoVan.releaseFE, so
 * each allocation is paired with a release.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using Rhino.Geometry;
using System.Drawing;
using ZenviNia.GGRhino;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Class defining a SAP Area of polyline perimeter
    /// </summary>
    public class fensaNoCreateArea4_OBSOLETE : ggGHCompStructureElement
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public fensaNoCreateArea4_OBSOLETE() : base(ggGH.mPref + "CreateAreaPerimeter", "ggCAP", "Create Area by Perimeter Curve") { }
        /// <summary>
        /// Override of exposure persoanlisation
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        /// <summary>
        /// Override of input parameter registration
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The order fixes the indices SolveInstance reads: 0 prop, 1 perimeter, 2 direction, 3
            // constraints, 4 mesh options, 5 spring, so inserting a parameter means renumbering
            // every GetData call.
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddCurveParameter("Perimeter", "R", "Perimeter", GH_ParamAccess.item);
            pManager.AddVectorParameter("Direction", "D", "Orientation Direction", GH_ParamAccess.item);
            // The default of false gives this input a value even when unwired, so its GetData call
            // in SolveInstance normally succeeds.
            pManager.AddBooleanParameter("Constraints", "C", "Generate Edge Constraints", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Mesh Options", "M", "Optional Mesh Options", GH_ParamAccess.item);
            pManager.AddGenericParameter("Spring", "S", "Optional Area Spring", GH_ParamAccess.item);
            // Perimeter stays required, so Grasshopper does not solve the component while that
            // input has no data.
            pManager[0].Optional = pManager[2].Optional = pManager[4].Optional = pManager[5].Optional = true;
        }

        /// <summary>
        /// Override of output parameter registration
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Area", "A", "Structural Area", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
        }

        /// <summary>
        /// Override of solve instance
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // A missing property, or one that is not a Struct2DProp, leaves prop null, and that
            // null is still passed on to allocateArea.
            GH_Struct2dProp ghprop = null;
            ZenviNia.Structure.Props.Struct2DProp prop = null;
            if (DA.GetData(0, ref ghprop) && ghprop != null)
                prop = ghprop.Value as ZenviNia.Structure.Props.Struct2DProp;
            GH_Curve gr = null;
            if (DA.GetData(1, ref gr))
            {
                Polyline pl = new Polyline();
                // TryGetPolyline replaces pl. Curves that are not exact polylines fail here and
                // produce no outputs.
                if (!gr.Value.TryGetPolyline(out pl))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Perimeter must be polyline!");
                    return;
                }
                // Count is the number of points. A closed triangle has 4 because its start point
                // repeats, so it passes. A single segment has 2 and is rejected.
                if (pl.Count < 3)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Polyline perimeter must have 3 or more vertex");
                    return;
                }
                // Without a direction, normal stays Vector3d.Unset and allocateArea receives that
                // value.
                Vector3d normal = Vector3d.Unset;
                GH_Vector vect = null;
                if (DA.GetData(2, ref vect))
                    normal = vect.Value;
                // The conversion runs after the point check and before allocation, so allocateArea
                // and the nodes it returns work in converted coordinates.
                pl.Transform(GGRhino.GGRhino.mXformFromCAD);
                List<StructNode> nodes = new List<StructNode>();
                SAPMeshOptions opts = null;
                GH_SAPMeshOptions opts2 = null;
                if (DA.GetData(4, ref opts2))
                    opts = opts2.Value;
                GH_AreaSupport spring = null;
                // An empty name is passed. nodes goes by reference, and whatever list it holds
                // after the call is what the node output shows.
                SAPArea area = pelnoVan.allocateArea(prop, pl, "", normal, opts, ref nodes);
                // A failed allocation returns before any output is set or any ID is recorded, so
                // ClearData has nothing of this solution to release.
                if (area == null)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Invalid perimeter!");
                    return;
                }
                // The spring is attached only once an area exists. An unwired spring input leaves
                // mAreaSprings untouched.
                if (DA.GetData(5, ref spring))
                    area.mAreaSprings.Add(spring.Value);
                bool gen = false;
                if (DA.GetData(3, ref gen))
                    area.mGenerateEdgeConstraint = gen;
                DA.SetData(0, new GH_SAPArea(area));
                var list = nodes.ConvertAll(x => new GH_Node(x));
                DA.SetDataList(1, list);
                // The ID is recorded last, so only areas that reached the outputs are released
                // later by ClearData.
                mExistData.Add(area.ID);
            }
        }
        /// <summary>
        /// Override of ClearData() to release locked objects
        /// </summary>
        public override void ClearData()
        {
            // Every ID is released before the list is emptied. Clearing first would lose the IDs,
            // and they would never reach releaseFE.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseFE(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Override of Write()
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Adds nothing of its own, so only what the base class writes is saved.
            return base.Write(writer);
        }
        /// <summary>
        /// Override of ComponentGuid
        /// </summary>
        public override Guid ComponentGuid => new Guid("86b1aafa-564c-4b5a-896c-df881373834a");
        /// <summary>
        /// Override of Icon from Resoures
        /// </summary>
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Area;
    }
}
