/*
 * Grasshopper component that creates a SAPArea from a polyline perimeter curve, an optional name,
 * direction, mesh options and a list of area springs. It outputs the area and the StructNode list
 * returned through pelnoVan.allocateArea. The name is read first so that every warning can carry
 * it. The perimeter is then validated, transformed by GGRhino.mXformFromCAD and allocated before
 * the springs and edge-constraint flag are applied. Allocated IDs collect in mExistData until
 * ClearData passes each one to pelnoVan.releaseFE.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using Rhino.Geometry;
using System.Drawing;
using ZenviNia.GGRhino;
using ZenviNia.Structure.SAP;
using Grasshopper;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Class defining a SAP Area of polyline perimeter
    /// </summary>
    public class fensaNoCreateArea6_OBSOLETE : ggGHCompStructureElement
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public fensaNoCreateArea6_OBSOLETE() : base(ggGH.mPref + "CreateAreaPerimeter", "ggCAP", "Create Area by Perimeter Curve") { }
        /// <summary>
        /// Override of exposure persoanlisation
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        /// <summary>
        /// Override of input parameter registration
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // SolveInstance reads inputs by position: 0 prop, 1 perimeter, 2 name, 3 direction, 4
            // constraints, 5 mesh options, 6 springs.
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddCurveParameter("Perimeter", "R", "Perimeter", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddVectorParameter("Direction", "D", "Orientation Direction", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Constraints", "C", "Generate Edge Constraints", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Mesh Options", "M", "Optional Mesh Options", GH_ParamAccess.item);
            // List access hands all springs of one solve to a single GetDataList call.
            pManager.AddGenericParameter("Springs", "S", "Optional List of Area Springs", GH_ParamAccess.list);
            // Perimeter and constraints remain required, and constraints has a default, so a
            // missing perimeter is what stops a solve.
            pManager[0].Optional = pManager[2].Optional = pManager[3].Optional = pManager[5].Optional = pManager[6].Optional = true;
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
            // The name is read before any check so each warning can append it. With name "S1", a
            // failed allocation reports "Invalid perimeter S1". An empty name adds nothing.
            string name = "";
            DA.GetData(2, ref name);
            GH_Struct2dProp ghprop = null;
            ZenviNia.Structure.Props.Struct2DProp prop = null;
            // prop stays null when the input is missing or is not a Struct2DProp.
            if (DA.GetData(0, ref ghprop) && ghprop != null)
                prop = ghprop.Value as ZenviNia.Structure.Props.Struct2DProp;
            GH_Curve gr = null;
            if (DA.GetData(1, ref gr))
            {
                Polyline pl = new Polyline();
                // Non-polyline curves stop here with no outputs set.
                if (!gr.Value.TryGetPolyline(out pl))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Perimeter must be polyline" + (string.IsNullOrEmpty(name) ? "" : " " + name));
                    return;
                }
                // A closed triangle has 4 points because its start point is repeated, so it
                // passes. An open 2-point segment fails.
                if (pl.Count < 3)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Polyline perimeter must have 3 or more vertex" + (string.IsNullOrEmpty(name) ? "" : " " + name));
                    return;
                }
                Vector3d normal = Vector3d.Unset;
                GH_Vector vect = null;
                if (DA.GetData(3, ref vect))
                    normal = vect.Value;
                // Converting after validation means allocateArea and the returned nodes use
                // transformed coordinates.
                pl.Transform(GGRhino.GGRhino.mXformFromCAD);
                List<StructNode> nodes = new List<StructNode>();
                SAPMeshOptions opts = null;
                GH_SAPMeshOptions opts2 = null;
                if (DA.GetData(5, ref opts2))
                    opts = opts2.Value;
                // nodes goes by reference. Unset normal and null options are passed through when
                // those inputs are unwired.
                SAPArea area = pelnoVan.allocateArea(prop, pl, name, normal, opts, ref nodes);
                // Returning here skips the outputs and mExistData, so nothing is left for
                // ClearData to release for this solve.
                if (area == null)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Invalid perimeter" + (string.IsNullOrEmpty(name) ? "" : " " + name));
                    return;
                }
                List<GH_AreaSupport> springs = new List<GH_AreaSupport>();
                // AddRange keeps any springs already present in mAreaSprings and appends each
                // wrapper's Value in input order.
                if(DA.GetDataList(6, springs))
                    area.mAreaSprings.AddRange(springs.Select(x => x.Value));
                bool gen = false;
                // Input 4 overwrites the edge-constraint flag set during allocation.
                if (DA.GetData(4, ref gen))
                    area.mGenerateEdgeConstraint = gen;
                DA.SetData(0, new GH_SAPArea(area));
                var list = nodes.ConvertAll(x => new GH_Node(x));
                DA.SetDataList(1, list);
                // The ID is recorded only after outputs are set, so only areas that were produced
                // are released later.
                mExistData.Add(area.ID);
            }
        }
        /// <summary>
        /// Override of ClearData() to release locked objects
        /// </summary>
        public override void ClearData()
        {
            // Release must come before Clear. Emptying the list first would leave these IDs never
            // passed to releaseFE.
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
            // Only base class state is saved.
            return base.Write(writer);
        }
        /// <summary>
        /// Override of ComponentGuid
        /// </summary>
        public override Guid ComponentGuid => new Guid("69e3627c-c11a-4d0a-80d3-65b548460bc0");
        /// <summary>
        /// Override of Icon from Resoures
        /// </summary>
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Area;
    }
}
