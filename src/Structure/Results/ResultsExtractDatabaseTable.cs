/*
 * Selects the given names for display, split into load cases and combinations by the parallel flag
 * list. It then reads the table for the group and unpacks the flat value array into keyed rows. If
 * the call fails or there are no fields, the result has no rows but still names the table and the
 * joined cases.
 */
using System.Collections.Generic;
using System.Linq;
using SAP2000v1;

namespace ZenviNia.Structure.Results
{
    // Query of a database table of the analysis program as displayed for the cases and
    // combinations given (by name) and the group given (all objects when none), all its fields.
    public class ResultsExtractDatabaseTable : ResultsExtract
    {
        internal string mTableKey, mGroup;
        internal List<string> mCases;
        internal List<bool> mCombos;

        public ResultsExtractDatabaseTable(string tableKey, List<string> cases, List<bool> combos, string group, StructureAnalysisModel mb) : base(new List<int>(), 0, false, mb)
        {
            mTableKey = tableKey;
            mCases = cases ?? new List<string>();
            mCombos = combos ?? new List<bool>();
            mGroup = group ?? "";
        }
        internal override object GetPlaceholderResult(cSapModel model, string unit, string loadcase)
        {
            SAPDatabaseTableResult r = new SAPDatabaseTableResult { mResult = mTableKey, mCase = string.Join(",", mCases) };
            // A name counts as a combination only when its flag exists and is true, e.g. names A,
            // B, C with flags false, true give cases A, C and combination B.
            string[] cases = mCases.Where((x, i) => i >= mCombos.Count || !mCombos[i]).ToArray(), combos = mCases.Where((x, i) => i < mCombos.Count && mCombos[i]).ToArray();
            // With no names, the display selection is left as the program holds it.
            if (mCases.Count > 0)
            {
                model.DatabaseTables.SetLoadCasesSelectedForDisplay(ref cases);
                model.DatabaseTables.SetLoadCombinationsSelectedForDisplay(ref combos);
            }
            int version = 0, n = 0;
            string[] want = new string[0], fields = new string[0], data = new string[0];
            if (model.DatabaseTables.GetTableForDisplayArray(mTableKey, ref want, mGroup == "" ? "All" : mGroup, ref version, ref fields, ref n, ref data) != 0 || fields.Length == 0)
                return r;
            List<string> keys = fields.ToList();
            // Values come row after row, so row i takes keys.Count values starting at i *
            // keys.Count; with three fields, row 2 reads entries 6 to 8.
            for (int i = 0; i < n; i++)
                r.mRows.Add(new SAPDatabaseTableResult.Row(keys, data.Skip(i * keys.Count).Take(keys.Count).ToList()));
            return r;
        }
    }
}
