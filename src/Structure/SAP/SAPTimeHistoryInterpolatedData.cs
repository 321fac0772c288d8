/*
 * Holds modal damping as a table of abscissa values, which Type marks as periods or frequencies,
 * with damping values beside them.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Modal damping interpolated by period or frequency.
    /// </summary>
    public class SAPTimeHistoryInterpolatedData
    {
        public enum DAMPTYPE { Period, Frequency }
        internal DAMPTYPE Type = DAMPTYPE.Period;
        internal List<double> Abscissa = new List<double>(), Damping = new List<double>();

        public SAPTimeHistoryInterpolatedData() { }
        public SAPTimeHistoryInterpolatedData(DAMPTYPE type, List<double> abscissa, List<double> damping)
        {
            Type = type;
            // Both lists are copied; a null list throws, and lists of different lengths are kept
            // as given.
            Abscissa.AddRange(abscissa);
            Damping.AddRange(damping);
        }
        public override string ToString()
        {
            return "Interpolated Damping " + Type.ToString() + " " + Abscissa.Count.ToString();
        }
    }
}
