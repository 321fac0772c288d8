using System.Collections.Generic;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// One result per node of each area element, with the largest and smallest value.
    /// </summary>
    public class ResultSet2dElements : ResultSet
    {
        public List<List<int>> mNodes = new List<List<int>>();
        public List<List<double>> mResults = new List<List<double>>();
        public double mMax = double.NegativeInfinity, mMin = double.PositiveInfinity;

        public ResultSet2dElements() { }
        public ResultSet2dElements(List<int> ids, string resultcase, string result, string unit) : base(ids, resultcase, result, unit) { }
    }
}
