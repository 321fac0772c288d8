using System.Collections.Generic;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Base of the result sets: the ids of the objects, the case or combination, what the result
    /// is and its unit.
    /// </summary>
    public class ResultSet
    {
        public List<int> mIDs = new List<int>();
        public string mCase = "", mResult = "", mUnit = "";

        public ResultSet() { }
        public ResultSet(List<int> ids, string result, string unit)
        {
            mIDs = ids ?? new List<int>();
            mResult = result;
            mUnit = unit;
        }
        public ResultSet(List<int> ids, string resultcase, string result, string unit) : this(ids, result, unit)
        {
            mCase = resultcase;
        }
        public override string ToString()
        {
            return mResult + " (" + mCase + ") " + mIDs.Count.ToString() + " " + mUnit;
        }
    }
}
