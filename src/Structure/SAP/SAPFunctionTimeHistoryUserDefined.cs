/*
 * Holds a user time history function as its own copies of the time and value lists, and writes it
 * to the analysis program under its name.
 */
using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// User time history function: values against time.
    /// </summary>
    public class SAPFunctionTimeHistoryUserDefined : SAPResponseSpectrum
    {
        internal List<double> mAbscissa = new List<double>(), mValues = new List<double>();

        public SAPFunctionTimeHistoryUserDefined(int id, string name, List<double> times, List<double> values) : base(id, name, 0)
        {
            mAbscissa.AddRange(times);
            mValues.AddRange(values);
        }
        internal override bool ApplyToModel(cSapModel model, double scale)
        {
            double[] x = mAbscissa.ToArray(), v = mValues.ToArray();
            // The point count is the shorter list's length, so 5 times and 4 values send 4 points;
            // success is a return of 0.
            return model.Func.FuncTH.SetUser(Name, System.Math.Min(x.Length, v.Length), ref x, ref v) == 0;
        }
    }
}
