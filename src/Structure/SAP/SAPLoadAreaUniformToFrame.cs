using SAP2000v1;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.SAP
{
    // Uniform pressure on an area element carried to the frames around it, one or two way,
    // along a direction in global or local axes, optionally projected.
    public class SAPLoadAreaUniformToFrame : SAPLoadAreaUniform
    {
        internal bool mTwoWay;

        public SAPLoadAreaUniformToFrame(int area, int loadCase, double load, AxisReference axis, bool twoWay, bool projected, CARTAXIS dir) : base(area, loadCase, load, axis, projected, dir)
        {
            mTwoWay = twoWay;
        }
        // The pressure is scaled like a uniform area load.
        internal override bool ApplyToModel(cSapModel model, double scale, double unitFactor)
        {
            SAPArea area = Area;
            if (area == null)
                return false;
            FrameDirection(mAxisRef, mProjected, mDir, out int myType, out int code, out string csys);
            return model.AreaObj.SetLoadUniformToFrame(area.Name, LoadCaseName, mLoad * unitFactor / scale / scale, code, mTwoWay ? 2 : 1, true, csys, StructObj.ObjectItemType) == 0;
        }
    }
}
