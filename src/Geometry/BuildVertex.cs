/*
 * A point with the id under which vertex maps store it.
 */
using Rhino.Geometry;

namespace ZenviNia.Geometry
{
	public class BuildVertex
	{
		public int Id;
		public Point3d Point;
		public BuildVertex(int id, Point3d point)
		{
			Id = id;
			Point = point;
		}
	}
}
