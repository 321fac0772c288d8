/*
 * Holds frequency-dependent hysteretic damping as three lists read together by index. Each entry
 * is a frequency or a period, as Units says, with its mass coefficient and its stiffness
 * coefficient.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Hysteretic damping interpolated by frequency or period: mass and stiffness coefficients
    /// at each.
    /// </summary>
    public class SAPResponseAnalysisInterpolatedData : SAPResponseAnalysisDamping
    {
        public enum FREQUENCYUNITS { Frequency, Period }
        internal FREQUENCYUNITS Units = FREQUENCYUNITS.Frequency;
        internal List<double> Frequencies = new List<double>(), MassCoeffs = new List<double>(), StiffCoeffs = new List<double>();

        public SAPResponseAnalysisInterpolatedData() { }
        /// <summary>
        /// The items are added to this object's own lists, so later changes to the caller's lists
        /// do not show here. A null list makes AddRange throw, and lists of different lengths are
        /// kept as given.
        /// </summary>
        public SAPResponseAnalysisInterpolatedData(FREQUENCYUNITS units, List<double> frequencies, List<double> massCoeffs, List<double> stiffCoeffs)
        {
            Units = units;
            Frequencies.AddRange(frequencies);
            MassCoeffs.AddRange(massCoeffs);
            StiffCoeffs.AddRange(stiffCoeffs);
        }
        public override string ToString()
        {
            return "Interpolated Damping " + Units.ToString() + " " + Frequencies.Count.ToString();
        }
    }
}
