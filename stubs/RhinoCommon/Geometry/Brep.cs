// Stand-in for RhinoCommon (Rhino, a CAD system) boundary representations: written from this project's calls; not the real library.
// A Brep here is a set of planar faces; each face keeps its plane and loops of vertex indices (outer loop first,
// counter-clockwise about the plane normal; holes clockwise). Vertices, edges, loops and trims are derived from that.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry.Collections;

namespace Rhino.Geometry
{
  public enum BrepLoopType { Unknown = 0, Outer = 1, Inner = 2, Slit = 3, CurveOnSurface = 4, PointOnSurface = 5 }
  public enum BrepTrimType { Unknown = 0, Boundary = 1, Mated = 2, Seam = 3, Singular = 4, CurveOnSurface = 5, PointOnSurface = 6, Slit = 7 }
  public enum BrepSolidOrientation { Unknown = -1, None = 0, Outward = 1, Inward = 2 }

  public class Brep : GeometryBase
  {
    internal class FaceData { public Plane Plane; public List<List<int>> Loops = new List<List<int>>(); public bool Rev; }
    internal List<Point3d> V = new List<Point3d>();
    internal List<FaceData> F = new List<FaceData>();
    internal List<BrepVertex> vs; internal List<BrepEdge> es; internal List<BrepFace> fs; internal List<BrepLoop> ls; internal List<BrepTrim> ts;

    internal Brep() { Rebuild(); }

    internal void Rebuild()
    {
      vs = V.Select((p, i) => new BrepVertex(this, i, p)).ToList();
      es = new List<BrepEdge>(); fs = new List<BrepFace>(); ls = new List<BrepLoop>(); ts = new List<BrepTrim>();
      var byPair = new Dictionary<(int, int), BrepEdge>();
      for (int fi = 0; fi < F.Count; fi++)
      {
        var face = new BrepFace(this, fi); fs.Add(face);
        for (int li = 0; li < F[fi].Loops.Count; li++)
        {
          var idx = F[fi].Loops[li];
          var loop = new BrepLoop(face, ls.Count, li == 0 ? BrepLoopType.Outer : BrepLoopType.Inner); ls.Add(loop); face.loops.Add(loop);
          for (int k = 0; k < idx.Count; k++)
          {
            int a = idx[k], b = idx[(k + 1) % idx.Count];
            var key = (Math.Min(a, b), Math.Max(a, b));
            if (!byPair.TryGetValue(key, out var e)) { e = new BrepEdge(this, es.Count, a, b); es.Add(e); byPair[key] = e; }
            var t = new BrepTrim(loop, ts.Count, e, a, b); ts.Add(t); loop.trims.Add(t); e.trims.Add(t);
          }
        }
      }
    }

    // Adds a planar face; loops are closed point rings (no repeated end point).
    internal void AddFace(Plane plane, List<List<Point3d>> loops, double tol)
    {
      var fd = new FaceData { Plane = plane };
      foreach (var l in loops)
      {
        var ix = new List<int>();
        foreach (var p in l)
        {
          int i = V.FindIndex(q => q.DistanceTo(p) <= tol);
          if (i < 0) { i = V.Count; V.Add(p); }
          if (ix.Count == 0 || ix[ix.Count - 1] != i) ix.Add(i);
        }
        if (ix.Count > 1 && ix[0] == ix[ix.Count - 1]) ix.RemoveAt(ix.Count - 1);
        if (ix.Count > 2) fd.Loops.Add(ix);
      }
      if (fd.Loops.Count > 0) F.Add(fd);
    }

    internal List<Point3d> Uv(int face, List<int> loop) => loop.Select(i => { F[face].Plane.ClosestParameter(V[i], out double u, out double v); return new Point3d(u, v, 0); }).ToList();

    public BrepVertexList Vertices => new BrepVertexList(vs);
    public BrepEdgeList Edges => new BrepEdgeList(this);
    public BrepFaceList Faces => new BrepFaceList(fs);
    public BrepSurfaceList Surfaces => new BrepSurfaceList(fs.Select(f => (Surface)new PlaneSurface(f.plane, f.Domain(0), f.Domain(1))).ToList());
    public BrepCurveList Curves3D => new BrepCurveList(es.Select(e => e.EdgeCurve).ToList());
    /// <summary>
    /// Here a brep counts as valid as soon as it has one face, whereas RhinoCommon's Brep.IsValid
    /// runs full topology and geometry validation, so a brep this stub accepts can still be invalid
    /// in Rhino.
    /// </summary>
    public override bool IsValid => F.Count > 0;
    public bool IsSolid => es.Count > 0 && es.All(e => e.trims.Count == 2);
    public BrepSolidOrientation SolidOrientation
    {
      get
      {
        if (!IsSolid) return BrepSolidOrientation.None;
        double vol = 0;
        for (int i = 0; i < F.Count; i++)
          vol += ((F[i].Plane.Origin - Point3d.Origin) * F[i].Plane.ZAxis) * F[i].Loops.Sum(l => Polygon2.Area(Uv(i, l))) * (F[i].Rev ? -1 : 1);
        return vol > 0 ? BrepSolidOrientation.Outward : vol < 0 ? BrepSolidOrientation.Inward : BrepSolidOrientation.Unknown;
      }
    }

    public Brep DuplicateBrep()
    {
      var b = new Brep { V = new List<Point3d>(V), F = F.Select(f => new FaceData { Plane = f.Plane, Rev = f.Rev, Loops = f.Loops.Select(l => new List<int>(l)).ToList() }).ToList() };
      b.Rebuild(); return b;
    }
    public Point3d[] DuplicateVertices() => V.ToArray();
    public void Flip() { foreach (var f in F) f.Rev = !f.Rev; Rebuild(); }
    public override bool Transform(Transform xform)
    {
      for (int i = 0; i < V.Count; i++) V[i] = xform.Apply(V[i]);
      foreach (var f in F) { var p = f.Plane; if (!p.Transform(xform)) return false; f.Plane = p; }
      Rebuild(); return true;
    }
    internal override IEnumerable<Point3d> BoxPoints() => V;

    /// <summary>
    /// In this stub the component index is always the nearest face (or InvalidType with index -1
    /// when there are no faces), and the normal is that face's plane normal; RhinoCommon reports a
    /// vertex or edge as the component when the closest point lies on one.
    /// </summary>
    public bool ClosestPoint(Point3d testPoint, out Point3d closestPoint, out ComponentIndex ci, out double s, out double t, double maxDistance, out Vector3d normal)
    {
      closestPoint = Point3d.Unset; ci = new ComponentIndex(ComponentIndexType.InvalidType, -1); s = t = RhinoMath.UnsetValue; normal = Vector3d.Unset;
      double best = double.MaxValue;
      foreach (var f in fs)
      {
        var p = f.ClosestTrimmedPoint(testPoint, out double u, out double v);
        double d = p.DistanceTo(testPoint);
        if (d >= best) continue;
        best = d; closestPoint = p; s = u; t = v; ci = new ComponentIndex(ComponentIndexType.BrepFace, f.FaceIndex);
        normal = F[f.FaceIndex].Rev ? -f.plane.ZAxis : f.plane.ZAxis;
      }
      return best < double.MaxValue && (maxDistance <= 0 || best <= maxDistance);
    }

    static List<Point3d> Ring(Curve c)
    {
      var p = c.Sample().ToList();
      if (p.Count > 1 && p[0].DistanceTo(p[p.Count - 1]) <= RhinoMath.ZeroTolerance) p.RemoveAt(p.Count - 1);
      return p;
    }

    public static Brep[] CreatePlanarBreps(Curve inputLoop, double tolerance) => CreatePlanarBreps(new[] { inputLoop }, tolerance);
    public static Brep[] CreatePlanarBreps(IEnumerable<Curve> inputLoops, double tolerance)
    {
      var items = new List<(List<Point3d> ring, Plane plane, double area)>();
      foreach (var c in inputLoops)
      {
        if (c == null || !c.IsClosed || !c.TryGetPlane(out var pl, Math.Max(tolerance, 1e-9))) continue;
        var ring = Ring(c); double a = Polygon2.Area(Local(pl, ring));
        if (a > 0) items.Add((ring, pl, a));
      }
      List<Point3d> Local(Plane pl, List<Point3d> r) => r.Select(q => { pl.ClosestParameter(q, out double u, out double v); return new Point3d(u, v, 0); }).ToList();
      bool Contains(int j, int i) => j != i && items[i].area < items[j].area && items[i].ring.All(q => Math.Abs(items[j].plane.DistanceTo(q)) <= tolerance)
        && Polygon2.Inside(Local(items[j].plane, items[j].ring), Local(items[j].plane, items[i].ring)[0]);
      var depth = items.Select((x, i) => Enumerable.Range(0, items.Count).Count(j => Contains(j, i))).ToList();
      var res = new List<Brep>();
      for (int i = 0; i < items.Count; i++)
      {
        if (depth[i] % 2 != 0) continue;
        var pl = items[i].plane;
        var loops = new List<List<Point3d>> { items[i].ring };
        for (int k = 0; k < items.Count; k++)
          if (depth[k] == depth[i] + 1 && Contains(i, k))
          {
            var h = new List<Point3d>(items[k].ring);
            if (Polygon2.Area(Local(pl, h)) > 0) h.Reverse();
            loops.Add(h);
          }
        if (Polygon2.Area(Local(pl, loops[0])) < 0) loops[0].Reverse();
        var b = new Brep(); b.AddFace(pl, loops, tolerance); b.Rebuild(); res.Add(b);
      }
      return res.Count > 0 ? res.ToArray() : null;
    }

    public static Brep MergeBreps(IEnumerable<Brep> brepsToMerge, double tolerance)
    {
      var b = new Brep();
      foreach (var x in brepsToMerge.Where(x => x != null))
      {
        int o = b.V.Count; b.V.AddRange(x.V);
        b.F.AddRange(x.F.Select(f => new FaceData { Plane = f.Plane, Rev = f.Rev, Loops = f.Loops.Select(l => l.Select(i => i + o).ToList()).ToList() }));
      }
      if (b.F.Count == 0) return null;
      b.Rebuild(); return b;
    }

    public static Brep[] JoinBreps(IEnumerable<Brep> brepsToJoin, double tolerance)
    {
      var m = MergeBreps(brepsToJoin, tolerance);
      // With no faces to join, this stub returns an empty array, where RhinoCommon returns null on
      // failure.
      if (m == null) return new Brep[0];
      // Weld vertices within tolerance, then group faces that share an edge.
      var map = new int[m.V.Count]; var nv = new List<Point3d>();
      for (int i = 0; i < m.V.Count; i++) { int j = nv.FindIndex(q => q.DistanceTo(m.V[i]) <= tolerance); if (j < 0) { j = nv.Count; nv.Add(m.V[i]); } map[i] = j; }
      m.V = nv;
      foreach (var f in m.F) f.Loops = f.Loops.Select(l => l.Select(i => map[i]).Where((i, k) => map[l[(k + l.Count - 1) % l.Count]] != i).ToList()).ToList();
      var grp = Enumerable.Range(0, m.F.Count).ToArray();
      int Find(int a) => grp[a] == a ? a : (grp[a] = Find(grp[a]));
      var owner = new Dictionary<(int, int), int>();
      for (int fi = 0; fi < m.F.Count; fi++)
        foreach (var l in m.F[fi].Loops)
          for (int k = 0; k < l.Count; k++)
          {
            var key = (Math.Min(l[k], l[(k + 1) % l.Count]), Math.Max(l[k], l[(k + 1) % l.Count]));
            if (owner.TryGetValue(key, out int g)) grp[Find(fi)] = Find(g); else owner[key] = fi;
          }
      var res = new List<Brep>();
      foreach (var g in Enumerable.Range(0, m.F.Count).GroupBy(Find))
      {
        var b = new Brep(); var remap = new Dictionary<int, int>();
        foreach (int fi in g)
        {
          var f = m.F[fi];
          b.F.Add(new FaceData { Plane = f.Plane, Rev = f.Rev, Loops = f.Loops.Select(l => l.Select(i => { if (!remap.TryGetValue(i, out int n)) { n = b.V.Count; b.V.Add(m.V[i]); remap[i] = n; } return n; }).ToList()).ToList() });
        }
        b.Rebuild(); res.Add(b);
      }
      return res.ToArray();
    }
  }

  public class BrepVertex : Point
  {
    internal BrepVertex(Brep b, int index, Point3d p) : base(p) { VertexIndex = index; }
    public int VertexIndex { get; }
    public override bool Transform(Transform xform) => false;
  }

  public class BrepEdge : Curve
  {
    internal readonly List<BrepTrim> trims = new List<BrepTrim>();
    readonly int a, b;
    internal BrepEdge(Brep brep, int index, int a, int b) : base(new[] { brep.V[a], brep.V[b] }) { Brep = brep; EdgeIndex = index; this.a = a; this.b = b; }
    internal Brep Brep { get; }
    public int EdgeIndex { get; }
    public BrepVertex StartVertex => Brep.vs[a];
    public BrepVertex EndVertex => Brep.vs[b];
    /// <summary>
    /// Always 0 in this stub; RhinoCommon returns the tolerance stored on the edge, which can be
    /// positive or unset.
    /// </summary>
    public double Tolerance => 0;
    public Curve EdgeCurve => new LineCurve(pts[0], pts[1]);
    public int[] AdjacentFaces() => trims.Select(t => t.Face.FaceIndex).Distinct().ToArray();
    public override Curve DuplicateCurve() => EdgeCurve;
    public override bool Transform(Transform xform) => false;
    internal override bool Reverse() => false;
  }

  public class BrepTrim : Curve
  {
    readonly int a;
    internal BrepTrim(BrepLoop loop, int index, BrepEdge edge, int a, int b) : base(loop.Brep.Uv(loop.Face.FaceIndex, new List<int> { a, b }))
    { Loop = loop; Edge = edge; this.a = a; }
    internal BrepLoop Loop { get; }
    internal BrepFace Face => Loop.Face;
    public BrepEdge Edge { get; }
    public bool IsReversed() => Edge.StartVertex.VertexIndex != a;
    /// <summary>
    /// Only Boundary, Mated or Seam come out of this stub, chosen by how many trims share the edge
    /// and whether they belong to the same face; RhinoCommon can also report Singular, Slit,
    /// CurveOnSurface and PointOnSurface trims.
    /// </summary>
    public BrepTrimType TrimType => Edge.trims.Count == 1 ? BrepTrimType.Boundary : Edge.trims.Count(t => t.Face == Face) > 1 ? BrepTrimType.Seam : BrepTrimType.Mated;
    public Curve TrimCurve => new PolylineCurve(pts);
    public override Curve DuplicateCurve() => TrimCurve;
    public override bool Transform(Transform xform) => false;
    internal override bool Reverse() => false;
  }

  public class BrepLoop : GeometryBase
  {
    internal readonly List<BrepTrim> trims = new List<BrepTrim>();
    internal BrepLoop(BrepFace face, int index, BrepLoopType type) { Face = face; LoopIndex = index; LoopType = type; }
    public BrepFace Face { get; }
    public Brep Brep => Face.Brep;
    public int LoopIndex { get; }
    public BrepLoopType LoopType { get; }
    public BrepTrimList Trims => new BrepTrimList(trims);
    internal Curve To3dCurve() => new PolylineCurve(trims.Select(t => t.IsReversed() ? t.Edge.PointAtEnd : t.Edge.PointAtStart).Concat(trims.Take(1).Select(t => t.IsReversed() ? t.Edge.PointAtEnd : t.Edge.PointAtStart)));
    public override bool Transform(Transform xform) => false;
    internal override IEnumerable<Point3d> BoxPoints() => trims.Select(t => t.Edge.PointAtStart).Concat(trims.Select(t => t.Edge.PointAtEnd));
  }

  public class BrepFace : Surface
  {
    internal readonly List<BrepLoop> loops = new List<BrepLoop>();
    internal BrepFace(Brep brep, int index) { Brep = brep; FaceIndex = index; plane = brep.F[index].Plane; }
    public Brep Brep { get; }
    public int FaceIndex { get; }
    public int SurfaceIndex => FaceIndex;
    public bool OrientationIsReversed => Brep.F[FaceIndex].Rev;
    public BrepLoopList Loops => new BrepLoopList(loops);
    public BrepLoop OuterLoop => loops.FirstOrDefault(l => l.LoopType == BrepLoopType.Outer);
    internal List<Point3d> LoopUv(int i) => Brep.Uv(FaceIndex, Brep.F[FaceIndex].Loops[i]);
    public override Interval Domain(int direction)
    {
      var uv = LoopUv(0); return direction == 0 ? new Interval(uv.Min(p => p.X), uv.Max(p => p.X)) : new Interval(uv.Min(p => p.Y), uv.Max(p => p.Y));
    }
    public int[] AdjacentEdges() => loops.SelectMany(l => l.trims).Select(t => t.Edge.EdgeIndex).Distinct().ToArray();
    /// <summary>
    /// duplicateMeshes is ignored here because this stub keeps no meshes, unlike RhinoCommon, which
    /// copies a face's cached meshes when it is true.
    /// </summary>
    public Brep DuplicateFace(bool duplicateMeshes)
    {
      var f = Brep.F[FaceIndex]; var b = new Brep();
      b.AddFace(f.Plane, f.Loops.Select(l => l.Select(i => Brep.V[i]).ToList()).ToList(), 0);
      b.F[0].Rev = f.Rev; b.Rebuild(); return b;
    }
    public override Brep ToBrep() => DuplicateFace(false);
    public override bool Transform(Transform xform) => false;
    internal override IEnumerable<Point3d> BoxPoints() => Brep.F[FaceIndex].Loops[0].Select(i => Brep.V[i]);
    // Closest point on the trimmed face, with its surface parameters.
    internal Point3d ClosestTrimmedPoint(Point3d p, out double u, out double v)
    {
      plane.ClosestParameter(p, out u, out v);
      var q = new Point3d(u, v, 0); int n = Brep.F[FaceIndex].Loops.Count;
      bool inside = Polygon2.Inside(LoopUv(0), q);
      for (int i = 1; i < n && inside; i++) if (Polygon2.Inside(LoopUv(i), q)) inside = false;
      if (!inside)
      {
        double best = double.MaxValue; var bq = q;
        for (int i = 0; i < n; i++)
        {
          var ring = new Polyline(LoopUv(i)); ring.Add(ring[0]);
          var c = ring.ClosestPoint(q); if (c.DistanceTo(q) < best) { best = c.DistanceTo(q); bq = c; }
        }
        u = bq.X; v = bq.Y;
      }
      return plane.PointAt(u, v);
    }
  }
}

namespace Rhino.Geometry.Collections
{
  public class BrepVertexList : IEnumerable<BrepVertex>
  {
    readonly List<BrepVertex> l;
    internal BrepVertexList(List<BrepVertex> l) { this.l = l; }
    public int Count => l.Count;
    public BrepVertex this[int index] => l[index];
    public IEnumerator<BrepVertex> GetEnumerator() => l.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }

  public class BrepEdgeList : IEnumerable<BrepEdge>
  {
    readonly Brep b;
    internal BrepEdgeList(Brep b) { this.b = b; }
    public int Count => b.es.Count;
    public BrepEdge this[int index] => b.es[index];
    public IEnumerator<BrepEdge> GetEnumerator() => b.es.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    // Splits an edge at interior parameters, inserting the new vertices into every loop that uses the edge.
    public int SplitEdgeAtParameters(int edgeIndex, IEnumerable<double> edgeParameters)
    {
      var e = b.es[edgeIndex]; int a = e.StartVertex.VertexIndex, z = e.EndVertex.VertexIndex;
      var ts = edgeParameters.Where(t => t > e.Domain.Min && t < e.Domain.Max).OrderBy(t => e.Domain.NormalizedParameterAt(t)).ToList();
      if (ts.Count == 0) return 0;
      var nv = new List<int>();
      foreach (var t in ts) { nv.Add(b.V.Count); b.V.Add(e.PointAt(t)); }
      foreach (var f in b.F)
        foreach (var l in f.Loops)
          for (int k = 0; k < l.Count; k++)
          {
            int p = l[k], q = l[(k + 1) % l.Count];
            if (p == a && q == z) { l.InsertRange(k + 1, nv); k += nv.Count; }
            else if (p == z && q == a) { l.InsertRange(k + 1, Enumerable.Reverse(nv)); k += nv.Count; }
          }
      b.Rebuild(); return ts.Count;
    }
  }

  public class BrepFaceList : IEnumerable<BrepFace>
  {
    readonly List<BrepFace> l;
    internal BrepFaceList(List<BrepFace> l) { this.l = l; }
    public int Count => l.Count;
    public BrepFace this[int index] => l[index];
    public IEnumerator<BrepFace> GetEnumerator() => l.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    // Planar faces have no kinks to split at.
    public bool SplitKinkyFaces() => true;
  }

  public class BrepLoopList : IEnumerable<BrepLoop>
  {
    readonly List<BrepLoop> l;
    internal BrepLoopList(List<BrepLoop> l) { this.l = l; }
    public int Count => l.Count;
    public BrepLoop this[int index] => l[index];
    public IEnumerator<BrepLoop> GetEnumerator() => l.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }

  public class BrepTrimList : IEnumerable<BrepTrim>
  {
    readonly List<BrepTrim> l;
    internal BrepTrimList(List<BrepTrim> l) { this.l = l; }
    public int Count => l.Count;
    public BrepTrim this[int index] => l[index];
    public IEnumerator<BrepTrim> GetEnumerator() => l.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }

  public class BrepSurfaceList
  {
    readonly List<Surface> l;
    internal BrepSurfaceList(List<Surface> l) { this.l = l; }
    public Surface this[int index] => l[index];
  }

  public class BrepCurveList
  {
    readonly List<Curve> l;
    internal BrepCurveList(List<Curve> l) { this.l = l; }
    public int Count => l.Count;
    public Curve this[int index] => l[index];
  }
}
