/*
 * Grasshopper component that makes a SAPArea from a polyline perimeter, with an optional name,
 * direction, mesh options, area springs and per-joint offsets. SolveInstance reads the name first
 * for warning text, then validates and converts the polyline with GGRhino.mXformFromCAD and
 * allocates the area through pelnoVan.allocateArea. Springs, scaled offsets and the
 * edge-constraint flag are applied afterwards. Offsets are checked against the node list that
 * allocation returns. Each output area's ID is kept in mExistData, and ClearData releases them all
 * through pelnoVan.releaseFE.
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
    public class fensaNoCreateArea7_OBSOLETE : ggGHCompStructureElement
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public fensaNoCreateArea7_OBSOLETE() : base(ggGH.mPref + "CreateAreaPerimeter", "ggCAP", "Create Area by Perimeter Curve") { }
        /// <summary>
        /// Override of exposure persoanlisation
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        /// <summary>
        /// Override of input parameter registration
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddCurveParameter("Perimeter", "R", "Perimeter", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddVectorParameter("Direction", "D", "Orientation Direction", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Constraints", "C", "Generate Edge Constraints", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Mesh Options", "M", "Optional Mesh Options", GH_ParamAccess.item);
            pManager.AddGenericParameter("Springs", "S", "Optional List of Area Springs", GH_ParamAccess.list);
            // Input order gives SolveInstance its indices: 0 prop, 1 perimeter, 2 name, 3
            // direction, 4 constraints, 5 mesh options, 6 springs, 7 offsets.
            pManager.AddNumberParameter("Offsets", "O", "Joint Offsets, length of list should match number of joints", GH_ParamAccess.list);
            // Every input except perimeter and the defaulted constraints is optional, so the
            // perimeter alone gates solving.
            pManager[0].Optional = pManager[2].Optional = pManager[3].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = true;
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
            // The name is read before validation so every warning can end with it, for example
            // "Perimeter must be polyline S1" for name "S1".
            string name = "";
            DA.GetData(2, ref name);
            GH_Struct2dProp ghprop = null;
            ZenviNia.Structure.Props.Struct2DProp prop = null;
            if (DA.GetData(0, ref ghprop) && ghprop != null)
                prop = ghprop.Value as ZenviNia.Structure.Props.Struct2DProp;
            GH_Curve gr = null;
            if (DA.GetData(1, ref gr))
            {
                Polyline pl = new Polyline();
                if (!gr.Value.TryGetPolyline(out pl))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Perimeter must be polyline" + (string.IsNullOrEmpty(name) ? "" : " " + name));
                    return;
                }
                if (pl.Count < 3)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Polyline perimeter must have 3 or more vertex" + (string.IsNullOrEmpty(name) ? "" : " " + name));
                    return;
                }
                Vector3d normal = Vector3d.Unset;
                GH_Vector vect = null;
                if (DA.GetData(3, ref vect))
                    normal = vect.Value;
                // The polyline is transformed only after the point check. The area and its nodes
                // are therefore built in converted coordinates.
                pl.Transform(GGRhino.GGRhino.mXformFromCAD);
                List<StructNode> nodes = new List<StructNode>();
                SAPMeshOptions opts = null;
                GH_SAPMeshOptions opts2 = null;
                if (DA.GetData(5, ref opts2))
                    opts = opts2.Value;
                // nodes is filled by reference here, and its count later decides whether the
                // offsets fit.
                SAPArea area = pelnoVan.allocateArea(prop, pl, name, normal, opts, ref nodes);
                if (area == null)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Invalid perimeter" + (string.IsNullOrEmpty(name) ? "" : " " + name));
                    return;
                }
                List<GH_AreaSupport> springs = new List<GH_AreaSupport>();
                // Springs are appended in input order after any already in mAreaSprings.
                if(DA.GetDataList(6, springs))
                    area.mAreaSprings.AddRange(springs.Select(x => x.Value));
                List<double> offsets = new List<double>();
                // Offsets are applied only when the offsets input supplies data.
                if(DA.GetDataList(7, offsets))
                {
                    // Each offset is multiplied by mScaleFromCAD, so an offset of 50 is stored as
                    // 50 times that factor.
                    double scale = GGRhino.GGRhino.mScaleFromCAD;
                    var vn = area.Nodes();
                    // The offset count must equal the number of returned nodes. With 4 nodes and 3
                    // offsets the warning reads "Mismatch in count of joints (4) and offsets (3)",
                    // no offsets are stored, and the area is still output.
                    if (offsets.Count != nodes.Count)
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Mismatch in count of joints (" + nodes.Count + ") and offsets (" + offsets.Count + ")");
                    else
                        area.JointOffsets.AddRange(offsets.Select(x => x * scale));
                }
                bool gen = false;
                // Input 4 overrides the edge-constraint flag that allocation left on the area.
                if (DA.GetData(4, ref gen))
                    area.mGenerateEdgeConstraint = gen;
                DA.SetData(0, new GH_SAPArea(area));
                var list = nodes.ConvertAll(x => new GH_Node(x));
                DA.SetDataList(1, list);
                // The ID is recorded after outputs, so only successfully produced areas are
                // released by ClearData.
                mExistData.Add(area.ID);
            }
        }
        /// <summary>
        /// Override of ClearData() to release locked objects
        /// </summary>
        public override void ClearData()
        {
            // All IDs are released before the list is cleared. Otherwise they would never reach
            // releaseFE.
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
            // Nothing beyond the base class state is written.
            return base.Write(writer);
        }
        /// <summary>
        /// Override of ComponentGuid
        /// </summary>
        public override Guid ComponentGuid => new Guid("0aa95df0-2d44-4e2a-9018-3d96082824d7");
        /// <summary>
        /// Override of Icon from Resoures
        /// </summary>
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Area;
    }
}
