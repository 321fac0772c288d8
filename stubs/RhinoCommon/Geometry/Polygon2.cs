// Stand-in for RhinoCommon (Rhino, a CAD system): 2D polygon helpers behind planar Breps and meshes; not the real library.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
  /// <summary>
  /// Straight-edged 2D helpers in face (u, v) coordinates behind this stub's Brep meshing and
  /// Brep-plane cuts; they cover only planar faces with polygon loops, while RhinoCommon meshes and
  /// intersects curved, trimmed surfaces, and Triangulate needs outer loops counter-clockwise and
  /// holes clockwise.
  /// </summary>
  internal static class Polygon2
  {
    static double Cross(Point3d o, Point3d a, Point3d b) => (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);

    public static double Area(IList<Point3d> p)
    {
      double a = 0;
      for (int i = 0; i < p.Count; i++) { var q = p[i]; var r = p[(i + 1) % p.Count]; a += q.X * r.Y - r.X * q.Y; }
      return a / 2;
    }

    public static bool Inside(IList<Point3d> poly, Point3d p)
    {
      bool c = false;
      for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
        if ((poly[i].Y > p.Y) != (poly[j].Y > p.Y) && p.X < (poly[j].X - poly[i].X) * (p.Y - poly[i].Y) / (poly[j].Y - poly[i].Y) + poly[i].X) c = !c;
      return c;
    }

    static bool SegmentsCross(Point3d a, Point3d b, Point3d c, Point3d d)
    {
      double d1 = Cross(c, d, a), d2 = Cross(c, d, b), d3 = Cross(a, b, c), d4 = Cross(a, b, d);
      return ((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0));
    }

    // Triangulates an outer loop (counter-clockwise) with holes (clockwise), given as indices into pts.
    // Holes are bridged into the outer loop, then ears are clipped. Returns index triples.
    public static List<int[]> Triangulate(IList<Point3d> pts, List<int> outer, IEnumerable<List<int>> holes)
    {
      var ring = new List<int>(outer);
      foreach (var h in holes.OrderByDescending(h => h.Max(i => pts[i].X)))
      {
        int hi = h.OrderByDescending(i => pts[i].X).First(), hk = h.IndexOf(hi);
        var all = new List<List<int>> { ring }; all.AddRange(holes);
        int best = -1; double bd = double.MaxValue;
        for (int k = 0; k < ring.Count; k++)
        {
          double d = pts[ring[k]].DistanceTo(pts[hi]);
          if (d >= bd) continue;
          bool blocked = all.Any(l => Enumerable.Range(0, l.Count).Any(m => SegmentsCross(pts[ring[k]], pts[hi], pts[l[m]], pts[l[(m + 1) % l.Count]])));
          if (!blocked) { bd = d; best = k; }
        }
        if (best < 0) best = 0;
        var bridge = new List<int>();
        for (int m = 0; m <= h.Count; m++) bridge.Add(h[(hk + m) % h.Count]);
        bridge.Add(ring[best]);
        ring.InsertRange(best + 1, bridge);
      }
      var tris = new List<int[]>();
      var r = ring;
      int guard = r.Count * r.Count + 10;
      while (r.Count > 3 && guard-- > 0)
      {
        bool clipped = false;
        for (int i = 0; i < r.Count && !clipped; i++)
        {
          int a = r[(i + r.Count - 1) % r.Count], b = r[i], c = r[(i + 1) % r.Count];
          if (Cross(pts[a], pts[b], pts[c]) <= 1e-14) continue;
          bool inside = false;
          foreach (int k in r)
          {
            var q = pts[k];
            if (q == pts[a] || q == pts[b] || q == pts[c]) continue;
            if (Cross(pts[a], pts[b], q) >= 0 && Cross(pts[b], pts[c], q) >= 0 && Cross(pts[c], pts[a], q) >= 0) { inside = true; break; }
          }
          if (inside) continue;
          tris.Add(new[] { a, b, c }); r.RemoveAt(i); clipped = true;
        }
        if (!clipped)
        {
          // Degenerate remainder: drop a collinear vertex, or fan it.
          int k = Enumerable.Range(0, r.Count).FirstOrDefault(i => Math.Abs(Cross(pts[r[(i + r.Count - 1) % r.Count]], pts[r[i]], pts[r[(i + 1) % r.Count]])) <= 1e-14);
          if (Math.Abs(Cross(pts[r[(k + r.Count - 1) % r.Count]], pts[r[k]], pts[r[(k + 1) % r.Count]])) <= 1e-14) { r.RemoveAt(k); continue; }
          for (int i = 1; i + 1 < r.Count; i++) tris.Add(new[] { r[0], r[i], r[i + 1] });
          return tris;
        }
      }
      if (r.Count == 3 && Cross(pts[r[0]], pts[r[1]], pts[r[2]]) > 1e-14) tris.Add(new[] { r[0], r[1], r[2] });
      return tris;
    }

    // Parameters along the line q + t*d where it crosses the closed loop.
    public static IEnumerable<double> LineCrossings(IList<Point3d> loop, Point3d q, Vector3d d)
    {
      for (int i = 0; i < loop.Count; i++)
      {
        var a = loop[i]; var b = loop[(i + 1) % loop.Count];
        double sa = d.X * (a.Y - q.Y) - d.Y * (a.X - q.X), sb = d.X * (b.Y - q.Y) - d.Y * (b.X - q.X);
        if ((sa > 0) == (sb > 0)) continue;
        var p = a + (b - a) * (sa / (sa - sb));
        yield return ((p - q) * d) / (d * d);
      }
    }
  }
}
