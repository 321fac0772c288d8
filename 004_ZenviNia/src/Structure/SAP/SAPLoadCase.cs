using System.Collections.Generic;
using System.Linq;
using SAP2000v1;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Base of the analysis cases: a name and the load patterns applied with their factors.
    /// </summary>
    public class SAPLoadCase : StructLoadAggregate
    {
        internal List<PatternAndFactor> env = new List<PatternAndFactor>();

        public SAPLoadCase() { }
        public SAPLoadCase(string name)
        {
            Name = name;
        }
        internal SAPLoadCase(string name, List<SAPLoadPattern> patterns, List<double> factors) : this(name)
        {
            for (int i = 0; i < patterns.Count; i++)
                env.Add(new PatternAndFactor(patterns[i], i < factors.Count ? factors[i] : 1));
        }
        /// <summary>
        /// The pattern's name: the pattern held, else the pattern with that id in the model.
        /// </summary>
        internal string PatternName(PatternAndFactor pf)
        {
            if (pf.mPattern != null)
                return pf.mPattern.Name;
            SAPLoadPattern p = sll == null ? null : sll.AnalysisData.LoadPatterns[pf.mPatternID];
            return p == null ? "" : p.Name;
        }
        /// <summary>
        /// Load types, pattern names and factors of the applied patterns, one entry per pattern.
        /// </summary>
        internal int LoadArrays(out string[] types, out string[] names, out double[] factors)
        {
            types = env.Select(x => "Load").ToArray();
            names = env.Select(x => PatternName(x)).ToArray();
            factors = env.Select(x => x.mFactor).ToArray();
            return env.Count;
        }
        internal virtual bool ApplyToModel(cSapModel Model, double m)
        {
            return false;
        }
        public override string ToString()
        {
            return "CASE (" + Name + ")";
        }
    }
}
