using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.Results
{
    // Up to four strain sets of the chosen shells, in the order max, min, von Mises and the
    // average maximum shear strain; as for derived stresses, the options' global flag takes the
    // top face, else the bottom one.
    public class ResultsExtract2dDerivedStrain : ResultsExtract2d
    {
        internal bool[] mShow;

        public ResultsExtract2dDerivedStrain(List<int> elements, int resultcase, bool max, bool min, bool vonMises, bool maxShear, Results2DOption opt, bool combo, StructureAnalysisModel mb) : base(elements, resultcase, opt, combo, mb)
        {
            mShow = new bool[] { max, min, vonMises, maxShear };
        }
        internal override List<object> ExtractAreaValues(cSapModel model, string unit, string loadcase)
        {
            bool top = Options != null && Options.mGlobal;
            return ResultsExtract2dProjectStress.Collect(this, model, "", new[] { "EMax", "EMin", "EVM", "GMaxV" }, mShow, (a, c) => AreaStrainResult.ReadAreaStrain(model, mSAP, a, c), d => d.Name,
                d => top ? d.StrainMaxTop : d.StrainMaxBottom, d => top ? d.StrainMinTop : d.StrainMinBottom, d => top ? d.StrainVmTop : d.StrainVmBottom, d => d.StrainMaxAvg);
        }
    }
}
