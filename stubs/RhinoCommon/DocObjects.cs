// Stand-in for RhinoCommon (Rhino, a CAD system) document objects and tables: written from this project's calls; not the real library.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace Rhino.DocObjects
{
  public class ObjectAttributes
  {
    readonly Dictionary<string, string> strings = new Dictionary<string, string>();
    public string Name { get; set; }
    public int LayerIndex { get; set; }
    public bool SetUserString(string key, string value) { if (value == null) strings.Remove(key); else strings[key] = value; return true; }
    public string GetUserString(string key) => key != null && strings.TryGetValue(key, out var v) ? v : null;
    internal ObjectAttributes Duplicate()
    {
      var a = new ObjectAttributes { Name = Name, LayerIndex = LayerIndex };
      foreach (var kv in strings) a.strings[kv.Key] = kv.Value;
      return a;
    }
  }

  public class RhinoObject
  {
    internal RhinoObject(GeometryBase geometry, ObjectAttributes attributes) { Geometry = geometry; Attributes = attributes; }
    public Guid Id { get; } = Guid.NewGuid();
    public GeometryBase Geometry { get; }
    public ObjectAttributes Attributes { get; }
    internal bool Selected;
  }

  public class ObjectEnumeratorSettings
  {
    public bool IncludeLights { get; set; } = true;
    public bool IncludeGrips { get; set; } = true;
  }

  public class ConstructionPlane
  {
    public string Name { get; set; }
    public Plane Plane { get; set; }
  }

  public class Layer
  {
    public string Name { get; set; }
    public System.Drawing.Color Color { get; set; } = System.Drawing.Color.Black;
    public int Index { get; internal set; } = -1;
  }
}

namespace Rhino.DocObjects.Tables
{
  public class ObjectTable : IEnumerable<RhinoObject>
  {
    readonly List<RhinoObject> objects = new List<RhinoObject>();
    Guid Store(GeometryBase g, ObjectAttributes a)
    {
      if (g == null) return Guid.Empty;
      var o = new RhinoObject(g, a?.Duplicate() ?? new ObjectAttributes());
      objects.Add(o);
      return o.Id;
    }
    public Guid Add(GeometryBase geometry) => Store(geometry, null);
    public Guid AddBrep(Brep brep, ObjectAttributes attributes) => Store(brep, attributes);
    public Guid AddCurve(Curve curve, ObjectAttributes attributes) => Store(curve, attributes);
    public Guid AddMesh(Mesh mesh, ObjectAttributes attributes) => Store(mesh, attributes);
    public Guid AddPoint(Point3d point, ObjectAttributes attributes) => Store(new Point(point), attributes);
    public Guid AddSurface(Surface surface, ObjectAttributes attributes) => Store(surface, attributes);
    public Guid AddPolyline(IEnumerable<Point3d> points) => AddPolyline(points, null);
    public Guid AddPolyline(IEnumerable<Point3d> points, ObjectAttributes attributes) => Store(new PolylineCurve(points), attributes);
    public RhinoObject Find(Guid objectId) => objects.FirstOrDefault(o => o.Id == objectId);
    public bool Delete(Guid objectId, bool quiet) => objects.RemoveAll(o => o.Id == objectId) > 0;
    /// <summary>
    /// The settings argument is ignored in this stub, so every stored object is listed, unlike
    /// RhinoCommon, which filters the objects by the enumerator settings.
    /// </summary>
    public IEnumerable<RhinoObject> GetObjectList(ObjectEnumeratorSettings settings) => objects.ToList();
    public bool Select(Guid objectId) { var o = Find(objectId); if (o != null) o.Selected = true; return o != null; }
    public int UnselectAll() { int n = objects.Count(o => o.Selected); foreach (var o in objects) o.Selected = false; return n; }
    /// <summary>
    /// Objects have no hidden state in this stub, so Show only reports whether the object is in the
    /// table, unlike RhinoCommon, which makes a hidden object visible again.
    /// </summary>
    public bool Show(RhinoObject obj, bool ignoreLayerMode) => obj != null && objects.Contains(obj);
    public bool Show(Guid objectId, bool ignoreLayerMode) => Show(Find(objectId), ignoreLayerMode);
    public IEnumerator<RhinoObject> GetEnumerator() => objects.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }

  public class LayerTable
  {
    readonly List<Layer> layers = new List<Layer>();
    public int CurrentLayerIndex { get; set; }
    public Layer this[int index] => layers[index];
    public int Add(Layer layer) { if (layer == null || string.IsNullOrEmpty(layer.Name) || FindName(layer.Name) != null) return -1; layer.Index = layers.Count; layers.Add(layer); return layer.Index; }
    public Layer FindName(string layerName) => layers.FirstOrDefault(l => string.Equals(l.Name, layerName, StringComparison.OrdinalIgnoreCase));
  }

  public class ViewTable
  {
    /// <summary>
    /// Empty in this stub because no views exist, so nothing is redrawn, unlike RhinoCommon, which
    /// redraws the document's views.
    /// </summary>
    public void Redraw() { }
  }

  public class NamedConstructionPlaneTable
  {
    readonly List<ConstructionPlane> planes = new List<ConstructionPlane>();
    public ConstructionPlane this[int index] => planes[index];
    public int Add(string name, Plane plane) { planes.Add(new ConstructionPlane { Name = name, Plane = plane }); return planes.Count - 1; }
    public int Find(string name) => planes.FindIndex(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
  }
}
