/*
 * A Grasshopper component that builds a response spectrum case, SAPLoadCaseResponseSpectrum, on
 * top of an existing modal case. It needs a name, a modal case and at least one spectrum loading.
 * The diaphragm eccentricity, the damping constant and the combination options are optional. A
 * built case is allocated through pelnoVan and its ID is kept in mExistData for release in
 * ClearData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;

using ZenviNia.GH;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// GH Component which creates a response spectra Loadcases
    /// </summary>
    public class fensaNoAnalysisResponseSpectrum : ggGHComp
    {
        public fensaNoAnalysisResponseSpectrum() : base(ggGH.mPref + "LoadCaseResponseSpectrum", "ggLCRS", "Create Response Spectrum Load Case", ggGH.mGHCat, ggGH.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Modal Load Case", "P", "Modal Load Case for Response Spectrum. Supports Standard Acceleration Loading. Please contact support@vendor.example for further options.", GH_ParamAccess.item);
            pManager.AddGenericParameter("Applied Spectrum Loads", "L", "List of Spectrum Applied Loadings", GH_ParamAccess.list);
            pManager.AddNumberParameter("Ecc", "E", "Diaphragm Eccentricity Ratio", GH_ParamAccess.item, 0.1);
            pManager.AddNumberParameter("Damping Const", "D", "Damping Constant", GH_ParamAccess.item, 0.05);
            pManager.AddGenericParameter("Options", "O", "Response Spectrum Analysis Options", GH_ParamAccess.item);

            // The name, the modal case and the loads are required, so a missing one leaves the
            // component without output.
            pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Load Case", "C", "Response Spectrum Load Case", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            GH_AnalysisCase ghlc = null;
            // The local ecc starts at 0, but the registered default of 0.1 is what GetData
            // supplies when the input is unwired.
            double ecc = 0, damp = 0.05;
            // These default options are used unless an Options object is wired to input 5.
            SAPResponseSpectrumModalCombOptions combOptions = new SAPResponseSpectrumModalCombOptions();
            GH_ResponseSpectrumOptions combOptionsGH = new GH_ResponseSpectrumOptions();
            // Both the name and the case must arrive before anything else is read.
            if (DA.GetData(0, ref name) && DA.GetData(1, ref ghlc))
            {
                // The `as` cast returns null for any case that is not a SAPLoadCaseModal, which
                // leads to the error message below instead of an exception.
                SAPLoadCaseModal modalLC = ghlc.Value as SAPLoadCaseModal;
                if (modalLC != null)
                {
                    List<GH_ResponseSpectraAppliedLoad> loads = new List<GH_ResponseSpectraAppliedLoad>();
                    // If no loads arrive, no case is built and no message of this component's own
                    // is added.
                    if (DA.GetDataList(2, loads))
                    {
                        DA.GetData(3, ref ecc);
                        DA.GetData(4, ref damp);
                        if (DA.GetData(5, ref combOptionsGH))
                            combOptions = combOptionsGH.Value;

                        // The loadings are unwrapped from their goo in the constructor call, and
                        // ecc and damp come last.
                        SAPLoadCaseResponseSpectrum ls = new SAPLoadCaseResponseSpectrum(name, combOptions, modalLC, loads.ConvertAll(x => x.Value), ecc, damp);
                        DA.SetData(0, new GH_AnalysisCase(ls));
                        pelnoVan.allocateAnalysisCase(ls);
                        mExistData.Add(ls.ID);
                    }
                }
                else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide Modal Load Case");
            }
        }

        public override Guid ComponentGuid { get { return new Guid("{DDBFE1C0-970B-4AED-BD61-9332ED2BBB28}"); } }
        protected override Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// Releases each allocated ID, then clears the tracking list and the base data, in that
        /// order.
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
