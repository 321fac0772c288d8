/*
 * Adds mesh switches to the tolerances. One constructor uses the tolerance for both deviation and
 * tolerance, with the database's angle tolerance. The other copies every value of another options
 * object.
 */
using ZenviNia.Ifc;

namespace ZenviNia.Geometry
{
	public class GeometryToIfcOptions : GeometryOptions
	{
		public bool MergeMeshCoPlanarFaces = true, TriangulateNonPlanarQuads = true;
		public GeometryToIfcOptions(double tolerance, DatabaseIfc db) : base(tolerance, tolerance, db.ToleranceAngleRadians) { }
		public GeometryToIfcOptions(GeometryToIfcOptions o) : base(o.DeviationTolerance, o.Tolerance, o.AngleTolerance)
		{
			ShortLineLength = o.ShortLineLength;
			MergeMeshCoPlanarFaces = o.MergeMeshCoPlanarFaces;
			TriangulateNonPlanarQuads = o.TriangulateNonPlanarQuads;
		}
	}
}
