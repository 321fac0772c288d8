using System.Collections.Generic;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// One result per station of each frame: the stations' positions and values, with the
    /// largest and smallest value.
    /// </summary>
    public class ResultSet1dElements : ResultSet
    {
        public List<List<double>> mPos = new List<List<double>>(), mResults = new List<List<double>>();
        public double mMax = double.NegativeInfinity, mMin = double.PositiveInfinity;

        public ResultSet1dElements() { }
        internal ResultSet1dElements(List<int> ids, string resultcase, string result, string unit) : base(ids, resultcase, result, unit) { }
    }
}
