/*
 * Sends a concentrated frame load to the analysis program: FrameDirection turns axis, projection
 * and direction into a load type, direction code and coordinate system, then position and value
 * are scaled and passed to SetLoadPoint, whose zero return means success.
 */
using SAP2000v1;

namespace ZenviNia.Structure.StructLoads
{
    // A concentrated load on a frame. A negative position is a ratio of the length; others are
    // distances.
    public class StructLoadBeamPoint : StructLoad
    {
        internal AxisReference mAxisRef;
        internal bool mProjected;
        internal DIRECTION mDir;
        internal double mPos, mLoad;

        public StructLoadBeamPoint(int loadCase, int frameId, AxisReference axis, bool projected, DIRECTION dir, double pos, double load) : base(loadCase, frameId)
        {
            mAxisRef = axis;
            mProjected = projected;
            mDir = dir;
            mPos = pos;
            mLoad = load;
        }
        internal override bool ApplyToModel(cSapModel model, double scale, double unitFactor)
        {
            if (Frame == null) return false;
            int myType, code;
            string csys;
            FrameDirection(mAxisRef, mProjected, mDir, out myType, out code, out csys);
            // Position -0.25 sends a relative distance of 0.25; position 2 with scale 1000 sends
            // 2000.
            bool rel = mPos < 0;
            return model.FrameObj.SetLoadPoint(Frame.Name, LoadCaseName, myType, code, rel ? -mPos : mPos * scale, mLoad * unitFactor * (myType == 2 ? scale : 1), csys, rel, false, eItemType.Objects) == 0;
        }
    }
}
