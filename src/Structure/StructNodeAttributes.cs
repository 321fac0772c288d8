using Rhino.Geometry;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Attributes given to a node when it is created or found: name, lowest id, merge number,
    /// local axis, restraint, spring support and point mass.
    /// </summary>
    public class StructNodeAttributes
    {
        public string Name = "";
        public int mLowID = 1;
        public int mMerge = 0;
        public Plane mPlane = Plane.Unset;
        public StructNodeRestraint Restraint;
        public StructNodeSupport SupportStiffness;
        public bool mLocalAxisSupport;
        public SAPPointMass PointMass;
        public StructNodeAttributes() { }
    }
}
