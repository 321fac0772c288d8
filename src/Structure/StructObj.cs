using System.Collections.Generic;
using System.Drawing;
using SAP2000v1;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Base of every object held by a model: an id, a name (the name the analysis program knows
    /// it by), a status and the model it belongs to.
    /// </summary>
    public class StructObj
    {
        public enum STATUS
        {
            UNDEFINED,
            NEW,
            ACTIVE,
            EXTERNAL,
            DELETED,
            Created
        }
        internal static eItemType GroupItemType = eItemType.Group;
        internal static eItemType GG_RESERVED = eItemType.Objects;
        internal static eItemType DefaultItemType = eItemType.Objects;
        internal static eItemType ObjectItemType = eItemType.Objects;
        internal static string SAP_RGRID = "ALL";

        internal int mId;
        internal string m_Name = "";
        internal string m_SapNameToRename = "";
        /// <summary>
        /// Name the analysis program holds the object under, once known.
        /// </summary>
        internal string m_AnalyticalName = "";
        internal STATUS Status = STATUS.NEW;
        internal Color m_Color = Color.Empty;
        internal StructureAnalysisModel m_Model;
        private System.Guid mGuid = System.Guid.Empty;

        public StructObj() { }
        public StructObj(int id, string name)
        {
            mId = id;
            m_Name = name;
        }

        public int ID { get { return mId; } set { mId = value; } }
        public int Id { get { return mId; } set { mId = value; } }
        public int Index { get { return mId; } set { mId = value; } }
        /// <summary>
        /// Id of the object drawn for this one in the document.
        /// </summary>
        public System.Guid Guid { get { return mGuid; } set { mGuid = value; } }
        public string Name { get { return m_Name; } set { m_Name = value; } }
        public Color Color { get { return m_Color; } set { m_Color = value; } }
        internal string mName { get { return m_Name; } set { m_Name = value; } }
        internal string Label { get { return m_Name; } }
        /// <summary>
        /// The name the analysis program holds the object under (its own name while none is
        /// known). A name other than the object's own is also left in m_SapNameToRename, so the
        /// next bake renames it there.
        /// </summary>
        internal string SapName
        {
            get { return string.IsNullOrEmpty(m_AnalyticalName) ? m_Name : m_AnalyticalName; }
            set
            {
                m_AnalyticalName = value;
                m_SapNameToRename = value == m_Name ? "" : value;
            }
        }
        internal StructureAnalysisModel mStructureModel { get { return m_Model; } set { m_Model = value; } }

        /// <summary>
        /// Splits a record of the model text into its fields.
        /// </summary>
        internal static List<string> getFields(string str)
        {
            return ElementParser.splitFields(str);
        }

        public override string ToString()
        {
            return m_Name;
        }
    }
}
