/*
 * Wraps a location so tree nodes can carry it as their point.
 */
using Rhino.Geometry;

namespace ZenviNia.Geometry
{
    public class PointLocation
    {
        public Point3d Location;
        public PointLocation(Point3d location)
        {
            Location = location;
        }
    }
}
