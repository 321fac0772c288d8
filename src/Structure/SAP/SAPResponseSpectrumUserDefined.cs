/*
 * Holds a user response spectrum as parallel period and value lists, copied from the constructor's
 * lists, and writes them to the analysis program as arrays.
 */
using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// User response spectrum: acceleration ratio against period, with its damping ratio.
    /// </summary>
    public class SAPResponseSpectrumUserDefined : SAPResponseSpectrum
    {
        internal List<double> mPeriods = new List<double>(), mValues = new List<double>();

        public SAPResponseSpectrumUserDefined(int id, string name, List<double> periods, List<double> values, double dampRatio) : base(id, name, dampRatio)
        {
            mPeriods.AddRange(periods);
            mValues.AddRange(values);
        }
        internal override bool ApplyToModel(cSapModel model, double scale)
        {
            double[] p = mPeriods.ToArray(), v = mValues.ToArray();
            // Only the pairs that both lists have are counted: 10 periods with 8 values give a
            // count of 8.
            return model.Func.FuncRS.SetUser(Name, System.Math.Min(p.Length, v.Length), ref p, ref v, mDampRatio) == 0;
        }
    }
}
