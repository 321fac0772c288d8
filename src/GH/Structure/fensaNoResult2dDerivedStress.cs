/*
 * Grasshopper component that produces derived-stress result queries for area elements.
 * SolveInstance reads a grafted element list, a list of cases, four stress selectors and optional
 * options. It collects element IDs and calls pelnoVan.createResult2dDerivedStress once per case,
 * wrapping each return value in GH_ResultsExtract. Each output list therefore holds one query per
 * case for the element handled in that solve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Grasshopper.Kernel;
using Rhino.Geometry;

using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    
    public class fensaNoResult2dDerivedStress : GH_Component
    {
        /// <summary>
        /// The display name uses the shared ggGH prefix, and the component is placed in the Solver
        /// subcategory.
        /// </summary>
        public fensaNoResult2dDerivedStress() : base(ggGH.mPref + "Query2dDerivedStress", "ggQ2dDerStrss", "Query 2d Element Derived Stress", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }

        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Area Elements", "E", "Finite Elements", GH_ParamAccess.list);
            // Grafting splits the elements into single-item branches, so each solve builds queries
            // for exactly one element.
            pManager[0].DataMapping = GH_DataMapping.Graft;
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
            pManager.AddBooleanParameter("SMax", "Max", "Maximum Stress", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("SMin", "Min", "Minimum Stress", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("SVM", "S", "Von Mises Stress", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("SMaxAvg", "V", "Node Max Average Stress", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
            // Options is registered seventh, at index 6. This index must be updated if inputs are
            // inserted before it.
            pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_SAPArea> entities = new List<GH_SAPArea>();
            // Missing or empty elements or cases make the method return without output.
            if (DA.GetDataList(0, entities))
            {
                List<GH_LoadAggregate> cases = new List<GH_LoadAggregate>();
                if (DA.GetDataList(1, cases))
                {
                    // Inputs 2 to 5 map in order to sMax, sMin, sVM and sMaxAvg, which are passed
                    // to the builder in that same order. Each defaults to false.
                    bool sMax = false, sMin = false, sVM = false, sMaxAvg = false;
                    DA.GetData(2, ref sMax);
                    DA.GetData(3, ref sMin);
                    DA.GetData(4, ref sVM);
                    DA.GetData(5, ref sMaxAvg);
                    GH_Results2dOptions opts = new GH_Results2dOptions();
                    // Without a connected Options input, opts stays the newly constructed default
                    // object.
                    DA.GetData(6, ref opts);
                    // Elements are reduced to their IDs before querying. For example, one grafted
                    // element with ID 12 gives [12].
                    List<int> els = entities.ConvertAll(x => x.Value.ID);
                    List<GH_ResultsExtract> results = new List<GH_ResultsExtract>(cases.Count);
                    // The builder is called once per case, in order, with a flag saying whether
                    // that case is a load combination.
                    for (int i = 0; i < cases.Count; i++)
                        results.Add(new GH_ResultsExtract(pelnoVan.createResult2dDerivedStress(els, cases[i].Value.ID, sMax, sMin, sVM, sMaxAvg, opts.Value, cases[i] is GH_LoadCaseCombo)));
                    DA.SetDataList(0, results);
                }
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// This GUID identifies the component in saved definitions and must stay constant.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{54E4380B-E9B0-48EC-92EF-38A84CE4CACB}"); } }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.FEpoints; }
        }
    }
}
