// Stand-in for Karamba (a structural plug-in for Grasshopper) geometry: written from this project's calls; not the real library.
using System;
using System.Collections.Generic;

namespace Karamba.Geometry
{
  public struct Point3
  {
    public Point3(double x, double y, double z) { X = x; Y = y; Z = z; }
    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
    public static Point3 Zero => new Point3(0, 0, 0);
    public static Point3 operator *(Point3 p, double f) => new Point3(p.X * f, p.Y * f, p.Z * f);
  }

  public struct Vector3
  {
    public Vector3(double x, double y, double z) { X = x; Y = y; Z = z; }
    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
    public static Vector3 XAxis => new Vector3(1, 0, 0);
    public static Vector3 YAxis => new Vector3(0, 1, 0);
    public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
    public bool IsTiny(double tolerance) => Math.Abs(X) <= tolerance && Math.Abs(Y) <= tolerance && Math.Abs(Z) <= tolerance;
  }

  public struct Plane3
  {
    public Plane3(Point3 origin, Vector3 xAxis, Vector3 yAxis) { Origin = origin; XAxis = xAxis; YAxis = yAxis; }
    public Point3 Origin { get; }
    public Vector3 XAxis { get; }
    public Vector3 YAxis { get; }
  }

  public struct Face3
  {
    public Face3(int a, int b, int c) { A = a; B = b; C = c; }
    public int A { get; }
    public int B { get; }
    public int C { get; }
  }

  public interface IMesh
  {
    List<Point3> Vertices { get; }
    List<Face3> Faces { get; }
  }

  public class Mesh3 : IMesh
  {
    public List<Point3> Vertices { get; } = new List<Point3>();
    public List<Face3> Faces { get; } = new List<Face3>();
    public int AddVertex(double x, double y, double z) { Vertices.Add(new Point3(x, y, z)); return Vertices.Count - 1; }
    public int AddFace(int a, int b, int c) { Faces.Add(new Face3(a, b, c)); return Faces.Count - 1; }
  }
}
