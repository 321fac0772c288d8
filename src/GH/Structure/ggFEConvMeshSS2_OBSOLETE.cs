/*
 * Hidden component that converts a mesh into structural area elements. pelnoVan.MeshGenFE receives
 * a property name, the mesh and a tolerance for locating nodes; it returns the elements and fills
 * a node list through its ref argument. Non-null elements are output and their IDs are recorded in
 * mExistData for ClearData to release; the nodes go to the second output.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    public class ggFEConvMeshSS2_OBSOLETE : ggGHCompStructureElement
    {
        public ggFEConvMeshSS2_OBSOLETE()
          : base(ggGH.mPref + "MeshConvertFiniteElements", "ggMFE", "Create Structural Finite Elements from mesh")
        {
            // Hidden turns off this component's viewport preview.
            Hidden = true;
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        public override void ClearData()
        {
            for (int j = 0; j < mExistData.Count; j++)
                pelnoVan.releaseFE(mExistData[j]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddMeshParameter("Mesh", "M", "Mesh", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Finite Elements", "E", "Structural Model FE", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Mesh ghm = null;
            GH_String zName = new GH_String();
            // The generic property input is read as text, so whatever is connected must cast to a
            // string to serve as the name; otherwise nothing runs.
            if (!DA.GetData(0, ref zName))
                return;
            int index = 1;
            if (!DA.GetData(index++, ref ghm))
                return;

            List<StructNode> nodes = null;
            // Uses the active Rhino document's absolute tolerance, or 0.0001 when no document is
            // open.
            double dTol = RhinoDoc.ActiveDoc != null ? RhinoDoc.ActiveDoc.ModelAbsoluteTolerance : .0001;
            // nodes starts as null, and the node loop below reads nodes.Count, so MeshGenFE has to
            // assign it through ref. The last argument is fixed at true.
            List<SAPArea> elements = pelnoVan.MeshGenFE(zName.Value, ghm.Value, dTol, ref nodes, true);
            List<GH_FiniteElem> lObjs = new List<GH_FiniteElem>(elements.Count);
            for (int i = 0; i < elements.Count; i++)
            {
                IStructFiniteElement s = elements[i];
                // Null entries are skipped, so the element output can be shorter than the list
                // returned.
                if (s != null)
                {
                    mExistData.Add(s.ID);
                    lObjs.Add(new GH_FiniteElem(s));
                }
            }
            DA.SetDataList(0, lObjs);
            // Every node returned is wrapped and output, in the order MeshGenFE supplies them.
            List<GH_Node> lNodes = new List<GH_Node>(nodes.Count);
            for (int i = 0; i < nodes.Count; i++)
                lNodes.Add(new GH_Node(nodes[i]));
            DA.SetDataList(1, lNodes);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{aa67b890-eddc-4518-80b9-d66915f59350}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ggGH.mGenFE;
            }
        }
    }
}
