/*
 * Turns Grasshopper inputs into result queries for 1d element forces. SolveInstance reads the
 * curve elements and the load cases, builds one Results1DOption from the absolute and intermediate
 * flags, and asks pelnoVan.createResultForces1d for one query per load case. The element IDs are
 * gathered once and shared by every query, so each output item covers all the elements for a
 * single case. Nothing is output unless both list inputs deliver data.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using ZenviNia.Structure.SAP;
using System.Collections.Generic;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Data;
using GH_IO.Serialization;
using ZenviNia.Properties;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class ggQuery1dForces : GH_Component
    {
        public ggQuery1dForces() : base(ggGH.mPref + "Query" + ggGH.mLabelBeam + "Forces", "ggQuery" + ggGH.mLabelBeam + "For", "Query " + ggGH.mLabelBeam + " Element Forces", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Curve Elements", "E", "Curve Elements", GH_ParamAccess.list);
            // Flattening merges any input tree into one list, so a single solve gathers every
            // element instead of running once per branch.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Load Case", "C", "Load Case", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Absolute Values", "A", "Absolute Values", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Intermediate Values", "I", "Intermediate Values", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_Beam> beams = new List<GH_Beam>();
            if (DA.GetDataList(0, beams))
            {
                List<GH_LoadAggregate> lcs = new List<GH_LoadAggregate>();
                if (DA.GetDataList(1, lcs))
                {
                    bool flag = false;
                    DA.GetData(2, ref flag);
                    // Both boolean inputs default to false, so an unwired component requests
                    // neither absolute nor intermediate values.
                    Results1DOption option = new Results1DOption(flag);
                    bool flag2 = false;
                    DA.GetData(3, ref flag2);
                    option.mIntermediate = flag2;
                    // Only the IDs are passed on, in input order, so the query refers to elements
                    // by ID rather than holding the element objects.
                    List<int> elementIds = beams.ConvertAll(x => x.Value.ID);

                    // The type check tells the query whether the case is a combination. For
                    // example, two load cases give two queries, in the order the cases arrive.
                    List<GH_ResultsExtract> queries = lcs.ConvertAll(x => new GH_ResultsExtract(pelnoVan.createResultForces1d(elementIds, x.Value.ID, option, x is GH_LoadCaseCombo)));
                    DA.SetDataList(0, queries);
                }
            }
        }
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// Grasshopper finds the component in saved definitions by this GUID, so changing it breaks
        /// files that already use the component.
        /// </summary>
        public override Guid ComponentGuid { get { return new System.Guid("{54FEBEE1-422E-496B-8F65-65FC494B22E4}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Resources.BeamAttribute; } }
    }
}
