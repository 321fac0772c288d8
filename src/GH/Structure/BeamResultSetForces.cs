/*
 * Two Grasshopper components that unpack one frame-force result set into separate outputs. Each
 * takes the wrapped result set as a single generic item and emits the element IDs as a flat list,
 * with case, result name and unit each wrapped in a one-item list. Per-element series go out as
 * data trees: positions and, in the current component, step types, followed by six force and
 * moment series. Each branch path is a target path with the element's index appended. The obsolete
 * variant keeps its own GUID and the older output layout without step types, so existing
 * definitions that use it still load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino;
using Rhino.Geometry;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;
using System.Windows.Forms;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Current decomposer; the output indices used in SolveInstance depend on the registration
    /// order in RegisterOutputParams.
    /// </summary>
    public class ggResult1dForcesDecompose : GH_Component
    {
        public ggResult1dForcesDecompose() : base(ggGH.mPref + "DecomposeResultSetFrameForces", "ggRDFFSet", "Decomposes Frame Forces (1d Forces) Result Set", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }
        /// <summary>
        /// Septenary exposure places the component in the seventh toolbar group of its subcategory.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Accepted as a generic item; SolveInstance reads it as GH_ResultSet1dElementForces,
            // and GetData fails for anything that cannot be given that type, so nothing is output.
            pManager.AddGenericParameter("Results Set", "R", "Beam Forces Result Set", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Output order here fixes the indices 0–11 passed to SetDataList and SetDataTree, so
            // inserting or reordering a parameter shifts every later index.
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.list);
            pManager.AddTextParameter("Result", "R", "Result", GH_ParamAccess.list);
            pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.list);
            // Values come out as a tree with one branch per element, although the parameter is
            // registered with list access.
            pManager.AddNumberParameter("Pos", "P", "Pos, 1st and last value represent node", GH_ParamAccess.list);
            pManager.AddTextParameter("StepTypes", "S", "StepTypes", GH_ParamAccess.list);

            // The six force and moment outputs are registered with item access but are filled with
            // whole trees in SolveInstance.
            pManager.AddNumberParameter("P", "P", "Axial force", GH_ParamAccess.item);
            pManager.AddNumberParameter("V2", "V2", "Shear force in the local 2 direction", GH_ParamAccess.item);
            pManager.AddNumberParameter("V3", "V3", "shear force in the local 3", GH_ParamAccess.item);
            pManager.AddNumberParameter("T", "T", "Torsion", GH_ParamAccess.item);
            pManager.AddNumberParameter("M2", "M2", "Moment about the local 2-axis", GH_ParamAccess.item);
            pManager.AddNumberParameter("M3", "M3", "Moment about the local 3-axis", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSet1dElementForces ghrsbf = null;
            // When the input is missing or cannot be converted, no output is set.
            if (DA.GetData(0, ref ghrsbf))
            {
                ResultSet1dElementForces rsbf = ghrsbf.Value;
                DA.SetDataList(0, rsbf.mIDs);
                // Case, result and unit are single strings on the set; wrapping each in a one-item
                // list matches the list access of outputs 1–3.
                DA.SetDataList(1, new List<GH_String>((new GH_String[] { new GH_String(rsbf.mCase) })));
                DA.SetDataList(2, new List<GH_String>((new GH_String[] { new GH_String(rsbf.mResult) })));
                DA.SetDataList(3, new List<GH_String>((new GH_String[] { new GH_String(rsbf.mUnit) })));

                GH_Structure<GH_Number> ghtree = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> stype = new GH_Structure<GH_String>();
                // The target path of the Pos output is the common prefix for both the position and
                // the step-type trees.
                GH_Path pathPos = DA.ParameterTargetPath(4);
                // The loop is driven by mPos, so mStepTypes must hold at least as many entries as
                // mPos, or indexing it throws.
                for (int i = 0; i < rsbf.mPos.Count; i++)
                {
                    List<GH_Number> pos = rsbf.mPos[i].ConvertAll(x => new GH_Number(x));
                    List<GH_String> stp = rsbf.mStepTypes[i].ConvertAll(x => new GH_String(x));
                    // Example: with a target path of {0}, element index 2 lands in branch {0;2},
                    // and its positions and step types share that branch path in their two trees.
                    GH_Path p = pathPos.AppendElement(i);
                    // AppendRange adds the whole list to that branch, so an element with no
                    // positions still gets an empty branch.
                    ghtree.AppendRange(pos, p);
                    stype.AppendRange(stp, p);
                }
                DA.SetDataTree(4, ghtree);
                DA.SetDataTree(5, stype);

                GH_Structure<GH_Number> s11Tree = new GH_Structure<GH_Number>(), s22Tree = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> s12Tree = new GH_Structure<GH_Number>(), mmaxTree = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> mminTree = new GH_Structure<GH_Number>(), vMisesTree = new GH_Structure<GH_Number>();
                // mResultFx sets the number of elements; the other five series lists are indexed
                // by the same i and must be at least as long.
                for (int i = 0; i < rsbf.mResultFx.Count; i++)
                {
                    // The local names s11, s22, s12, mmax, mmin and vmises hold the Fx, Fy, Fz,
                    // Mxx, Myy and Mzz series in that order.
                    List<GH_Number> s11 = rsbf.mResultFx[i].ConvertAll(x => new GH_Number(x));
                    List<GH_Number> s22 = rsbf.mResultFy[i].ConvertAll(x => new GH_Number(x));
                    List<GH_Number> s12 = rsbf.mResultFz[i].ConvertAll(x => new GH_Number(x));
                    List<GH_Number> mmax = rsbf.mResultMxx[i].ConvertAll(x => new GH_Number(x));
                    List<GH_Number> mmin = rsbf.mResultMyy[i].ConvertAll(x => new GH_Number(x));
                    List<GH_Number> vmises = rsbf.mResultMzz[i].ConvertAll(x => new GH_Number(x));
                    // Each series branch is the target path of a parameter index with the element
                    // index appended, read again on each pass of the loop.
                    s11Tree.AppendRange(s11, DA.ParameterTargetPath(5).AppendElement(i));
                    s22Tree.AppendRange(s22, DA.ParameterTargetPath(6).AppendElement(i));
                    s12Tree.AppendRange(s12, DA.ParameterTargetPath(7).AppendElement(i));
                    mmaxTree.AppendRange(mmax, DA.ParameterTargetPath(8).AppendElement(i));
                    mminTree.AppendRange(mmin, DA.ParameterTargetPath(9).AppendElement(i));
                    vMisesTree.AppendRange(vmises, DA.ParameterTargetPath(10).AppendElement(i));
                }
                // Trees are assigned to outputs 6–11 in the order P, V2, V3, T, M2, M3, matching
                // the Fx to Mzz series.
                DA.SetDataTree(6, s11Tree);
                DA.SetDataTree(7, s22Tree);
                DA.SetDataTree(8, s12Tree);
                DA.SetDataTree(9, mmaxTree);
                DA.SetDataTree(10, mminTree);
                DA.SetDataTree(11, vMisesTree);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }
        /// <summary>
        /// Grasshopper identifies the component in saved definitions by this GUID, so changing it
        /// stops existing files from finding it.
        /// </summary>
        public override System.Guid ComponentGuid { get { return new Guid("8ff5c154-870f-49e6-b720-893ad2d163c3"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.BeamAttribute; } }
    }

    /// <summary>
    /// Older decomposer with five leading outputs (no StepTypes), so its force trees sit at indices
    /// 5–10.
    /// </summary>
    public class ggResult1dForcesDecompose_OBSOLETE : GH_Component
    {
        public ggResult1dForcesDecompose_OBSOLETE() : base(ggGH.mPref + "DecomposeResultSetBeamForces", "ggRDBFSet", "Decomposes Beam Forces (1d Forces) Result Set", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }
        /// <summary>
        /// Hidden exposure keeps it out of the toolbar while definitions that already contain it
        /// still load.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Results Set", "R", "Beam Forces Result Set", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.list);
            pManager.AddTextParameter("Result", "R", "Result", GH_ParamAccess.list);
            pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.list);
            // Without the StepTypes output that follows Pos in the current component, P comes
            // directly after this one.
            pManager.AddNumberParameter("Pos", "P", "Pos, 1st and last value represent node", GH_ParamAccess.list);

            pManager.AddNumberParameter("P", "P", "Axial force", GH_ParamAccess.item);
            pManager.AddNumberParameter("V2", "V2", "Shear force in the local 2 direction", GH_ParamAccess.item);
            pManager.AddNumberParameter("V3", "V3", "shear force in the local 3", GH_ParamAccess.item);
            pManager.AddNumberParameter("T", "T", "Torsion", GH_ParamAccess.item);
            pManager.AddNumberParameter("M2", "M2", "Moment about the local 2-axis", GH_ParamAccess.item);
            pManager.AddNumberParameter("M3", "M3", "Moment about the local 3-axis", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSet1dElementForces ghrsbf = null;
            if (DA.GetData(0, ref ghrsbf))
            {
                ResultSet1dElementForces rsbf = ghrsbf.Value;
                DA.SetDataList(0, rsbf.mIDs);
                DA.SetDataList(1, new List<GH_String>((new GH_String[] { new GH_String(rsbf.mCase) })));
                DA.SetDataList(2, new List<GH_String>((new GH_String[] { new GH_String(rsbf.mResult) })));
                DA.SetDataList(3, new List<GH_String>((new GH_String[] { new GH_String(rsbf.mUnit) })));

                GH_Structure<GH_Number> ghtree = new GH_Structure<GH_Number>();
                GH_Path pathPos = DA.ParameterTargetPath(4);
                // Builds the position tree only; step types are not read here.
                for (int i = 0; i < rsbf.mPos.Count; i++)
                {
                    List<double> pList = rsbf.mPos[i];
                    // Capacity is preset to the source count; the result is the same as the
                    // ConvertAll form used for the force series.
                    List<GH_Number> pos = new List<GH_Number>(pList.Count);
                    for (int j = 0; j < pList.Count; j++)
                        pos.Add(new GH_Number(pList[j]));
                    ghtree.AppendRange(pos, pathPos.AppendElement(i));
                }
                DA.SetDataTree(4, ghtree);

                GH_Structure<GH_Number> s11Tree = new GH_Structure<GH_Number>(), s22Tree = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> s12Tree = new GH_Structure<GH_Number>(), mmaxTree = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> mminTree = new GH_Structure<GH_Number>(), vMisesTree = new GH_Structure<GH_Number>();
                // As in the current component, the other five series must have at least as many
                // entries as mResultFx.
                for (int i = 0; i < rsbf.mResultFx.Count; i++)
                {
                    List<GH_Number> s11 = rsbf.mResultFx[i].ConvertAll(x => new GH_Number(x));
                    List<GH_Number> s22 = rsbf.mResultFy[i].ConvertAll(x => new GH_Number(x));
                    List<GH_Number> s12 = rsbf.mResultFz[i].ConvertAll(x => new GH_Number(x));
                    List<GH_Number> mmax = rsbf.mResultMxx[i].ConvertAll(x => new GH_Number(x));
                    List<GH_Number> mmin = rsbf.mResultMyy[i].ConvertAll(x => new GH_Number(x));
                    List<GH_Number> vmises = rsbf.mResultMzz[i].ConvertAll(x => new GH_Number(x));
                    s11Tree.AppendRange(s11, DA.ParameterTargetPath(5).AppendElement(i));
                    s22Tree.AppendRange(s22, DA.ParameterTargetPath(6).AppendElement(i));
                    s12Tree.AppendRange(s12, DA.ParameterTargetPath(7).AppendElement(i));
                    mmaxTree.AppendRange(mmax, DA.ParameterTargetPath(8).AppendElement(i));
                    mminTree.AppendRange(mmin, DA.ParameterTargetPath(9).AppendElement(i));
                    vMisesTree.AppendRange(vmises, DA.ParameterTargetPath(10).AppendElement(i));
                }
                // Indices 5–10 here correspond to indices 6–11 in the current component because no
                // step-type output precedes them.
                DA.SetDataTree(5, s11Tree);
                DA.SetDataTree(6, s22Tree);
                DA.SetDataTree(7, s12Tree);
                DA.SetDataTree(8, mmaxTree);
                DA.SetDataTree(9, mminTree);
                DA.SetDataTree(10, vMisesTree);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }
        /// <summary>
        /// Kept apart from the current component's GUID so that both can exist and old definitions
        /// keep resolving to this class.
        /// </summary>
        public override System.Guid ComponentGuid { get { return new Guid("{E35FDB83-1460-477A-AF72-D1E94017D179}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.BeamAttribute; } }
    }
}
