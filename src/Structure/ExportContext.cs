using System.Collections.Generic;
using System.Linq;
using SAP2000v1;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Edits one table of the analysis program: the rows already there (after LoadExisting) and
    /// the records added here (mAddedRows). Commit writes the whole table back; with apply set,
    /// every table edited on the model so far is applied at once.
    /// </summary>
    public class ExportContext
    {
        public class ExportOptions
        {
        }

        private static HashSet<cSapModel> sPending = new HashSet<cSapModel>();
        internal cSapModel mModel;
        internal string TableKey;
        internal string[] Schema;
        internal List<TableRecord> mAddedRows = new List<TableRecord>();
        internal List<TableRecord> mRows = new List<TableRecord>();
        internal bool mLoaded;
        private int mVersion;
        private bool mActive = true;

        public ExportContext(cSapModel model, string tableKey)
        {
            mModel = model;
            TableKey = tableKey;
        }

        internal string TableName { get { return TableKey; } }

        /// <summary>
        /// Applies the table edits still pending on the model, so tables read next are current.
        /// </summary>
        internal static void Prepare(cSapModel model)
        {
            if (sPending.Remove(model))
                applyEdits(model);
        }
        private static bool applyEdits(cSapModel model)
        {
            int fatal = 0, errors = 0, warnings = 0, infos = 0;
            string log = "";
            return model.DatabaseTables.ApplyEditedTables(false, ref fatal, ref errors, ref warnings, ref infos, ref log) == 0 && fatal == 0;
        }

        /// <summary>
        /// An inactive context leaves its table untouched on Commit.
        /// </summary>
        internal void SetActive(bool active) { mActive = active; }

        internal TableRecord AddRecord()
        {
            TableRecord r = new TableRecord();
            mAddedRows.Add(r);
            return r;
        }
        internal TableRecord AddRow() { return AddRecord(); }

        internal void Clear()
        {
            mAddedRows.Clear();
            mRows.Clear();
            mLoaded = false;
        }
        internal void ClearRows() { mAddedRows.Clear(); }

        /// <summary>
        /// Reads the rows the table holds now.
        /// </summary>
        internal bool LoadExisting()
        {
            string[] fields = new string[0], data = new string[0];
            int n = 0;
            mRows.Clear();
            mLoaded = true;
            if (mModel.DatabaseTables.GetTableForEditingArray(TableKey, "", ref mVersion, ref fields, ref n, ref data) != 0 || fields == null || fields.Length == 0)
                return false;
            for (int i = 0; i < n && (i + 1) * fields.Length <= data.Length; i++)
            {
                TableRecord r = new TableRecord();
                for (int j = 0; j < fields.Length; j++)
                    r[fields[j]] = data[i * fields.Length + j];
                mRows.Add(r);
            }
            return true;
        }

        private IEnumerable<TableRecord> all { get { return mRows.Concat(mAddedRows); } }
        /// <summary>
        /// The handle of a field, as RemoveRows and the wind bakers take it.
        /// </summary>
        internal string GetField(string name) { return name; }
        internal TableRecord FindRow(string field, string value)
        {
            return all.FirstOrDefault(r => r[field] == value);
        }
        /// <summary>
        /// The row whose field holds value, or a new record with that value.
        /// </summary>
        internal TableRecord FindOrAddRow(string field, string value)
        {
            TableRecord r = FindRow(field, value);
            if (r == null)
            {
                r = AddRecord();
                r[field] = value;
            }
            return r;
        }
        internal void RemoveRows(string field, ICollection<string> values)
        {
            mRows.RemoveAll(r => values.Contains(r[field]));
            mAddedRows.RemoveAll(r => values.Contains(r[field]));
        }

        /// <summary>
        /// Writes the table (its fields in Schema order when set, else in the order first used).
        /// </summary>
        internal bool Commit(bool apply)
        {
            bool ok = true;
            if (mActive)
            {
                List<TableRecord> rows = all.ToList();
                string[] fields = Schema ?? rows.SelectMany(r => r.mOrder).Distinct().ToArray();
                string[] data = rows.SelectMany(r => fields.Select(f => r[f])).ToArray();
                ok = mModel.DatabaseTables.SetTableForEditingArray(TableKey, ref mVersion, ref fields, rows.Count, ref data) == 0;
                sPending.Add(mModel);
            }
            if (apply && sPending.Remove(mModel))
                ok &= applyEdits(mModel);
            return ok;
        }
        internal bool Apply(bool apply) { return Commit(apply); }
    }
}
