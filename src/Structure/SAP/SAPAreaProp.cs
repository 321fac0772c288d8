using SAP2000v1;
using ZenviNia.Structure.Props;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Area section property: the material it uses and its thickness.
    /// </summary>
    public class SAPAreaProp : Struct2DProp
    {
        internal int mMatIndex = 0;
        internal double mMaterialAngle = 0;

        public SAPAreaProp() { }
        internal SAPAreaProp(int id, string name)
        {
            mId = id;
            Name = name;
        }
        /// <summary>
        /// Material name: the indexed material when there is one, otherwise the name given.
        /// </summary>
        internal string MaterialName()
        {
            if (mMatIndex > 0 && m_Model != null)
            {
                StructMaterial m = m_Model.AnalysisData.mStructMaterials[mMatIndex];
                if (m != null)
                    return m.Name;
            }
            return mMaterial;
        }
        internal virtual bool AddToModel(cSapModel sap, double scale, double unit)
        {
            return false;
        }
    }
}
