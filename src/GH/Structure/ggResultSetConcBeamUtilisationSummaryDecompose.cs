/*
 * Splits a concrete beam utilisation summary result set into separate Grasshopper outputs, one per
 * stored field. Element IDs and design sections come out as flat lists. Each per-element field
 * becomes a tree with one branch per element, so branch i of every tree belongs to item i of the
 * ID list. SolveInstance writes fifteen outputs by number, following the registration order in
 * RegisterOutputParams. Every field list in the set is indexed by element position, so each must
 * hold at least as many entries as mIDs.
 */
using System;
using System.Linq;

using Grasshopper.Kernel;
using GH_IO.Serialization;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class ggResultSetConcBeamUtilisationSummaryDecompose : GH_Component
    {
        public ggResultSetConcBeamUtilisationSummaryDecompose() : base(ggGH.mPref + "DecomposeResultSetConcBeamDesignSummary", "ggRDCB", "Decompose Concrete Beam Design Utilisation Summary set results", ggGH.mGHCat, ggGH.mGHSubCat + "Verify") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }

        /// <summary>
        /// Item access means a tree of result sets causes one SolveInstance call per set.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) { pManager.AddGenericParameter("Result Set", "R", "Set Results of 1d Elements", GH_ParamAccess.item); }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Output indices 0 to 14 follow this order. SolveInstance writes them by number, so
            // adding or moving a parameter here means renumbering every SetData and SetDataTree
            // call.
            int index = pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            index = pManager.AddTextParameter("Section", "S", "Design Section", GH_ParamAccess.list);
            // Location and the combo and area outputs below are trees. Each element gets one
            // branch holding one value per entry in its per-element list.
            index = pManager.AddNumberParameter("Location", "L", "The distance from the I-end of the frame object to the location where the results are reported", GH_ParamAccess.tree);
            // Combo and area outputs come in pairs for top flexure, bottom flexure, major shear,
            // torsion longitudinal and torsion transverse. Items at the same branch and position
            // in Location, a combo output and its area output come from the same index of the
            // set's lists, so they can be matched item by item.
            index = pManager.AddTextParameter("Top Combo", "TC", "This is an array that includes the name of the design combination for which the controlling top longitudinal rebar area for flexure occurs. A combination name followed by (Sp) indicates that the design loads were obtained by applying special, code-specific multipliers to all or part of the specified design load combination, or that the design was based on the capacity of other objects (or other design locations for the same object).", GH_ParamAccess.tree);
            index = pManager.AddNumberParameter("Top Area", "TA", "This is an array that includes the total top longitudinal rebar area required for the flexure at the specified location. It does not include the area of steel required for torsion. [L2]", GH_ParamAccess.tree);
            index = pManager.AddTextParameter("Bot Combo", "BC", "This is an array that includes the name of the design combination for which the controlling bottom longitudinal rebar area for flexure occurs. A combination name followed by (Sp) indicates that the design loads were obtained by applying special, code-specific, multipliers to all or part of the specified design load combination, or that the design was based on the capacity of other objects (or other design locations for the same object). ", GH_ParamAccess.tree);
            index = pManager.AddNumberParameter("Bot Area", "TA", "This is an array that includes the total bottom longitudinal rebar area required for the flexure at the specified location. It does not include the area of steel required for torsion. [L2]", GH_ParamAccess.tree);
            index = pManager.AddTextParameter("VMajor Combo", "VC", "This is an array that includes the name of the design combination for which the controlling shear occurs. A combination name followed by (Sp) indicates that the design loads were obtained by applying special, code-specific, multipliers to all or part of the specified design load combination, or that the design was based on the capacity of other objects (or other design locations for the same object).", GH_ParamAccess.tree);
            // Shear and torsion transverse areas are per unit length, [L2/L]. Flexure and torsion
            // longitudinal areas are totals, [L2], so the two kinds are not directly comparable.
            index = pManager.AddNumberParameter("VMajor Area", "VA", "This is an array that includes the required area of transverse shear reinforcing per unit length along the frame object for shear at the specified location. [L2/L]", GH_ParamAccess.tree);
            index = pManager.AddTextParameter("TL Combo", "TLC", "This is an array that includes the name of the design combination for which the controlling longitudinal rebar area for torsion occurs. A combination name followed by (Sp) indicates that the design loads were obtained by applying special, code-specific, multipliers to all or part of the specified design load combination, or that the design was based on the capacity of other objects (or other design locations for the same object). ", GH_ParamAccess.tree);
            index = pManager.AddNumberParameter("TL Area", "TLA", "This is an array that includes the total longitudinal rebar area required for torsion. [L2]", GH_ParamAccess.tree);
            index = pManager.AddTextParameter("TT Combo", "TTC", "This is an array that includes the name of the design combination for which the controlling transverse reinforcing for torsion occurs. A combination name followed by (Sp) indicates that the design loads were obtained by applying special, code-specific, multipliers to all or part of the specified design load combination, or that the design was based on the capacity of other objects (or other design locations for the same object).", GH_ParamAccess.tree);
            index = pManager.AddNumberParameter("TT Area", "TTA", "This is an array that includes the required area of transverse torsional shear reinforcing per unit length along the frame object for torsion at the specified location. [L2/L] ", GH_ParamAccess.tree);
            // The error and warning outputs are trees of message text, one branch per element,
            // filled in a second loop in SolveInstance.
            index = pManager.AddTextParameter("Error Summary", "Ë", "includes the design error messages for the frame object", GH_ParamAccess.tree);
            index = pManager.AddTextParameter("Error Warning", "W", "includes the design warning messages for the frame object", GH_ParamAccess.tree);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetConcBeamUtilisationSummary ghset = null;
            // With no result set connected, the method writes no outputs.
            if (DA.GetData(0, ref ghset))
            {
                SAPResultsSetConcBeamUtilisationSummary set = ghset.Value;
                // IDs and design sections go out as flat lists. Their positions are the branch
                // indices used for every tree below.
                DA.SetDataList(0, set.mIDs);
                DA.SetDataList(1, set.mDesignSections);
                // There is one tree per field, and all are filled in the same loop, so every tree
                // gains branch i on the same pass.
                GH_Structure<GH_Number> ghlocs = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> tcs = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> tas = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> bcs = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> bas = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> vcs = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> vas = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> tlcs = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> tlas = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> ttcs = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> ttas = new GH_Structure<GH_Number>();
                // Each field list is indexed by i up to the ID count, so a set with fewer lists
                // than IDs throws an out-of-range exception here. For two elements whose location
                // lists hold 3 and 5 values, Location gets a branch ending in 0 with 3 numbers and
                // a branch ending in 1 with 5.
                for (int i = 0; i < set.mIDs.Count; i++)
                {
                    // The branch path is the target path from DA with the element position
                    // appended. The tree keeps that target path as a prefix and adds i as the last
                    // index.
                    ghlocs.AppendRange(set.mLocation[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(1).AppendElement(i));
                    tcs.AppendRange(set.mTopCombo[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(2).AppendElement(i));
                    tas.AppendRange(set.mTopArea[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(3).AppendElement(i));
                    bcs.AppendRange(set.mBotCombo[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(4).AppendElement(i));
                    bas.AppendRange(set.mBotArea[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(5).AppendElement(i));
                    vcs.AppendRange(set.mVmajorCombo[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(6).AppendElement(i));
                    vas.AppendRange(set.mVmajorArea[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(7).AppendElement(i));
                    tlcs.AppendRange(set.mTLCombo[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(8).AppendElement(i));
                    tlas.AppendRange(set.mTLArea[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(9).AppendElement(i));
                    ttcs.AppendRange(set.mTTCombo[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(10).AppendElement(i));
                    ttas.AppendRange(set.mTTArea[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(11).AppendElement(i));
                }
                // Trees are written only after the loop has added every element's branch.
                DA.SetDataTree(2, ghlocs);
                DA.SetDataTree(3, tcs);
                DA.SetDataTree(4, tas);
                DA.SetDataTree(5, bcs);
                DA.SetDataTree(6, bas);
                DA.SetDataTree(7, vcs);
                DA.SetDataTree(8, vas);
                DA.SetDataTree(9, tlcs);
                DA.SetDataTree(10, tlas);
                DA.SetDataTree(11, ttcs);
                DA.SetDataTree(12, ttas);
                // Errors use output 13 and warnings use output 14, matching the registration order
                // of Error Summary and Error Warning.
                GH_Path pwarnings = DA.ParameterTargetPath(14), perrors = DA.ParameterTargetPath(13);
                GH_Structure<GH_String> warningsum = new GH_Structure<GH_String>(), errorsum = new GH_Structure<GH_String>();
                // This loop uses the same per-element indexing as above, so mWarningSummary and
                // mErrorSummary each need an entry for every ID.
                for (int i = 0; i < set.mIDs.Count; i++)
                {
                    warningsum.AppendRange(set.mWarningSummary[i].ConvertAll(x => new GH_String(x)), pwarnings.AppendElement(i));
                    errorsum.AppendRange(set.mErrorSummary[i].ConvertAll(x => new GH_String(x)), perrors.AppendElement(i));
                }
                DA.SetDataTree(13, errorsum);
                DA.SetDataTree(14, warningsum);
            }
        }
        /// <summary>
        /// Adds nothing to the base serialisation.
        /// </summary>
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// Grasshopper matches saved components by this GUID, so it must stay fixed.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("c13ab69b-db12-4d81-88d3-c8c9d543768c"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.BeamAttribute; } }
    }
}
