/*
 * A Grasshopper component that builds a power spectral density case, SAPLoadCasePSD, from a name
 * and optional inputs: an initial case, PSD loadings, damping coefficients, a damping object and
 * frequency step data. Only the initial case's Name is stored, not the case object. A wired
 * damping object takes priority; otherwise constant damping is built from the mass and stiffness
 * coefficients. Each case built is allocated through pelnoVan, and its ID is tracked in mExistData
 * until ClearData releases it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;

using ZenviNia.GH;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// GH Component which creates a psd Loadcase
    /// </summary>
    public class fensaNoAnalysisPSD : ggGHComp
    {
        public fensaNoAnalysisPSD() : base(ggGH.mPref + "LoadCasePSD", "ggLCPSD", "Create Power Spectral Density Load Case", ggGH.mGHCat, ggGH.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Initial Case", "C", "Initial Load Case", GH_ParamAccess.item);
            pManager.AddGenericParameter("Applied Loads", "L", "List of PSD Applied Loadings", GH_ParamAccess.list);
            pManager.AddNumberParameter("Mass Prop Coeff", "M", "Mass Proportional Coefficient for Constant Hysteretic Damping", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Stiff Prop Coeff", "S", "Stiff Proportional Coefficient for Constant Hysteretic Damping", GH_ParamAccess.item, 0.05);
            pManager.AddGenericParameter("Damping", "D", "Constant or Intepolated Hysterectic Damping by Frequency. This overrids Constant Hysteretic Damping values provided above", GH_ParamAccess.item);
            pManager.AddGenericParameter("Frequency Data", "F", "Provide Frequency Step Data", GH_ParamAccess.item);

            // Flattening merges a data tree on the loads input into one list, so one solve sees
            // every PSD loading.
            pManager[2].DataMapping = GH_DataMapping.Flatten;
            // The stiffness coefficient (index 4) is not marked optional, but its default of 0.05
            // still fills it when it is unwired.
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[5].Optional = pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Load Case", "C", "Response Spectrum Load Case", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            GH_AnalysisCase ghlc = null;
            string initCaseName = "";
            // These match the registered defaults of inputs 3 and 4.
            double massProp = 0, stiffProp = 0.05;
            SAPResponseAnalysisFrequencyData freqData = null;
            SAPResponseAnalysisDamping damping = null;
            List<GH_PSDAppliedLoading> loads = new List<GH_PSDAppliedLoading>();
            List<SAPResponseAnalysisAppliedLoad> aLoads = new List<SAPResponseAnalysisAppliedLoad>();
            GH_FrequencyOptions freqDataGH = new GH_FrequencyOptions();
            GH_DampingData dampingDataGH = new GH_DampingData();
            if (DA.GetData(0, ref name))
            {
                // Only the name of the initial case is kept; with nothing wired, initCaseName
                // stays the empty string.
                if (DA.GetData(1, ref ghlc))
                    initCaseName = ghlc.Value.Name;
                if (DA.GetDataList(2, loads))
                    aLoads = loads.ConvertAll(x => x.Value);
                DA.GetData(3, ref massProp);
                DA.GetData(4, ref stiffProp);
                // A wired damping object overrides the coefficients read just above. For example,
                // with damping unwired and nothing else changed, this gives
                // SAPResponseAnalysisConstantDamping(0, 0.05).
                if (DA.GetData(5, ref dampingDataGH))
                    damping = dampingDataGH.Value;
                else
                    damping = new SAPResponseAnalysisConstantDamping(massProp, stiffProp);

                // With no frequency data wired, freqData stays null and is passed to the
                // constructor as null.
                if (DA.GetData(6, ref freqDataGH))
                    freqData = freqDataGH.Value;

                // The damping is always non-null here, because one of the two branches above
                // always assigns it.
                SAPLoadCasePSD lc = new SAPLoadCasePSD(name, freqData, damping, initCaseName, aLoads);
                DA.SetData(0, new GH_AnalysisCase(lc));
                // The ID is recorded right after allocation so ClearData can release it.
                pelnoVan.allocateAnalysisCase(lc);
                mExistData.Add(lc.ID);
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{A8F1C18C-3BEB-4D2B-BED2-8957D29CF07F}"); } }
        protected override Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// Releases every tracked ID, clears the list and then runs the base clear, keeping
        /// allocation and release balanced across recomputes.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseAnalysisCase(mExistData[i]);
            this.mExistData.Clear();
            base.ClearData();
        }
    }
}
