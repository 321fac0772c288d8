// Stand-in for RhinoCommon (Rhino, a CAD system) surfaces: written from this project's calls; not the real library.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
  // Planar unless a subclass says otherwise: (u, v) are coordinates in the plane.
  public abstract class Surface : GeometryBase
  {
    internal Plane plane;
    public virtual Point3d PointAt(double u, double v) => plane.PointAt(u, v);
    public virtual Vector3d NormalAt(double u, double v) => plane.ZAxis;
    public abstract Interval Domain(int direction);
    public virtual int Degree(int direction) => 1;
    public virtual bool IsClosed(int direction) => false;
    public virtual bool IsPlanar(double tolerance) => true;
    public virtual bool ClosestPoint(Point3d testPoint, out double u, out double v)
    {
      plane.ClosestParameter(testPoint, out u, out v);
      var du = Domain(0); var dv = Domain(1);
      u = Math.Max(du.Min, Math.Min(du.Max, u)); v = Math.Max(dv.Min, Math.Min(dv.Max, v));
      return true;
    }
    public abstract Brep ToBrep();
  }

  public class PlaneSurface : Surface
  {
    Interval du, dv;
    public PlaneSurface(Plane plane, Interval xExtents, Interval yExtents) { this.plane = plane; du = xExtents; dv = yExtents; }
    public override Interval Domain(int direction) => direction == 0 ? du : dv;
    IEnumerable<Point3d> Corners() => new[] { PointAt(du.Min, dv.Min), PointAt(du.Max, dv.Min), PointAt(du.Max, dv.Max), PointAt(du.Min, dv.Max) };
    internal override IEnumerable<Point3d> BoxPoints() => Corners();
    public override bool Transform(Transform xform) { var p = plane; if (!p.Transform(xform)) return false; plane = p; return true; }
    public override Brep ToBrep()
    {
      var b = new Brep();
      b.AddFace(plane, new List<List<Point3d>> { Corners().ToList() }, 0); b.Rebuild(); return b;
    }
  }

  // A curve turned about an axis; u runs along the curve, v is the angle.
  public class RevSurface : Surface
  {
    /// <summary>
    /// Evaluation here is the inherited planar one (IsPlanar always true), not the revolved shape
    /// that RhinoCommon evaluates.
    /// </summary>
    internal RevSurface(Curve curve, Line axis, Interval angle) { Curve = curve; Axis = axis; Angle = angle; }
    public Curve Curve { get; }
    public Line Axis { get; }
    public Interval Angle { get; }
    public override Interval Domain(int direction) => direction == 0 ? Curve.Domain : Angle;
    internal override IEnumerable<Point3d> BoxPoints() => Enumerable.Empty<Point3d>();
    /// <summary>
    /// Transform always fails and ToBrep gives null here, whereas RhinoCommon transforms a revolved
    /// surface and converts it to a Brep.
    /// </summary>
    public override bool Transform(Transform xform) => false;
    public override Brep ToBrep() => null;
  }

  public abstract class SpaceMorph { }
}
