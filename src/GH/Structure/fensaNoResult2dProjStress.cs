/*
 * Grasshopper component that builds projected-stress result queries for area elements, one per
 * analysis case. SolveInstance reads a grafted element list and a case list, five boolean
 * selectors for the in-plane and out-of-plane shear stress components, and optional options. It
 * passes the element IDs and each case ID to pelnoVan.createResult2dProjectStress. Each returned
 * value is wrapped in GH_ResultsExtract, in case order.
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
    
    public class fensaNoResult2dProjStress : GH_Component
    {
        /// <summary>
        /// The display name uses the shared ggGH prefix, and the component is filed under the
        /// Solver subcategory.
        /// </summary>
        public fensaNoResult2dProjStress() : base(ggGH.mPref + "Query2dProjectedStress", "ggQ2dProjectedStress", "Query 2d Element Projected (Direct) Stress", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }

        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Area Elements", "E", "Finite Elements", GH_ParamAccess.list);
            // Grafting means each solve receives a single element, so the output tree has one
            // branch per element.
            pManager[0].DataMapping = GH_DataMapping.Graft;
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
            pManager.AddBooleanParameter("S11", "S11", "The area element internal S11 stress", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("S22", "S22", "The area element internal S22 stress", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("S12", "S12", "The area element internal S12 stress", GH_ParamAccess.item, false);

            // S13 and S23 sit at indices 5 and 6, after the three in-plane selectors at indices 2
            // to 4.
            pManager.AddBooleanParameter("S13", "S13", "The area element average S13 out-of-plane shear stress at the specified point element", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("S23", "S23", "The area element average S23 out-of-plane shear stress at the specified point element", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
            // Options is the eighth input, at index 7. This index must follow any reordering.
            pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_SAPArea> entities = new List<GH_SAPArea>();
            // If elements or cases are absent, the method ends without writing output.
            if (DA.GetDataList(0, entities))
            {
                List<GH_LoadAggregate> cases = new List<GH_LoadAggregate>();
                if (DA.GetDataList(1, cases))
                {
                    // The five flags are read from indices 2 to 6 in declaration order, and each
                    // remains false if its input cannot be read.
                    bool s11 = false, s22 = false, s12 = false, s13 = false, s23 = false;
                    DA.GetData(2, ref s11);
                    DA.GetData(3, ref s22);
                    DA.GetData(4, ref s12);
                    DA.GetData(5, ref s13);
                    DA.GetData(6, ref s23);
                    GH_Results2dOptions opts = new GH_Results2dOptions();
                    // An unconnected Options input leaves opts as the default-constructed object.
                    DA.GetData(7, ref opts);

                    // Only element IDs are sent to the builder.
                    List<int> els = entities.ConvertAll(x => x.Value.ID);
                    List<GH_ResultsExtract> results = new List<GH_ResultsExtract>(cases.Count);
                    // The builder is called once per case, flagged when the case is a
                    // GH_LoadCaseCombo. For example, a load case followed by a combination gives
                    // two queries, with the flag set to false and then true.
                    for (int i = 0; i < cases.Count; i++)
                        results.Add(new GH_ResultsExtract(pelnoVan.createResult2dProjectStress(els, cases[i].Value.ID, s11, s22, s12, s13, s23, opts.Value, cases[i] is GH_LoadCaseCombo)));
                    DA.SetDataList(0, results);
                }
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// This GUID is how saved definitions find the component, so it must stay the same.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{F650C937-A02F-4633-B814-FE250E4F9360}"); } }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.FEpoints; }
        }
    }
}
