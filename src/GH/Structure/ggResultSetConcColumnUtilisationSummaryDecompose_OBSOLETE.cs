/*
 * A hidden Grasshopper component that takes one concrete column utilisation summary result set and
 * splits it into separate outputs. Element IDs and each element's check-or-design option go out as
 * flat lists. Each per-location quantity goes out as a data tree with one branch per element.
 * SolveInstance treats the result set's fields as parallel collections indexed by element
 * position, so every per-location field must hold at least as many inner lists as mIDs has
 * entries. The output indices fixed in RegisterOutputParams are the ones SolveInstance writes to.
 */
using System;
using System.Windows.Forms;

using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

using Rhino.Geometry;
using Rhino.UI;

using ZenviNia.Structure;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    /// @cond
#pragma warning disable 1591

    public class ggResultSetConcColumnUtilisationSummaryDecompose_OBSOLETE : GH_Component
    {
        /// <summary>
        /// Registers under the shared category, in the Verify subcategory, with the shared name
        /// prefix.
        /// </summary>
        public ggResultSetConcColumnUtilisationSummaryDecompose_OBSOLETE() : base(ggGH.mPref + "DecomposeResultSetConcColumnDesignSummary", "ggRDCC",
                  "Decompose Concrete Column Design Utilisation Summary Set Results", ggGH.mGHCat, ggGH.mGHSubCat + "Verify")
        { }

        public override GH_Exposure Exposure
        {
            // hidden keeps the component out of the toolbar while definitions that reference its
            // GUID can still use it.
            get { return GH_Exposure.hidden; }
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // A single item: the wrapped result set that SolveInstance unwraps through its Value.
            pManager.AddGenericParameter("Result Set", "R", "Utilization Set Results of 1d Concrete Column Elements", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Output order is the index order SolveInstance writes: 0 and 1 are flat lists, and 2
            // to 11 are trees with one branch per element.
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);

            pManager.AddTextParameter("Check or Design", "O", "This is an array that indicates the design option for each frame object: Check or Design", GH_ParamAccess.list);
            pManager.AddNumberParameter("Location", "L", "This is an array that includes the distance from the I-end of the frame object to the location where the results are reported. [L]", GH_ParamAccess.tree);
            pManager.AddTextParameter("PMM Combo", "PC", "This is an array that includes the name of the design combination for which the controlling PMM ratio or rebar area occurs. A combination name followed by (Sp) indicates that the design loads were obtained by applying special, code-specific multipliers to all or part of the specified design load combination, or that the design was based on the capacity of other objects (or other design locations for the same object).",
                GH_ParamAccess.tree);
            pManager.AddNumberParameter("PMM Area", "PA", "This is an array that includes the total longitudinal rebar area required for the axial force plus biaxial moment (PMM) design at the specified location. [L2] This item applies only when MyOption = Design).", GH_ParamAccess.tree);
            pManager.AddNumberParameter("PMM Ratio", "RR", "This is an array that includes the axial force plus biaxial moment (PMM) stress ratio at the specified location. This item applies only when MyOption = Check.", GH_ParamAccess.tree);
            pManager.AddTextParameter("VMajor Combo", "VMC", "This is an array that includes the name of the design combination for which the controlling major shear occurs.", GH_ParamAccess.tree);
            pManager.AddNumberParameter("VMajor Area", "VMA", "This is an array that includes the required area of transverse shear reinforcing per unit length along the frame object for major shear at the specified location. [L2/L]", GH_ParamAccess.tree);
            pManager.AddTextParameter("VMinor Combo", "VmC", "This is an array that includes the name of the design combination for which the controlling minor shear occurs.", GH_ParamAccess.tree);
            pManager.AddNumberParameter("VMinor Area", "VmA", "This is an array that includes the required area of transverse shear reinforcing per unit length along the frame object for minor shear at the specified location. [L2/L]", GH_ParamAccess.tree);
            pManager.AddTextParameter("Error Summary", "Ë", "includes the design error messages for the frame object", GH_ParamAccess.tree);
            pManager.AddTextParameter("Error Warning", "W", "includes the design warning messages for the frame object", GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetConcColumnUtilisationSummary gh_r = null;
            // When the input gives no result set, no output is set for this iteration.
            if (DA.GetData(0, ref gh_r))
            {
                SAPResultsSetConcColumnUtilisationSummary r = gh_r.Value;
                // IDs and options are sent as they are. Their order sets the element position i
                // used for the branch numbers below.
                DA.SetDataList(0, r.mIDs);

                DA.SetDataList(1, r.mMyOption);

                GH_Structure<GH_Number> tLocation = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> tPMMCombo = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> tPMMArea = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> tPMMRatio = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> tVMajorCombo = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> tAVMajor = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> tVMinorCombo = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> tAVMinor = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> tErrorSummary = new GH_Structure<GH_String>();
                GH_Structure<GH_String> tWarningSummary = new GH_Structure<GH_String>();
                // Each element i becomes one branch on every tree output, at that output's current
                // target path with i appended. Example: with target path {0} and three IDs, the
                // branches are {0;0}, {0;1} and {0;2}, each holding that element's values at all
                // its reported locations.
                for (int i = 0; i < r.mIDs.Count; i++)
                {
                    // ParameterTargetPath keeps branches from separate solve iterations apart.
                    // Each inner list is wrapped item by item, so its length sets the length of
                    // the branch.
                    tLocation.AppendRange(r.mLocation[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(2).AppendElement(i));
                    tPMMCombo.AppendRange(r.mPMMCombo[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(3).AppendElement(i));
                    tPMMArea.AppendRange(r.mPMMArea[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(4).AppendElement(i));
                    tPMMRatio.AppendRange(r.mPMMRatio[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(5).AppendElement(i));
                    tVMajorCombo.AppendRange(r.mVMajorCombo[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(6).AppendElement(i));
                    tAVMajor.AppendRange(r.mAVMajor[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(7).AppendElement(i));
                    tVMinorCombo.AppendRange(r.mVMinorCombo[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(8).AppendElement(i));
                    tAVMinor.AppendRange(r.mAVMinor[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(9).AppendElement(i));
                    tErrorSummary.AppendRange(r.mErrorSummary[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(10).AppendElement(i));
                    tWarningSummary.AppendRange(r.mWarningSummary[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(11).AppendElement(i));
                }
                // The trees are set only after the loop, so each output receives every element's
                // branch in one call.
                DA.SetDataTree(2, tLocation);
                DA.SetDataTree(3, tPMMCombo);
                DA.SetDataTree(4, tPMMArea);
                DA.SetDataTree(5, tPMMRatio);
                DA.SetDataTree(6, tVMajorCombo);
                DA.SetDataTree(7, tAVMajor);
                DA.SetDataTree(8, tVMinorCombo);
                DA.SetDataTree(9, tAVMinor);
                DA.SetDataTree(10, tErrorSummary);
                DA.SetDataTree(11, tWarningSummary);
            }
        }
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            // Grasshopper finds the component in saved definitions by this GUID, so changing it
            // breaks files that use the component.
            get { return new Guid("{D6A8A09D-634B-4416-825B-202B245C06CE}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return (Properties.Resources.BeamAttribute); }
        }
    }

#pragma warning restore 1591
    /// @endcond
}
