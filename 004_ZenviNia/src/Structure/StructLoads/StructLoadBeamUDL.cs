using SAP2000v1;

namespace ZenviNia.Structure.StructLoads
{
    // A uniform load over the whole length of a frame.
    public class StructLoadBeamUDL : StructLoad
    {
        internal AxisReference mAxisRef;
        internal bool mProjected;
        internal DIRECTION mDir;
        internal double mLoad;

        public StructLoadBeamUDL(int frameId, StructLoadCase lc, AxisReference axis, bool projected, DIRECTION dir, double load) : base(lc == null ? 0 : lc.cyc, frameId)
        {
            mAxisRef = axis;
            mProjected = projected;
            mDir = dir;
            mLoad = load;
        }
        internal double getLoad(double factor) { return mLoad * factor; }
        internal StructObj Element() { return Frame; }
        internal override bool ApplyToModel(cSapModel model, double scale, double unitFactor)
        {
            if (Frame == null) return false;
            int myType, code;
            string csys;
            FrameDirection(mAxisRef, mProjected, mDir, out myType, out code, out csys);
            // Line loads are held in kN/m (N/mm); unitFactor scales newtons.
            double v = mLoad * 1000 * unitFactor / scale * (myType == 2 ? scale : 1);
            return model.FrameObj.SetLoadDistributed(Frame.Name, LoadCaseName, myType, code, 0, 1, v, v, csys, true, false, eItemType.Objects) == 0;
        }
    }
}
