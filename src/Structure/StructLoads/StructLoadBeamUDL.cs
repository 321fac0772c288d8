using Rhino.Geometry;
using SAP2000v1;
using ZenviNia.Ifc;

namespace ZenviNia.Structure.StructLoads
{
    // A uniform load over the whole length of a frame.
    public class StructLoadBeamUDL : StructLoad
    {
        internal AxisReference mAxisRef;
        internal bool mProjected;
        internal DIRECTION mDir;
        internal double mLoad;

        public StructLoadBeamUDL(int frameId, StructLoadCase lc, AxisReference axis, bool projected, DIRECTION dir, double load) : base(lc == null ? 0 : lc.mId, frameId)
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
        // A linear action (constant along the curve) with the linear force in N/m (or moment in N m/m) on the
        // frame's curve member.
        internal override IfcStructuralActivity CreateIfcLoad(IfcStructuralAnalysisModel sam, IfcStructuralLoadGroup group)
        {
            IfcStructuralMember member = Frame == null ? null : Frame.mIfcMember;
            if (member == null || member.Database != sam.Database)
                return null;
            double[] c = IfcComponents(mDir, mLoad * 1000);
            IfcStructuralLoadLinearForce force = new IfcStructuralLoadLinearForce(sam.Database) { LinearForce = new Vector3d(c[0], c[1], c[2]), LinearMoment = new Vector3d(c[3], c[4], c[5]) };
            return new IfcStructuralLinearAction(group, member, force, IfcGlobal(mAxisRef, mDir), mProjected || mAxisRef == AxisReference.PROJECTED);
        }
    }
}
