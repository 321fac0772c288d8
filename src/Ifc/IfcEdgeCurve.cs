/*
 * Edge that follows a converted curve and has a sense flag. Its creator shares vertices and curve
 * points with earlier edges through octrees that hold step ids. When not oriented, create swaps
 * the vertices and sets the sense to false. curve() then reverses the geometry, so the result runs
 * from the edge start to the edge end. The STEP form adds the geometry link and the sense to the
 * edge attributes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcEdgeCurve : IfcEdge
	{
		internal IfcCurve mEdgeGeometry = null;
		internal bool mSameSense = true;
		internal IfcEdgeCurve() : base() { }
		public IfcEdgeCurve(IfcVertexPoint start, IfcVertexPoint end, Curve curve, ConvertCurveOptions options) : base(start, end)
		{
			// This path shares no points: no octree is passed, and the angle tolerance is 0.
			mEdgeGeometry = IfcCurve.convert(Database, curve, options.Tolerance, 0, null);
		}
		// An edge along the curve, from its start when oriented, else from its end. Vertices within
		// tolerance of one in vertices (it holds vertex step ids) are shared, and so are the curve's
		// points through points (it holds point step ids).
		internal static IfcEdgeCurve create(DatabaseIfc db, Curve c, NodeOctree vertices, bool oriented, double tol, double angTol, NodeOctree points)
		{
			// Both lookups need a non-null vertices tree. A curve whose ends lie within tolerance
			// gets the same vertex for start and end.
			IfcVertexPoint start = vertex(db, c.PointAtStart, vertices), end = vertex(db, c.PointAtEnd, vertices);
			// For example, a curve from A to B with oriented false gives start B, end A, geometry
			// still A to B, and a sense of false.
			return new IfcEdgeCurve(oriented ? start : end, oriented ? end : start) { mEdgeGeometry = IfcCurve.convert(db, c, tol, angTol, points), mSameSense = oriented };
		}
		private IfcEdgeCurve(IfcVertexPoint start, IfcVertexPoint end) : base(start, end) { }
		private static IfcVertexPoint vertex(DatabaseIfc db, Point3d p, NodeOctree vertices)
		{
			// A new vertex is added under its own step id, so later points near it resolve to it
			// through the database.
			TreeNode<int, PointLocation> node = vertices.nearestSearchPoint(p);
			if (node != null)
				return db[node.data] as IfcVertexPoint;
			IfcVertexPoint v = new IfcVertexPoint(db, p);
			vertices.addPoint(v.StepId, p);
			return v;
		}
		internal override Curve curve(double tol)
		{
			Curve c = mEdgeGeometry.curve(tol);
			// When the sense is false, the geometry is flattened to a polyline and reversed. The
			// result then runs from the edge start to the edge end. A curved edge therefore comes
			// back as a polyline.
			return mSameSense ? c : new PolylineCurve(PlaneTools.ToPolyline(c, tol, tol, 0, 1, 0).Reverse<Point3d>());
		}
		protected override List<T> Extract<T>(Type type)
		{
			List<T> list = base.Extract<T>(type);
			// Geometry items come after the vertex items. mEdgeGeometry must be set, because it is
			// not checked for null.
			list.AddRange(mEdgeGeometry.Extract<T>());
			return list;
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			return base.BuildStringSTEP(release) + "," + ParserSTEP.LinkToString(mEdgeGeometry) + "," + ParserSTEP.BoolToString(mSameSense);
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mEdgeGeometry = ParseLink<IfcCurve>(strDef, ref ipos, len);
			mSameSense = ParserSTEP.StripBool(strDef, ref ipos, len);
		}
	}
}
