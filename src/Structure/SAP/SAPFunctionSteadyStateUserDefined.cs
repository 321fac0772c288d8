/*
 * Holds a user steady state function as its own copies of the frequency and value lists, and
 * writes it to the analysis program under its name.
 */
using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// User steady state function: values against frequency.
    /// </summary>
    public class SAPFunctionSteadyStateUserDefined : SAPResponseSpectrum
    {
        internal List<double> mAbscissa = new List<double>(), mValues = new List<double>();

        public SAPFunctionSteadyStateUserDefined(int id, string name, List<double> frequencys, List<double> values) : base(id, name, 0)
        {
            mAbscissa.AddRange(frequencys);
            mValues.AddRange(values);
        }
        internal override bool ApplyToModel(cSapModel model, double scale)
        {
            double[] x = mAbscissa.ToArray(), v = mValues.ToArray();
            // The point count is the shorter list's length, so 5 frequencies and 4 values send 4
            // points; success is a return of 0.
            return model.Func.FuncSS.SetUser(Name, System.Math.Min(x.Length, v.Length), ref x, ref v) == 0;
        }
    }
}
