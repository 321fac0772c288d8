/*
 * Builds frame-utilisation result queries and unpacks utilisation result sets for Grasshopper. The
 * two query components collect the IDs of the incoming frame elements. They pass those IDs to a
 * pelnoVan factory method, cold-formed or steel, and wrap what it returns in a GH_ResultsExtract.
 * That is the same type the design component's result-query inputs accept. The two decompose
 * components take a single GH_ResultSetFrameUtilisationSummary and copy its parallel lists and its
 * max and min values to fixed output indices. The hidden obsolete decomposer has no section
 * output, so each output after the IDs sits one index lower.
 */
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using System.Drawing;
using static ZenviNia.Structure.Results.SAPResultsSetColdFormedUtilisationSummary.Row;
using static ZenviNia.Structure.Results.SAPResultsSetFrameUtilisationSummary;
using static ZenviNia.Structure.Results.SAPResultsSetFrameUtilisationSummary.Row;
using static ZenviNia.Structure.Results.SAPResultsSetSectionUtilisationSummary.Row;
using static ZenviNia.Structure.Results.SAPResultsSetSteelUtilisationSummary;

using Results = ZenviNia.Structure.Results;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Grasshopper component that turns a list of frame elements into one cold-formed
    /// utilisation-summary query.
    /// </summary>
    public class ggQueryColdFormedUtilisationSummary : GH_Component
    {
        /// <summary>
        /// The nickname and description are built exactly as in the steel query component, so only
        /// the registered name and the GUID tell the two apart.
        /// </summary>
        public ggQueryColdFormedUtilisationSummary() : base(ggGH.mPref + "QueryColdFormedDesignSummary", "ggQuery" + ggCreateFrame.mLabel + "For", "Query " + ggCreateFrame.mLabel + " Element Summary Utilisations", ggGH.mGHCat, ggGH.mGHSubCat + "Verify")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary;} }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Frames", "F", "Frame Elements", GH_ParamAccess.list);
            // Flattening merges any incoming tree into a single list, so one solve produces one
            // query covering every supplied frame rather than one query per branch.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_Beam> objects = new List<GH_Beam>();
            // When the input carries no data, GetDataList returns false and the output is left
            // unset.
            if (DA.GetDataList(0, objects))
            {
                // IDs keep the input order and are not de-duplicated: beams with IDs 4, 7, 4 give
                // the list [4, 7, 4].
                GH_ResultsExtract query = new GH_ResultsExtract(pelnoVan.createResultColdFormedUtilisationSummary(objects.ConvertAll(new Converter<GH_Beam, int>(x => x.Value.ID))));
                DA.SetData(0, query);
            }
        }

        /// <summary>
        /// Only delegates to the base writer, so no extra component state is saved.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }

        /// <summary>
        /// Grasshopper identifies the component by this GUID when reopening saved definitions, so
        /// it must stay fixed.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("aabf47e9-c64e-4bd6-9e56-f12e0dbc5fb6"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }

    /// <summary>
    /// Steel counterpart of the cold-formed query: the same input, flattening and output, with only
    /// the pelnoVan factory call differing.
    /// </summary>
    public class ggQuerySteelUtilisationSummary : GH_Component
    {
        public ggQuerySteelUtilisationSummary() : base(ggGH.mPref + "QuerySteelDesignSummary", "ggQuery" + ggCreateFrame.mLabel + "For", "Query " + ggCreateFrame.mLabel + " Element Summary Utilisations", ggGH.mGHCat, ggGH.mGHSubCat + "Verify")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary;} }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Frames", "F", "Frame Elements", GH_ParamAccess.list);
            pManager[0].DataMapping = GH_DataMapping.Flatten;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_Beam> objects = new List<GH_Beam>();
            if (DA.GetDataList(0, objects))
            {
                // Same ID projection as the cold-formed query, but it calls the steel
                // utilisation-summary factory.
                GH_ResultsExtract query = new GH_ResultsExtract(pelnoVan.createResultSteelUtilisationSummary(objects.ConvertAll(new Converter<GH_Beam, int>(x => x.Value.ID))));
                DA.SetData(0, query);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }

        public override Guid ComponentGuid { get { return new Guid("{56DFD1D2-95DD-4F5C-BB48-3352DA7F1B9E}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    
}

    /// <summary>
    /// Splits a frame utilisation summary, from steel or cold-formed design, into separate outputs:
    /// IDs, sections, governing cases, locations, ratios, ratio types, max, min, errors and
    /// warnings.
    /// </summary>
    public class ggResultSetSteelUtilisationSummaryDecompose : GH_Component
    {
        public ggResultSetSteelUtilisationSummaryDecompose() : base(ggGH.mPref + "DecomposeResultSetFramelDesignSummary", "ggRUSD", "Decompose SAP Frame Design Utilisation Summary set results for steel or cold formed design", ggGH.mGHCat, ggGH.mGHSubCat + "Verify")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary;} }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // The generic input must hold a GH_ResultSetFrameUtilisationSummary for SolveInstance
            // to read it.
            pManager.AddGenericParameter("Result", "R", "Utilization Set Results of Frames", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Section", "S", "Design Section", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Aggregate", "C", "Governing Load Case or Combination", GH_ParamAccess.list);
            pManager.AddNumberParameter("Location", "L", "The distance from the I-end of the frame object to the location where the controlling stress or capacity ratio occurs", GH_ParamAccess.item);
            pManager.AddNumberParameter("Ratio", "R", "The controlling stress or capacity ratio for each frame object", GH_ParamAccess.list);
            pManager.AddTextParameter("Ratio Type", "T", "Indicates the controlling stress or capacity ratio type for each frame object.", GH_ParamAccess.list);
            pManager.AddNumberParameter("Max", "Max", "Maximum ratio value", GH_ParamAccess.item);
            pManager.AddNumberParameter("Min", "Min", "Minimum ratio value", GH_ParamAccess.item);
            pManager.AddTextParameter("Error Summary", "Ë", "includes the design error messages for the frame object", GH_ParamAccess.list);
            pManager.AddTextParameter("Error Warning", "W", "includes the design warning messages for the frame object", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetFrameUtilisationSummary oi = null;
            // GetData fails when the input is empty or cannot be cast to the summary wrapper, and
            // then no output is set.
            if (DA.GetData(0, ref oi))
            {
                Results.SAPResultsSetFrameUtilisationSummary r = oi.Value;
                // Each index here must match the order in which RegisterOutputParams added the
                // outputs; adding an output in between means renumbering every later call.
                DA.SetDataList(0, r.mIDs);
                DA.SetDataList(1, r.mDesignSections);
                DA.SetDataList(2, r.mCases);
                DA.SetDataList(3, r.mLocation);
                DA.SetDataList(4, r.mRatio);
                DA.SetDataList(5, r.mRatioType);
                // Max and Min are single values for the whole set, not per-frame lists.
                DA.SetData(6, r.mMax);
                DA.SetData(7, r.mMin);
                DA.SetDataList(8, r.mErrorSummaries);
                DA.SetDataList(9, r.mWarningSummaries);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }

        public override Guid ComponentGuid { get { return new Guid("e0b935ec-b391-4841-aa49-e238885b4e1a"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }

    }
    /// <summary>
    /// Hidden version of the decomposer that omits the Section output. It has its own GUID, so
    /// definitions that already contain it still resolve.
    /// </summary>
    public class ggResultSetSteelUtilisationSummaryDecompose_OBSOLETE : GH_Component
    {
        /// <summary>
        /// Shares the nickname ggRUSD with the visible decomposer; the registered name and the GUID
        /// are what differ.
        /// </summary>
        public ggResultSetSteelUtilisationSummaryDecompose_OBSOLETE() : base(ggGH.mPref + "DecomposeResultSetSteelDesignSummary", "ggRUSD", "Decompose SAP Steel Design Utilisation Summary set results", ggGH.mGHCat, ggGH.mGHSubCat + "Verify")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result", "R", "Utilization Set Results of 1d Steel Elements", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Aggregate", "C", "Governing Load Case or Combination", GH_ParamAccess.list);
            pManager.AddNumberParameter("Location", "L", "The distance from the I-end of the frame object to the location where the controlling stress or capacity ratio occurs", GH_ParamAccess.item);
            pManager.AddNumberParameter("Ratio", "R", "The controlling stress or capacity ratio for each frame object", GH_ParamAccess.list);
            pManager.AddTextParameter("Ratio Type", "T", "Indicates the controlling stress or capacity ratio type for each frame object.", GH_ParamAccess.list);
            pManager.AddNumberParameter("Max", "Max", "Maximum ratio value", GH_ParamAccess.item);
            pManager.AddNumberParameter("Min", "Min", "Minimum ratio value", GH_ParamAccess.item);
            pManager.AddTextParameter("Error Summary", "Ë", "includes the design error messages for the frame object", GH_ParamAccess.list);
            pManager.AddTextParameter("Error Warning", "W", "includes the design warning messages for the frame object", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetFrameUtilisationSummary oi = null;
            if (DA.GetData(0, ref oi))
            {
                Results.SAPResultsSetFrameUtilisationSummary r = oi.Value;
                // Without the section output, cases land at index 1, and the later outputs follow
                // through to warnings at index 8.
                DA.SetDataList(0, r.mIDs);
                DA.SetDataList(1, r.mCases);
                DA.SetDataList(2, r.mLocation);
                DA.SetDataList(3, r.mRatio);
                DA.SetDataList(4, r.mRatioType);
                DA.SetData(5, r.mMax);
                DA.SetData(6, r.mMin);
                DA.SetDataList(7, r.mErrorSummaries);
                DA.SetDataList(8, r.mWarningSummaries);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }

        /// <summary>
        /// Separate GUID from the visible decomposer, so both can exist in one document.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{46501F7F-A222-4D29-9062-F75D30893E28}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }

    }
}
