// Stand-in for RhinoCommon (Rhino, a CAD system) geometry base and points: written from this project's calls; not the real library.
using System.Collections.Generic;
using System.Linq;
using Rhino.Runtime;

namespace Rhino.Geometry
{
  public abstract class GeometryBase : CommonObject
  {
    public abstract bool Transform(Transform xform);
    // The points whose box bounds the object.
    internal abstract IEnumerable<Point3d> BoxPoints();
    public BoundingBox GetBoundingBox(bool accurate) => new BoundingBox(BoxPoints());
    public BoundingBox GetBoundingBox(Plane plane) => new BoundingBox(BoxPoints().Select(p => { plane.RemapToPlaneSpace(p, out var q); return q; }));
    public virtual bool IsValid => true;
    public bool Rotate(double angleRadians, Vector3d rotationAxis, Point3d rotationCenter) => Transform(Geometry.Transform.Rotation(angleRadians, rotationAxis, rotationCenter));
    public bool Scale(double scaleFactor) => Transform(Geometry.Transform.Scale(Point3d.Origin, scaleFactor));
    public bool Translate(Vector3d v) => Transform(Geometry.Transform.Translation(v));
  }

  public class Point : GeometryBase
  {
    internal Point(Point3d location) { Location = location; }
    public Point3d Location { get; set; }
    public override bool Transform(Transform xform) { Location = xform.Apply(Location); return true; }
    internal override IEnumerable<Point3d> BoxPoints() => new[] { Location };
  }
}
