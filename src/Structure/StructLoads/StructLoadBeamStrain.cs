using SAP2000v1;

namespace ZenviNia.Structure.StructLoads
{
    // An imposed strain on a frame in one of its six degrees of freedom.
    public class StructLoadBeamStrain : StructLoad
    {
        internal double mLoad;
        internal DIRECTION mDir;

        public StructLoadBeamStrain(int loadCase, int frameId, double load, DIRECTION dir) : base(loadCase, frameId)
        {
            mLoad = load;
            mDir = dir;
        }
        internal override bool ApplyToModel(cSapModel model, double scale, double unitFactor)
        {
            if (Frame == null || (int)mDir > 5) return false;
            // Axial and shear strains have no unit; curvatures are per length.
            double v = (int)mDir < 3 ? mLoad : mLoad / scale;
            return model.FrameObj.SetLoadStrain(Frame.Name, LoadCaseName, (int)mDir + 1, v, false, "", eItemType.Objects) == 0;
        }
    }
}
