using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.Results
{
    // Up to five strain sets of the chosen shells, in the order E11, E22, G12, G13, G23; the
    // options' global flag takes the top face, else the bottom one.
    public class ResultsExtract2dProjectStrain : ResultsExtract2d
    {
        internal bool[] mShow;

        public ResultsExtract2dProjectStrain(List<int> elements, int resultcase, bool e11, bool e22, bool g12, bool g13, bool g23, Results2DOption opt, bool combo, StructureAnalysisModel mb) : base(elements, resultcase, opt, combo, mb)
        {
            mShow = new bool[] { e11, e22, g12, g13, g23 };
        }
        internal override List<object> ExtractAreaValues(cSapModel model, string unit, string loadcase)
        {
            bool top = Options != null && Options.mGlobal;
            return ResultsExtract2dProjectStress.Collect(this, model, "", new[] { "E11", "E22", "G12", "G13", "G23" }, mShow, (a, c) => AreaStrainResult.ReadAreaStrain(model, mSAP, a, c), d => d.Name,
                d => top ? d.Strain11Top : d.Strain11Bottom, d => top ? d.Strain22Top : d.Strain22Bottom, d => top ? d.Strain12Top : d.Strain12Bottom, d => d.Strain13Avg, d => d.Strain23Avg);
        }
    }
}
