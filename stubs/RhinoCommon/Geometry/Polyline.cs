// Stand-in for RhinoCommon (Rhino, a CAD system) polyline: written from this project's calls; not the real library.
using System;
using System.Collections.Generic;
using Rhino.Collections;

namespace Rhino.Geometry
{
  /// <summary>
  /// PointAt, ClosestParameter, ClosestPoint and SegmentAt are internal here but public in
  /// RhinoCommon; parameters run one unit per segment.
  /// </summary>
  public class Polyline : Point3dList
  {
    public Polyline() { }
    public Polyline(IEnumerable<Point3d> points) : base(points) { }
    public bool IsClosed => Count > 3 && this[0].DistanceTo(this[Count - 1]) <= RhinoMath.ZeroTolerance;
    public double Length { get { double l = 0; for (int i = 1; i < Count; i++) l += this[i - 1].DistanceTo(this[i]); return l; } }
    internal Line SegmentAt(int i) => new Line(this[i], this[i + 1]);
    public Polyline Duplicate() => new Polyline(this);
    internal Point3d PointAt(double t)
    {
      if (Count == 0) return Point3d.Unset;
      if (Count == 1) return this[0];
      int i = (int)Math.Floor(t); i = Math.Max(0, Math.Min(Count - 2, i));
      return SegmentAt(i).PointAt(t - i);
    }
    internal double ClosestParameter(Point3d p)
    {
      double best = double.MaxValue, bt = 0;
      for (int i = 0; i + 1 < Count; i++)
      {
        var s = SegmentAt(i); double t = Math.Max(0, Math.Min(1, s.ClosestParameter(p)));
        double d = s.PointAt(t).DistanceTo(p);
        if (d < best) { best = d; bt = i + t; }
      }
      return bt;
    }
    internal Point3d ClosestPoint(Point3d p) => PointAt(ClosestParameter(p));
  }
}
