/*
 * Turns a list of frame elements into a query for their concrete beam utilisation summary, output
 * as a single result query. It reads each element's ID in input order, passes the IDs to
 * pelnoVan.createResultConcBeamUtilisationSummary and wraps the returned query as a
 * GH_ResultsExtract.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Rhino.Geometry;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure.Results;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class ggQueryConcBeamUtilisationSummary : GH_Component
    {
        public ggQueryConcBeamUtilisationSummary() : base(ggGH.mPref + "QueryConcreteBeamDesignSummary", "ggQCBDS", "Query " + ggCreateFrame.mLabel + " Element Summary Utilisations", ggGH.mGHCat, ggGH.mGHSubCat + "Verify") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Elements", "E", "Frame Elements", GH_ParamAccess.list);
            // Flattening lets elements arrive in any tree shape and still be gathered into one
            // query.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_Beam> fes = new List<GH_Beam>();
            // With no elements connected, GetDataList returns false and the output stays empty.
            if (DA.GetDataList(0, fes))
            {
                List<int> ids = new List<int>(fes.Count);
                // IDs keep input order and duplicates; elements with IDs 4, 9, 4 give the list 4,
                // 9, 4.
                for (int i = 0; i < fes.Count; i++)
                    ids.Add(fes[i].Value.ID);
                GH_ResultsExtract veff = new GH_ResultsExtract(pelnoVan.createResultConcBeamUtilisationSummary(ids));
                DA.SetData(0, veff);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{A3EAF3E7-1428-4763-B724-F86C85556FAF}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.BeamAttribute; } }
    }
}
