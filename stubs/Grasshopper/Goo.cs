// Stand-in for Grasshopper (the host that loads this plug-in) data types ("goo"): written from this project's calls; not the real library.
using System;
using System.Drawing;
using System.Globalization;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Rhino.Geometry;

namespace Grasshopper.Kernel.Types
{
  public interface IGH_Goo
  {
    bool IsValid { get; }
    string TypeName { get; }
    string TypeDescription { get; }
    IGH_Goo Duplicate();
    bool CastFrom(object source);
    bool CastTo<Q>(out Q target);
    bool Write(GH_IWriter writer);
    bool Read(GH_IReader reader);
  }

  public interface IGH_GeometricGoo : IGH_Goo
  {
    BoundingBox Boundingbox { get; }
    BoundingBox GetBoundingBox(Rhino.Geometry.Transform xform);
    IGH_GeometricGoo DuplicateGeometry();
    IGH_GeometricGoo Transform(Rhino.Geometry.Transform xform);
    IGH_GeometricGoo Morph(SpaceMorph xmorph);
  }

  // Gives the stand-in access to the wrapped value of any goo.
  internal interface IGooValue { object RawValue { get; } }

  public abstract class GH_Goo<T> : IGH_Goo, IGooValue
  {
    T m_value;
    protected GH_Goo() { }
    protected GH_Goo(T internal_data) { m_value = internal_data; }
    protected GH_Goo(GH_Goo<T> other) { m_value = other.m_value; }
    public virtual T Value { get => m_value; set => m_value = value; }
    object IGooValue.RawValue => Value;
    public abstract bool IsValid { get; }
    public abstract string TypeName { get; }
    public abstract string TypeDescription { get; }
    public abstract IGH_Goo Duplicate();
    public override string ToString() => Value == null ? "Null " + TypeName : Convert.ToString(Value, CultureInfo.InvariantCulture);
    public virtual bool CastFrom(object source)
    {
      if (!GH_Convert.Cast(source, typeof(T), true, out object v)) return false;
      Value = (T)v;
      return true;
    }
    public virtual bool CastTo<Q>(ref Q target)
    {
      if (!GH_Convert.Cast(Value, typeof(Q), true, out object v)) return false;
      target = (Q)v;
      return true;
    }
    bool IGH_Goo.CastTo<Q>(out Q target) { target = default; return CastTo(ref target); }
    // Built-in types store their value as text and read it back through CastFrom.
    public virtual bool Write(GH_IWriter writer)
    {
      if (this is IGH_BuiltIn && Value != null) writer.SetString("value", GH_Convert.Text(Value));
      return true;
    }
    public virtual bool Read(GH_IReader reader) => !(this is IGH_BuiltIn) || !reader.ItemExists("value") || CastFrom(reader.GetString("value"));
  }

  internal interface IGH_BuiltIn { }

  public abstract class GH_GeometricGoo<T> : GH_Goo<T>, IGH_GeometricGoo, IGH_Goo
  {
    protected GH_GeometricGoo() { }
    protected GH_GeometricGoo(T internal_data) : base(internal_data) { }
    protected GH_GeometricGoo(GH_GeometricGoo<T> other) : base(other) { ReferenceID = other.ReferenceID; }
    public abstract BoundingBox Boundingbox { get; }
    public abstract BoundingBox GetBoundingBox(Rhino.Geometry.Transform xform);
    public abstract IGH_GeometricGoo DuplicateGeometry();
    public abstract IGH_GeometricGoo Transform(Rhino.Geometry.Transform xform);
    public abstract IGH_GeometricGoo Morph(SpaceMorph xmorph);
    public virtual Guid ReferenceID { get; set; }
    public virtual bool IsReferencedGeometry => ReferenceID != Guid.Empty;
    public virtual bool IsGeometryLoaded => Value != null;
    /// <summary>
    /// Both overloads only report whether a value is already held and never resolve ReferenceID
    /// against a Rhino document, unlike Grasshopper, which loads referenced geometry from the
    /// document.
    /// </summary>
    public virtual bool LoadGeometry() => IsGeometryLoaded;
    public virtual bool LoadGeometry(Rhino.RhinoDoc doc) => IsGeometryLoaded;
    public virtual void ClearCaches() { }
  }

  public class GH_Number : GH_Goo<double>, IGH_BuiltIn
  {
    public GH_Number() { }
    public GH_Number(double number) : base(number) { }
    public override bool IsValid => !double.IsNaN(Value) && !double.IsInfinity(Value);
    public override string TypeName => "Number";
    public override string TypeDescription => "A double precision floating point number";
    public override IGH_Goo Duplicate() => new GH_Number(Value);
    public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
  }

  public class GH_Integer : GH_Goo<int>, IGH_BuiltIn
  {
    public GH_Integer() { }
    public GH_Integer(int number) : base(number) { }
    public override bool IsValid => true;
    public override string TypeName => "Integer";
    public override string TypeDescription => "A 32-bit signed integer";
    public override IGH_Goo Duplicate() => new GH_Integer(Value);
  }

  public class GH_String : GH_Goo<string>, IGH_BuiltIn
  {
    public GH_String() : base(string.Empty) { }
    public GH_String(string text) : base(text) { }
    public override bool IsValid => Value != null;
    public override string TypeName => "Text";
    public override string TypeDescription => "A text string";
    public override IGH_Goo Duplicate() => new GH_String(Value);
    public override string ToString() => Value ?? "";
  }

  public class GH_Boolean : GH_Goo<bool>, IGH_BuiltIn
  {
    public GH_Boolean() { }
    public GH_Boolean(bool value) : base(value) { }
    public override bool IsValid => true;
    public override string TypeName => "Boolean";
    public override string TypeDescription => "A true or false value";
    public override IGH_Goo Duplicate() => new GH_Boolean(Value);
    public override string ToString() => Value ? "True" : "False";
  }

  public class GH_Colour : GH_Goo<Color>, IGH_BuiltIn
  {
    public GH_Colour() : base(Color.Black) { }
    public GH_Colour(Color colour) : base(colour) { }
    public override bool IsValid => true;
    public override string TypeName => "Colour";
    public override string TypeDescription => "An ARGB colour";
    public override IGH_Goo Duplicate() => new GH_Colour(Value);
    public override string ToString() => Value.A + "," + Value.R + "," + Value.G + "," + Value.B;
  }

  public class GH_Transform : GH_Goo<Rhino.Geometry.Transform>, IGH_BuiltIn
  {
    public GH_Transform() : base(Rhino.Geometry.Transform.Identity) { }
    public GH_Transform(Rhino.Geometry.Transform xform) : base(xform) { }
    public override bool IsValid => true;
    public override string TypeName => "Transform";
    public override string TypeDescription => "A 4x4 transformation matrix";
    public override IGH_Goo Duplicate() => new GH_Transform(Value);
  }

  // Base of the built-in geometric types: bounding boxes and transforms of the wrapped geometry.
  public abstract class GH_BuiltInGeometry<T> : GH_GeometricGoo<T>, IGH_BuiltIn
  {
    protected GH_BuiltInGeometry() { }
    protected GH_BuiltInGeometry(T value) : base(value) { }
    internal abstract T Moved(Rhino.Geometry.Transform xform);
    internal abstract GH_BuiltInGeometry<T> Make(T value);
    public override bool IsValid => Value != null;
    public override string TypeDescription => TypeName + " geometry";
    public override IGH_Goo Duplicate() => Make(Moved(Rhino.Geometry.Transform.Identity));
    public override IGH_GeometricGoo DuplicateGeometry() => (IGH_GeometricGoo)Duplicate();
    public override IGH_GeometricGoo Transform(Rhino.Geometry.Transform xform) => Value == null ? null : Make(Moved(xform));
    /// <summary>
    /// Morph gives null here for every built-in geometry type, whereas Grasshopper's own point,
    /// curve, brep and mesh goo return a morphed copy of their geometry.
    /// </summary>
    public override IGH_GeometricGoo Morph(SpaceMorph xmorph) => null;
    public override BoundingBox Boundingbox => GetBoundingBox(Rhino.Geometry.Transform.Identity);
    public override BoundingBox GetBoundingBox(Rhino.Geometry.Transform xform) => Value == null ? BoundingBox.Empty : Box(Moved(xform));
    internal abstract BoundingBox Box(T value);
  }

  public class GH_Point : GH_BuiltInGeometry<Point3d>
  {
    public GH_Point() { }
    public GH_Point(Point3d point) : base(point) { }
    public override bool IsValid => Value.IsValid;
    public override string TypeName => "Point";
    internal override Point3d Moved(Rhino.Geometry.Transform x) { var p = Value; p.Transform(x); return p; }
    internal override GH_BuiltInGeometry<Point3d> Make(Point3d v) => new GH_Point(v);
    internal override BoundingBox Box(Point3d v) => new BoundingBox(v, v);
    public override string ToString() => GH_Convert.Text(Value);
  }

  public class GH_Vector : GH_BuiltInGeometry<Vector3d>
  {
    public GH_Vector() { }
    public GH_Vector(Vector3d vector) : base(vector) { }
    public override bool IsValid => Value.IsValid;
    public override string TypeName => "Vector";
    internal override Vector3d Moved(Rhino.Geometry.Transform x) { var v = Value; v.Transform(x); return v; }
    internal override GH_BuiltInGeometry<Vector3d> Make(Vector3d v) => new GH_Vector(v);
    internal override BoundingBox Box(Vector3d v) => new BoundingBox(Point3d.Origin, new Point3d(v.X, v.Y, v.Z));
    public override string ToString() => GH_Convert.Text(Value);
  }

  public class GH_Plane : GH_BuiltInGeometry<Plane>
  {
    public GH_Plane() : base(Plane.WorldXY) { }
    public GH_Plane(Plane plane) : base(plane) { }
    public override bool IsValid => Value.IsValid;
    public override string TypeName => "Plane";
    internal override Plane Moved(Rhino.Geometry.Transform x) { var p = Value; p.Transform(x); return p; }
    internal override GH_BuiltInGeometry<Plane> Make(Plane v) => new GH_Plane(v);
    /// <summary>
    /// The body is empty in this stub, so nothing is drawn, whereas Grasshopper draws the plane
    /// into the given display pipeline.
    /// </summary>
    public static void DrawPlane(Rhino.Display.DisplayPipeline pipeline, Plane plane) { }
    internal override BoundingBox Box(Plane v) => new BoundingBox(v.Origin, v.Origin);
    public override string ToString() => GH_Convert.Text(Value);
  }

  public class GH_Curve : GH_BuiltInGeometry<Curve>
  {
    public GH_Curve() { }
    public GH_Curve(Curve curve) : base(curve) { }
    public override bool IsValid => Value != null && Value.IsValid;
    public override string TypeName => "Curve";
    internal override Curve Moved(Rhino.Geometry.Transform x) { var c = Value.DuplicateCurve(); c.Transform(x); return c; }
    internal override GH_BuiltInGeometry<Curve> Make(Curve v) => new GH_Curve(v);
    internal override BoundingBox Box(Curve v) => v.GetBoundingBox(true);
    public override string ToString() => Value == null ? "Null Curve" : Value.GetType().Name + " (length " + Value.GetLength().ToString("G6", CultureInfo.InvariantCulture) + ")";
  }

  public class GH_Brep : GH_BuiltInGeometry<Brep>
  {
    public GH_Brep() { }
    public GH_Brep(Brep brep) : base(brep) { }
    public override bool IsValid => Value != null && Value.IsValid;
    public override string TypeName => "Brep";
    internal override Brep Moved(Rhino.Geometry.Transform x) { var b = Value.DuplicateBrep(); b.Transform(x); return b; }
    internal override GH_BuiltInGeometry<Brep> Make(Brep v) => new GH_Brep(v);
    internal override BoundingBox Box(Brep v) => v.GetBoundingBox(true);
    public override string ToString() => Value == null ? "Null Brep" : "Brep (" + Value.Faces.Count + " faces)";
  }

  public class GH_Mesh : GH_BuiltInGeometry<Mesh>
  {
    public GH_Mesh() { }
    public GH_Mesh(Mesh mesh) : base(mesh) { }
    public override bool IsValid => Value != null && Value.IsValid;
    public override string TypeName => "Mesh";
    internal override Mesh Moved(Rhino.Geometry.Transform x) { var m = Value.DuplicateMesh(); m.Transform(x); return m; }
    internal override GH_BuiltInGeometry<Mesh> Make(Mesh v) => new GH_Mesh(v);
    internal override BoundingBox Box(Mesh v) => v.GetBoundingBox(true);
    public override string ToString() => Value == null ? "Null Mesh" : "Mesh (" + Value.Vertices.Count + " vertices, " + Value.Faces.Count + " faces)";
  }
}

namespace Grasshopper.Kernel.Types
{
  // Holds any value that has no goo type of its own.
  internal class GH_ObjectWrapper : GH_Goo<object>
  {
    public GH_ObjectWrapper() { }
    public GH_ObjectWrapper(object value) : base(value) { }
    public override bool IsValid => Value != null;
    public override string TypeName => Value == null ? "Null" : Value.GetType().Name;
    public override string TypeDescription => "Wrapped " + TypeName;
    public override IGH_Goo Duplicate() => new GH_ObjectWrapper(Value);
    public override string ToString() => Value?.ToString() ?? "Null";
  }
}
