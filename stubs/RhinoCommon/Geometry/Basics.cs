// Stand-in for RhinoCommon (Rhino, a CAD system) boxes, intervals, lines, arcs: written from this project's calls; not the real library.
using System;
using System.Collections.Generic;

namespace Rhino.Geometry
{
  public struct BoundingBox
  {
    public Point3d Min { get; set; }
    public Point3d Max { get; set; }
    public BoundingBox(Point3d min, Point3d max) { Min = min; Max = max; }
    internal BoundingBox(IEnumerable<Point3d> points) : this(Unset.Min, Unset.Max) { foreach (var p in points) Union(p); }
    public static BoundingBox Empty => new BoundingBox(new Point3d(1, 0, 0), new Point3d(-1, 0, 0));
    public static BoundingBox Unset => new BoundingBox(Point3d.Unset, Point3d.Unset);
    public bool IsValid => Min.IsValid && Max.IsValid && Min.X <= Max.X && Min.Y <= Max.Y && Min.Z <= Max.Z;
    public Vector3d Diagonal => Max - Min;
    public bool MakeValid()
    {
      if (!Min.IsValid || !Max.IsValid) return false;
      var a = Min; var b = Max;
      Min = new Point3d(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z));
      Max = new Point3d(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z));
      return true;
    }
    internal void Union(Point3d p)
    {
      if (!p.IsValid) return;
      if (!IsValid) { Min = p; Max = p; return; }
      Min = new Point3d(Math.Min(Min.X, p.X), Math.Min(Min.Y, p.Y), Math.Min(Min.Z, p.Z));
      Max = new Point3d(Math.Max(Max.X, p.X), Math.Max(Max.Y, p.Y), Math.Max(Max.Z, p.Z));
    }
    public void Union(BoundingBox b) { if (b.IsValid) { Union(b.Min); Union(b.Max); } }
    public override string ToString() => Min + " - " + Max;
  }

  public struct Interval
  {
    internal double T0 { get; set; }
    internal double T1 { get; set; }
    public Interval(double t0, double t1) { T0 = t0; T1 = t1; }
    public double Min => Math.Min(T0, T1);
    public double Max => Math.Max(T0, T1);
    public double Mid => (T0 + T1) * 0.5;
    public double Length => T1 - T0;
    internal double ParameterAt(double f) => T0 + f * (T1 - T0);
    internal double NormalizedParameterAt(double t) => T1 == T0 ? 0 : (t - T0) / (T1 - T0);
    public override string ToString() => T0 + "," + T1;
  }

  public struct Line
  {
    public Point3d From { get; set; }
    public Point3d To { get; set; }
    public Line(Point3d from, Point3d to) { From = from; To = to; }
    public double Length => From.DistanceTo(To);
    internal Vector3d Direction => To - From;
    public Vector3d UnitTangent { get { var d = Direction; d.Unitize(); return d; } }
    internal Point3d PointAt(double t) => From + (To - From) * t;
    internal double ClosestParameter(Point3d p)
    {
      var d = Direction; double l2 = d * d;
      return l2 == 0 ? 0 : (p - From) * d / l2;
    }
    public Point3d ClosestPoint(Point3d p, bool limitToFiniteSegment)
    {
      double t = ClosestParameter(p);
      if (limitToFiniteSegment) t = Math.Max(0, Math.Min(1, t));
      return PointAt(t);
    }
    public double DistanceTo(Point3d p, bool limitToFiniteSegment) => ClosestPoint(p, limitToFiniteSegment).DistanceTo(p);
  }

  public struct Circle
  {
    internal Plane Plane { get; set; }
    internal double Radius { get; set; }
    public Circle(Plane plane, double radius) { Plane = plane; Radius = radius; }
  }

  public struct Arc
  {
    public Plane Plane { get; set; }
    public double Radius { get; set; }
    internal Interval AngleDomain { get; set; }
    public Arc(Circle circle, double angleRadians) : this(circle.Plane, circle.Radius, angleRadians) { }
    internal Arc(Plane plane, double radius, double angleRadians) { Plane = plane; Radius = radius; AngleDomain = new Interval(0, angleRadians); }
    public Arc(Point3d start, Point3d interior, Point3d end)
    {
      // Circle through three points, plane X axis toward the start point.
      var a = interior - start; var b = end - start; var n = Vector3d.CrossProduct(a, b);
      double n2 = n * n;
      if (n2 < 1e-24) { this = Unset; return; }
      var c = start + (Vector3d.CrossProduct(n, a) * (b * b) + Vector3d.CrossProduct(b, n) * (a * a)) / (2 * n2);
      var pl = new Plane(c, start - c, interior - c);
      Plane = pl; Radius = c.DistanceTo(start);
      double AngleOf(Point3d p) { pl.ClosestParameter(p, out double u, out double v); var t = Math.Atan2(v, u); return t < 0 ? t + 2 * Math.PI : t; }
      if (AngleOf(end) < AngleOf(interior)) { pl.YAxis = -pl.YAxis; pl.ZAxis = -pl.ZAxis; Plane = pl; }
      AngleDomain = new Interval(0, AngleOf(end));
    }
    public static Arc Unset => new Arc { Plane = Plane.Unset, Radius = RhinoMath.UnsetValue, AngleDomain = new Interval(RhinoMath.UnsetValue, RhinoMath.UnsetValue) };
    public Point3d Center => Plane.Origin;
    internal double Angle => AngleDomain.Length;
    internal double Length => Radius * Angle;
    internal Point3d PointAt(double angle) => Plane.PointAt(Radius * Math.Cos(angle), Radius * Math.Sin(angle));
    internal Vector3d TangentAt(double angle) { var v = Plane.XAxis * -Math.Sin(angle) + Plane.YAxis * Math.Cos(angle); v.Unitize(); return v; }
  }

  internal enum ComponentIndexType { InvalidType = 0, BrepVertex = 1, BrepEdge = 2, BrepFace = 3, BrepTrim = 4, BrepLoop = 5 }

  public struct ComponentIndex
  {
    internal ComponentIndexType ComponentIndexType { get; }
    internal int Index { get; }
    internal ComponentIndex(ComponentIndexType type, int index) { ComponentIndexType = type; Index = index; }
  }
}
