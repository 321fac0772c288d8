using Rhino.Geometry;
using SAP2000v1;

namespace ZenviNia.Structure.StructLoads
{
    // A force and a moment on a node, in global axes unless mGlobal is cleared.
    public class StructLoadNode : StructLoad
    {
        internal Vector3d mForce, mMoment;
        internal bool mGlobal = true;

        public StructLoadNode(int loadCase, int nodeId, Vector3d force, Vector3d moment) : base(loadCase, nodeId)
        {
            mForce = force;
            mMoment = moment;
        }
        internal override bool ApplyToModel(cSapModel model, double scale, double unitFactor)
        {
            string name = NodeName;
            if (name == "") return false;
            double m = unitFactor * scale;
            double[] v = { mForce.X * unitFactor, mForce.Y * unitFactor, mForce.Z * unitFactor, mMoment.X * m, mMoment.Y * m, mMoment.Z * m };
            return model.PointObj.SetLoadForce(name, LoadCaseName, ref v, false, mGlobal ? "Global" : "Local", eItemType.Objects) == 0;
        }
    }
}
