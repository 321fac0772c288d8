using SAP2000v1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.Analysis
{
    /// <summary>
    /// A load case as the bake defines it in the analysis program: any SAPLoadCase, in SI units.
    /// </summary>
    public class LoadCase
    {
        private SAPLoadCase mCase;
        private LoadCase(SAPLoadCase c) { mCase = c; }
        public static implicit operator LoadCase(SAPLoadCase c) { return c == null ? null : new LoadCase(c); }

        /// <summary>
        /// Called before the patterns are baked: the case is applied with the load definitions,
        /// after its patterns, since a case already in the model is not applied again.
        /// </summary>
        internal bool DefineInModel(cSapModel model)
        {
            return mCase != null;
        }
    }
}
