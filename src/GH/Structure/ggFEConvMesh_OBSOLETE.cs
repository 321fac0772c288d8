/*
 * Converts a mesh into structural finite elements in the same way as ggFEConvMesh. It uses the
 * same name, nickname and description but has its own GUID, and it is hidden from the ribbon.
 * Local axes are controlled by lists of orientation vectors and rotation angles. A
 * FiniteElementOptions object supplies the tolerance in metres, mCorrection, mLowElem and
 * mLowNode. After checking the properties and resolving the tolerance, it calls
 * pelnoVan.MeshGenFE, wraps the non-null elements and records their IDs in mExistData, and
 * ClearData releases those IDs.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.GGRhino;
using System.Linq;

namespace ZenviNia.GH.Structure
{
    public class ggFEConvMesh_OBSOLETE : ggGHCompStructureElement
    {
        public ggFEConvMesh_OBSOLETE()
          : base(ggGH.mPref + "MeshConvertFiniteElements", "ggMFE", "Create Structural Finite Elements from mesh")
        {
            Hidden = true;
        }//End of constructor
        /// <summary>
        /// The hidden and obscure flags keep the component off the ribbon and out of normal search.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden | GH_Exposure.obscure;
        public override void ClearData() 
        {
            foreach (int i in mExistData)
                pelnoVan.releaseFE(i);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.list);
            pManager.AddMeshParameter("Mesh", "M", "Mesh", GH_ParamAccess.item);
            pManager.AddVectorParameter("Orientation", "O", "Orientation Vectors for local axis", GH_ParamAccess.list);
            // Each Optional flag is set right after its parameter is added, so the index refers to
            // the parameter just registered.
            pManager[2].Optional = true;
            pManager.AddNumberParameter("Angle", "A", "Local axis rotation angle in DEGREES",GH_ParamAccess.list,0);
            pManager[3].Optional = true;
            pManager.AddGenericParameter("Options", "O", "Finite Element generation Options", GH_ParamAccess.item);
            pManager[4].Optional = true;
        }//End of method RegisterInputParams
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Areas", "A", "Structural Model Areas", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
            pManager.Register_MeshParam("Mesh identifying faces breaching shape checks", "M", "Mesh identifying faces breaching shape checks");
        }//End of method RegisterOutputParams
        protected override void SolveInstance(IGH_DataAccess DA)
        {// OBSOLETE
            Mesh msh = null;
            List<GH_Struct2dProp> props = new List<GH_Struct2dProp>();
            if (!DA.GetDataList(0, props))
                return;
            List<int> ids = new List<int>(props.Count);
            if(props.Count<1)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "At least one valid property must be agggned");
                return;
            }
            for(int i=0;i< props.Count;i++)
            {
                if(props[i].Value==null)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "At least one valid property must be agggned");
                    return;
                }
                ids.Add(props[i].Value.ID);
            }
            // index walks inputs 1 through 4 in registration order, so the GetData calls below
            // must follow the same order. iDS is used only once, with its value of 1.
            int index = 1, iDS = 1;
            if (DA.GetData(index++, ref msh))
            {
                List<GH_Vector> gha = new List<GH_Vector>();
                DA.GetDataList(index++, gha);
                List<Vector3d> orients = gha.ConvertAll(x => x.Value);
                List<GH_Number> ghn = new List<GH_Number>();
                DA.GetDataList(index++, ghn);
                List<double> angles = ghn.ConvertAll(x => x.Value);
		// When Options is not connected, the options built by the default constructor are used.
		FiniteElementOptions fem = new FiniteElementOptions();
		GH_FiniteElemOptions gfem = new GH_FiniteElemOptions();
		if(DA.GetData(index++, ref gfem))
		  fem = gfem.Value;
                List<StructNode> nodes = new List<StructNode>();
                Rhino.Geometry.Mesh highlight = new Rhino.Geometry.Mesh();
                // The tolerance is held in metres and converted to document units with
                // mScaleToCAD. For example, 0.005 m with a scale of 1000 gives 5. The result is
                // passed to MeshGenFE without any further scaling.
                double tolerance = (fem.mToleranceMetre * GGRhino.GGRhino.mScaleToCAD);
                // A negative metre tolerance switches to the document's absolute tolerance, or
                // 1e-4 when no document is open.
                if (fem.mToleranceMetre < 0)
                {
                    RhinoDoc doc = RhinoDoc.ActiveDoc;
                    if (doc != null)
                        tolerance = doc.ModelAbsoluteTolerance;
                    else tolerance = 1e-4;
                }
                StructElem.StructFiniteElemAtts attr = new StructElem.StructFiniteElemAtts(fem.mLowElem, "", iDS++, System.Drawing.Color.Empty, false, fem.mLowNode, null, null, tolerance, 0);
                // fem.mCorrection fills the argument position that ggFEConvMesh fills with its
                // Quads flag. The orients and angles lists may be empty when those inputs are not
                // connected.
                List<SAPArea> fes = pelnoVan.MeshGenFE(ids, msh, attr, ref nodes, fem.mCorrection, orients, angles, null, ref highlight);
                List<GH_FiniteElem> ghares = new List<GH_FiniteElem>(fes.Count);
                for (int i = 0; i < fes.Count; i++)
                {
                    // The element is handled through IStructFiniteElement, and no edge-constraint
                    // flag or modifier is applied to it here.
                    IStructFiniteElement fe = fes[i];
                    if (fe != null)
                    {
                        mExistData.Add(fe.ID);
                        ghares.Add(new GH_FiniteElem(fe));
                    }
                }
                DA.SetDataList(0, ghares);
                List<GH_Node> ghnodes = new List<GH_Node>(nodes.Count);
                for (int i = 0; i < nodes.Count; i++)
                    ghnodes.Add(new GH_Node(nodes[i]));
                DA.SetDataList(1, ghnodes);
                // highlight is passed by ref to MeshGenFE and may be replaced, so it is checked
                // before it is output.
                if (highlight != null)
                    DA.SetData(2, new GH_Mesh(highlight));
            }
        }//End of method SolveInstance

        public override Guid ComponentGuid => new Guid("{98739b88-0fe1-4b6e-836f-8e8899114eb7}");
        protected override System.Drawing.Bitmap Icon => ggGH.mGenFE;
    }//End of class ggFEConvMesh_OBSOLETE
}//End of namespace
