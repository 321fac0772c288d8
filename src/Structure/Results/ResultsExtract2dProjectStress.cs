using System;
using System.Collections.Generic;
using System.Linq;
using SAP2000v1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.Results
{
    // Up to five stress sets of the chosen shells, in the order S11, S22, S12, S13, S23. As in
    // the derived stress query, the options' global flag takes the top face, else the bottom one.
    public class ResultsExtract2dProjectStress : ResultsExtract2d
    {
        internal bool[] mShow;

        public ResultsExtract2dProjectStress(List<int> elements, int resultcase, bool s11, bool s22, bool s12, bool s13, bool s23, Results2DOption opt, bool combo, StructureAnalysisModel mb) : base(elements, resultcase, opt, combo, mb)
        {
            mShow = new bool[] { s11, s22, s12, s13, s23 };
        }
        internal override List<object> ExtractAreaValues(cSapModel model, string unit, string loadcase)
        {
            bool top = Options != null && Options.mGlobal;
            return Collect(this, model, unit + "/" + loadcase + "2", new[] { "S11", "S22", "S12", "S13", "S23" }, mShow, (a, c) => AreaStressResult.ReadAreaStress(model, mSAP, a, c), d => d.Name,
                d => top ? d.S11Top : d.S11Bottom, d => top ? d.S22Top : d.S22Bottom, d => top ? d.S12Top : d.S12Bottom, d => d.S13Avg, d => d.S23Avg);
        }
        // Shared by the 2d stress and strain queries: one labelled set per shown result, filled
        // shell by shell (a missing shell is reported, a failed read skipped) with the values
        // picked from each shell's read, made absolute when the options ask.
        internal static List<object> Collect<T>(ResultsExtract2d q, cSapModel model, string unit, string[] labels, bool[] show, Func<SAPArea, string, T> read, Func<T, string> name, params Func<T, List<double>>[] pick) where T : class
        {
            string combo = "";
            q.GetResultCombo(model, ref combo);
            List<int> shown = Enumerable.Range(0, labels.Length).Where(i => show[i]).ToList();
            List<ResultSet2dElements> sets = shown.Select(i => new ResultSet2dElements(q.mElements, combo, labels[i], unit)).ToList();
            foreach (int id in q.mElements)
            {
                SAPArea shell = q.mSAP.AnalysisData.Shells[id];
                if (shell == null) { ggBasic.printMessage("Extract2d " + id); continue; }
                T data = read(shell, combo);
                if (data == null) continue;
                combo = name(data);
                List<int> nodes = shell.mNodes.ToList();
                for (int k = 0; k < shown.Count; k++)
                {
                    List<double> v = pick[shown[k]](data);
                    if (q.Options != null && q.Options.mSI)
                        v = v.ConvertAll(x => Math.Abs(x));
                    ResultSet2dElements s = sets[k];
                    s.mResults.Add(v);
                    s.mNodes.Add(nodes);
                    if (v.Count > 0)
                    {
                        s.mMax = Math.Max(s.mMax, v.Max());
                        s.mMin = Math.Min(s.mMin, v.Min());
                    }
                }
            }
            return sets.Cast<object>().ToList();
        }
    }
}
