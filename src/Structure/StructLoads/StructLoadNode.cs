using Rhino.Geometry;
using SAP2000v1;
using ZenviNia.Ifc;

namespace ZenviNia.Structure.StructLoads
{
    // A force and a moment on a node, in global axes unless mGlobal is cleared.
    public class StructLoadNode : StructLoad
    {
        internal Vector3d mForce, mMoment;
        internal bool mGlobal = true;

        public StructLoadNode(int loadCase, int nodeId, Vector3d force, Vector3d moment) : base(loadCase, nodeId)
        {
            // A part left unset (Vector3d.Unset) is zero.
            mForce = force.IsValid ? force : Vector3d.Zero;
            mMoment = moment.IsValid ? moment : Vector3d.Zero;
        }
        internal override bool ApplyToModel(cSapModel model, double scale, double unitFactor)
        {
            string name = NodeName;
            if (name == "") return false;
            double m = unitFactor * scale;
            double[] v = { mForce.X * unitFactor, mForce.Y * unitFactor, mForce.Z * unitFactor, mMoment.X * m, mMoment.Y * m, mMoment.Z * m };
            return model.PointObj.SetLoadForce(name, LoadCaseName, ref v, false, mGlobal ? "Global" : "Local", eItemType.Objects) == 0;
        }
        // A point action with the force (N) and moment (N m) on the node's point connection.
        internal override IfcStructuralActivity CreateIfcLoad(IfcStructuralAnalysisModel sam, IfcStructuralLoadGroup group)
        {
            SapNode n = Model == null ? null : Model.AnalysisData.mSapNodes[mAppliedTo];
            if (n == null || n.mIfcConnection == null || n.mIfcConnection.Database != sam.Database)
                return null;
            return new IfcStructuralPointAction(group, n.mIfcConnection, new IfcStructuralLoadSingleForce(sam.Database) { Force = mForce, Moment = mMoment }, mGlobal);
        }
    }
}
