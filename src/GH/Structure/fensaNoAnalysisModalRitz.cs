/*
 * A Grasshopper component that builds a Ritz vector modal case from a name, an optional initial
 * load case, optional modal applied loads and mode limits. It outputs the case wrapped in
 * GH_AnalysisCase. Each case built is passed to pelnoVan.allocateAnalysisCase and its ID is stored
 * in mExistData. ClearData releases those IDs through pelnoVan.releaseAnalysisCase.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;

using ZenviNia.GH;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// GH Component which creates a ritz vector modal analysis
    /// </summary>
    public class fensaNoAnalysisModalRitz : ggGHComp
    {
        public fensaNoAnalysisModalRitz() : base(ggGH.mPref + "LoadCaseModalRitz", "ggMRLC", "Create Ritz Modal Load Case", ggGH.mGHCat, ggGH.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Initial Load Case", "I", "Initial Load Case. If No intial load case is Set Preset P-Delta Settings are Used. You can set Preset P-Delta Settings via the Bake component.", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loads Applied", "L", "Applied Modal Loads", GH_ParamAccess.list);
            pManager.AddIntegerParameter("Max Modes", "M", "Maximum Number of modes", GH_ParamAccess.item, 12);
            pManager.AddIntegerParameter("Min Modes", "M", "Minimum Number of modes", GH_ParamAccess.item, 1);
            // The mode counts have defaults and are not optional, so only a missing name keeps the
            // component from solving.
            pManager[1].Optional = pManager[2].Optional = true;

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
                int modes = 12, minModes = 1;
                GH_AnalysisCase ghlc = null;
                SAPLoadCase lc = null;
                // Unwired, lc stays null; a wired value that is not a SAPLoadCase makes the
                // explicit cast throw.
                if (DA.GetData(1, ref ghlc))
                    lc = (SAPLoadCase)ghlc.Value;
                List<GH_ModalAppliedLoad> loads = new List<GH_ModalAppliedLoad>();
                List<SAPModalCaseAppliedLoad> aLoads = new List<SAPModalCaseAppliedLoad>();
                // An empty list, not null, reaches the constructor when no loads are wired.
                if (DA.GetDataList(2, loads))
                    aLoads = loads.ConvertAll(x => x.Value);

                DA.GetData(3, ref modes);
                DA.GetData(4, ref minModes);
                // Max modes defaults to 12 and min modes to 1 when GetData leaves the locals
                // untouched.
                SAPLoadCaseModalRitz ls = new SAPLoadCaseModalRitz(name, modes, minModes, lc, aLoads);
                DA.SetData(0, new GH_AnalysisCase(ls));
                // Allocation is paired with the ID recorded in mExistData; without that record,
                // ClearData could not release this case.
                pelnoVan.allocateAnalysisCase(ls);
                mExistData.Add(ls.ID);

            }

        }

        /// <summary>
        /// Release runs before the list is emptied and before base.ClearData, so no recorded ID is
        /// lost.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseAnalysisCase(mExistData[i]);
            this.mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{4235498B-8C4D-4485-BBCE-510048B5571E}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }

    }
}
