using SAP2000v1;

namespace ZenviNia.Structure.StructLoads
{
    // A load varying linearly between two points of a frame. A negative position is a ratio of
    // the length (-0.5 is mid-span); others are distances.
    public class StructLoadBeamPatch : StructLoad
    {
        internal AxisReference mAxisRef;
        internal bool mProjected;
        internal DIRECTION mDir;
        internal double mPos1, mLoad1, mPos2, mLoad2;

        public StructLoadBeamPatch(int loadCase, int frameId, AxisReference axis, bool projected, DIRECTION dir, double pos1, double load1, double pos2, double load2) : base(loadCase, frameId)
        {
            mAxisRef = axis;
            mProjected = projected;
            mDir = dir;
            mPos1 = pos1;
            mLoad1 = load1;
            mPos2 = pos2;
            mLoad2 = load2;
        }
        internal override bool ApplyToModel(cSapModel model, double scale, double unitFactor)
        {
            if (Frame == null) return false;
            int myType, code;
            string csys;
            FrameDirection(mAxisRef, mProjected, mDir, out myType, out code, out csys);
            // Line loads are held in kN/m (N/mm); unitFactor scales newtons.
            double f = 1000 * unitFactor / scale * (myType == 2 ? scale : 1);
            // Both ends must be given the same way; a relative start makes both relative, as does
            // a relative end after a start of 0.
            bool rel = mPos1 < 0 || mPos1 == 0 && mPos2 < 0;
            double d1 = rel ? -mPos1 : mPos1 * scale, d2 = rel ? System.Math.Abs(mPos2) : mPos2 * scale;
            return model.FrameObj.SetLoadDistributed(Frame.Name, LoadCaseName, myType, code, d1, d2, mLoad1 * f, mLoad2 * f, csys, rel, false, eItemType.Objects) == 0;
        }
    }
}
