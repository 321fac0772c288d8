// Stand-in for RhinoCommon (Rhino, a CAD system) points and vectors: written from this project's calls; not the real library.
using System;
using System.Globalization;

namespace Rhino.Geometry
{
  /// <summary>
  /// Points and vectors here are mutable three-double structs with exact component equality, as in
  /// RhinoCommon, but they carry only the members this project calls, and Point2d and Vector2d
  /// carry far fewer.
  /// </summary>
  public struct Point3d : IEquatable<Point3d>
  {
    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
    public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
    public Point3d(Point3d p) : this(p.X, p.Y, p.Z) { }
    public static Point3d Origin => new Point3d(0, 0, 0);
    public static Point3d Unset => new Point3d(RhinoMath.UnsetValue, RhinoMath.UnsetValue, RhinoMath.UnsetValue);
    public bool IsValid => RhinoMath.IsValidDouble(X) && RhinoMath.IsValidDouble(Y) && RhinoMath.IsValidDouble(Z);
    public double DistanceTo(Point3d o) => (this - o).Length;
    public void Transform(Transform xf) { this = xf.Apply(this); }
    public static Point3d operator +(Point3d a, Point3d b) => new Point3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
    public static Point3d operator +(Point3d a, Vector3d b) => new Point3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
    public static Point3d operator +(Vector3d b, Point3d a) => a + b;
    public static Point3d operator -(Point3d a, Vector3d b) => new Point3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
    public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
    public static Point3d operator *(Point3d a, double s) => new Point3d(a.X * s, a.Y * s, a.Z * s);
    public static Point3d operator *(double s, Point3d a) => a * s;
    public static Point3d operator /(Point3d a, double s) => new Point3d(a.X / s, a.Y / s, a.Z / s);
    public static bool operator ==(Point3d a, Point3d b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
    public static bool operator !=(Point3d a, Point3d b) => !(a == b);
    public bool Equals(Point3d o) => this == o;
    public override bool Equals(object o) => o is Point3d p && this == p;
    public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 31) ^ (Z.GetHashCode() * 17);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z);
  }

  public struct Vector3d : IEquatable<Vector3d>
  {
    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
    public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
    public Vector3d(Vector3d v) : this(v.X, v.Y, v.Z) { }
    public static Vector3d Zero => new Vector3d(0, 0, 0);
    public static Vector3d XAxis => new Vector3d(1, 0, 0);
    public static Vector3d YAxis => new Vector3d(0, 1, 0);
    public static Vector3d ZAxis => new Vector3d(0, 0, 1);
    public static Vector3d Unset => new Vector3d(RhinoMath.UnsetValue, RhinoMath.UnsetValue, RhinoMath.UnsetValue);
    public bool IsValid => RhinoMath.IsValidDouble(X) && RhinoMath.IsValidDouble(Y) && RhinoMath.IsValidDouble(Z);
    /// <summary>
    /// Squares the components directly, so components near the double limit overflow to infinity;
    /// RhinoCommon scales by the largest component first.
    /// </summary>
    public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
    public bool EpsilonEquals(Vector3d o, double epsilon) => Math.Abs(X - o.X) <= epsilon && Math.Abs(Y - o.Y) <= epsilon && Math.Abs(Z - o.Z) <= epsilon;
    public bool IsTiny(double tol) => Math.Abs(X) <= tol && Math.Abs(Y) <= tol && Math.Abs(Z) <= tol;
    public bool Unitize()
    {
      double l = Length;
      if (!(l > 0) || !IsValid) return false;
      X /= l; Y /= l; Z /= l;
      return true;
    }
    public static Vector3d CrossProduct(Vector3d a, Vector3d b) => new Vector3d(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
    public static double Multiply(Vector3d a, Vector3d b) => a * b;
    public int IsParallelTo(Vector3d o) => IsParallelTo(o, Math.PI / 180);
    public int IsParallelTo(Vector3d o, double angleTolerance)
    {
      double la = Length, lb = o.Length;
      if (la == 0 || lb == 0) return 0;
      double c = this * o / (la * lb), ct = Math.Cos(angleTolerance);
      return c >= ct ? 1 : c <= -ct ? -1 : 0;
    }
    public bool Rotate(double angle, Vector3d axis)
    {
      if (!axis.Unitize()) return false;
      this = Geometry.Transform.Rotation(angle, axis, Point3d.Origin).Apply(this);
      return true;
    }
    public void Transform(Transform xf) { this = xf.Apply(this); }
    public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
    public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
    public static Vector3d operator -(Vector3d a) => new Vector3d(-a.X, -a.Y, -a.Z);
    public static Vector3d operator *(Vector3d a, double s) => new Vector3d(a.X * s, a.Y * s, a.Z * s);
    public static Vector3d operator *(double s, Vector3d a) => a * s;
    public static double operator *(Vector3d a, Vector3d b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
    public static Vector3d operator /(Vector3d a, double s) => new Vector3d(a.X / s, a.Y / s, a.Z / s);
    public static bool operator ==(Vector3d a, Vector3d b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
    public static bool operator !=(Vector3d a, Vector3d b) => !(a == b);
    public bool Equals(Vector3d o) => this == o;
    public override bool Equals(object o) => o is Vector3d v && this == v;
    public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 31) ^ (Z.GetHashCode() * 17);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z);
  }

  public struct Point2d
  {
    public double X { get; set; }
    public double Y { get; set; }
    public Point2d(double x, double y) { X = x; Y = y; }
    public double DistanceTo(Point2d o) => Math.Sqrt((X - o.X) * (X - o.X) + (Y - o.Y) * (Y - o.Y));
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0},{1}", X, Y);
  }

  /// <summary>
  /// Offers only Length; RhinoCommon's Vector2d also exposes X and Y, which are private fields
  /// here.
  /// </summary>
  public struct Vector2d
  {
    readonly double x, y;
    public Vector2d(double x, double y) { this.x = x; this.y = y; }
    public double Length => Math.Sqrt(x * x + y * y);
  }
}
