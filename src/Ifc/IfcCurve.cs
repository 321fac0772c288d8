using System;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Geometry;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcCurve : IfcGeometricRepresentationItem
	{
		protected IfcCurve() : base() { }
		protected IfcCurve(DatabaseIfc db) : base(db) { }
		internal abstract Curve curve(double tol);
		// The curve as a polyline within tol; its points are shared through points when given (it
		// holds point step ids).
		internal static IfcCurve convert(DatabaseIfc db, Curve c, double tol, double angTol, NodeOctree points)
		{
			return new IfcPolyline(PlaneTools.ToPolyline(c, tol, tol, 0, 1, angTol).Select(p =>
			{
				TreeNode<int, PointLocation> node = points == null ? null : points.nearestSearchPoint(p);
				if (node != null)
					return db[node.data] as IfcCartesianPoint;
				IfcCartesianPoint cp = new IfcCartesianPoint(db, p);
				if (points != null)
					points.addPoint(cp.StepId, p);
				return cp;
			}).ToList());
		}
	}
}
