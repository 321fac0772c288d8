using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Frequency steps of a steady state or PSD case: first and last frequency, increments, an
    /// optional modal case whose frequencies are added, with deviations, and extra frequencies.
    /// </summary>
    public class SAPResponseAnalysisFrequencyData
    {
        internal double FirstFreq = 0, LastFreq = 1;
        internal int NumIncs = 1;
        internal string ModalCase = "";
        internal bool AddModal = false;
        internal List<double> Deviations = new List<double>(), Frequencies = new List<double>();

        public SAPResponseAnalysisFrequencyData() { }
        public SAPResponseAnalysisFrequencyData(double firstFreq, double lastFreq, int numIncs, string modalCase, bool addModal, List<double> deviations, List<double> frequencies)
        {
            FirstFreq = firstFreq; LastFreq = lastFreq; NumIncs = numIncs;
            ModalCase = modalCase; AddModal = addModal;
            Deviations.AddRange(deviations);
            Frequencies.AddRange(frequencies);
        }
        public override string ToString()
        {
            return "Frequencies " + FirstFreq.ToString(ggBasic.niDOT) + "-" + LastFreq.ToString(ggBasic.niDOT) + " x" + NumIncs.ToString();
        }
    }
}
