using System.Collections.Generic;

namespace ZenviNia.Structure
{
    /// <summary>
    /// One row of a table of the analysis program: field values by field name. A field never
    /// set reads as an empty string.
    /// </summary>
    public class TableRecord
    {
        internal Dictionary<string, string> mFields = new Dictionary<string, string>();
        internal List<string> mOrder = new List<string>();

        public string this[string field]
        {
            get
            {
                string v;
                return mFields.TryGetValue(field, out v) ? v : "";
            }
            set
            {
                if (!mFields.ContainsKey(field))
                    mOrder.Add(field);
                mFields[field] = value;
            }
        }
    }
}
