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

        internal bool DefineInModel(cSapModel model)
        {
            return mCase.ApplyToModel(model, 1.0);
        }
    }
}
