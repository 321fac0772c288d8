using SAP2000v1;

namespace ZenviNia.Structure.StructLoads
{
    // A temperature load on a frame: a uniform change, or a gradient across the section.
    public class StructLoadBeamTemp : StructLoad
    {
        public enum TYPE { UNIFORM, AXIAL, LENGTH, bar, BENDINGMINOR, BENDINGMAJOR }
        internal TYPE mType;
        internal double mLoad;

        public StructLoadBeamTemp(int loadCase, int frameId, double load, TYPE type) : base(loadCase, frameId)
        {
            mLoad = load;
            mType = type;
        }
        internal override bool ApplyToModel(cSapModel model, double scale, double unitFactor)
        {
            if (Frame == null) return false;
            // 1 is a uniform change; 2 and 3 are gradients along local 2 and local 3, per length.
            int myType = mType == TYPE.BENDINGMINOR ? 2 : mType == TYPE.BENDINGMAJOR ? 3 : 1;
            return model.FrameObj.SetLoadTemperature(Frame.Name, LoadCaseName, myType, myType == 1 ? mLoad : mLoad / scale, "", false, eItemType.Objects) == 0;
        }
    }
}
