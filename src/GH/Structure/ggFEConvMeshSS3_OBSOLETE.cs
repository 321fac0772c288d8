/*
 * Hidden component that converts a mesh into structural area elements through pelnoVan.MeshGenFE,
 * with an input tolerance for locating nodes. A negative tolerance falls back to the active
 * document's absolute tolerance, or to 0.0001 when there is none. Non-null elements are output and
 * their IDs are kept in mExistData for ClearData to release. The nodes filled into the ref list
 * form the second output.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    public class ggFEConvMeshSS3_OBSOLETE : ggGHCompStructureElement
    {
        public ggFEConvMeshSS3_OBSOLETE()
          : base(ggGH.mPref + "MeshConvertFiniteElements", "ggMFE", "Create Structural Finite Elements from mesh")
        {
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
            // The default of -1 makes the fallback tolerance apply unless a value is connected.
            pManager.AddNumberParameter("Tolerance", "T", "Tolerance for locating nodes, negative denotes use Rhino Plugin value", GH_ParamAccess.item, -1);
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
            // The property input is taken as text; if it cannot be read as a string, the solve
            // stops here.
            if (!DA.GetData(0, ref zName))
                return;
            int index = 1;
            if (!DA.GetData(index++, ref ghm))
                return;
            GH_Number tol = null;
            // The tolerance input has a default, so tol gets a value even when nothing is
            // connected; the return value is not checked.
            DA.GetData(index++, ref tol);
            // nodes starts as an empty list and is passed by ref, so MeshGenFE can fill or replace
            // it.
            List<StructNode> nodes = new List<StructNode>();
            double dTol = tol.Value;
            // Only negative values trigger the fallback, and 0 passes through unchanged. For
            // example, -1 with an open document whose tolerance is 0.01 gives 0.01, while 0.5
            // stays 0.5.
            if (tol.Value < 0)
            {
                RhinoDoc doc = RhinoDoc.ActiveDoc;
                if (doc != null)
                    dTol = doc.ModelAbsoluteTolerance;
                else
                    dTol = .0001;
            }
            // The final argument is fixed at true here.
            List<SAPArea> elements = pelnoVan.MeshGenFE(zName.Value, ghm.Value, dTol, ref nodes, true);
            List<GH_FiniteElem> lObjs = new List<GH_FiniteElem>(elements.Count);
            for (int i = 0; i < elements.Count; i++)
            {
                IStructFiniteElement s = elements[i];
                // Null entries are left out of both the output and mExistData.
                if (s != null)
                {
                    mExistData.Add(s.ID);
                    lObjs.Add(new GH_FiniteElem(s));
                }
            }
            DA.SetDataList(0, lObjs);
            // The node output wraps every entry MeshGenFE put into nodes.
            List<GH_Node> lNodes = new List<GH_Node>(nodes.Count);
            for (int i = 0; i < nodes.Count; i++)
                lNodes.Add(new GH_Node(nodes[i]));
            DA.SetDataList(1, lNodes);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{11f72729-117e-46ce-a58e-b51d5723365a}"); }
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
