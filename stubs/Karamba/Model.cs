// Stand-in for Karamba (a structural plug-in for Grasshopper) model, nodes, elements, supports and joints: written from this project's calls; not the real library.
using System;
using System.Collections.Generic;
using System.Linq;
using Karamba.CrossSections;
using Karamba.Elements;
using Karamba.Geometry;
using Karamba.Joints;
using Karamba.Loads;
using Karamba.Materials;
using Karamba.Nodes;
using Karamba.Supports;

namespace Karamba.Nodes
{
  public class Node
  {
    public Node(int ind, Point3 pos) { this.ind = ind; this.pos = pos; }
    public int ind { get; set; }
    public Point3 pos { get; set; }
  }
}

namespace Karamba.Supports
{
  // Condition: six fixed flags (translations x, y, z, rotations x, y, z) in the support's plane.
  public class Support
  {
    readonly Plane3 _plane;
    public Support(int node_ind, List<bool> conditions, Plane3 plane) { this.node_ind = node_ind; Condition = conditions; _plane = plane; }
    public int node_ind { get; set; }
    public List<bool> Condition { get; }
    public double[] _displacement { get; } = new double[6];
    public Plane3 plane() => _plane;
  }
}

namespace Karamba.Joints
{
  // Twelve spring values, six per element end; null means rigid.
  public class Joint
  {
    readonly double?[] conditions;
    public Joint(double?[] conditions) { this.conditions = conditions ?? new double?[12]; }
    public string name { get; set; }
    public List<string> elemIds { get; } = new List<string>();
    public void AddElemId(string id) { if (!elemIds.Contains(id)) elemIds.Add(id); }
    public List<double?> c_condition(int end) => conditions.Skip(6 * end).Take(6).ToList();
  }
}

namespace Karamba.Elements
{
  public abstract class BuilderElement
  {
    public string id { get; set; }
  }

  public class BuilderBeam : BuilderElement
  {
    public BuilderBeam(int nodeA, int nodeB) { node_inds = new List<int> { nodeA, nodeB }; }
    public List<int> node_inds { get; }
    public bool bending_stiff { get; set; } = true;
  }

  public class BuilderShell : BuilderElement
  {
    public BuilderShell(IMesh mesh) { this.mesh = mesh; }
    public IMesh mesh { get; }
  }

  public class ElemSet
  {
    public string id { get; set; }
    public List<string> elem_ids { get; set; } = new List<string>();
  }

  public abstract class ModelElement
  {
    public int ind { get; set; }
    public string id { get; set; }
    public int fe_id { get; set; }
    public bool IsActive { get; set; } = true;
    public CroSec crosec { get; set; }
    public List<int> node_inds { get; set; } = new List<int>();
    public Vector3 ecce_glo { get; set; }
    public Vector3 ecce_loc { get; set; }
    public List<ElementLoad> Elem_loads { get; } = new List<ElementLoad>();

    // A point one unit from the start node along the element's local z axis: the part of global
    // Z square to the element axis, or global X for an element parallel to Z.
    public Point3 referencePointOnZAxis(Models.Model model)
    {
      Point3 a = model.nodes.First(n => n?.ind == node_inds[0]).pos, b = model.nodes.First(n => n?.ind == node_inds[node_inds.Count - 1]).pos;
      double dx = b.X - a.X, dy = b.Y - a.Y, dz = b.Z - a.Z, l = Math.Sqrt(dx * dx + dy * dy + dz * dz);
      if (l > 0) { dx /= l; dy /= l; dz /= l; }
      double zx = -dz * dx, zy = -dz * dy, zz = 1 - dz * dz, n = Math.Sqrt(zx * zx + zy * zy + zz * zz);
      if (n < 1e-9) { zx = 1; zy = zz = 0; n = 1; }
      return new Point3(a.X + zx / n, a.Y + zy / n, a.Z + zz / n);
    }
  }

  public class ModelBeam : ModelElement
  {
    public Joint joint { get; set; }
  }

  public class ModelTruss : ModelBeam { }
  public class ModelShell : ModelElement { }
  public class ModelSpring : ModelElement { }
}

namespace Karamba.Models
{
  public class Model
  {
    public List<Node> nodes { get; } = new List<Node>();
    public List<ModelElement> elems { get; } = new List<ModelElement>();
    public List<ElemSet> beamsets { get; } = new List<ElemSet>();
    public List<Support> supports { get; } = new List<Support>();
    public List<FemMaterial> materials { get; } = new List<FemMaterial>();
    public List<CroSec> crosecs { get; } = new List<CroSec>();
    public List<Joint> joints { get; } = new List<Joint>();
    public List<PointLoad> ploads { get; } = new List<PointLoad>();
    public Dictionary<string, GravityLoad> gravities { get; } = new Dictionary<string, GravityLoad>();
    public feb.Model febmodel { get; set; } = new feb.Model();
  }
}

namespace Karamba.Utilities
{
  public class UnitConversion
  {
    public UnitConversion(string unit) { this.unit = unit; }
    public string unit { get; }
  }

  // The units Karamba works in; the base length is metres unless set otherwise.
  public class UnitsConversionFactory
  {
    static readonly UnitsConversionFactory instance = new UnitsConversionFactory();
    public static UnitsConversionFactory Conv() => instance;
    public UnitConversion base_length { get; set; } = new UnitConversion("m");
  }
}

namespace feb
{
  public class Node
  {
    readonly int index;
    readonly double px, py, pz;
    public Node(int ind, double x, double y, double z) { index = ind; px = x; py = y; pz = z; }
    public int ind() => index;
    public double x() => px;
    public double y() => py;
    public double z() => pz;
  }

  public class TriMembrane3D
  {
    readonly Node[] nodes;
    public TriMembrane3D(Node a, Node b, Node c) { nodes = new[] { a, b, c }; }
    public Node node(int i) => nodes[i];
  }

  public class ShellMesh
  {
    readonly List<TriMembrane3D> elems;
    public ShellMesh(List<TriMembrane3D> elems) { this.elems = elems ?? new List<TriMembrane3D>(); }
    public int numberOfElems() => elems.Count;
    public TriMembrane3D elem(int i) => elems[i];
  }

  // The finite-element side of a model: one triangle mesh per shell element, by its fe_id.
  public class Model
  {
    public Dictionary<int, ShellMesh> triMeshes { get; } = new Dictionary<int, ShellMesh>();
    public ShellMesh triMesh(int fe_id) => triMeshes.TryGetValue(fe_id, out var m) ? m : null;
  }
}

// Namespaces the code imports without using anything from them.
namespace Karamba.SolutionSpace { internal static class Namespace { } }
namespace Karamba.Buckling { internal static class Namespace { } }
namespace KarambaCommon { internal static class Namespace { } }
