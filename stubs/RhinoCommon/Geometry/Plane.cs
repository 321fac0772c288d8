// Stand-in for RhinoCommon (Rhino, a CAD system) planes and transforms: written from this project's calls; not the real library.
using System;
using System.Linq;

namespace Rhino.Geometry
{
  /// <summary>
  /// Planes keep only an origin and three axes with no stored plane equation, and the constructors
  /// unitize the directions they are given; Transform below is a 4x4 matrix that divides points by
  /// the fourth row and applies only the upper 3x3 to vectors, as RhinoCommon does.
  /// </summary>
  public struct Plane : IEquatable<Plane>
  {
    public Point3d Origin { get; set; }
    public Vector3d XAxis { get; set; }
    public Vector3d YAxis { get; set; }
    public Vector3d ZAxis { get; set; }
    public Vector3d Normal => ZAxis;
    public Plane(Plane p) { this = p; }
    public Plane(Point3d origin, Vector3d normal)
    {
      var z = normal; z.Unitize();
      // X is horizontal (world X for a horizontal plane), so Y points up on a vertical plane.
      var x = Vector3d.CrossProduct(Vector3d.ZAxis, z);
      if (x.Length < 1e-9) x = Vector3d.XAxis;
      x.Unitize();
      Origin = origin; XAxis = x; ZAxis = z; YAxis = Vector3d.CrossProduct(z, x);
    }
    public Plane(Point3d origin, Vector3d xDirection, Vector3d yDirection)
    {
      var x = xDirection; x.Unitize();
      var z = Vector3d.CrossProduct(x, yDirection); z.Unitize();
      Origin = origin; XAxis = x; ZAxis = z; YAxis = Vector3d.CrossProduct(z, x);
    }
    public Plane(Point3d origin, Point3d xPoint, Point3d yPoint) : this(origin, xPoint - origin, yPoint - origin) { }
    public static Plane WorldXY => new Plane { Origin = Point3d.Origin, XAxis = Vector3d.XAxis, YAxis = Vector3d.YAxis, ZAxis = Vector3d.ZAxis };
    public static Plane WorldYZ => new Plane { Origin = Point3d.Origin, XAxis = Vector3d.YAxis, YAxis = Vector3d.ZAxis, ZAxis = Vector3d.XAxis };
    public static Plane WorldZX => new Plane { Origin = Point3d.Origin, XAxis = Vector3d.ZAxis, YAxis = Vector3d.XAxis, ZAxis = Vector3d.YAxis };
    public static Plane Unset => new Plane { Origin = Point3d.Unset, XAxis = Vector3d.Unset, YAxis = Vector3d.Unset, ZAxis = Vector3d.Unset };
    /// <summary>
    /// Checks X against Y and X against Z but not Y against Z, so a frame whose Y leans toward Z
    /// passes here, though RhinoCommon requires all three axes to be perpendicular.
    /// </summary>
    public bool IsValid => Origin.IsValid && XAxis.IsValid && YAxis.IsValid && ZAxis.IsValid
      && Math.Abs(XAxis.Length - 1) < 1e-6 && Math.Abs(YAxis.Length - 1) < 1e-6 && Math.Abs(ZAxis.Length - 1) < 1e-6
      && Math.Abs(XAxis * YAxis) < 1e-6 && Math.Abs(XAxis * ZAxis) < 1e-6;
    /// <summary>
    /// Internal here, though PointAt(u, v) and ClosestParameter are public in RhinoCommon.
    /// </summary>
    internal Point3d PointAt(double u, double v) => Origin + XAxis * u + YAxis * v;
    public Point3d PointAt(double u, double v, double w) => Origin + XAxis * u + YAxis * v + ZAxis * w;
    public Point3d ClosestPoint(Point3d p) { ClosestParameter(p, out double u, out double v); return PointAt(u, v); }
    internal bool ClosestParameter(Point3d p, out double u, out double v)
    {
      var d = p - Origin; u = d * XAxis; v = d * YAxis; return true;
    }
    public double DistanceTo(Point3d p) => (p - Origin) * ZAxis;
    public bool RemapToPlaneSpace(Point3d p, out Point3d mapped)
    {
      var d = p - Origin; mapped = new Point3d(d * XAxis, d * YAxis, d * ZAxis); return true;
    }
    public void Flip() { var x = XAxis; XAxis = YAxis; YAxis = x; ZAxis = -ZAxis; }
    public bool Transform(Transform xf)
    {
      var o = xf.Apply(Origin);
      var x = xf.Apply(Origin + XAxis) - o; var y = xf.Apply(Origin + YAxis) - o;
      var p = new Plane(o, x, y);
      if (!p.IsValid) return false;
      this = p; return true;
    }
    public static bool operator ==(Plane a, Plane b) => a.Origin == b.Origin && a.XAxis == b.XAxis && a.YAxis == b.YAxis && a.ZAxis == b.ZAxis;
    public static bool operator !=(Plane a, Plane b) => !(a == b);
    public bool Equals(Plane o) => this == o;
    public override bool Equals(object o) => o is Plane p && this == p;
    public override int GetHashCode() => Origin.GetHashCode() ^ ZAxis.GetHashCode();
    public override string ToString() => "Origin=" + Origin + " XAxis=" + XAxis + ", YAxis=" + YAxis + ", ZAxis=" + ZAxis;
  }

  public struct Transform
  {
    /// <summary>
    /// The cells are internal fields here; RhinoCommon exposes M00 to M33 as public properties, and
    /// its diagonal constructor is public.
    /// </summary>
    internal double M00, M01, M02, M03, M10, M11, M12, M13, M20, M21, M22, M23, M30, M31, M32, M33;
    internal Transform(double diagonal) : this() { M00 = M11 = M22 = diagonal; M33 = 1; }
    public static Transform Identity => new Transform(1);
    double[] Cells() => new[] { M00, M01, M02, M03, M10, M11, M12, M13, M20, M21, M22, M23, M30, M31, M32, M33 };
    public bool IsValid => Cells().All(RhinoMath.IsValidDouble);
    public static Transform Translation(Vector3d v) { var t = Identity; t.M03 = v.X; t.M13 = v.Y; t.M23 = v.Z; return t; }
    public static Transform Scale(Point3d anchor, double factor)
    {
      var t = new Transform(factor); t.M03 = anchor.X * (1 - factor); t.M13 = anchor.Y * (1 - factor); t.M23 = anchor.Z * (1 - factor); return t;
    }
    public static Transform Rotation(double angle, Vector3d axis, Point3d center)
    {
      axis.Unitize();
      double c = Math.Cos(angle), s = Math.Sin(angle), k = 1 - c, x = axis.X, y = axis.Y, z = axis.Z;
      var r = Identity;
      r.M00 = c + x * x * k; r.M01 = x * y * k - z * s; r.M02 = x * z * k + y * s;
      r.M10 = y * x * k + z * s; r.M11 = c + y * y * k; r.M12 = y * z * k - x * s;
      r.M20 = z * x * k - y * s; r.M21 = z * y * k + x * s; r.M22 = c + z * z * k;
      var m = center - r.Apply(center); r.M03 = m.X; r.M13 = m.Y; r.M23 = m.Z;
      return r;
    }
    public static Transform Mirror(Plane plane)
    {
      var n = plane.ZAxis; n.Unitize();
      var t = Identity; double d = (plane.Origin - Point3d.Origin) * n;
      t.M00 = 1 - 2 * n.X * n.X; t.M01 = -2 * n.X * n.Y; t.M02 = -2 * n.X * n.Z; t.M03 = 2 * d * n.X;
      t.M10 = -2 * n.Y * n.X; t.M11 = 1 - 2 * n.Y * n.Y; t.M12 = -2 * n.Y * n.Z; t.M13 = 2 * d * n.Y;
      t.M20 = -2 * n.Z * n.X; t.M21 = -2 * n.Z * n.Y; t.M22 = 1 - 2 * n.Z * n.Z; t.M23 = 2 * d * n.Z;
      return t;
    }
    internal Point3d Apply(Point3d p)
    {
      var t = this; double w = t.M30 * p.X + t.M31 * p.Y + t.M32 * p.Z + t.M33;
      if (w == 0) w = 1;
      return new Point3d((t.M00 * p.X + t.M01 * p.Y + t.M02 * p.Z + t.M03) / w,
        (t.M10 * p.X + t.M11 * p.Y + t.M12 * p.Z + t.M13) / w, (t.M20 * p.X + t.M21 * p.Y + t.M22 * p.Z + t.M23) / w);
    }
    // Maps plane0's coordinates onto plane1's.
    public static Transform PlaneToPlane(Plane plane0, Plane plane1)
    {
      var r = Identity; Vector3d a0 = plane0.XAxis, a1 = plane0.YAxis, a2 = plane0.ZAxis, b0 = plane1.XAxis, b1 = plane1.YAxis, b2 = plane1.ZAxis;
      double M(double x0, double y0, double z0, double x1, double y1, double z1) => x1 * x0 + y1 * y0 + z1 * z0;
      r.M00 = M(a0.X, a1.X, a2.X, b0.X, b1.X, b2.X); r.M01 = M(a0.Y, a1.Y, a2.Y, b0.X, b1.X, b2.X); r.M02 = M(a0.Z, a1.Z, a2.Z, b0.X, b1.X, b2.X);
      r.M10 = M(a0.X, a1.X, a2.X, b0.Y, b1.Y, b2.Y); r.M11 = M(a0.Y, a1.Y, a2.Y, b0.Y, b1.Y, b2.Y); r.M12 = M(a0.Z, a1.Z, a2.Z, b0.Y, b1.Y, b2.Y);
      r.M20 = M(a0.X, a1.X, a2.X, b0.Z, b1.Z, b2.Z); r.M21 = M(a0.Y, a1.Y, a2.Y, b0.Z, b1.Z, b2.Z); r.M22 = M(a0.Z, a1.Z, a2.Z, b0.Z, b1.Z, b2.Z);
      var t = plane1.Origin - r.Apply(plane0.Origin); r.M03 = t.X; r.M13 = t.Y; r.M23 = t.Z;
      return r;
    }
    public static Transform operator *(Transform a, Transform b)
    {
      double[] x = a.Cells(), y = b.Cells(), z = new double[16];
      for (int i = 0; i < 16; i++) z[i] = x[i / 4 * 4] * y[i % 4] + x[i / 4 * 4 + 1] * y[4 + i % 4] + x[i / 4 * 4 + 2] * y[8 + i % 4] + x[i / 4 * 4 + 3] * y[12 + i % 4];
      return new Transform { M00 = z[0], M01 = z[1], M02 = z[2], M03 = z[3], M10 = z[4], M11 = z[5], M12 = z[6], M13 = z[7], M20 = z[8], M21 = z[9], M22 = z[10], M23 = z[11], M30 = z[12], M31 = z[13], M32 = z[14], M33 = z[15] };
    }
    public static Point3d operator *(Transform t, Point3d p) => t.Apply(p);
    public static Vector3d operator *(Transform t, Vector3d v) => t.Apply(v);
    internal Vector3d Apply(Vector3d v) => new Vector3d(M00 * v.X + M01 * v.Y + M02 * v.Z,
      M10 * v.X + M11 * v.Y + M12 * v.Z, M20 * v.X + M21 * v.Y + M22 * v.Z);
  }
}
