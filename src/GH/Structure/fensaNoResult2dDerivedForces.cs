/*
 * Grasshopper component that turns area elements and analysis cases into derived-force result
 * queries, one per case. SolveInstance gathers element IDs, reads six boolean force and moment
 * selectors and an optional options object. It then calls pelnoVan.createResult2dDerivedForces
 * once per case and wraps each result in GH_ResultsExtract. The element input is grafted, so each
 * solve handles one element, and the output tree gets one branch per element with one query per
 * case.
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
    
    public class fensaNoResult2dDerivedForces : GH_Component
    {
        /// <summary>
        /// The name is built from the shared ggGH prefix. The component is placed in the ggGH
        /// category, under the shared subcategory with "Solver" appended.
        /// </summary>
        public fensaNoResult2dDerivedForces() : base(ggGH.mPref + "Query2dDerivedForces", "ggQ2dElemDerivedForces", "Query 2d Element Derived (Principle) Forces", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }

        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Area Elements", "E", "Area Elements", GH_ParamAccess.list);
            // Grafting puts every element in its own branch. Although the input uses list access,
            // each SolveInstance call therefore receives one element, and its queries land in
            // their own output branch.
            pManager[0].DataMapping = GH_DataMapping.Graft;
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
            pManager.AddBooleanParameter("FMax", "FMax", "Max Force", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("FMin", "FMin", "Min Force", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("FVM", "FVM", "Von Mises Force", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("MMax", "MMax", "Max Moment", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("MMin", "MMin", "Min Moment", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("VMax", "VMax", "The maximum plate transverse shear force", GH_ParamAccess.item, false);

            pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
            // Index 8 is the Options input, the ninth one registered. This index must change if
            // inputs are added or reordered before it.
            pManager[8].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("ResultQuery", "Q", "Result Query", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_SAPArea> entities = new List<GH_SAPArea>();
            // GetDataList returns false when the input has no data, and then nothing is written to
            // the output.
            if (DA.GetDataList(0, entities))
            {
                List<GH_LoadAggregate> cases = new List<GH_LoadAggregate>();
                if (DA.GetDataList(1, cases))
                {
                    // Each selector starts false and keeps that value if GetData cannot read its
                    // input, which matches the false defaults on the params.
                    bool fMax = false, fMin = false, fVM = false, MMax = false, MMin = false, vMax = false;
                    DA.GetData(2, ref fMax);
                    DA.GetData(3, ref fMin);
                    DA.GetData(4, ref fVM);
                    DA.GetData(5, ref MMax);
                    DA.GetData(6, ref MMin);
                    DA.GetData(7, ref vMax);
                    GH_Results2dOptions opts = new GH_Results2dOptions();
                    // When Options is not connected, GetData returns false and opts keeps the
                    // freshly constructed object, whose Value is passed on unchanged.
                    DA.GetData(8, ref opts);
                    // Only element IDs reach the query builder. For example, elements with IDs 4
                    // and 9 become [4, 9].
                    List<int> els = entities.ConvertAll(x => x.Value.ID);
                    List<GH_ResultsExtract> results = new List<GH_ResultsExtract>(cases.Count);
                    // The builder is called once per case, in input order. The type test tells it
                    // whether the ID belongs to a load combination. Two cases give a two-item
                    // output list.
                    for (int i = 0; i < cases.Count; i++)
                        results.Add(new GH_ResultsExtract(pelnoVan.createResult2dDerivedForces(els, cases[i].Value.ID, fMax, fMin, fVM, MMax, MMin, vMax, opts.Value, cases[i] is GH_LoadCaseCombo)));
                    DA.SetDataList(0, results);
                }
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// Saved Grasshopper definitions find this component by its GUID, so the value must stay
        /// fixed.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{413C1045-88D4-463F-A3AB-71D0A71D7FD8}"); } }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.FEpoints; }
        }
    }
}
