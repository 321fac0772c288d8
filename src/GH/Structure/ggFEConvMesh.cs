/*
 * Converts a mesh into a list of structural finite elements that use one or more 2D properties.
 * SolveInstance first checks the property list and then resolves a tolerance: the input value,
 * otherwise the active Rhino document's absolute tolerance, otherwise 1e-4. It builds a
 * finite-element attribute set and calls pelnoVan.MeshGenFE, which returns the elements and fills
 * both a node list and a highlight mesh of faces that breach shape checks. Each non-null element
 * receives the optional edge-constraint flag and shell modifier. Its ID goes into mExistData, and
 * ClearData releases every stored ID through pelnoVan.releaseFE.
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

namespace ZenviNia.GH.Structure
{
    public class ggFEConvMesh : ggGHCompStructureElement
    {
        public ggFEConvMesh()
          : base(ggGH.mPref + "MeshConvertFiniteElements", "ggMFE", "Create Structural Finite Elements from mesh")
        {
            // Hidden turns off this component's viewport preview.
            Hidden = true;
        }//End of constructor
        public override GH_Exposure Exposure => GH_Exposure.quinary;
        /// <summary>
        /// Runs before each new solve and releases every element created by the previous solve.
        /// </summary>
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
            pManager.AddBooleanParameter("Constraints", "C",
                "Generate Edge Constraints", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Modifier", "M", "Area Modifier", GH_ParamAccess.item);
            // The default of -1 selects the fallback to the document tolerance in SolveInstance.
            pManager.AddNumberParameter("Tolerance", "T", "Tolerance for locating nodes, negative denotes use rhino document tolerance", GH_ParamAccess.item, -1);
            pManager.AddBooleanParameter("Quads", "Q", "Triangulate Quads with warping or aspect ratios, set to False if you wish to ignore, particularly for membrane form finding", GH_ParamAccess.item, true);
            // Only the Modifier input is optional. Mesh and Prop have no default and must be
            // supplied.
            pManager[3].Optional = true;
        }//End of method RegisterInputParams
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Areas", "A", "Structural Model Areas", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
            pManager.Register_MeshParam("Mesh identifying faces breaching shape checks", "M", "Mesh identifying faces breaching shape checks");
        }//End of method RegisterOutputParams
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Mesh msh = null;
            List<GH_Struct2dProp> props = new List<GH_Struct2dProp>();
            // If nothing is connected to Prop, the method returns without a message.
            if (!DA.GetDataList(0, props))
                return;
            List<int> ids = new List<int>(props.Count);
            if (props.Count < 1)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "At least one valid property must be agggned");
                return;
            }
            for (int i = 0; i < props.Count; i++)
            {
                // A single null property stops the whole solve, so no elements are made from the
                // valid properties either.
                if (props[i].Value == null)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "At least one valid property must be agggned");
                    return;
                }
                ids.Add(props[i].Value.ID);
            }
            if (DA.GetData(1, ref msh))
            {
                bool correction = false;
                // Input 2 is the Constraints flag. Its value is applied to each element after
                // generation.
                DA.GetData(2, ref correction);
                List<StructNode> nodes = new List<StructNode>();
                Rhino.Geometry.Mesh highlight = new Rhino.Geometry.Mesh();
                double tol = 0;
                DA.GetData(4, ref tol);
                bool bQuad = false;
                DA.GetData(5, ref bQuad);
                double tolerance = tol;
                // For example, a Tolerance of -1 with an open document whose absolute tolerance is
                // 0.01 gives 0.01. With no active document the value falls back to 1e-4.
                if (tolerance < 0)
                {
                    RhinoDoc doc = RhinoDoc.ActiveDoc;
                    if (doc != null)
                        tolerance = doc.ModelAbsoluteTolerance;
                    else tolerance = 1e-4;
                }
                // The tolerance is converted from document units with mScaleFromCAD. All other
                // attribute arguments are fixed values.
                StructElem.StructFiniteElemAtts attr = new StructElem.StructFiniteElemAtts(1, "", 1, System.Drawing.Color.Empty, false, 1, null, null, tolerance * GGRhino.GGRhino.mScaleFromCAD, 0);
                // Empty orientation and angle lists are passed, so no per-element local axes are
                // supplied. bQuad carries the Quads input.
                List<SAPArea> fes = pelnoVan.MeshGenFE(ids, msh, attr, ref nodes, bQuad, new List<Vector3d>(), new List<double>(), null, ref highlight);
                List<GH_FiniteElem> ghares = new List<GH_FiniteElem>(fes.Count);
                SAPShell.PROP_SHELL_MOD mod = null;
                GH_ShellPropMod gsm = null;
                if (DA.GetData(3, ref gsm))
                    mod = gsm.Value;
                for (int i = 0; i < fes.Count; i++)
                {
                    SAPArea fe = fes[i];
                    // Null entries are skipped, so the first output can hold fewer items than fes,
                    // and only non-null elements are recorded for release.
                    if (fe != null)
                    {
                        mExistData.Add(fe.ID);
                        if (correction)
                            fe.mGenerateEdgeConstraint = true;
                        if (mod != null)
                            fe.mModifier = mod;
                        ghares.Add(new GH_FiniteElem(fe));
                    }
                }
                DA.SetDataList(0, ghares);
                List<GH_Node> ghnodes = new List<GH_Node>(nodes.Count);
                for (int i = 0; i < nodes.Count; i++)
                    ghnodes.Add(new GH_Node(nodes[i]));
                DA.SetDataList(1, ghnodes);
                // MeshGenFE receives highlight by ref and may replace it, so the value is checked
                // before it is output.
                if (highlight != null)
                    DA.SetData(2, new GH_Mesh(highlight));
            }
        }//End of method SolveInstance

        public override Guid ComponentGuid => new Guid("bf6bb165-3ba0-4a42-a7af-1e77595da5bd");
        protected override System.Drawing.Bitmap Icon => ggGH.mGenFE;
    }//End of class ggFEConvMesh
}//End of namespace
