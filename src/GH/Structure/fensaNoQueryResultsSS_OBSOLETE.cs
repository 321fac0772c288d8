/*
 * Grasshopper component that unwraps a list of GH_ResultsExtract inputs into ResultsExtract
 * queries, passes them to pelnoVan.query, and turns the nested result lists into an output data
 * tree. The input is grafted, so each query arrives in its own branch and SolveInstance runs once
 * per branch. Any exception while reading or querying becomes an Error message and leaves the
 * output unset. The hidden exposure keeps the component loadable in existing definitions without
 * offering it on the toolbar.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

using Rhino.Geometry;

using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class fensaNoQueryResultsSS_OBSOLETE : GH_Component
    {
        public fensaNoQueryResultsSS_OBSOLETE() : base(ggGH.mPref + "Query", "ggQ", "This component will extract results from SAP/Etabs Application, most applicable to existing models so use Solve component for GH generated.", ggGH.mGHCat, ggGH.mGHSubCat + "Solver")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            // Grafting puts every incoming item in a branch of its own. With list access, each
            // SolveInstance call then usually sees a one-item list rather than the whole set.
            pManager[0].DataMapping = GH_DataMapping.Graft;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The list given to pelnoVan.query is the same object later passed to
            // GH_ResultsExtract.convert. Whatever the query adds here becomes the output tree.
            List<List<Object>> results = new List<List<object>>();
            string warning = "";
            // Both the input unwrapping and the query sit inside the try. A failure in either
            // returns early, so no data is set on the output.
            try
            {
                List<GH_ResultsExtract> inp = new List<GH_ResultsExtract>(); DA.GetDataList(0, inp);
                List<ResultsExtract> queries = new List<ResultsExtract>(inp.Count);
                for (int i = 0; i < inp.Count; i++) queries.Add( inp[i].Value);
                pelnoVan.query(queries, results, false, ref warning);
            }
            catch (Exception ex) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in extracting result.  If you have closed SAP application, please restart Rhino/Grasshoper and retry.  Else please contact Alex for assistance " + ex.Message); return; }
            DA.SetDataTree(0, GH_ResultsExtract.convert(results));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// Saved definitions find this component by its GUID, so changing it would break documents
        /// that already contain it.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{38417B63-4904-49ae-9501-B1FBFD3D4594}"); } }
        protected override System.Drawing.Bitmap Icon { get { return (System.Drawing.Bitmap)ggGH.mBeamAtt; } }
    }
}
