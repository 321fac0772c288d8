/*
 * Grasshopper component that creates projected-strain result queries for area elements. It reads a
 * grafted element list, a case list, five boolean strain selectors and optional options. It then
 * calls pelnoVan.createResult2dProjectStrain once per case with the element IDs. Each result is
 * wrapped in GH_ResultsExtract, so the output holds one query per case for the element handled in
 * each solve.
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
    
    public class fensaNoResult2dProjectedStrains : GH_Component
    {
        /// <summary>
        /// The name is built from the shared ggGH prefix, and the component is placed under the
        /// Solver subcategory.
        /// </summary>
        public fensaNoResult2dProjectedStrains() : base(ggGH.mPref + "Query2dProjectedStrains", "ggQ2dProjectedStrains", "Query 2d Area Element Projected Strains", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }

        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Area Elements", "E", "Finite Elements", GH_ParamAccess.list);
            // With grafting, each element sits in its own branch, so each solve queries one
            // element.
            pManager[0].DataMapping = GH_DataMapping.Graft;
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
            // Selectors E11, E22, G12, G13 and G23 occupy indices 2 to 6. SolveInstance reads them
            // by those positions, not by name.
            pManager.AddBooleanParameter("E11", "Max", "Maximum Stress", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("E22", "Min", "Minimum Stress", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("G12", "S", "Max Shear Stress", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("G13", "V", "Von Mises Stress", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("G23", "A", "Node Average Stress", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
            // Options is at index 7, after the five selectors. This index must change if the
            // inputs change.
            pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("ResultQuery", "Q", "Result Query", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_SAPArea> entities = new List<GH_SAPArea>();
            // Empty or missing elements or cases end the method with no output.
            if (DA.GetDataList(0, entities))
            {
                List<GH_LoadAggregate> cases = new List<GH_LoadAggregate>();
                if (DA.GetDataList(1, cases))
                {
                    // The locals differ from the input names. Index 2 goes to sMax, 3 to sMin, 4
                    // to sMaxShear, 5 to sVM and 6 to sMaxAvg. This input order matches the order
                    // of the builder's arguments.
                    bool sMax = false, sMin = false, sVM = false, sMaxAvg = false, sMaxShear = false;
                    DA.GetData(2, ref sMax);
                    DA.GetData(3, ref sMin);
                    DA.GetData(4, ref sMaxShear);
                    DA.GetData(5, ref sVM);
                    DA.GetData(6, ref sMaxAvg);
                    GH_Results2dOptions opts = new GH_Results2dOptions();
                    // When Options is not connected, opts stays the freshly constructed default.
                    DA.GetData(7, ref opts);
                    // Elements are reduced to IDs. For example, an element with ID 7 gives [7].
                    List<int> els = entities.ConvertAll(x => x.Value.ID);
                    List<GH_ResultsExtract> results = new List<GH_ResultsExtract>(cases.Count);
                    // The builder is called once per case, in input order, with a flag set when
                    // the case is a load combination.
                    for (int i = 0; i < cases.Count; i++)
                        results.Add(new GH_ResultsExtract(pelnoVan.createResult2dProjectStrain(els, cases[i].Value.ID, sMax, sMin, sMaxShear, sVM, sMaxAvg, opts.Value, cases[i] is GH_LoadCaseCombo)));
                    DA.SetDataList(0, results);
                }
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// Saved definitions locate this component by its GUID, so it must not change.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{B0981F7A-85F1-46E9-BB75-6A7524BBE9F8}"); } }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.FEpoints; }
        }
    }
}
