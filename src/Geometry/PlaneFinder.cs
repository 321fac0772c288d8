/*
 * Fits a plane to a Brep face's outer loop. Each trim's edge is turned into a polyline and
 * reversed where the trim runs against it. The plane is then flipped to agree with the face's
 * normal at the middle of its domain.
 */
using System;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Geometry
{
	public static class PlaneFinder
	{
		// The plane of a face that is flat within deviation, facing as the face does, else Plane.Unset.
		public static Plane FindPlane(BrepFace face, double deviation, double tol)
		{
			if (face.OuterLoop == null || !face.IsPlanar(deviation))
				return Plane.Unset;
			Polyline pl = new Polyline();
			foreach (BrepTrim trim in face.OuterLoop.Trims)
			{
				Polyline pts = trim.Edge == null ? null : PlaneTools.ToPolyline(trim.Edge, deviation, tol, 0, 1, 0);
				if (pts != null)
					pl.AddRange(trim.IsReversed() ? pts.Reverse<Point3d>() : pts);
			}
			Plane plane = PlaneTools.FitPlane(pl, deviation);
			if (!plane.IsValid)
				return plane;
			Interval u = face.Domain(0), v = face.Domain(1);
			Vector3d normal = face.NormalAt(u.Mid, v.Mid);
			// A reversed face points against its surface's normal.
			if (face.OrientationIsReversed)
				normal = -normal;
			if (normal * plane.Normal < 0)
				plane.Flip();
			return plane;
		}
	}
}
