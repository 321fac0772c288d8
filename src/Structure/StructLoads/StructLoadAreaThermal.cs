using SAP2000v1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.StructLoads
{
    // A temperature load on an area: a uniform change or a gradient through the thickness.
    public class StructLoadAreaThermal : StructLoad
    {
        internal double mLoad;
        internal bool mGradient;

        public StructLoadAreaThermal(int loadCase, int areaId, double load, bool gradient) : base(loadCase, areaId)
        {
            mLoad = load;
            mGradient = gradient;
        }
        internal override bool ApplyToModel(cSapModel model, double scale, double unitFactor)
        {
            SAPArea area = Area;
            if (area == null) return false;
            // Type 1 is a temperature change, type 3 a gradient (per length) through the thickness.
            return model.AreaObj.SetLoadTemperature(area.Name, LoadCaseName, mGradient ? 3 : 1, mGradient ? mLoad / scale : mLoad, "", false, eItemType.Objects) == 0;
        }
    }
}
