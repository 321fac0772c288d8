using ZenviNia.Structure.SAP;
using Rhino.Geometry;
using System.Collections.Generic;

namespace ZenviNia.Structure.Results
{
    /// <summary>Class to manage section cut results</summary>
    public class SAPResultsExtractSectionCut : ResultsExtract
    {
        /// <summary>Constructor</summary>
        /// <param name="ids">the list of id of objects to have results extracted</param>
        /// <param name="resultcase">the result case</param>
        /// <param name="combo">flag indicating whether the resultcase is a combo</param>
        /// <param name="mb">SAP model</param>
        public SAPResultsExtractSectionCut(List<int> ids, int resultcase, bool combo, StructureAnalysisModel mb) : base(ids, resultcase, combo, mb) { }
        /// <summary>
        /// Builds one result set covering all requested section cuts. It yields an envelope set
        /// when any cut returned a max/min pair and a plain set otherwise, so the returned type
        /// depends on the data.
        /// </summary>
        internal override object ExtractSectionCutResults(SAP2000v1.cSapModel cSapModel, string unit_mass_length, string unit_force_length)
        {
            // Filled by reference before the loop. It is then passed to the API as the requested
            // set name and reused as the result-case label on the returned set.
            string name = "";
            GetResultCombo(cSapModel, ref name);
            List<int> ids = new List<int>();
            List<string> cutTypes = new List<string>(), cutNames = new List<string>();
            List<double> f1 = new List<double>(), f2 = new List<double>(), f3 = new List<double>(), m1 = new List<double>(), m2 = new List<double>(), m3 = new List<double>();
            List<double> f12 = new List<double>(), f22 = new List<double>(), f32 = new List<double>(), m12 = new List<double>(), m22 = new List<double>(), m32 = new List<double>();
            List<double> f13 = new List<double>(), f23 = new List<double>(), f33 = new List<double>(), m13 = new List<double>(), m23 = new List<double>(), m33 = new List<double>();
            // The output lists grow only for cuts that produced results. Skipped ids therefore
            // leave no gaps, and index k in every list refers to the same cut.
            foreach (int i in mElements)
            {
                SAPSectionCut sc = mSAP.AnalysisData.mSectionCuts[i];
                // Ids with no section cut in the model data are skipped silently rather than
                // failing the whole extraction.
                if (sc == null) continue;
                // The API overwrites this count by reference with the number of rows returned for
                // the cut.
                int num_set = 1;
                // Output selection is global state in the model. Everything is cleared first so
                // each call returns rows for the current cut only, and this must happen before the
                // cut is selected.
                long ret = cSapModel.Results.Setup.SelectAllSectionCutsForOutput(false);
                ret = cSapModel.Results.Setup.SetSectionCutSelectedForOutput(sc.m_Name, true);
                // Zero-length arrays are only ref placeholders, because the API allocates them to
                // num_set entries. The name array goes in holding the requested set name.
                string[] sname = new string[] { name }, cutType1 = new string[0], stepType = new string[0];
                double[] sstepNum = new double[0], F1 = new double[0], F2 = new double[0], F3 = new double[0], M1 = new double[0], M2 = new double[0], M3 = new double[0];
                // Analysis cuts and design cuts have separate API calls. Both fill the same force
                // and moment arrays, so the handling after this point is shared.
                if (sc.cutType == SAP2000v1.eSectionCutDesign.Analysis_Section_Cut)
                    ret = cSapModel.Results.SectionCutAnalysis(ref num_set, ref cutType1, ref sname, ref stepType, ref sstepNum, ref F1, ref F2, ref F3, ref M1, ref M2, ref M3);
                else
                    ret = cSapModel.Results.SectionCutDesign(ref num_set, ref cutType1, ref sname, ref stepType, ref sstepNum, ref F1, ref F2, ref F3, ref M1, ref M2, ref M3);
                // Cuts that fail or return no rows are dropped before any list is appended. This
                // keeps all lists the same length.
                if (ret != 0 || num_set <= 0) continue;
                // Identity lists are appended before the values so that every surviving cut gets
                // exactly one id, type and name entry.
                ids.Add(i); cutTypes.Add(sc.cutType.ToString()); cutNames.Add(sc.m_Name);
                // Only the first row's step type is examined. It decides how a two-row result is
                // split between the max and min lists.
                string step = stepType[0];
                // With two rows and a first step type of MAX, row 0 goes to the max lists (suffix
                // 2) and row 1 to the min lists (suffix 3).
                if (num_set == 2 && string.Compare(step, "MAX", true) == 0)
                {
                    f12.Add(F1[0]); f22.Add(F2[0]); f32.Add(F3[0]); m12.Add(M1[0]); m22.Add(M2[0]); m32.Add(M3[0]);
                    f13.Add(F1[1]); f23.Add(F2[1]); f33.Add(F3[1]); m13.Add(M1[1]); m23.Add(M2[1]); m33.Add(M3[1]);
                }
                else if (num_set == 2 && string.Compare(step, "MIN", true) == 0)
                {
                    // With MIN first, the rows are swapped, so row 1 feeds the max lists and row 0
                    // the min lists, keeping max and min consistent across cuts.
                    f12.Add(F1[1]); f22.Add(F2[1]); f32.Add(F3[1]); m12.Add(M1[1]); m22.Add(M2[1]); m32.Add(M3[1]);
                    f13.Add(F1[0]); f23.Add(F2[0]); f33.Add(F3[0]); m13.Add(M1[0]); m23.Add(M2[0]); m33.Add(M3[0]);
                }
                else
                {
                    // A single row, or any other step type, is stored as one plain value per
                    // component, and also as equal max and min values. Any second row is ignored.
                    f1.Add(F1[0]); f2.Add(F2[0]); f3.Add(F3[0]); m1.Add(M1[0]); m2.Add(M2[0]); m3.Add(M3[0]);
                    f12.Add(F1[0]); f22.Add(F2[0]); f32.Add(F3[0]); m12.Add(M1[0]); m22.Add(M2[0]); m32.Add(M3[0]);
                    f13.Add(F1[0]); f23.Add(F2[0]); f33.Add(F3[0]); m13.Add(M1[0]); m23.Add(M2[0]); m33.Add(M3[0]);
                }
            }
            // A single enveloped cut is enough to return the envelope set. In a mixed request the
            // plain cuts appear in it with equal max and min values, so ids stays aligned.
            if (f1.Count < ids.Count)
                return new SAPResultsSetSectionCutEnvelope(ids, cutNames, name, "Section Cut", "Nm", cutTypes, f12, f22, f32, m12, m22, m32, f13, f23, f33, m13, m23, m33);
            // The unit label is fixed whatever unit strings the caller passed in.
            return new SAPResultsSetSectionCut(ids, cutNames, name, "Section Cut", "Nm", cutTypes, f1, f2, f3, m1, m2, m3);
        }
    }
    /// <summary>Class to manage section cut result sets</summary>
    public class SAPResultsSetSectionCut : ResultSet
    {
        /// <summary>
        /// Parallel lists that share the index of the ids passed to the base constructor.
        /// </summary>
        public List<string> mCutNames, mCutTypes;
        public List<double> mF1, mF2, mF3, mM1, mM2, mM3;
        /// <summary>Constructor</summary>
        public SAPResultsSetSectionCut() { }
        /// <summary>Constructor</summary>
        /// <param name="ids">the list of section cut ids</param>
        /// <param name="cutNames">the list of section cut names</param>
        /// <param name="resultcase">result case</param>
        /// <param name="result">result type</param>
        /// <param name="unit">unit</param>
        /// <param name="cutTypes">the list of section cut types</param>
        public SAPResultsSetSectionCut(List<int> ids, List<string> cutNames, string resultcase, string result, string unit,
            List<string> cutTypes, List<double> f1, List<double> f2, List<double> f3, List<double> m1, List<double> m2, List<double> m3) : base(ids, resultcase, result, unit)
        {
            mCutNames = cutNames;
            mCutTypes = cutTypes;
            mF1 = f1; mF2 = f2; mF3 = f3; mM1 = m1; mM2 = m2; mM3 = m3;
        }
    }
    /// <summary>Class to manage section cut result set envelopes</summary>
    public class SAPResultsSetSectionCutEnvelope : ResultSet
    {
        public List<string> mCutNames, mCutTypes;
        /// <summary>
        /// The max and min lists are index-aligned with the ids and cut names, one entry per
        /// cut.
        /// </summary>
        public List<double> mF1Max, mF2Max, mF3Max, mM1Max, mM2Max, mM3Max, mF1Min, mF2Min, mF3Min, mM1Min, mM2Min, mM3Min;
        /// <summary>Constructor</summary>
        public SAPResultsSetSectionCutEnvelope() { }
        /// <summary>Constructor</summary>
        /// <param name="ids">the list of section cut ids</param>
        /// <param name="cutNames">the list of section cut names</param>
        /// <param name="resultcase">result case</param>
        /// <param name="result">result type</param>
        /// <param name="unit">unit</param>
        /// <param name="cutTypes">the list of section cut types</param>
        public SAPResultsSetSectionCutEnvelope(List<int> ids, List<string> cutNames, string resultcase, string result, string unit, List<string> cutTypes, 
            List<double> f1Max, List<double> f2Max, List<double> f3Max, List<double> m1Max, List<double> m2Max, List<double> m3Max,
            List<double> f1Min, List<double> f2Min, List<double> f3Min, List<double> m1Min, List<double> m2Min, List<double> m3Min) : base(ids, resultcase, result, unit)
        {
            mCutNames = cutNames;
            mCutTypes = cutTypes;
            mF1Max = f1Max; mF2Max = f2Max; mF3Max = f3Max; mM1Max = m1Max; mM2Max = m2Max; mM3Max = m3Max;
            mF1Min = f1Min; mF2Min = f2Min; mF3Min = f3Min; mM1Min = m1Min; mM2Min = m2Min; mM3Min = m3Min;
        }
    }
    /// <summary>Abstract class to manage section utilisation summaries</summary>
    public abstract partial class SAPResultsSetSectionUtilisationSummary : ResultSet
    {
        /// <summary>The list of corresponding design sections</summary>
        public List<string> mDesignSections = new List<string>();
        /// <summary>Constructor</summary>
        public SAPResultsSetSectionUtilisationSummary() { mUnit = "-"; }
        /// <summary>Constructor</summary>
        /// <param name="ids">the list of section cut ids</param>
        /// <param name="designSections">the list of corresponding design sections</param>
        /// <param name="unit">the unit of the result</param>
        /// <param name="result">The result name</param>
        public SAPResultsSetSectionUtilisationSummary(List<int> ids, List<string> designSections, string result, string unit) : base(ids, result, unit)
        {
            // The entries are copied rather than the caller's list being kept, so later changes to
            // the argument do not affect this summary. A null argument would throw here.
            mDesignSections.AddRange(designSections);
        }
    }
    /// <summary>Abstract class to manage frame utilisation summaries</summary>
    public abstract partial class SAPResultsSetFrameUtilisationSummary : SAPResultsSetSectionUtilisationSummary
    {
        /// <summary>Enumeration Ratio type</summary>
        public enum RatioType { PMM, Major_shear, Minor_shear, Major_beam_column_capacity_ratio, Minor_beam_column_capacity_ratio, Other };
        /// <summary>The maximum ratio</summary>
        public double mMax;
        /// <summary>The minimum ratio</summary>
        public double mMin;
        /// <summary>The list of ratio types corresponding to ids for past identified maximum ratio</summary>
        public List<string> mRatioType = new List<string>();
        /// <summary>The list of location corresponding to ids for past identified maximum ratio</summary>
        public List<double> mLocation = new List<double>();
        /// <summary>The list of ratios corresponding to ids</summary>
        public List<double> mRatio = new List<double>();
        /// <summary>The list of cases corresponding to ids for past identified maximum ratio</summary>
        public List<string> mCases = new List<string>();
        /// <summary>The list of error summaries corresponding to ids</summary>
        public List<string> mErrorSummaries = new List<string>();
        /// <summary>The list of warning summaries corresponding to ids</summary>
        public List<string> mWarningSummaries = new List<string>();
        /// <summary>Constructor</summary>
        protected SAPResultsSetFrameUtilisationSummary() : base() { }
    }
    /// <summary>Class to manage cold formed utilisation summaries</summary>
    public class SAPResultsSetColdFormedUtilisationSummary : SAPResultsSetFrameUtilisationSummary
    {
        /// <summary>Constructor</summary>
        public SAPResultsSetColdFormedUtilisationSummary() { mResult = "Cold Formed Utilisation Summary"; }
    }
    /// <summary>Class to manage steel utilisation summaries</summary>
    public class SAPResultsSetSteelUtilisationSummary : SAPResultsSetFrameUtilisationSummary
    {
        /// <summary>Constructor</summary>
        public SAPResultsSetSteelUtilisationSummary() { mResult = "Steel Utilisation Summary"; }
    }
}
