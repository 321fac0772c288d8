// Stand-in for Grasshopper (the host that loads this plug-in) conversions between data types: written from this project's calls; not the real library.
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace Grasshopper.Kernel
{
  [Flags] public enum GH_Conversion { Primary = 1, Secondary = 2, Both = 3 }

  public static class GH_TypeLib
  {
    public static readonly Type t_gh_brep = typeof(GH_Brep), t_gh_curve = typeof(GH_Curve), t_gh_int = typeof(GH_Integer), t_gh_mesh = typeof(GH_Mesh),
      t_gh_plane = typeof(GH_Plane), t_gh_point = typeof(GH_Point), t_guid = typeof(Guid), t_int16 = typeof(short), t_int32 = typeof(int), t_int64 = typeof(long),
      t_rc_brep = typeof(Brep), t_rc_curve = typeof(Curve), t_rc_mesh = typeof(Mesh), t_rc_plane = typeof(Plane), t_rc_point3d = typeof(Point3d);
  }

  public static class GH_Convert
  {
    static bool Sec(GH_Conversion c) => (c & GH_Conversion.Secondary) != 0;
    static bool To<T>(object data, bool secondary, ref T target)
    {
      if (!Cast(data, typeof(T), secondary, out object r)) return false;
      target = (T)r;
      return true;
    }
    public static bool ToBoolean(object data, out bool destination, GH_Conversion conversion_level) { destination = false; return To(data, Sec(conversion_level), ref destination); }
    public static bool ToInt32(object data, out int destination, GH_Conversion conversion_level) { destination = 0; return To(data, Sec(conversion_level), ref destination); }
    public static bool ToString(object data, out string destination, GH_Conversion conversion_level) { destination = null; return To(data, Sec(conversion_level), ref destination); }
    public static bool ToPoint3d(object data, ref Point3d point, GH_Conversion conversion_level) => To(data, Sec(conversion_level), ref point);
    public static bool ToPoint3d_Primary(object data, ref Point3d point) => To(data, false, ref point);
    public static bool ToPoint3d_Secondary(object data, ref Point3d point) => To(data, true, ref point);
    public static bool ToVector3d(object data, ref Vector3d vector, GH_Conversion conversion_level) => To(data, Sec(conversion_level), ref vector);
    public static bool ToPlane(object data, ref Plane plane, GH_Conversion conversion_level) => To(data, Sec(conversion_level), ref plane);
    public static bool ToCurve(object data, ref Curve curve, GH_Conversion conversion_level) => To(data, Sec(conversion_level), ref curve);
    public static bool ToBrep(object data, ref Brep brep, GH_Conversion conversion_level) => To(data, Sec(conversion_level), ref brep);
    public static bool ToSurface(object data, ref Surface surface, GH_Conversion conversion_level) => To(data, Sec(conversion_level), ref surface);
    public static bool ToGHCurve(object data, GH_Conversion conversion_level, ref GH_Curve curve) => To(data, Sec(conversion_level), ref curve);
    public static bool ToGHPoint(object data, GH_Conversion conversion_level, ref GH_Point point) => To(data, Sec(conversion_level), ref point);
    public static Rectangle ToRectangle(RectangleF rec) => Rectangle.Round(rec);

    // Text form of values: numbers invariant, points and vectors "{x,y,z}".
    internal static string Text(object v)
    {
      string N(double d) => d.ToString("G15", CultureInfo.InvariantCulture);
      switch (v)
      {
        case Point3d p: return "{" + N(p.X) + "," + N(p.Y) + "," + N(p.Z) + "}";
        case Vector3d p: return "{" + N(p.X) + "," + N(p.Y) + "," + N(p.Z) + "}";
        case Plane p: return "O" + Text(p.Origin) + " Z" + Text(p.ZAxis);
        case Color c: return c.A + "," + c.R + "," + c.G + "," + c.B;
        case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
        default: return v?.ToString() ?? "";
      }
    }

    static bool Num(string s, out double d) => double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d) || double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out d);
    static bool Triple(string s, out double[] xyz)
    {
      xyz = null;
      var parts = s.Trim().Trim('{', '}', '(', ')', '[', ']').Split(new[] { ',', ';' });
      if (parts.Length != 3) return false;
      var r = new double[3];
      for (int i = 0; i < 3; i++) if (!double.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out r[i])) return false;
      xyz = r;
      return true;
    }

    // Wraps a plain value in the goo type Grasshopper uses for it.
    internal static IGH_Goo Wrap(object v)
    {
      switch (v)
      {
        case null: return null;
        case IGH_Goo g: return g;
        case double d: return new GH_Number(d);
        case float f: return new GH_Number(f);
        case int i: return new GH_Integer(i);
        case short i: return new GH_Integer(i);
        case string s: return new GH_String(s);
        case bool b: return new GH_Boolean(b);
        case Point3d p: return new GH_Point(p);
        case Vector3d p: return new GH_Vector(p);
        case Plane p: return new GH_Plane(p);
        case Line l: return new GH_Curve(new LineCurve(l.From, l.To));
        case Curve c: return new GH_Curve(c);
        case Brep b: return new GH_Brep(b);
        case Mesh m: return new GH_Mesh(m);
        case Color c: return new GH_Colour(c);
        case Transform x: return new GH_Transform(x);
        default: return new GH_ObjectWrapper(v);
      }
    }

    [ThreadStatic] static int depth;

    // Converts data (a value or goo) to the target type: the value itself, the goo's value, the goo's own
    // CastTo, the target goo's CastFrom, then the value rules (the looser ones only when secondary is set).
    internal static bool Cast(object data, Type target, bool secondary, out object result)
    {
      result = null;
      if (data == null || target == null) return false;
      if (target.IsInstanceOfType(data)) { result = data; return true; }
      object raw = data is IGooValue g ? g.RawValue : data;
      if (raw == null) return false;
      if (target.IsInstanceOfType(raw)) { result = raw; return true; }
      if (depth > 6) return false;
      depth++;
      try
      {
        if (data is IGH_Goo goo && !(data is IGH_BuiltIn))
        {
          var args = new object[1];
          if ((bool)CastToMethod.MakeGenericMethod(target).Invoke(goo, args) && args[0] != null) { result = args[0]; return true; }
        }
        if (typeof(IGH_Goo).IsAssignableFrom(target) && !target.IsAbstract && target.GetConstructor(Type.EmptyTypes) != null)
        {
          var t = (IGH_Goo)Activator.CreateInstance(target);
          if (t.CastFrom(data)) { result = t; return true; }
          return false;
        }
        return Value(raw, target, secondary, out result);
      }
      catch (TargetInvocationException) { return false; }
      finally { depth--; }
    }
    static readonly MethodInfo CastToMethod = typeof(IGH_Goo).GetMethod("CastTo");

    static bool Value(object v, Type t, bool sec, out object r)
    {
      r = null;
      string s = v as string;
      bool numeric = v is double || v is int || v is float || v is long || v is short || v is decimal;
      if (t == typeof(double))
      {
        if (numeric || (sec && v is bool)) r = Convert.ToDouble(v, CultureInfo.InvariantCulture);
        else if (sec && s != null && Num(s, out double d)) r = d;
        else if (sec && v is Enum) r = (double)Convert.ToInt32(v);
      }
      else if (t == typeof(int))
      {
        if (v is int || v is short || v is long) r = Convert.ToInt32(v, CultureInfo.InvariantCulture);
        else if (sec && (v is double || v is float || v is decimal)) r = (int)Math.Round(Convert.ToDouble(v, CultureInfo.InvariantCulture));
        else if (sec && v is bool b) r = b ? 1 : 0;
        else if (sec && v is Enum) r = Convert.ToInt32(v);
        else if (sec && s != null && Num(s, out double d)) r = (int)Math.Round(d);
      }
      else if (t == typeof(bool))
      {
        if (sec && numeric) r = Convert.ToDouble(v, CultureInfo.InvariantCulture) != 0;
        else if (sec && s != null)
        {
          string l = s.Trim().ToLowerInvariant();
          if (l == "true" || l == "yes" || l == "t" || l == "y" || l == "1") r = true;
          else if (l == "false" || l == "no" || l == "f" || l == "n" || l == "0") r = false;
        }
      }
      else if (t == typeof(string)) { if (sec) r = Text(v); }
      else if (t == typeof(Point3d))
      {
        if (v is Rhino.Geometry.Point pt) r = pt.Location;
        else if (sec && v is Vector3d vec) r = new Point3d(vec.X, vec.Y, vec.Z);
        else if (sec && v is Plane pl) r = pl.Origin;
        else if (sec && s != null && Triple(s, out var x)) r = new Point3d(x[0], x[1], x[2]);
      }
      else if (t == typeof(Vector3d))
      {
        if (sec && v is Point3d p) r = new Vector3d(p.X, p.Y, p.Z);
        else if (sec && v is Line ln) r = ln.To - ln.From;
        else if (sec && v is Plane pl) r = pl.ZAxis;
        else if (sec && s != null && Triple(s, out var x)) r = new Vector3d(x[0], x[1], x[2]);
      }
      else if (t == typeof(Plane))
      {
        if (sec && v is Curve c && c.TryGetPlane(out Plane p)) r = p;
        else if (sec && v is Point3d o) r = new Plane(o, Vector3d.ZAxis);
        else if (sec && v is Brep b && b.Faces.Count == 1 && b.Faces[0].IsPlanar(1e-9)) { var f = b.Faces[0]; r = new Plane(f.PointAt(f.Domain(0).Min, f.Domain(1).Min), f.NormalAt(f.Domain(0).Min, f.Domain(1).Min)); }
      }
      else if (typeof(Curve).IsAssignableFrom(t))
      {
        Curve c = v is Line ln ? new LineCurve(ln.From, ln.To) : v is Polyline pl ? new PolylineCurve(pl) : v is Arc a ? new ArcCurve(a) : (Curve)null;
        if (c != null && t.IsInstanceOfType(c)) r = c;
      }
      else if (typeof(Surface).IsAssignableFrom(t))
      {
        if (sec && v is Brep b && b.Faces.Count == 1 && t.IsInstanceOfType(b.Faces[0])) r = b.Faces[0];
      }
      else if (t == typeof(Brep))
      {
        if (v is Surface sf) r = sf.ToBrep();
      }
      else if (t == typeof(Color))
      {
        if (v is int argb) r = Color.FromArgb(argb);
        else if (sec && s != null)
        {
          var parts = s.Split(',').Select(x => int.TryParse(x.Trim(), out int i) ? i : -1).ToArray();
          if (parts.Length >= 3 && parts.All(i => i >= 0 && i <= 255))
            r = parts.Length == 3 ? Color.FromArgb(parts[0], parts[1], parts[2]) : Color.FromArgb(parts[0], parts[1], parts[2], parts[3]);
          else { var named = Color.FromName(s.Trim()); if (named.IsKnownColor) r = named; }
        }
      }
      else if (t == typeof(Guid)) { if (s != null && Guid.TryParse(s, out Guid gu)) r = gu; }
      else if (t.IsEnum)
      {
        if (v is int || v is short || v is long) r = Enum.ToObject(t, Convert.ToInt64(v));
        else if (sec && s != null) { try { r = Enum.Parse(t, s.Trim(), true); } catch (ArgumentException) { } }
      }
      return r != null;
    }
  }
}
