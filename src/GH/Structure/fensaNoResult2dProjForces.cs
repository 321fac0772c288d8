/*
 * Grasshopper component that requests projected (direct) force and moment results for area
 * elements. It reads a grafted element list, a list of cases, eight boolean selectors covering the
 * membrane, bending and transverse shear components, and optional options. For each case it calls
 * pelnoVan.createResult2dProjectForces with the element IDs, and it outputs one GH_ResultsExtract
 * per case. Unlike the related components, this one collects IDs with a LINQ type filter and
 * builds the results with ConvertAll rather than an explicit loop.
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
    
    public class fensaNoResult2dProjForces : GH_Component
    {
        /// <summary>
        /// The name is formed from the shared ggGH prefix. The component is grouped under the
        /// Solver subcategory with the other result queries.
        /// </summary>
        public fensaNoResult2dProjForces() : base(ggGH.mPref + "Query2dProjectedForces", "ggQ2dProjectedForces", "Query 2d Element Projected (Direct) Forces", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }

        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Finite Elements", "E", "Finite Elements", GH_ParamAccess.list);
            // Grafting gives each element its own branch, so every solve sees one element and its
            // queries form a separate output branch.
            pManager[0].DataMapping = GH_DataMapping.Graft;
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
            // The eight selectors occupy indices 2 through 9 in the order F11, F22, F12, M11, M22,
            // M12, V13, V23. SolveInstance reads them by these positions.
            pManager.AddBooleanParameter("F11", "F11", "The area element internal F11 membrane direct force per length reported in the area element local coordinate system. [F/L]", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("F22", "F22", "The area element internal F22 membrane direct force per length reported in the area element local coordinate system. [F/L]", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("F12", "F12", "The area element internal F12 membrane shear force per length reported in the area element local coordinate system. [F/L]", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("M11", "M11", "The area element internal M11 plate bending moment per length reported in the area element local coordinate system. This item is only reported for area elements with properties that allow plate bending behavior. [FL/L]", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("M22", "M22", "The area element internal M22 plate bending moment per length reported in the area element local coordinate system. This item is only reported for area elements with properties that allow plate bending behavior. [FL/L]", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("M12", "M12", "The area element internal M12 plate twisting moment per length reported in the area element local coordinate system. This item is only reported for area elements with properties that allow plate bending behavior. [FL/L]", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("V13", "V13", "The area element internal V13 plate transverse shear force per length reported in the area element local coordinate system. This item is only reported for area elements with properties that allow plate bending behavior. [F/L]", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("V23", "V23", "The area element internal V23 plate transverse shear force per length reported in the area element local coordinate system. This item is only reported for area elements with properties that allow plate bending behavior. [F/L]", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
            // Index 10 is Options, registered after the eight selectors. Adding or removing a
            // selector shifts this index.
            pManager[10].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_SAPArea> entities = new List<GH_SAPArea>();
            // With no element data, nothing is output. The same applies when the case list that
            // follows is missing or empty.
            if (DA.GetDataList(0, entities))
            {
                List<GH_LoadAggregate> cases = new List<GH_LoadAggregate>();
                if (DA.GetDataList(1, cases))
                {
                    // Each selector is read from its matching index, 2 through 9. Any selector
                    // that cannot be read stays false.
                    bool f11 = false, f22 = false, f12 = false, m11 = false, m22 = false, m12 = false, v13 = false, v23 = false;
                    DA.GetData(2, ref f11);
                    DA.GetData(3, ref f22);
                    DA.GetData(4, ref f12);
                    DA.GetData(5, ref m11);
                    DA.GetData(6, ref m22);
                    DA.GetData(7, ref m12);
                    DA.GetData(8, ref v13);
                    DA.GetData(9, ref v23);
                    GH_Results2dOptions opts = new GH_Results2dOptions();
                    // If Options is unconnected, opts keeps its default-constructed value, which
                    // is then passed on as opts.Value.
                    DA.GetData(10, ref opts);

                    // OfType drops null entries before the IDs are read, so the ID list can be
                    // shorter than the raw element list. For example, [el 3, null] gives [3].
                    List<int> els = entities.OfType<GH_SAPArea>().Select(x => x.Value.ID).ToList();

                    // ConvertAll yields one query per case, in the same order as the cases. The
                    // lambda shares the same selectors, options and ID list across all cases, and
                    // only the case ID and combination flag vary between calls.
                    List<GH_ResultsExtract> results = cases.ConvertAll(x => new GH_ResultsExtract(pelnoVan.createResult2dProjectForces(els, x.Value.ID, f11, f22, f12, m11, m22, m12, v13, v23, opts.Value, x is GH_LoadCaseCombo)));
                    // Although the output param is registered with item access, the whole list is
                    // written at once, so each branch carries one query per case.
                    DA.SetDataList(0, results);
                }
            }
        }

        /// <summary>
        /// Write only defers to the base implementation, so no extra state is saved.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        /// <summary>
        /// Saved definitions locate the component by this GUID, so it must remain unchanged.
        /// </summary>
        public override Guid ComponentGuid	{ get {	return new Guid("{7FA3FB10-6651-4ADE-90CB-9886E76FF245}"); } }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.FEpoints; }
        }
    }
}
