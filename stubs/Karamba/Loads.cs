// Stand-in for Karamba (a structural plug-in for Grasshopper) loads: written from this project's calls; not the real library.
using System;
using System.Collections.Generic;
using System.Linq;
using Karamba.Geometry;

namespace Karamba.Loads
{
  public enum LoadOrientation { global, local, proj }

  public abstract class Load
  {
    protected Load(string lcName) { LcName = lcName; }
    public string LcName { get; set; }
  }

  public abstract class ElementLoad : Load
  {
    protected ElementLoad(List<string> elemIds, string lcName) : base(lcName) { ElementIds = elemIds ?? new List<string>(); }
    public List<string> ElementIds { get; }
  }

  public class GravityLoad : Load
  {
    public GravityLoad(Vector3 force, string lcName) : base(lcName) { this.force = force; }
    public Vector3 force { get; }
  }

  public class PointLoad : Load
  {
    public PointLoad(int node_ind, Vector3 force, Vector3 moment, string lcName, bool local) : base(lcName) { this.node_ind = node_ind; this.force = force; this.moment = moment; this.local = local; }
    public int node_ind { get; }
    public Vector3 force { get; }
    public Vector3 moment { get; }
    public bool local { get; }
  }

  public class StrainLoad : ElementLoad
  {
    public StrainLoad(string elemId, Vector3 eps0, Vector3 kappa0, string lcName) : base(new List<string> { elemId }, lcName) { this.eps0 = eps0; this.kappa0 = kappa0; }
    public Vector3 eps0 { get; }
    public Vector3 kappa0 { get; }
  }

  // Unit loads on a mesh; calculateMeshVertexLoads shares each face's load (per unit area) out to
  // its three vertices by a third of the face's area each.
  public class MeshUnitLoad : Load
  {
    public MeshUnitLoad(IMesh mesh, LoadOrientation orientation, List<Vector3> loads, List<bool> flags) : base("")
    { this.mesh = mesh; this.orientation = orientation; this.loads = loads; this.flags = flags; }
    public IMesh mesh { get; }
    public LoadOrientation orientation { get; }
    public List<Vector3> loads { get; }
    public List<bool> flags { get; }
    public List<Vector3> vertexLoads { get; private set; }

    public void calculateMeshVertexLoads()
    {
      var sum = new double[mesh.Vertices.Count, 3];
      Vector3 q = loads.Count > 0 ? loads[0] : new Vector3();
      foreach (var f in mesh.Faces)
      {
        Point3 a = mesh.Vertices[f.A], b = mesh.Vertices[f.B], c = mesh.Vertices[f.C];
        double ux = b.X - a.X, uy = b.Y - a.Y, uz = b.Z - a.Z, vx = c.X - a.X, vy = c.Y - a.Y, vz = c.Z - a.Z;
        double cx = uy * vz - uz * vy, cy = uz * vx - ux * vz, cz = ux * vy - uy * vx;
        double share = Math.Sqrt(cx * cx + cy * cy + cz * cz) / 6;
        foreach (int i in new[] { f.A, f.B, f.C }) { sum[i, 0] += q.X * share; sum[i, 1] += q.Y * share; sum[i, 2] += q.Z * share; }
      }
      vertexLoads = Enumerable.Range(0, mesh.Vertices.Count).Select(i => new Vector3(sum[i, 0], sum[i, 1], sum[i, 2])).ToList();
    }
  }

  public class ModelUnitLoads
  {
    public ModelUnitLoads(List<Point3> points, List<string> elemIds, MeshUnitLoad unitLoad) { this.points = points; this.elemIds = elemIds; this.unitLoad = unitLoad; }
    public List<Point3> points { get; }
    public List<string> elemIds { get; }
    public MeshUnitLoad unitLoad { get; }
  }

  public class MeshLoad : Load
  {
    public MeshLoad(List<Vector3> loads, string lcName) : base(lcName) { this.loads = loads; }
    public List<Vector3> loads { get; }
    public ModelUnitLoads unitLoads { get; private set; }
    public void SetModelUnitLoads(ModelUnitLoads unitLoads) => this.unitLoads = unitLoads;
  }
}

namespace Karamba.Loads.Beam
{
  public abstract class DistributedLoad : ElementLoad
  {
    public class LoadPositionValue
    {
      public LoadPositionValue(double position, double value) { Position = position; Value = value; }
      public double Position { get; }
      public double Value { get; }
    }

    // Positions are fractions of the element length; Values scale Direction at each position.
    protected DistributedLoad(List<string> elemIds, List<Guid> guids, string lcName, LoadOrientation orientation, Vector3 direction, List<LoadPositionValue> positionValues) : base(elemIds, lcName)
    {
      LoadOrientation = orientation; Direction = direction;
      Positions = positionValues.Select(p => p.Position).ToList();
      Values = positionValues.Select(p => p.Value).ToList();
    }
    public LoadOrientation LoadOrientation { get; }
    public Vector3 Direction { get; }
    public List<double> Positions { get; }
    public List<double> Values { get; }
  }

  public class DistributedForce : DistributedLoad
  {
    public DistributedForce(List<string> elemIds, List<Guid> guids, string lcName, LoadOrientation orientation, Vector3 direction, List<LoadPositionValue> positionValues)
      : base(elemIds, guids, lcName, orientation, direction, positionValues) { }
  }

  // A force at Position (a fraction of the element length).
  public class ConcentratedForce : ElementLoad
  {
    public ConcentratedForce(List<string> elemIds, string lcName, double position, Vector3 values) : base(elemIds, lcName) { Position = position; Values = values; }
    public double Position { get; }
    public Vector3 Values { get; }
  }
}
