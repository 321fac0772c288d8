using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Rows of a database table read from the analysis program; mResult names the table.
    /// </summary>
    public class SAPDatabaseTableResult : ResultSet
    {
        /// <summary>
        /// One table row: its values by field key, in field order.
        /// </summary>
        public class Row
        {
            internal List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();

            public Row() { }
            internal Row(List<string> keys, List<string> values)
            {
                for (int i = 0; i < keys.Count; i++)
                    mFields.Add(new KeyValuePair<string, string>(keys[i], i < values.Count ? values[i] : ""));
            }
            public List<string> FieldKeys() { return mFields.Select(x => x.Key).ToList(); }
            public List<string> Results() { return mFields.Select(x => x.Value).ToList(); }
        }
        public List<Row> mRows = new List<Row>();

        public SAPDatabaseTableResult() { }
    }
}
