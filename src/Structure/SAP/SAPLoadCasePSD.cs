/*
 * Defines a power spectral density case. ApplyToModel creates the case, then writes in order any
 * initial case, the damping, the frequency data and the applied loads. Damping is written only
 * when it is constant or interpolated data. Any other value, null included, leaves damping unset.
 */
using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Power spectral density case: frequencies, damping, initial case and applied loads.
    /// </summary>
    public class SAPLoadCasePSD : SAPLoadCase
    {
        internal SAPResponseAnalysisFrequencyData FrequencyData;
        internal SAPResponseAnalysisDamping Damping;
        internal string InitialCase = "";
        internal List<SAPResponseAnalysisAppliedLoad> AppliedLoads = new List<SAPResponseAnalysisAppliedLoad>();

        public SAPLoadCasePSD(string name, SAPResponseAnalysisFrequencyData frequencies, SAPResponseAnalysisDamping damping, string initialCase, List<SAPResponseAnalysisAppliedLoad> loads) : base(name)
        {
            FrequencyData = frequencies;
            Damping = damping;
            // A null initial case becomes empty, and ApplyToModel treats empty as no initial case.
            InitialCase = initialCase ?? "";
            AppliedLoads.AddRange(loads);
        }
        public override string ToString()
        {
            return "PSD (" + Name + ")";
        }
        internal override bool ApplyToModel(cSapModel Model, double m)
        {
            cCasePSD c = Model.LoadCases.PSD;
            c.SetCase(Name);
            if (!string.IsNullOrEmpty(InitialCase))
                c.SetInitialCase(Name, InitialCase);
            SAPResponseAnalysisConstantDamping cd = Damping as SAPResponseAnalysisConstantDamping;
            SAPResponseAnalysisInterpolatedData id = Damping as SAPResponseAnalysisInterpolatedData;
            if (cd != null)
                c.SetDampConstant(Name, cd.MassCoeff, cd.StiffCoeff);
            else if (id != null)
            {
                double[] f = id.Frequencies.ToArray(), mc = id.MassCoeffs.ToArray(), sc = id.StiffCoeffs.ToArray();
                // The units are sent as their enum position plus one, so the first units value
                // goes as 1. The frequency array length is the point count.
                c.SetDampInterpolated(Name, (int)id.Units + 1, f.Length, ref f, ref mc, ref sc);
            }
            if (FrequencyData != null)
            {
                SAPResponseAnalysisFrequencyData d = FrequencyData;
                double[] dev = d.Deviations.ToArray(), fr = d.Frequencies.ToArray();
                // Each array is sent with its own length as its count, so an empty deviation or
                // frequency list goes as zero entries.
                c.SetFreqData(Name, d.FirstFreq, d.LastFreq, d.NumIncs, d.AddModal, d.ModalCase, dev.Length, ref dev, fr.Length, ref fr);
            }
            int n = AppliedArrays(AppliedLoads, m, out string[] types, out string[] names, out string[] funcs, out double[] sf, out string[] csys, out double[] ang);
            // Phase angles are read in the order of the same list handed to AppliedArrays, one per
            // applied load.
            double[] phase = AppliedLoads.ConvertAll(x => x.mPhaseAngle).ToArray();
            if (n > 0)
                c.SetLoads(Name, n, ref types, ref names, ref funcs, ref sf, ref phase, ref csys, ref ang);
            return true;
        }
    }
}
