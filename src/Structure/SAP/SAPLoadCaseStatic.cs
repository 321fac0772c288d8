/*
 * Defines a linear static case. It creates the case, sets the initial case when InitialCase is not
 * empty, and sends the pattern loads from LoadArrays only when there is at least one.
 */
using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Linear static case.
    /// </summary>
    public class SAPLoadCaseStatic : SAPLoadCase
    {
        /// <summary>
        /// Empty means no initial case is set.
        /// </summary>
        internal string InitialCase = "";

        /// <summary>
        /// Patterns and factors go straight to the base constructor.
        /// </summary>
        public SAPLoadCaseStatic(string name, List<SAPLoadPattern> patterns, List<double> factors) : base(name, patterns, factors) { }
        public override string ToString()
        {
            return "LS (" + Name + ")";
        }
        internal override bool ApplyToModel(cSapModel Model, double m)
        {
            cCaseStaticLinear c = Model.LoadCases.StaticLinear;
            c.SetCase(Name);
            if (!string.IsNullOrEmpty(InitialCase))
                c.SetInitialCase(Name, InitialCase);
            int n = LoadArrays(out string[] types, out string[] names, out double[] factors);
            if (n > 0)
                c.SetLoads(Name, n, ref types, ref names, ref factors);
            return true;
        }
    }
}
