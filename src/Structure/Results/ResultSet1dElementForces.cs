using System.Collections.Generic;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// All six internal forces at the stations of each frame, with the step type of each station.
    /// </summary>
    public class ResultSet1dElementForces : ResultSet
    {
        public List<List<double>> mPos = new List<List<double>>();
        public List<List<string>> mStepTypes = new List<List<string>>();
        public List<List<double>> mResultFx = new List<List<double>>(), mResultFy = new List<List<double>>(), mResultFz = new List<List<double>>();
        public List<List<double>> mResultMxx = new List<List<double>>(), mResultMyy = new List<List<double>>(), mResultMzz = new List<List<double>>();

        public ResultSet1dElementForces() { }
        internal ResultSet1dElementForces(List<int> ids, string resultcase, string result, string unit) : base(ids, resultcase, result, unit) { }
    }
}
