/*
 * Defines a linear buckling case and writes it to the analysis program. The case is created first,
 * then its mode count and tolerance are set, then the initial case when there is one, and last the
 * pattern loads from the base class arrays.
 */
using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Linear buckling case: number of buckling modes, eigenvalue tolerance and an optional
    /// initial case.
    /// </summary>
    public class SAPLoadCaseBuckling : SAPLoadCase
    {
        internal int NumberModes = 6;
        internal double Tolerance = 1E-09;
        internal SAPLoadCase InitialCase = null;

        public SAPLoadCaseBuckling(string name, List<SAPLoadPattern> patterns, List<double> factors, int numberModes, double tolerance, SAPLoadCase initial) : base(name, patterns, factors)
        {
            NumberModes = numberModes;
            Tolerance = tolerance;
            InitialCase = initial;
        }
        public override string ToString()
        {
            return "BUCK (" + Name + ")";
        }
        internal override bool ApplyToModel(cSapModel Model, double m)
        {
            cCaseBuckling c = Model.LoadCases.Buckling;
            c.SetCase(Name);
            c.SetParameters(Name, NumberModes, Tolerance);
            if (InitialCase != null)
                c.SetInitialCase(Name, InitialCase.Name);
            int n = LoadArrays(out string[] types, out string[] names, out double[] factors);
            // Loads are set only when at least one pattern was given; the method returns true
            // whatever the program calls return.
            if (n > 0)
                c.SetLoads(Name, n, ref types, ref names, ref factors);
            return true;
        }
    }
}
