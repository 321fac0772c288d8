/*
 * Hidden component that converts a mesh into structural area elements through pelnoVan.MeshGenFE.
 * It takes a tolerance for locating nodes and a Quads flag that is passed straight to the
 * generator. A negative tolerance falls back to the active document's absolute tolerance, or to
 * 0.0001 with no document. Non-null elements are output and recorded in mExistData for ClearData
 * to release. The nodes returned through the ref argument form the second output.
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
    public class ggFEConvMeshSS_OBSOLETE : ggGHCompStructureElement
    {
        public ggFEConvMeshSS_OBSOLETE()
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
            // The default of -1 selects the fallback tolerance unless a value is connected.
            pManager.AddNumberParameter("Tolerance", "T", "Tolerance for locating nodes, negative denotes use Rhino Plugin value", GH_ParamAccess.item, -1);
            // Defaults to true; the value goes unchanged into MeshGenFE's last argument.
            pManager.AddBooleanParameter("Quads", "Q", "Ignore Quads with warping or aspect ratios, set to False if you wish to ignore, particularly for membrane form finding", GH_ParamAccess.item, true);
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
            // The property input must read as a string to serve as the name; otherwise nothing is
            // generated.
            if (!DA.GetData(0, ref zName))
                return;
            int index = 1;
            if (!DA.GetData(index++, ref ghm))
                return;
            GH_Number tol = null;
            DA.GetData(index++, ref tol);
            GH_Boolean quads = null;
            // Both tolerance and Quads have defaults, so these reads fill tol and quads even when
            // the inputs are left empty.
            DA.GetData(index++, ref quads);
            // nodes starts as null, and nodes.Count is read below, so MeshGenFE has to assign it
            // through ref.
            List<StructNode> nodes = null;
            double dTol = tol.Value;
            // Only negative values trigger the fallback, and 0 passes through as given. For
            // example, -1 with a document tolerance of 0.001 gives 0.001.
            if (tol.Value < 0)
            {
                RhinoDoc doc = RhinoDoc.ActiveDoc;
                if (doc != null)
                    dTol = doc.ModelAbsoluteTolerance;
                else
                    dTol = .0001;
            }
            // The user's Quads choice replaces the fixed true used when no such input exists.
            List<SAPArea> elements = pelnoVan.MeshGenFE(zName.Value, ghm.Value, dTol, ref nodes, quads.Value);
            List<GH_FiniteElem> lObjs = new List<GH_FiniteElem>(elements.Count);
            for (int i = 0; i < elements.Count; i++)
            {
                IStructFiniteElement s = elements[i];
                // Null entries are skipped, so the element output may be shorter than the returned
                // list, and only real elements are recorded.
                if (s != null)
                {
                    mExistData.Add(s.ID);
                    lObjs.Add(new GH_FiniteElem(s));
                }
            }
            DA.SetDataList(0, lObjs);
            // Every returned node is wrapped as a GH_Node for the second output.
            List<GH_Node> lNodes = new List<GH_Node>(nodes.Count);
            for (int i = 0; i < nodes.Count; i++)
                lNodes.Add(new GH_Node(nodes[i]));
            DA.SetDataList(1, lNodes);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{494523bf-4b5d-4bab-b8d5-8d2d29676902}"); }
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
