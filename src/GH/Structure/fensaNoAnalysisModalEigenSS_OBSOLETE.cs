/*
 * Grasshopper component that builds one modal eigen load case from its inputs, outputs it wrapped
 * in GH_AnalysisCase and registers it through pelnoVan.allocateAnalysisCase. Each solve records
 * the new case's ID in mExistData. ClearData hands every recorded ID to
 * pelnoVan.releaseAnalysisCase, so each allocation is later paired with a release. The exposure is
 * hidden, so the component is kept off the toolbar, but its GUID still lets saved definitions that
 * contain it load.
 */
using ZenviNia.Structure.SAP;
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;

namespace ZenviNia.GH.Structure
{
    public class fensaNoAnalysisModalEigenSS_OBSOLETE : ggGHComp
    {
        public fensaNoAnalysisModalEigenSS_OBSOLETE() : base(ggGH.mPref + "LoadCaseModal", "ggMLC", "Create Modal Load Case", ggGH.mGHCat, ggGH.mGHSubCat + "Solver")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Max Modes", "M", "Maximum Number of modes", GH_ParamAccess.item, 3);
            pManager.AddIntegerParameter("Min Modes", "M", "Minimum Number of modes", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Eigen Value Shift", "S", "Eigen Value Shift", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Eigen Value Cutoff", "C", "Eigen Value Cutoff", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Convergence", "C", "Convergence", GH_ParamAccess.item, 1E-9);
            pManager.AddBooleanParameter("Allow Eigen Shift", "S", "Allow Eigen Shift", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Initial Load Case", "I", "Initial Load Case", GH_ParamAccess.item);
            // Only the initial load case at index 7 is optional. The numeric and boolean inputs
            // carry defaults, so they normally supply a value.
            pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Modal Load Case", "C", "Modal Load Case", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (DA.GetData(0, ref name))
            {
                int maxModes = 3, minModes = 1;
                double eigenShift = 0, eigenCutOff = 0, convergence = 1E-9;
                bool allowEigenShiftCheck = false;
                GH_AnalysisCase load = null;
                // The six reads are chained with &&, so the first failing read skips the rest and
                // no case is created or output.
                if (DA.GetData(1, ref maxModes) && DA.GetData(2, ref minModes) && DA.GetData(3, ref eigenShift) && DA.GetData(4, ref eigenCutOff) && DA.GetData(5, ref convergence) && DA.GetData(6, ref allowEigenShiftCheck))
                {
                    SAPLoadCase basecase = null;
                    // With no initial case connected, basecase stays null and the case is built
                    // without one. When one is connected, its Value must be a SAPLoadCase or the
                    // cast throws.
                    if (DA.GetData(7, ref load))
                        basecase = (SAPLoadCase)load.Value;
                    // The case starts with an empty list of applied modal loads.
                    SAPLoadCaseModalEigen lc = new SAPLoadCaseModalEigen(name, maxModes, minModes, eigenShift, eigenCutOff, convergence, allowEigenShiftCheck, basecase, new List<SAPModalCaseAppliedLoad>());
                    DA.SetData(0, new GH_AnalysisCase(lc));
                    pelnoVan.allocateAnalysisCase(lc);
                    // The ID is recorded after allocation so ClearData can release this case
                    // before the next solution.
                    mExistData.Add(lc.ID);
                }
            }
        }
        /// <summary>
        /// IDs are released before mExistData is cleared. Clearing first would lose them and leave
        /// the cases allocated.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseAnalysisCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{5F460F53-9DB2-4969-94E7-ADFB1188BF5D}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }
}
