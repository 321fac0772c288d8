using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Base of the result queries: the objects asked for, the case or combination (by id) and
    /// the model. Each kind reads its results from the analysis program into result sets.
    /// </summary>
    public class ResultsExtract
    {
        internal List<int> mElements = new List<int>();
        internal int mCase;
        internal bool mCombo;
        internal StructureAnalysisModel mSAP;

        public ResultsExtract() { }
        public ResultsExtract(List<int> elements, int resultcase, bool combo, StructureAnalysisModel mb)
        {
            mElements = elements ?? new List<int>();
            mCase = resultcase;
            mCombo = combo;
            mSAP = mb ?? pelnoVan.ActiveModel;
        }
        /// <summary>
        /// Selects only this query's case or combination for output and gives its name.
        /// </summary>
        internal bool GetResultCombo(cSapModel model, ref string name)
        {
            StructObj c = null;
            if (mSAP != null)
                c = mCombo ? (StructObj)mSAP.AnalysisData.mLoadCombos[mCase] : mSAP.AnalysisData.LoadCases[mCase];
            if (c == null)
                return false;
            name = c.Name;
            model.Results.Setup.DeselectAllCasesAndCombosForOutput();
            return (mCombo ? model.Results.Setup.SetComboSelectedForOutput(name, true) : model.Results.Setup.SetCaseSelectedForOutput(name, true)) == 0;
        }
        internal virtual object GetPlaceholderResult(cSapModel model, string unit, string loadcase)
        {
            return null;
        }
        internal virtual object ExtractSectionCutResults(cSapModel model, string unit_mass_length, string unit_force_length)
        {
            return null;
        }
        /// <summary>
        /// The result of a query that is neither a frame, principal stress nor area query: the
        /// section cut results where the kind reads them, else its own result.
        /// </summary>
        internal object __nbc4142b606ddbf000b649052(cSapModel model, string forceUnits, string lengthUnits)
        {
            return ExtractSectionCutResults(model, forceUnits, lengthUnits) ?? GetPlaceholderResult(model, forceUnits, lengthUnits);
        }
    }
}
