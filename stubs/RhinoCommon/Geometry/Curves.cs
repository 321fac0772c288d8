// Stand-in for RhinoCommon (Rhino, a CAD system) curves: written from this project's calls; not the real library.
// Curves other than arcs are piecewise linear; arcs are evaluated on the arc and sampled where a polygon is needed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
  public abstract class Curve : GeometryBase
  {
    // Piecewise linear curves keep their points here; parameter i + f lies on segment i, mapped onto the domain.
    internal Polyline pts;
    internal Interval dom;
    internal Curve() { }
    internal Curve(IEnumerable<Point3d> points) { pts = new Polyline(points); dom = new Interval(0, Math.Max(1, pts.Count - 1)); }
    public virtual Interval Domain { get => dom; set => dom = value; }
    public virtual Point3d PointAt(double t) => pts.PointAt(dom.NormalizedParameterAt(t) * Math.Max(1, pts.Count - 1));
    // Points through the curve from start to end (exact for piecewise linear curves).
    internal virtual Polyline Sample() => pts.Duplicate();
    public abstract Curve DuplicateCurve();
    internal virtual bool Reverse() { pts.Reverse(); return true; }
    public override bool Transform(Transform xform) { pts.Transform(xform); return true; }
    public override bool IsValid => Sample().Length > 0;
    public Point3d PointAtStart => PointAt(Domain.T0);
    public Point3d PointAtEnd => PointAt(Domain.T1);
    public virtual Vector3d TangentAt(double t)
    {
      if (pts.Count < 2) return Vector3d.Unset;
      double s = dom.NormalizedParameterAt(t) * (pts.Count - 1); int i = Math.Max(0, Math.Min(pts.Count - 2, (int)Math.Floor(s)));
      var v = pts[i + 1] - pts[i]; v.Unitize(); return v;
    }
    public Vector3d TangentAtStart => TangentAt(Domain.T0);
    public Vector3d TangentAtEnd => TangentAt(Domain.T1);
    public virtual double GetLength() => Sample().Length;
    public virtual bool IsClosed { get { var p = Sample(); return p.Count > 2 && p[0].DistanceTo(p[p.Count - 1]) <= RhinoMath.ZeroTolerance; } }
    public bool IsLinear(double tolerance)
    {
      var p = Sample(); if (p.Count < 2 || IsClosed) return false;
      var l = new Line(p[0], p[p.Count - 1]);
      return l.Length > tolerance && p.All(q => l.DistanceTo(q, true) <= tolerance);
    }
    public bool TryGetPlane(out Plane plane) => TryGetPlane(out plane, 1e-9 * (1 + GetBoundingBox(true).Diagonal.Length));
    // A closed curve runs counter-clockwise about the plane's normal.
    internal bool TryGetPlane(out Plane plane, double tolerance)
    {
      plane = Plane.Unset;
      var p = Sample(); if (p.Count < 2) return false;
      var o = p[0]; var x = p.OrderByDescending(q => q.DistanceTo(o)).First() - o;
      if (x.Length <= tolerance) return false;
      var y = p.OrderByDescending(q => Vector3d.CrossProduct(x, q - o).Length).First() - o;
      if (Vector3d.CrossProduct(x, y).Length <= tolerance * x.Length) y = new Plane(o, x).XAxis;
      var pl = new Plane(o, x, y);
      if (p.Any(q => Math.Abs(pl.DistanceTo(q)) > tolerance)) return false;
      pl = new Plane(o, Polygon2.Area(p.Select(q => { pl.ClosestParameter(q, out double u, out double v); return new Point3d(u, v, 0); }).ToList()) < 0 ? -pl.ZAxis : pl.ZAxis);
      plane = pl; return true;
    }
    public virtual bool TryGetPolyline(out Polyline polyline) { polyline = pts?.Duplicate(); return pts != null; }
    /// <summary>
    /// In this stub only ArcCurve, and a PolyCurve whose single segment is an arc, report an arc,
    /// and the tolerance is ignored; RhinoCommon also recognizes polylines, NURBS and other curves
    /// that lie within tolerance of an arc.
    /// </summary>
    public virtual bool TryGetArc(out Arc arc, double tolerance) { arc = Arc.Unset; return false; }
    /// <summary>
    /// An arc becomes its sampled polygon here, with one segment per 5 degrees and never fewer than
    /// 4, so a full circle gives 72 segments; RhinoCommon builds an exact rational NURBS arc
    /// instead.
    /// </summary>
    public NurbsCurve ToNurbsCurve() => new NurbsCurve(Sample()) { dom = Domain };
    internal override IEnumerable<Point3d> BoxPoints() => Sample();
    public static Curve[] JoinCurves(IEnumerable<Curve> inputCurves, double joinTolerance)
    {
      var left = inputCurves.Where(c => c != null).Select(c => c.DuplicateCurve()).ToList();
      var result = new List<Curve>();
      while (left.Count > 0)
      {
        var chain = new List<Curve> { left[0] }; left.RemoveAt(0);
        bool grown = true;
        while (grown && !chain[0].IsClosed && !(chain.Count > 1 && chain[0].PointAtStart.DistanceTo(chain[chain.Count - 1].PointAtEnd) <= joinTolerance))
        {
          grown = false;
          for (int i = 0; i < left.Count && !grown; i++)
          {
            var c = left[i]; var s = chain[0].PointAtStart; var e = chain[chain.Count - 1].PointAtEnd;
            if (c.PointAtStart.DistanceTo(e) <= joinTolerance) { chain.Add(c); grown = true; }
            else if (c.PointAtEnd.DistanceTo(e) <= joinTolerance) { c.Reverse(); chain.Add(c); grown = true; }
            else if (c.PointAtEnd.DistanceTo(s) <= joinTolerance) { chain.Insert(0, c); grown = true; }
            else if (c.PointAtStart.DistanceTo(s) <= joinTolerance) { c.Reverse(); chain.Insert(0, c); grown = true; }
            if (grown) left.RemoveAt(i);
          }
        }
        if (chain.Count == 1) result.Add(chain[0]);
        else if (chain.All(c => c.pts != null)) result.Add(new PolylineCurve(chain.SelectMany((c, k) => k == 0 ? c.Sample() : c.Sample().Skip(1))));
        else { var pc = new PolyCurve(); foreach (var c in chain) pc.Append(c); result.Add(pc); }
      }
      return result.ToArray();
    }
  }

  public class PolylineCurve : Curve
  {
    public PolylineCurve(IEnumerable<Point3d> points) : base(points) { }
    public Polyline ToPolyline() => pts.Duplicate();
    public override Curve DuplicateCurve() => new PolylineCurve(pts) { dom = dom };
  }

  public class LineCurve : Curve
  {
    public LineCurve(Point3d from, Point3d to) : base(new[] { from, to }) { }
    internal LineCurve(Line line) : this(line.From, line.To) { }
    public override Curve DuplicateCurve() => new LineCurve(pts[0], pts[1]) { dom = dom };
  }

  // Kept as its control polygon (degree 1 evaluation).
  public class NurbsCurve : Curve
  {
    internal NurbsCurve(IEnumerable<Point3d> controlPoints) : base(controlPoints) { }
    public override Curve DuplicateCurve() => new NurbsCurve(pts) { dom = dom };
  }

  public class ArcCurve : Curve
  {
    public ArcCurve(Arc arc) { Arc = arc; dom = arc.AngleDomain; }
    public ArcCurve(Circle circle) : this(new Arc(circle, 2 * Math.PI)) { }
    public Arc Arc { get; private set; }
    public double Radius => Arc.Radius;
    public double AngleRadians => Arc.Angle;
    double AngleAt(double t) => Arc.AngleDomain.ParameterAt(dom.NormalizedParameterAt(t));
    public override Point3d PointAt(double t) => Arc.PointAt(AngleAt(t));
    public override Vector3d TangentAt(double t) => Arc.TangentAt(AngleAt(t)) * (dom.Length < 0 ? -1 : 1);
    public override double GetLength() => Arc.Length;
    public override bool IsClosed => Arc.Angle >= 2 * Math.PI - 1e-12;
    internal override Polyline Sample()
    {
      int n = Math.Max(4, (int)Math.Ceiling(Arc.Angle / (Math.PI / 36)));
      return new Polyline(Enumerable.Range(0, n + 1).Select(i => PointAt(dom.ParameterAt((double)i / n))));
    }
    public override bool TryGetArc(out Arc arc, double tolerance) { arc = Arc; return true; }
    public override bool Transform(Transform xform)
    {
      var pl = Arc.Plane; double r = xform.Apply(pl.Origin + pl.XAxis * Arc.Radius).DistanceTo(xform.Apply(pl.Origin));
      if (!pl.Transform(xform)) return false;
      Arc = new Arc(pl, r, Arc.Angle) { AngleDomain = Arc.AngleDomain }; return true;
    }
    internal override bool Reverse()
    {
      var pl = Arc.Plane; var d = Arc.AngleDomain; pl.YAxis = -pl.YAxis; pl.ZAxis = -pl.ZAxis;
      Arc = new Arc(pl, Arc.Radius, 0) { AngleDomain = new Interval(-d.T1, -d.T0) }; return true;
    }
    public override Curve DuplicateCurve() => new ArcCurve(Arc) { dom = dom };
  }

  public class PolyCurve : Curve
  {
    readonly List<Curve> segs = new List<Curve>();
    public PolyCurve() { }
    public int SegmentCount => segs.Count;
    public Curve SegmentCurve(int index) => index >= 0 && index < segs.Count ? segs[index] : null;
    /// <summary>
    /// This stub appends without checks, whereas RhinoCommon's Append(Curve) fails when the
    /// polycurve is already closed or when a closed segment is added to a non-empty one, and moves
    /// the new segment's start onto the current end.
    /// </summary>
    public bool Append(Curve curve)
    {
      if (curve == null) return false;
      if (curve is PolyCurve pc) foreach (var c in pc.segs) segs.Add(c.DuplicateCurve());
      else segs.Add(curve.DuplicateCurve());
      return true;
    }
    public bool Append(Line line) => Append(new LineCurve(line));
    public bool Append(Arc arc) => Append(new ArcCurve(arc));
    /// <summary>
    /// Here the domain is always [0, SegmentCount], with segment i on [i, i+1], and assigning a
    /// domain does nothing; in RhinoCommon a polycurve's domain chains its segments' own domain
    /// lengths and can be reassigned.
    /// </summary>
    public override Interval Domain { get => new Interval(0, segs.Count); set { } }
    public override Point3d PointAt(double t)
    {
      if (segs.Count == 0) return Point3d.Unset;
      int i = Math.Max(0, Math.Min(segs.Count - 1, (int)Math.Floor(t))); var d = segs[i].Domain;
      return segs[i].PointAt(d.ParameterAt(Math.Min(1, t - i)));
    }
    public override Vector3d TangentAt(double t)
    {
      if (segs.Count == 0) return Vector3d.Unset;
      int i = Math.Max(0, Math.Min(segs.Count - 1, (int)Math.Floor(t))); var d = segs[i].Domain;
      return segs[i].TangentAt(d.ParameterAt(Math.Min(1, t - i)));
    }
    internal override Polyline Sample()
    {
      var p = new Polyline();
      foreach (var s in segs) { var q = s.Sample(); p.AddRange(p.Count > 0 ? q.Skip(1) : q); }
      return p;
    }
    public override double GetLength() => segs.Sum(s => s.GetLength());
    public override bool TryGetPolyline(out Polyline polyline)
    {
      polyline = null;
      if (segs.Count == 0 || !segs.All(s => s.TryGetPolyline(out _))) return false;
      polyline = Sample(); return true;
    }
    public override bool TryGetArc(out Arc arc, double tolerance)
    {
      arc = Arc.Unset;
      return segs.Count == 1 && segs[0].TryGetArc(out arc, tolerance);
    }
    public override bool Transform(Transform xform) => segs.All(s => s.Transform(xform));
    public override bool IsValid => segs.Count > 0 && segs.All(s => s.IsValid);
    internal override bool Reverse() { segs.Reverse(); foreach (var s in segs) s.Reverse(); return true; }
    public override Curve DuplicateCurve() { var c = new PolyCurve(); foreach (var s in segs) c.Append(s); return c; }
  }
}
