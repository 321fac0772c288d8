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
        internal List<PatternAndFactor> mPatternFactors = new List<PatternAndFactor>();
        // A case is applied to the analysis program under its own name.
        internal new string m_AnalyticalName { get { return Name; } }

        public SAPLoadCase() { }
        public SAPLoadCase(string name)
        {
            Name = name;
        }
        internal SAPLoadCase(string name, List<SAPLoadPattern> patterns, List<double> factors) : this(name)
        {
            for (int i = 0; i < patterns.Count; i++)
                mPatternFactors.Add(new PatternAndFactor(patterns[i], i < factors.Count ? factors[i] : 1));
        }
        /// <summary>
        /// The pattern's name: the pattern held, else the pattern with that id in the model.
        /// </summary>
        internal string PatternName(PatternAndFactor pf)
        {
            if (pf.mPattern != null)
                return pf.mPattern.Name;
            SAPLoadPattern p = m_Model == null ? null : m_Model.AnalysisData.LoadPatterns[pf.mPatternID];
            return p == null ? "" : p.Name;
        }
        /// <summary>
        /// Load types, pattern names and factors of the applied patterns, one entry per pattern.
        /// </summary>
        internal int LoadArrays(out string[] types, out string[] names, out double[] factors)
        {
            types = mPatternFactors.Select(x => "Load").ToArray();
            names = mPatternFactors.Select(x => PatternName(x)).ToArray();
            factors = mPatternFactors.Select(x => x.mFactor).ToArray();
            return mPatternFactors.Count;
        }
        /// <summary>
        /// Arrays of the applied loads of a response analysis: a load type, the pattern or the
        /// acceleration direction, the function, the factor (translational accelerations
        /// multiplied by m), the coordinate system and the angle of each load.
        /// </summary>
        internal static int AppliedArrays(List<SAPResponseAnalysisAppliedLoad> loads, double m, out string[] types, out string[] names, out string[] funcs, out double[] sf, out string[] csys, out double[] ang)
        {
            types = loads.Select(x => x.mLoadType.ToString()).ToArray();
            names = loads.Select(x => x.mLoadType == SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.Load ? x.mLoadPattern : x.mDirection.ToString()).ToArray();
            funcs = loads.Select(x => string.IsNullOrEmpty(x.mFunction) ? "NONE" : x.mFunction).ToArray();
            sf = loads.Select(x => x.mScaleFactor * (x.mLoadType == SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.Accel && (int)x.mDirection < 3 ? m : 1)).ToArray();
            csys = loads.Select(x => x.mCoordsytem).ToArray();
            ang = loads.Select(x => x.mAngle).ToArray();
            return loads.Count;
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
