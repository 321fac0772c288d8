/*
 * Defines a linear multi-step static case in the program. The constructor puts each load entry
 * both in Loads and in the base pattern factor list. ApplyToModel creates the case, sets any
 * initial case, then sends the pattern arrays from LoadArrays together with the step range arrays
 * read from Loads.
 */
using System.Collections.Generic;
using System.Linq;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Linear multi-step static case: each pattern applied over a range of load steps.
    /// </summary>
    public class SAPLoadCaseMultiStepStatic : SAPLoadCase
    {
        internal string InitialCase = "";
        internal List<PatternAndFactorMultiStep> Loads = new List<PatternAndFactorMultiStep>();

        public SAPLoadCaseMultiStepStatic(string name, List<PatternAndFactorMultiStep> loads) : base(name)
        {
            Loads.AddRange(loads);
            // The same entries go in here in the same order, so the step arrays built from Loads
            // follow the order of these entries.
            mPatternFactors.AddRange(loads);
        }
        public override string ToString()
        {
            return "LMS (" + Name + ")";
        }
        internal override bool ApplyToModel(cSapModel Model, double m)
        {
            cCaseStaticLinearMultistep c = Model.LoadCases.StaticLinearMultistep;
            c.SetCase(Name);
            if (!string.IsNullOrEmpty(InitialCase))
                c.SetInitialCase(Name, InitialCase);
            int n = LoadArrays(out string[] types, out string[] names, out double[] factors);
            int[] first = Loads.Select(x => x.mFirstStep).ToArray();
            int[] last = Loads.Select(x => x.mLastStep).ToArray();
            int[] start = Loads.Select(x => x.mStartCaseStep).ToArray();
            int[] extrap = Loads.Select(x => (int)x.mExtrapolate).ToArray();
            // The load call is made only when LoadArrays reports at least one entry, so an empty
            // case gets no load call.
            if (n > 0)
                c.SetLoads_1(Name, n, ref types, ref names, ref factors, ref first, ref last, ref start, ref extrap);
            return true;
        }
    }
}
