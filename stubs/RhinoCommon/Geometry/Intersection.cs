// Stand-in for RhinoCommon (Rhino, a CAD system) intersections: written from this project's calls; not the real library.
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry.Intersect
{
  public static class Intersection
  {
    // Each planar face cut by the plane gives the segments of the cut line inside the face (holes excluded).
    public static bool BrepPlane(Brep brep, Plane plane, double tolerance, out Curve[] intersectionCurves, out Point3d[] intersectionPoints)
    {
      intersectionCurves = null; intersectionPoints = null;
      if (brep == null || !plane.IsValid) return false;
      var segs = new List<Curve>();
      foreach (var f in brep.fs)
      {
        var fp = f.plane; var d = Vector3d.CrossProduct(fp.ZAxis, plane.ZAxis);
        if (d.Length <= 1e-12)
        {
          if (System.Math.Abs(plane.DistanceTo(fp.Origin)) <= tolerance) segs.AddRange(f.loops.Select(l => l.To3dCurve()));
          continue;
        }
        // A point on both planes, in face coordinates.
        var inPlane = Vector3d.CrossProduct(fp.ZAxis, d); double den = inPlane * plane.ZAxis;
        var p0 = fp.Origin + inPlane * (-plane.DistanceTo(fp.Origin) / den);
        fp.ClosestParameter(p0, out double u0, out double v0); var q = new Point3d(u0, v0, 0);
        var dl = new Vector3d(d * fp.XAxis, d * fp.YAxis, 0);
        var ts = Enumerable.Range(0, f.loops.Count).SelectMany(i => Polygon2.LineCrossings(f.LoopUv(i), q, dl)).OrderBy(t => t).ToList();
        for (int i = 0; i + 1 < ts.Count; i += 2)
        {
          var a = fp.PointAt(u0 + dl.X * ts[i], v0 + dl.Y * ts[i]); var b = fp.PointAt(u0 + dl.X * ts[i + 1], v0 + dl.Y * ts[i + 1]);
          if (a.DistanceTo(b) > tolerance) segs.Add(new LineCurve(a, b));
        }
      }
      intersectionCurves = segs.Count > 1 ? Curve.JoinCurves(segs, tolerance) : segs.ToArray();
      intersectionPoints = new Point3d[0];
      return true;
    }
  }
}
