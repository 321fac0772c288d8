/*
 * Two Grasshopper components for concrete column design utilisation. The first collects the
 * integer IDs of incoming frame elements and passes them to
 * pelnoVan.createResultConcColumnUtilisationSummary, then outputs the result wrapped in a
 * GH_ResultsExtract. The second takes a GH_ResultSetConcColumnUtilisationSummary and spreads its
 * per-element arrays over thirteen outputs. IDs, design sections and check/design options come out
 * as flat lists, and every per-location quantity comes out as a tree with one branch per element.
 * List index i and branch i therefore refer to the same element. The two components keep no shared
 * state.
 */
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using Grasshopper.Kernel.Data;

using Results = ZenviNia.Structure.Results;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Builds a result query for a set of frame elements by element ID, without reading any results
    /// itself.
    /// </summary>
    public class ggQueryConcColumnUtilisationSummary : GH_Component
    {
        /// <summary>
        /// The full name is the plugin prefix plus a fixed suffix, and the component is filed under
        /// the plugin category and its "Verify" subcategory.
        /// </summary>
        public ggQueryConcColumnUtilisationSummary() : base(ggGH.mPref + "QueryConceteColumnDesignSummary", "ggQCCDS", "Query " + ggCreateFrame.mLabel + " Element Summary Utilisations", ggGH.mGHCat, ggGH.mGHSubCat + "Verify") { }
        public override GH_Exposure Exposure
        {
            get
            {
                // Quinary puts the component in the fifth group of its ribbon tab.
                return GH_Exposure.quinary;
            }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Elements", "E", "Frame Elements", GH_ParamAccess.list);
            // Grafting puts each incoming element in its own branch, so the list input usually
            // receives one element per solve. The component then emits one query per element, in a
            // tree that mirrors the input.
            pManager[0].DataMapping = GH_DataMapping.Graft;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Item access gives exactly one query object per solve.
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            System.Collections.Generic.List<GH_Beam> lStructs0 = new List<GH_Beam>();
            // GetDataList returns false when no usable data arrives, and in that case output 0 is
            // left unset.
            if (DA.GetDataList(0, lStructs0))
            {
                // The capacity is preset to the element count, and the IDs keep the input order,
                // so the query lists elements in the order they were wired.
                System.Collections.Generic.List<int> iDs = new List<int>(lStructs0.Count);
                for (int i = 0; i < lStructs0.Count; i++)
                    iDs.Add(lStructs0[i].Value.ID);
                // Only the IDs travel into the query; the rest of each GH_Beam is not used here.
                GH_ResultsExtract oResults = new GH_ResultsExtract(pelnoVan.createResultConcColumnUtilisationSummary(iDs));
                DA.SetData(0, oResults);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // No extra fields are stored, so only the standard component data is written.
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            // Grasshopper uses this GUID to identify the component type in saved files, so
            // changing it stops existing definitions from reloading this component.
            get { return new Guid("{F927CF54-24FF-40C1-80FA-70C00A1E2984}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ZenviNia.Properties.Resources.BeamAttribute;
            }
        }
    }

    /// <summary>
    /// Unpacks one concrete column utilisation result set into per-element lists and per-location
    /// trees.
    /// </summary>
    public class ggResultSetConcColumnUtilisationSummaryDecompose : GH_Component
    {
        public ggResultSetConcColumnUtilisationSummaryDecompose() : base(ggGH.mPref + "DecomposeResultSetConcColumnDesignSummary", "ggRDCC", "Decompose Concrete Column Design Utilisation Summary Set Results", ggGH.mGHCat, ggGH.mGHSubCat + "Verify") { }

        public override GH_Exposure Exposure
        {
            // Septenary puts the component in the seventh group of its ribbon tab.
            get { return GH_Exposure.septenary; }
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Item access means each solve decomposes exactly one result set.
            pManager.AddGenericParameter("Result Set", "R", "Utilization Set Results of 1d Concrete Column Elements", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Section", "S", "Design Section", GH_ParamAccess.list);
            pManager.AddTextParameter("Check or Design", "O", "This is an array that indicates the design option for each frame object: Check or Design", GH_ParamAccess.list);
            pManager.AddNumberParameter("Location", "L", "This is an array that includes the distance from the I-end of the frame object to the location where the results are reported. [L]", GH_ParamAccess.tree);
            pManager.AddTextParameter("PMM Combo", "PC", "This is an array that includes the name of the design combination for which the controlling PMM ratio or rebar area occurs. A combination name followed by (Sp) indicates that the design loads were obtained by applying special, code-specific multipliers to all or part of the specified design load combination, or that the design was based on the capacity of other objects (or other design locations for the same object).", GH_ParamAccess.tree);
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
            GH_ResultSetConcColumnUtilisationSummary gg = null;
            // When no result set arrives, GetData returns false and all thirteen outputs stay
            // empty.
            if (DA.GetData(0, ref gg))
            {
                Results.SAPResultsSetConcColumnUtilisationSummary res = gg.Value;
                // Outputs 0 to 2 are flat lists that take the result set's lists directly, one
                // entry per element in mIDs order.
                DA.SetDataList(0, res.mIDs);
                DA.SetDataList(1, res.mDesignSections);
                DA.SetDataList(2, res.mMyOption);

                // Ten trees are declared, one for each tree output 3 to 12. Number structures feed
                // the number outputs and string structures feed the text outputs, so each
                // structure's type must match the output it is assigned to.
                GH_Structure<GH_Number> oGH_Structure = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> oGH_Structure2 = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> oGH_Structure3 = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> oGH_Structure4 = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> oGH_Structure5 = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> oGH_Structure6 = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> oGH_Structure7 = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> oGH_Structure8 = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> oGH_Structure9 = new GH_Structure<GH_String>();
                GH_Structure<GH_String> oGH_Structure10 = new GH_Structure<GH_String>();
                // The loop runs over mIDs.Count, so every per-element array in the result set must
                // hold at least that many entries. If one holds fewer, indexing it throws.
                for (int i =0; i < res.mIDs.Count; i++)
                {
                    // Each element's values go into a branch made from a parameter target path
                    // plus the element index. For IDs [5, 9] with target path {0}, element 9's
                    // locations land in branch {0;1}.
                    oGH_Structure.AppendRange(res.mLocation[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(2).AppendElement(i));
                    oGH_Structure2.AppendRange(res.mPMMCombo[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(3).AppendElement(i));
                    oGH_Structure3.AppendRange(res.mPMMArea[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(4).AppendElement(i));
                    oGH_Structure4.AppendRange(res.mPMMRatio[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(5).AppendElement(i));
                    oGH_Structure5.AppendRange(res.mVMajorCombo[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(6).AppendElement(i));
                    oGH_Structure6.AppendRange(res.mAVMajor[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(7).AppendElement(i));
                    oGH_Structure7.AppendRange(res.mVMinorCombo[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(8).AppendElement(i));
                    oGH_Structure8.AppendRange(res.mAVMinor[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(9).AppendElement(i));
                    oGH_Structure9.AppendRange(res.mErrorSummary[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(10).AppendElement(i));
                    oGH_Structure10.AppendRange(res.mWarningSummary[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(11).AppendElement(i));
                }
                // Structure n is sent to output n + 2, so Location goes to output 3 and the
                // warnings tree goes to output 12. Reordering the outputs in RegisterOutputParams
                // requires changing these indices too.
                DA.SetDataTree(3, oGH_Structure);
                DA.SetDataTree(4, oGH_Structure2);
                DA.SetDataTree(5, oGH_Structure3);
                DA.SetDataTree(6, oGH_Structure4);
                DA.SetDataTree(7, oGH_Structure5);
                DA.SetDataTree(8, oGH_Structure6);
                DA.SetDataTree(9, oGH_Structure7);
                DA.SetDataTree(10, oGH_Structure8);
                DA.SetDataTree(11, oGH_Structure9);
                DA.SetDataTree(12, oGH_Structure10);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Nothing beyond the base component state is serialised.
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            // This GUID ties saved definitions to this component type and must stay fixed.
            get { return new Guid("da7f123a-b14f-4528-a904-9cfabb33b6d9"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // The icon bitmap is the same resource used by the query component.
                return ZenviNia.Properties.Resources.BeamAttribute;
            }
        }
    }
}
