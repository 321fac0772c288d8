using SAP2000v1;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.SAP
{
    // Wind pressure on an area element of a wind load pattern by its pressure coefficient: on a
    // windward face it varies over the height, on any other it is constant.
    public class SAPLoadAreaWindPressure : StructLoad
    {
        internal bool mWindward;
        internal double mCp;

        public SAPLoadAreaWindPressure(int area, int loadCase, bool windward, double cp) : base(loadCase, area)
        {
            mWindward = windward;
            mCp = cp;
        }
        internal override bool ApplyToModel(cSapModel model, double scale, double unitFactor)
        {
            SAPArea area = Area;
            return area != null && model.AreaObj.SetLoadWindPressure(area.Name, LoadCaseName, mWindward ? 1 : 2, mCp, StructObj.ObjectItemType) == 0;
        }
    }
}
