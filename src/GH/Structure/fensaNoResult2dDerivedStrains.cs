/*
 * Grasshopper component that builds derived-strain result queries for area elements, one query per
 * analysis case. It follows the same flow as the other 2d query components: read elements and
 * cases, read four strain selectors and optional options, then hand the element IDs to
 * pelnoVan.createResult2dDerivedStrain for each case. The element input is grafted, so output
 * branches line up one per element.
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
    
    public class fensaNoResult2dDerivedStrains : GH_Component
    {
        /// <summary>
        /// The name uses the shared ggGH prefix, and the component is filed under the Solver
        /// subcategory alongside the other result queries.
        /// </summary>
        public fensaNoResult2dDerivedStrains() : base(ggGH.mPref + "Query2dDerivedStrains", "ggQ2dDerivedStrains", "Query 2d Area Element Derived Strains", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }

        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Area Elements", "E", "Finite Elements", GH_ParamAccess.list);
            // Because of the graft, each element arrives in its own branch, and each solve
            // produces queries for that single element.
            pManager[0].DataMapping = GH_DataMapping.Graft;
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
            
            pManager.AddBooleanParameter("EMax", "Max", "Maximum Strain", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("EMin", "Min", "Minimum Strain", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("EVM", "S", "Von Mises StrainMax Shear Strain", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("GMaxV", "V", "Max Shear Strain - Average", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
            // Index 6 is Options, the seventh input. It must track any change to the order of
            // registration.
            pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("ResultQuery", "Q", "Result Query", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_SAPArea> entities = new List<GH_SAPArea>();
            // If either the element list or the case list is empty or missing, the method exits
            // without setting any output.
            if (DA.GetDataList(0, entities))
            {
                List<GH_LoadAggregate> cases = new List<GH_LoadAggregate>();
                if (DA.GetDataList(1, cases))
                {
                    // Inputs 2 to 5 fill sMax, sMin, sVM and sMaxAvg in that order, and the
                    // builder receives them in the same order. Unread inputs stay false.
                    bool sMax = false, sMin = false, sVM = false, sMaxAvg = false;
                    DA.GetData(2, ref sMax);
                    DA.GetData(3, ref sMin);
                    DA.GetData(4, ref sVM);
                    DA.GetData(5, ref sMaxAvg);
                    GH_Results2dOptions opts = new GH_Results2dOptions();
                    // An unconnected Options input leaves the default-constructed opts in place.
                    DA.GetData(6, ref opts);
                    List<int> els = entities.ConvertAll(x => x.Value.ID);
                    List<GH_ResultsExtract> results = new List<GH_ResultsExtract>(cases.Count);
                    // Each case gives one query. The builder is told whether the case is a
                    // GH_LoadCaseCombo, so three cases yield three queries in input order.
                    for (int i = 0; i < cases.Count; i++)
                        results.Add(new GH_ResultsExtract(pelnoVan.createResult2dDerivedStrain(els, cases[i].Value.ID, sMax, sMin, sVM, sMaxAvg, opts.Value, cases[i] is GH_LoadCaseCombo)));
                    DA.SetDataList(0, results);
                }
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// Grasshopper matches saved component instances by this GUID, so it must not change.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{5AC23E55-CE15-4F37-A265-89F352443FFB}"); } }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.FEpoints; }
        }
    }
}
