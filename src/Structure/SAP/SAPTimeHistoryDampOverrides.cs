/*
 * Holds a list of mode numbers and a list of damping values that override modal damping in a time
 * history.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Modal damping overridden for listed modes.
    /// </summary>
    public class SAPTimeHistoryDampOverrides
    {
        internal List<int> Modes = new List<int>();
        internal List<double> Damping = new List<double>();

        public SAPTimeHistoryDampOverrides() { }
        public SAPTimeHistoryDampOverrides(List<int> modes, List<double> damping)
        {
            // Both lists are copied, so the caller's later changes don't reach them; the two
            // counts are not checked against each other.
            Modes.AddRange(modes);
            Damping.AddRange(damping);
        }
        public override string ToString()
        {
            return "Damping Overrides " + Modes.Count.ToString();
        }
    }
}
