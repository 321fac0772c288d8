/*
 * Packs frequency-step options into a SAPResponseAnalysisFrequencyData wrapped as
 * GH_FrequencyOptions for the steady state and PSD load case components. It reads a first and last
 * frequency, an increment count, an optional modal case, and a flag for adding modal frequencies.
 * It also reads two lists of deviations and specified frequencies. Nothing is allocated or
 * registered, and it always outputs a value.
 */
using System;
using System.Collections.Generic;

using Rhino.Geometry;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class fensaNoFreqData : GH_Component
    {
        public fensaNoFreqData() : base(ggGH.mPref + "FrequencyData", "ggPSDFO", "Load Case Frequency Data Options for Power Spectral Density and Steady State", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("First Freq", "F1", "First Frequency", GH_ParamAccess.item, 0.0);
            pManager.AddNumberParameter("Last Freq", "FL", "Last Frequency", GH_ParamAccess.item, 1.0);
            pManager.AddIntegerParameter("No. Increments", "I", "Number of Increments", GH_ParamAccess.item, 1);
            pManager.AddGenericParameter("Modal Case", "C", "This is the name of an existing modal load case. It specifies the modal load case on which modal frequencies and modal frequency deviations are based.", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Add Modal Freq", "M", "If this item is True, modal frequencies are added.", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Modal Deviations", "D", "A list of the added frequency deviations. If empty Add Specified Frequencies is false", GH_ParamAccess.list);
            pManager.AddNumberParameter("Specified Freqs", "S", "A list of the added specified frequencies. If empty Add Specified Frequencies is false", GH_ParamAccess.list);
            pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Frequency Data", "F", "Frequency Data for Steady State or PSD Analysis", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Local starting values match the registered defaults: a range from 0 to 1 in a single
            // increment.
            double f1 = 0, fl = 1;
            int inc = 1;
            DA.GetData(0, ref f1);
            DA.GetData(1, ref fl);
            DA.GetData(2, ref inc);
            SAPLoadCaseModal lc = null;
            GH_AnalysisCase ghlc = null;
            // The case is kept only when input 3 has data and its value is a SAPLoadCaseModal. A
            // missing case or one of another kind falls through silently with lc null.
            if(DA.GetData(3, ref ghlc) && ghlc.Value is SAPLoadCaseModal)
                lc = (SAPLoadCaseModal)ghlc.Value;
            bool addModel = false;
            DA.GetData(4, ref addModel);
            List<double> devs = new List<double>();
            // Empty or absent list inputs leave these lists empty rather than null, so the
            // constructor always receives two lists.
            DA.GetDataList(5, devs);
            List<double> freqs = new List<double>();
            DA.GetDataList(6, freqs);
            // The modal case is passed only by name, with the empty string standing in whenever lc
            // is null.
            DA.SetData(0, new GH_FrequencyOptions( new SAPResponseAnalysisFrequencyData(f1, fl, inc, (lc == null ? "" : lc.Name), addModel, devs, freqs)));
        }
        /// <summary>
        /// Defers entirely to base serialization; the component stores nothing of its own.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{68311251-04E0-45B8-8D62-FF78BF5AFFD5}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ggGH.mBeamAtt;
            }
        }
    }
}
