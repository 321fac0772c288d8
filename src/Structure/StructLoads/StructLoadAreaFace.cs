using SAP2000v1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.StructLoads
{
    // A surface pressure on the top or bottom face of an area object.
    public class StructLoadAreaFace : StructLoad2DFace
    {
        public StructLoadAreaFace(int areaId, int loadCase, double value, AreaFace face, string jointPattern) : base(areaId, loadCase, value, face, jointPattern) { }
        internal override bool ApplyToModel(cSapModel model, double scale, double unitFactor)
        {
            SAPArea area = Area;
            if (area == null) return false;
            // The program numbers the bottom face -1 and the top face -2.
            int face = mFace == AreaFace.Top ? -2 : -1;
            return model.AreaObj.SetLoadSurfacePressure(area.Name, LoadCaseName, face, mValue * unitFactor / (scale * scale), mJointPattern, false, eItemType.Objects) == 0;
        }
    }
}
