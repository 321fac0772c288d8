using System;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Geometry
{
	public static class PlaneTools
	{
		// The plane of the points when each lies within tol of it, else Plane.Unset.
		public static Plane FitPlane(Polyline pl, double tol)
		{
			Plane plane = BestFitPlane(pl, tol, -1);
			if (plane.IsValid && pl.Any(x => Math.Abs(plane.DistanceTo(x)) > tol))
				return Plane.Unset;
			return plane;
		}
		// The normal is Newell's, so it follows the winding of the polygon; the origin is the point at
		// originIndex, or the centroid when that is negative.
		public static Plane BestFitPlane(Polyline pl, double tol, int originIndex)
		{
			if (pl == null || pl.Count < 3)
				return Plane.Unset;
			int count = pl[0].DistanceTo(pl[pl.Count - 1]) <= tol ? pl.Count - 1 : pl.Count;
			Point3d c = Point3d.Origin;
			for (int i = 0; i < count; i++)
				c += pl[i];
			c = c * (1.0 / count);
			Vector3d n = Vector3d.Zero;
			for (int i = 0; i < count; i++)
				n += Vector3d.CrossProduct(pl[i] - c, pl[(i + 1) % count] - c);
			if (n.Length <= tol * tol)
				return Plane.Unset;
			return new Plane(originIndex < 0 ? c : pl[originIndex], n);
		}
		// Pieces of the curve between which it deviates from the chord by no more than deviation, or
		// turns by no more than angTol; a curve starts as mode + 1 spans. Points closer than
		// shortLineLength (at least tol) to the previous point are dropped, the ends kept.
		public static Polyline ToPolyline(Curve c, double deviation, double tol, double shortLineLength, int mode, double angTol)
		{
			Polyline pts;
			if (!c.TryGetPolyline(out pts))
			{
				Interval d = c.Domain;
				int spans = Math.Max(1, mode + 1);
				pts = new Polyline { c.PointAt(d.Min) };
				for (int i = 0; i < spans; i++)
					subdivide(c, d.Min + (d.Max - d.Min) * i / spans, d.Min + (d.Max - d.Min) * (i + 1) / spans, pts, deviation, angTol, 12);
			}
			double min = Math.Max(tol, shortLineLength);
			Polyline pl = new Polyline { pts[0] };
			for (int i = 1; i < pts.Count; i++)
			{
				if (pts[i].DistanceTo(pl[pl.Count - 1]) > min)
					pl.Add(pts[i]);
				else if (i == pts.Count - 1)
				{
					if (pl.Count > 1)
						pl.RemoveAt(pl.Count - 1);
					pl.Add(pts[i]);
				}
			}
			return pl.Count < 2 ? null : pl;
		}
		private static void subdivide(Curve c, double t0, double t1, Polyline pl, double deviation, double angTol, int depth)
		{
			Point3d p0 = c.PointAt(t0), p1 = c.PointAt(t1), pm = c.PointAt((t0 + t1) / 2);
			double turn = BasicOpenNurbs.calcAngleBetweenVectors(pm - p0, p1 - pm);
			if (depth > 0 && new Line(p0, p1).DistanceTo(pm, true) > deviation && turn > angTol)
			{
				subdivide(c, t0, (t0 + t1) / 2, pl, deviation, angTol, depth - 1);
				subdivide(c, (t0 + t1) / 2, t1, pl, deviation, angTol, depth - 1);
			}
			else
				pl.Add(p1);
		}
		// An arc through the curve's start, middle and end (three even points when closed) that keeps
		// every sample within maxTol; not for lines, radii under minTol or sweeps under angTol.
		public static bool TryGetArc(Curve c, double maxTol, double minTol, double angTol, out Arc arc)
		{
			arc = Arc.Unset;
			if (c == null || c.IsLinear(minTol))
				return false;
			Interval d = c.Domain;
			double l = d.Max - d.Min;
			bool closed = c.IsClosed;
			Arc a = closed ? new Arc(c.PointAt(d.Min), c.PointAt(d.Min + l / 3), c.PointAt(d.Min + 2 * l / 3)) : new Arc(c.PointAtStart, c.PointAt(d.Mid), c.PointAtEnd);
			if (!a.Plane.IsValid || a.Radius < minTol)
				return false;
			if (closed)
				a = new Arc(new Circle(a.Plane, a.Radius), ggBasic.TWOPI);
			if (new ArcCurve(a).AngleRadians < angTol)
				return false;
			for (int i = 0; i <= 16; i++)
			{
				Point3d p = c.PointAt(d.Min + l * i / 16);
				if (Math.Abs(a.Plane.DistanceTo(p)) > maxTol || Math.Abs(a.Center.DistanceTo(p) - a.Radius) > maxTol)
					return false;
			}
			arc = a;
			return true;
		}
		// A planar polyline (in X and Y) whose segments cross or touch other than at shared corners.
		public static bool IsSelfIntersecting(Polyline pl, double tol)
		{
			int n = pl.Count - 1;
			bool closed = pl[0].DistanceTo(pl[n]) <= tol;
			for (int i = 0; i < n; i++)
				for (int j = i + 2; j < n; j++)
					if (!(closed && i == 0 && j == n - 1) && Crosses(pl[i], pl[i + 1], pl[j], pl[j + 1], tol, true))
						return true;
			return false;
		}
		// Whether segments ab and cd cross in X and Y; touching counts only when asked for.
		internal static bool Crosses(Point3d a, Point3d b, Point3d c, Point3d d, double tol, bool touching)
		{
			double d1 = side(c, d, a), d2 = side(c, d, b), d3 = side(a, b, c), d4 = side(a, b, d);
			if (d1 * d2 < 0 && d3 * d4 < 0)
				return true;
			return touching && (new Line(c, d).DistanceTo(a, true) <= tol || new Line(c, d).DistanceTo(b, true) <= tol || new Line(a, b).DistanceTo(c, true) <= tol || new Line(a, b).DistanceTo(d, true) <= tol);
		}
		internal static double side(Point3d p, Point3d q, Point3d r)
		{
			return (q.X - p.X) * (r.Y - p.Y) - (q.Y - p.Y) * (r.X - p.X);
		}
		public static double CurveLength(Curve c, double tol)
		{
			return ToPolyline(c, tol, tol, 0, 1, 0)?.Length ?? 0;
		}
		public static bool IsLinear(Curve c, double tol)
		{
			return c.IsLinear(tol);
		}
		// As many even pieces as keep the arc within deviation of its chords, at least minSegments.
		public static Polyline ArcToPolyline(Arc arc, int minSegments, double deviation)
		{
			ArcCurve ac = new ArcCurve(arc);
			double step = arc.Radius > deviation ? 2 * Math.Acos(1 - deviation / arc.Radius) : Math.PI;
			int n = Math.Max(minSegments, (int)Math.Ceiling(ac.AngleRadians / step));
			Interval d = ac.Domain;
			Polyline pl = new Polyline();
			for (int i = 0; i <= n; i++)
				pl.Add(ac.PointAt(d.Min + (d.Max - d.Min) * i / n));
			return pl;
		}
	}
}
