using SAP2000v1;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.SAP
{
    // Target axial force of a frame element at a relative distance along it.
    public class SAPLoadBeamTargetForce : StructLoad
    {
        internal double mForce, mRelativeDistance;

        public SAPLoadBeamTargetForce(int frame, int loadCase, double force, double relativeDistance) : base(loadCase, frame)
        {
            mForce = force;
            mRelativeDistance = relativeDistance;
        }
        // The force is scaled by the unit factor; a cable takes its axial target force through the cable object.
        internal override bool ApplyToModel(cSapModel model, double scale, double unitFactor)
        {
            SAPFrame frame = Frame;
            if (frame == null)
                return false;
            if (frame is SAPCable)
                return model.CableObj.SetLoadTargetForce(frame.Name, LoadCaseName, mForce * unitFactor, mRelativeDistance, StructObj.ObjectItemType) == 0;
            bool[] dof = { true, false, false, false, false, false };
            double[] f = { mForce * unitFactor, 0, 0, 0, 0, 0 }, rd = { mRelativeDistance, 0, 0, 0, 0, 0 };
            return model.FrameObj.SetLoadTargetForce(frame.Name, LoadCaseName, ref dof, ref f, ref rd, StructObj.ObjectItemType) == 0;
        }
    }
}
