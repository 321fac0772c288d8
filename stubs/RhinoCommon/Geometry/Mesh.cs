// Stand-in for RhinoCommon (Rhino, a CAD system) meshes: written from this project's calls; not the real library.
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry.Collections;

namespace Rhino.Geometry
{
  /// <summary>
  /// Meshes keep only vertex and face lists, without the normals, colors or texture coordinates
  /// that RhinoCommon meshes carry, so Flip acts only when faceOrientation is true and Transform
  /// moves only vertices; CreateFromBrep triangulates each planar face and ignores the meshing
  /// parameters, which RhinoCommon uses to control density.
  /// </summary>
  public struct MeshFace
  {
    internal MeshFace(int a, int b, int c, int d) { A = a; B = b; C = c; D = d; }
    public int A { get; }
    public int B { get; }
    public int C { get; }
    public int D { get; }
    public bool IsQuad => C != D;
    internal int[] Corners => IsQuad ? new[] { A, B, C, D } : new[] { A, B, C };
  }

  public class MeshingParameters
  {
    /// <summary>
    /// Returns plain defaults with Tolerance 0, not RhinoCommon's coarse preset; nothing in this
    /// stub reads the value.
    /// </summary>
    public static MeshingParameters Minimal => new MeshingParameters();
    public double Tolerance { get; set; }
  }

  public class Mesh : GeometryBase
  {
    public Mesh() { Vertices = new MeshVertexList(this); Faces = new MeshFaceList(); Ngons = new MeshNgonList(this); }
    public MeshVertexList Vertices { get; }
    public MeshFaceList Faces { get; }
    public MeshNgonList Ngons { get; }
    public override bool IsValid => Faces.Count > 0 && Faces.l.All(f => f.Corners.All(i => i >= 0 && i < Vertices.Count));
    public Mesh DuplicateMesh()
    {
      var m = new Mesh(); m.Vertices.pts.AddRange(Vertices.pts); m.Faces.l.AddRange(Faces.l); m.Ngons.groups.AddRange(Ngons.groups); return m;
    }
    public void Flip(bool vertexNormals, bool faceNormals, bool faceOrientation)
    {
      if (!faceOrientation) return;
      for (int i = 0; i < Faces.Count; i++) { var f = Faces.l[i]; Faces.l[i] = f.IsQuad ? new MeshFace(f.A, f.D, f.C, f.B) : new MeshFace(f.A, f.C, f.B, f.B); }
    }
    public override bool Transform(Transform xform)
    {
      for (int i = 0; i < Vertices.Count; i++) Vertices.pts[i] = xform.Apply(Vertices.pts[i]);
      return true;
    }
    internal override IEnumerable<Point3d> BoxPoints() => Vertices.ToPoint3dArray();

    // One mesh per face: the face polygon with its holes, triangulated in the face plane.
    public static Mesh[] CreateFromBrep(Brep brep, MeshingParameters meshingParameters)
    {
      if (brep == null || brep.F.Count == 0) return null;
      var res = new List<Mesh>();
      for (int fi = 0; fi < brep.F.Count; fi++)
      {
        var f = brep.F[fi]; var m = new Mesh(); var map = new Dictionary<int, int>(); var uv = new List<Point3d>();
        var loops = f.Loops.Select(l => l.Select(i =>
        {
          if (!map.TryGetValue(i, out int n)) { n = m.Vertices.Add(brep.V[i]); map[i] = n; f.Plane.ClosestParameter(brep.V[i], out double u, out double v); uv.Add(new Point3d(u, v, 0)); }
          return n;
        }).ToList()).ToList();
        foreach (var t in Polygon2.Triangulate(uv, loops[0], loops.Skip(1)))
          if (f.Rev) m.Faces.AddFace(t[0], t[2], t[1]); else m.Faces.AddFace(t[0], t[1], t[2]);
        res.Add(m);
      }
      return res.ToArray();
    }
  }
}

namespace Rhino.Geometry.Collections
{
  public class MeshVertexList
  {
    internal readonly List<Point3d> pts = new List<Point3d>();
    readonly Mesh mesh;
    internal MeshVertexList(Mesh m) { mesh = m; }
    public int Count => pts.Count;
    public int Add(Point3d vertex) { pts.Add(vertex); return pts.Count - 1; }
    public Point3d[] ToPoint3dArray() => pts.ToArray();
    // Removes vertices no face uses and renumbers the faces.
    public int CullUnused()
    {
      var used = new bool[pts.Count];
      foreach (var f in mesh.Faces.l) foreach (var i in f.Corners) used[i] = true;
      var map = new int[pts.Count]; var keep = new List<Point3d>();
      for (int i = 0; i < pts.Count; i++) { map[i] = keep.Count; if (used[i]) keep.Add(pts[i]); }
      int removed = pts.Count - keep.Count;
      pts.Clear(); pts.AddRange(keep);
      for (int i = 0; i < mesh.Faces.l.Count; i++) { var f = mesh.Faces.l[i]; mesh.Faces.l[i] = new MeshFace(map[f.A], map[f.B], map[f.C], map[f.D]); }
      return removed;
    }
  }

  public class MeshFaceList
  {
    internal readonly List<MeshFace> l = new List<MeshFace>();
    public int Count => l.Count;
    public int TriangleCount => l.Count(f => !f.IsQuad);
    public MeshFace this[int index] => l[index];
    public MeshFace GetFace(int index) => l[index];
    public int AddFace(int a, int b, int c) { l.Add(new MeshFace(a, b, c, c)); return l.Count - 1; }
  }

  public class MeshNgonList
  {
    /// <summary>
    /// Ngons here are bare lists of face indices with no boundary vertex list, unlike RhinoCommon's
    /// MeshNgon.
    /// </summary>
    internal readonly List<int[]> groups = new List<int[]>();
    readonly Mesh mesh;
    internal MeshNgonList(Mesh m) { mesh = m; }
    // Groups faces that share an edge and lie in one plane (within tolerance) into ngons; returns how many were added.
    public int AddPlanarNgons(double planarityTolerance)
    {
      var fl = mesh.Faces.l; var v = mesh.Vertices.ToPoint3dArray(); int n = fl.Count;
      var grp = Enumerable.Range(0, n).ToArray();
      int Find(int a) => grp[a] == a ? a : (grp[a] = Find(grp[a]));
      var planes = fl.Select(f => { var c = f.Corners; return new Plane(v[c[0]], Vector3d.CrossProduct(v[c[1]] - v[c[0]], v[c[2]] - v[c[0]])); }).ToList();
      var owner = new Dictionary<(int, int), int>();
      for (int i = 0; i < n; i++)
      {
        var c = fl[i].Corners;
        for (int k = 0; k < c.Length; k++)
        {
          var key = (Math.Min(c[k], c[(k + 1) % c.Length]), Math.Max(c[k], c[(k + 1) % c.Length]));
          if (owner.TryGetValue(key, out int j) && planes[j].ZAxis * planes[i].ZAxis > 0 && fl[i].Corners.All(x => Math.Abs(planes[j].DistanceTo(v[x])) <= planarityTolerance))
            grp[Find(i)] = Find(j);
          else owner[key] = i;
        }
      }
      int added = 0;
      foreach (var g in Enumerable.Range(0, n).GroupBy(Find).Where(g => g.Count() > 1)) { groups.Add(g.ToArray()); added++; }
      return added;
    }
  }
}
