using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Storey of the building: a name and an elevation.
    /// </summary>
    public class BuildingStory : StructObj
    {
        internal double mElevation;
        public BuildingStory() { }
        public BuildingStory(int id, string name, double elevation) : base(id, name)
        {
            mElevation = elevation;
        }
        /// <summary>
        /// Horizontal plane at the storey's elevation.
        /// </summary>
        internal Plane getPlane()
        {
            return new Plane(new Point3d(0, 0, mElevation), Vector3d.ZAxis);
        }
        public override string ToString()
        {
            return "Story " + m_Name + " z=" + mElevation.ToString(ggBasic.ni);
        }
    }
}
