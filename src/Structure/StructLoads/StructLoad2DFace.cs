using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.StructLoads
{
    // A pressure on a face of an area element, optionally scaled by a joint pattern.
    public class StructLoad2DFace : StructLoad
    {
        internal AreaFace mFace;
        internal double mValue;
        internal string mJointPattern = "";

        public StructLoad2DFace() { }
        public StructLoad2DFace(int areaId, int loadCase, double value, AreaFace face, string jointPattern) : base(loadCase, areaId)
        {
            mValue = value;
            mFace = face;
            mJointPattern = jointPattern ?? "";
        }
    }
}
