// Stand-in for RhinoCommon (Rhino, a CAD system) point list: written from this project's calls; not the real library.
using System.Collections.Generic;
using Rhino.Geometry;

namespace Rhino.Collections
{
  public class Point3dList : List<Point3d>
  {
    public Point3dList() { }
    internal Point3dList(IEnumerable<Point3d> points) : base(points) { }
    public void Add(double x, double y, double z) => Add(new Point3d(x, y, z));
    public void Transform(Transform xf) { for (int i = 0; i < Count; i++) this[i] = xf.Apply(this[i]); }
    public BoundingBox BoundingBox => new BoundingBox(this);
  }
}
