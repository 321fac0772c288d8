/*
 * A loop corner known by a 3D point or a 2D parameter, with its nature.
 */
using Rhino.Geometry;

namespace ZenviNia.Geometry
{
	public class LoopVertex
	{
		public Point3d Point;
		public Point2d Parameter;
		public Nature Nature;
		public LoopVertex(Point3d point)
		{
			Point = point;
		}
		public LoopVertex(Point2d parameter)
		{
			Parameter = parameter;
		}
	}
}
