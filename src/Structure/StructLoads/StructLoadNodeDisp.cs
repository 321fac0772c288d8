/*
 * Imposes a node displacement in global axes: translations are multiplied by scale into model
 * lengths, rotations pass unchanged, and a zero return from SetLoadDispl is the success flag.
 */
using Rhino.Geometry;
using SAP2000v1;

namespace ZenviNia.Structure.StructLoads
{
    // An imposed displacement and rotation of a node, in global axes.
    public class StructLoadNodeDisp : StructLoad
    {
        internal Vector3d mDisplacement, mRotation;

        public StructLoadNodeDisp(int nodeId, int loadCase, Vector3d displacement, Vector3d rotation) : base(loadCase, nodeId)
        {
            mDisplacement = displacement;
            mRotation = rotation;
        }
        internal override bool ApplyToModel(cSapModel model, double scale, double unitFactor)
        {
            string name = NodeName;
            // A node with no name in the program cannot be loaded, so the load reports failure.
            if (name == "") return false;
            double[] v = { mDisplacement.X * scale, mDisplacement.Y * scale, mDisplacement.Z * scale, mRotation.X, mRotation.Y, mRotation.Z };
            return model.PointObj.SetLoadDispl(name, LoadCaseName, ref v, false, "Global", eItemType.Objects) == 0;
        }
    }
}
