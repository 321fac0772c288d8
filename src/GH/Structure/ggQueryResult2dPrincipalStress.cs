/*
 * Builds principal stress result queries for 2d area elements. SolveInstance collects the area IDs
 * and the load case IDs and reads an optional options object. It then calls
 * pelnoVan.createResult2dPrincipalStress once per load case, passing every area ID, and wraps each
 * result in a GH_ResultsExtract. As the component description warns, the stresses come from
 * averaged point values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;
using ZenviNia.Properties;
using Grasshopper.Kernel.Data;
using GH_IO.Serialization;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    public class ggQueryResult2dPrincipalStress : GH_Component
    {
        public ggQueryResult2dPrincipalStress() : base(ggGH.mPref + "Query2dPrincipalStress", "ggQPS", "Query Principal Stress, derived from averaged point values so will not match precisely SAP results", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Finite Elements", "E", "Finite Elements", GH_ParamAccess.list);
            // Flattening merges any input tree into one list, so one solve queries all areas
            // together.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Load Case", "C", "Load Case", GH_ParamAccess.list);
            pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
            // Options may be left unwired, and then the default GH_Results2dOptions built below is
            // used.
            pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_SAPArea> areas = new List<GH_SAPArea>();
            if (DA.GetDataList(0, areas))
            {
                List<GH_LoadAggregate> lcs = new List<GH_LoadAggregate>();
                if (DA.GetDataList(1, lcs))
                {
                    // areaIds holds the ID of each load case in input order, so index i here
                    // matches lcs[i] in the query loop below.
                    List<int> areaIds = new List<int>(lcs.Count);
                    for (int i = 0; i < lcs.Count; i++)
                        areaIds.Add(lcs[i].Value.ID);
                    // With no case IDs there is nothing to query, so the component reports an
                    // error and sets no output.
                    if (areaIds.Count < 1)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No valid cases found!");
                        return;
                    }
                    GH_Results2dOptions opt = new GH_Results2dOptions();
                    // When the optional input has no data, GetData leaves opt as the freshly built
                    // default instance.
                    DA.GetData(2, ref opt);
                    List<int> ids = new List<int>(areas.Count);
                    for (int i = 0; i < areas.Count; i++)
                        ids.Add(areas[i].Value.ID);
                    List<GH_ResultsExtract> queries = new List<GH_ResultsExtract>();
                    // Each case gets its own query over the same list of area IDs. The combo flag
                    // comes from the runtime type of lcs[i], so three cases yield three queries in
                    // input order.
                    for(int i = 0; i < lcs.Count; i++)
                        queries.Add(new GH_ResultsExtract(pelnoVan.createResult2dPrincipalStress(ids, areaIds[i], opt.Value, lcs[i] is GH_LoadCaseCombo)));
                    DA.SetDataList(0, queries);
                }
            }
        }
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{a0cadc78-60f8-4ebe-bea1-b18ce4a479c4}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Resources.FEpoints; } }
    }
}
