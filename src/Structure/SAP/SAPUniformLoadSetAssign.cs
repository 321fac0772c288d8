using SAP2000v1;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Assignment of a named uniform load set to an area element; it has no load group of its own.
    /// </summary>
    public class SAPUniformLoadSetAssign : StructLoad
    {
        internal string mLoadSet = "";

        public SAPUniformLoadSetAssign(int area, int loadCase, string loadSet) : base(loadCase, area)
        {
            mLoadSet = loadSet;
        }
        internal override bool ApplyToModel(cSapModel model, double scale, double unitFactor)
        {
            SAPArea area = Area;
            return area != null && model.AreaObj.SetLoadUniformLoadSet(area.Name, mLoadSet, true, StructObj.ObjectItemType) == 0;
        }
    }
}
