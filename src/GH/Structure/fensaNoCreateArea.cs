/*
 * Builds one structural area from a polyline perimeter curve. The area can carry a 2D property, a
 * name, an orientation vector and mesh options, and the component then attaches optional area
 * springs, joint offsets, a shell modifier and the edge-constraint flag. SolveInstance checks that
 * the curve is a polyline, moves it into the model frame with the CAD transform and passes it to
 * pelnoVan.allocateArea, which returns the area and fills the node list. Each area ID that is
 * created is stored in mExistData, and ClearData hands every stored ID to pelnoVan.releaseFE, so
 * each allocation is paired with a release.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.GGRhino;
using System.Linq;

namespace ZenviNia.GH.Structure
{
    public class fensaNoCreateArea : ggGHCompStructureElement
    {
        public fensaNoCreateArea()
          : base(ggGH.mPref + "CreateAreaPerimeter", "ggCAP", "Create Area by Perimeter Curve")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.quinary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddCurveParameter("Perimeter", "R", "Perimeter", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddVectorParameter("Direction", "D", "Orientation Direction", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Constraints", "C",
                "Generate Edge Constraints", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Mesh Options", "M", "Optional Mesh Options", GH_ParamAccess.item);
            pManager.AddGenericParameter("Springs", "S", "Optional List of Area Springs", GH_ParamAccess.list);
            pManager.AddNumberParameter("Offsets", "O", "Joint Offsets, length of list should match number of joints", GH_ParamAccess.list);
            pManager.AddGenericParameter("Modifier", "M", "Area Modifier", GH_ParamAccess.item);
            // Perimeter (1) and Constraints (4) are the only inputs not marked optional, and
            // Constraints has a default of false. SolveInstance reads inputs by these index
            // positions, so any reordering here must be mirrored there.
            pManager[0].Optional = pManager[2].Optional = pManager[3].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional= pManager[8].Optional = true;
        }//End of method RegisterInputParams
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Area", "A", "Structural Area", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
        }//End of method RegisterOutputParams
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The name is read first so that every error message below can add it to its text, for
            // example "Invalid perimeter Slab1", or add nothing when the name is empty.
            string name = "";
            DA.GetData(2, ref name);
            GH_Struct2dProp gas = null;
            Struct2DProp prop = null;
            // prop stays null when no property is connected or when the wrapped value is not a
            // Struct2DProp. The null is then passed on to allocateArea without a warning.
            if (DA.GetData(0, ref gas))
            {
                if(gas!=null)
                    prop = gas.Value as Struct2DProp;
            }
            GH_Curve curve = null;
            if (DA.GetData(1, ref curve))
            {
                Polyline ply = new Polyline();
                // TryGetPolyline only succeeds when the curve is made entirely of straight
                // segments. An arc or a spline stops the solve here, and no outputs are set.
                if (!curve.Value.TryGetPolyline(out ply))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Perimeter must be polyline" + ((string.IsNullOrEmpty(name) ? "" : " " + name)));
                    return;
                }
                // Fewer than three vertices cannot bound an area. For example, a single line
                // segment gives a polyline with a count of 2.
                if (ply.Count < 3)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Polyline perimeter must have 3 or more vertex" + ((string.IsNullOrEmpty(name) ? "" : " " + name)));
                    return;
                }
                // If no direction is connected, allocateArea receives Vector3d.Unset.
                Vector3d direction = Vector3d.Unset;
                GH_Vector ghd = null;
                if (DA.GetData(3, ref ghd))
                    direction = ghd.Value;
                // The transform is applied only after validation and only to the local polyline,
                // so the input curve itself is left unchanged.
                ply.Transform(GGRhino.GGRhino.mXformFromCAD);
                List<StructNode> nodes = new List<StructNode>();
                SAPMeshOptions meshOptions = null;
                GH_SAPMeshOptions ghMeshO = null;
                if (DA.GetData(5, ref ghMeshO))
                    meshOptions = ghMeshO.Value;
                // nodes is filled through ref with the area's structural nodes. That list later
                // sets the required offset count and becomes the second output. A null result
                // aborts the solve before any ID is recorded.
                SAPArea area = pelnoVan.allocateArea(prop, ply, name, direction, meshOptions, ref nodes);
                if (area == null)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid perimeter" + (string.IsNullOrEmpty(name) ? "" : " " + name));
                    return;
                }
                List<GH_AreaSupport> ghas = new List<GH_AreaSupport>();
                if (DA.GetDataList(6, ghas))
                    area.mAreaSprings.AddRange(ghas.Select(x => x.Value));
                List<double> gho = new List<double>();
                // Each offset is multiplied by mScaleFromCAD. The counts must match exactly: if
                // nodes holds 4 joints, 4 offsets are needed, and 3 offsets only raise an error.
                // In the error case no offsets are added, but the area is still output.
                if (DA.GetDataList(7, gho))
                {
                    double scale = GGRhino.GGRhino.mScaleFromCAD;
                    area.Nodes();
                    if (gho.Count != nodes.Count)
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error,"Mismatch in count of joints ("+nodes.Count.ToString()+") and offsets ("+gho.Count.ToString()+")");
                    else area.JointOffsets.AddRange(gho.Select(x=>x*scale));
                }
                GH_ShellPropMod gsm = null;
                if(DA.GetData(8,ref gsm))
                {
                    area.mModifier = gsm.Value;
                }
                bool bEdge = false;
                // Constraints has a default, so this normally yields a value, and the flag is set
                // to false unless the input is true.
                if (DA.GetData(4,ref bEdge))
                    area.mGenerateEdgeConstraint = bEdge;
                DA.SetData(0, new GH_SAPArea(area));
                List<GH_Node> ghnodes = nodes.ConvertAll(x => new GH_Node(x));
                DA.SetDataList(1, ghnodes);
                // The ID is recorded only after a successful build, so the early returns above
                // leave nothing behind to release.
                mExistData.Add(area.ID);
            }
        }//End of method SolveInstance
        /// <summary>
        /// Grasshopper calls this before each new solve. Every area allocated in the last solve is
        /// released before the list and the base data are cleared.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseFE(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }//End of method ClearData


        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }//End of method Write

        /// <summary>
        /// Grasshopper uses this GUID to identify the component in saved definitions, so changing
        /// it breaks the link to existing files.
        /// </summary>
        public override Guid ComponentGuid => new Guid("afb8298b-9d1a-4d46-8ce8-c93c33f0d123");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Area;
    }//End of class fensaNoCreateArea
}//End of namespace
