/*
 * Builds a buckling load case from a name, a mode count, an eigen tolerance, an optional initial
 * case and a list of load patterns with scale factors, and outputs it wrapped in GH_AnalysisCase.
 * SolveInstance goes on only while the name, mode count, tolerance and patterns arrive, pairing
 * each pattern with a factor before constructing SAPLoadCaseBuckling. Each case built is
 * registered through ZenviNia.pelnoVan.allocateAnalysisCase with its ID kept in mExistData, and
 * ClearData releases those IDs, so the two calls stay paired across solutions.
 */
using ZenviNia.Structure.SAP;
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;

namespace ZenviNia.GH.Structure {
    public class ggAnalysisBuckling : ZenviNia.GH.ggGHComp {
        public ggAnalysisBuckling() : base(ggGH.mPref+ "LoadCaseBuckling", "ggBLC", "Create Buckling Load Case",
              ggGH.mGHCat, ggGH.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Num Modes", "N", "Number of Buckling modes", GH_ParamAccess.item, 5);
            pManager.AddNumberParameter("Tol", "T", "EigenTol", GH_ParamAccess.item, 1E-9);
            pManager.AddGenericParameter("Initial Load Case", "I", "Initial Load Case", GH_ParamAccess.item);
            pManager.AddGenericParameter("Struct Load Patterns", "P", "Struct Load Patterns", GH_ParamAccess.list);
            pManager.AddNumberParameter("Load Factors", "F", "Load Case Factors", GH_ParamAccess.list);
            // The initial load case and the factor list may be left unconnected, but the patterns
            // are still needed for any output.
            pManager[3].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddGenericParameter("Buckling Load Case", "C", "Buckling Load Case", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA) {
            string name = "";
            if (DA.GetData(0,ref name)) {
                int numModes = 5;GH_AnalysisCase gh= null; double tol = 1E-9;
                if (DA.GetData(1,ref numModes)&& DA.GetData(2, ref tol)) {
                    // The initial case stays null when input 3 has no data; otherwise the wrapped
                    // value is cast to SAPLoadCase.
                    SAPLoadCase initial = null;if (DA.GetData(3, ref gh)) initial = (SAPLoadCase)gh.Value;
                    List<GH_LoadCase> ghlc = new List<GH_LoadCase>();
                    if (DA.GetDataList(4, ghlc)) {
                        List<double> factors = new List<double>();DA.GetDataList(5, factors);
                        List<SAPLoadPattern> lps = new List<SAPLoadPattern>(ghlc.Count); List<double> fact = new List<double>(ghlc.Count);
                        // Factors are matched to patterns by index and missing ones default to 1:
                        // three patterns with factors [1.2] give [1.2, 1, 1], while factors beyond
                        // the pattern count are ignored.
                        for (int i = 0; i < ghlc.Count; i++) {
                            lps.Add(ghlc[i].Value);
                            if (i < factors.Count) fact.Add(factors[i]);else fact.Add(1);
                        }
                        SAPLoadCaseBuckling lc = new SAPLoadCaseBuckling(name, lps,fact, numModes, tol,initial);
                        DA.SetData(0, new GH_AnalysisCase(lc));
                        // The ID is recorded after registration so ClearData can release this case
                        // before the next solution.
                        ZenviNia.pelnoVan.allocateAnalysisCase(lc);mExistData.Add(lc.ID);
                    }
                }
            }
        }
        public override Guid ComponentGuid => new Guid("{026B218A-DD46-4641-8C9E-82ED68EF54B1}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.TributoryLoad;
        public override void ClearData() {
            // Releases every case allocated since the last clear, then empties the list so an ID
            // is not released again.
            for(int i=0;i<mExistData.Count;i++)ZenviNia.pelnoVan.releaseAnalysisCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
