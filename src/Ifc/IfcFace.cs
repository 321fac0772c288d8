/*
 * Face made of bounds that turns them into geometry: a bounding box, vertex lists, a triangulation
 * added to a mesh, and a planar Brep. It merges near-coincident points through an octree. It also
 * compares faces for geometric equality, validates them, and disposes their bounds. Callers order
 * bounds with the outer one first for planes and triangulation. Equality and the deepest step id
 * use the stored order. The outer bound's plane drives triangulation, and the outer bound's
 * winding decides which way the Brep faces.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Geometry;
using ZenviNia.STEP;
using static ZenviNia.Ifc.IfcTessellatedFaceSet.Tessellator;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcFace : IfcTopologicalRepresentationItem
	{
		/// <summary>
		/// The stored order matters. IsGeometricallyEqual compares bounds by index, and
		/// GetDeepestStepId uses the last bound.
		/// </summary>
		internal SET<IfcFaceBound> mBounds = new SET<IfcFaceBound>();
		public SET<IfcFaceBound> Bounds { get { return mBounds; } }
		internal IfcFace() : base() { }
		public IfcFace(IfcFaceOuterBound bound) : base(bound.Database) { mBounds.Add(bound); }
		/// <summary>
		/// An empty sequence throws from First, so at least one bound is required.
		/// </summary>
		public IfcFace(IEnumerable<IfcFaceBound> bounds) : base(bounds.First().Database) { mBounds.AddRange(bounds); }
		// The outer bound first, then the others.
		internal List<IfcFaceBound> getBounds() { return mBounds.OrderBy(x => x is IfcFaceOuterBound ? 0 : 1).ToList(); }
		protected override List<T> Extract<T>(Type type)
		{
			List<T> list = base.Extract<T>(type);
			foreach (IfcFaceBound bound in mBounds)
				list.AddRange(bound.Extract<T>());
			return list;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.ListLinkToString(mBounds); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mBounds.AddRange(ParseLinks<IfcFaceBound>(strDef, ref ipos, len));
		}
		// Bounds are compared in order.
		internal override bool IsGeometricallyEqual(BaseClassIfc o, double tol)
		{
			IfcFace f = o as IfcFace;
			// Different bound counts, or a non-face, mean the faces are not equal.
			if (f == null || f.mBounds.Count != mBounds.Count)
				return false;
			for (int i = 0; i < mBounds.Count; i++)
			{
				if (!mBounds[i].IsGeometricallyEqual(f.mBounds[i], tol))
					return false;
			}
			// The base comparison runs only after every bound has matched.
			return base.IsGeometricallyEqual(o, tol);
		}
		// Each bound needs three distinct points, and the outer bound an area.
		internal override bool ValidateFaces(double tol)
		{
			List<IfcFaceBound> bounds = getBounds();
			// The first bound after ordering, which is the outer one if there is one, must fit a
			// valid plane.
			if (bounds.Count == 0 || !PlaneTools.BestFitPlane(bounds[0].polyline(tol), tol, -1).IsValid)
				return false;
			// Any bound whose polygon comes back null fails validation, for example an edge loop
			// of fewer than 4 points.
			return bounds.All(x => x.polyline(tol) != null) && base.ValidateFaces(tol);
		}
		/// <summary>
		/// A face with no bounds reports its own step id.
		/// </summary>
		internal override int GetDeepestStepId() { return mBounds.Count == 0 ? StepId : mBounds[mBounds.Count - 1].GetDeepestStepId(); }
		protected override bool DisposeWorker(bool children)
		{
			if (children)
			{
				// A copy is iterated, so the loop does not run over mBounds directly while each
				// bound is disposed.
				foreach (IfcFaceBound bound in mBounds.ToList())
					bound.Dispose(children);
			}
			return base.DisposeWorker(children);
		}
		public override BoundingBox GetBoundingBox(bool accurate, double tol)
		{
			BoundingBox bb = BoundingBox.Empty;
			// A face with no usable polygons gives BoundingBox.Empty.
			foreach (Point3d p in getVerticesWorker(tol))
				bb.Union(new BoundingBox(p, p));
			return bb;
		}
		internal List<Point3d> getVerticesWorker(double tol)
		{
			List<Point3d> points = new List<Point3d>();
			foreach (IfcFaceBound bound in mBounds)
			{
				Polyline pl = bound.Bound.Polyline(tol);
				if (pl != null)
					points.AddRange(pl.Take(pl.Count - 1));
			}
			return points;
		}
		// Points of poly loops within the tree's tolerance of one before become that point (the tree
		// holds point step ids), and a point repeated in a row is dropped.
		internal void calcConceptualFaces(GeometryOptimizeOptions options, NodeOctree ocTree)
		{
			foreach (IfcFaceBound bound in mBounds)
			{
				IfcPolyLoop loop = bound.Bound as IfcPolyLoop;
				if (loop == null)
					continue;
				List<IfcCartesianPoint> points = new List<IfcCartesianPoint>();
				foreach (IfcCartesianPoint p in loop.Polygon)
				{
					TreeNode<int, PointLocation> node = ocTree.nearestSearchPoint(p.Location);
					if (node == null)
						node = ocTree.addPoint(p.StepId, p.Location);
					// Falls back to the point itself if the stored id is not a cartesian point in
					// the database.
					IfcCartesianPoint q = Database[node.data] as IfcCartesianPoint ?? p;
					// Compares references, so only the same merged point counts as a repeat.
					if (points.Count == 0 || points[points.Count - 1] != q)
						points.Add(q);
				}
				// Trailing copies of the first point are removed, and at least one point is kept.
				// For example, A, B, A becomes A, B.
				while (points.Count > 1 && points[0] == points[points.Count - 1])
					points.RemoveAt(points.Count - 1);
				loop.Polygon.Clear();
				loop.Polygon.AddRange(points);
			}
		}
		// Triangles over the face in the plane of its outer bound, holes left out; vertex gives the
		// index of each point.
		internal List<Tuple<int, int, int>> triangulate(double tol, Func<Point3d, int> vertex)
		{
			List<IfcFaceBound> bounds = getBounds();
			// With no bounds, there is no outer polygon and so no valid plane.
			Polyline outer = bounds.Count == 0 ? null : bounds[0].polyline(tol);
			Plane plane = PlaneTools.BestFitPlane(outer, tol, -1);
			if (!plane.IsValid)
				return new List<Tuple<int, int, int>>();
			// Drops each loop's closing point and maps the rest into the plane's 2D space. The
			// index comes from vertex.
			Func<Polyline, List<TessellationVertex>> loop = pl => pl.Take(pl.Count - 1).Select(p =>
			{
				Point3d q;
				plane.RemapToPlaneSpace(p, out q);
				return new TessellationVertex(vertex(p), new Point2d(q.X, q.Y));
			}).ToList();
			TessellationMesh mesh = new TessellationMesh(loop(outer), tol);
			List<TessellationLoop> failed = new List<TessellationLoop>();
			// Holes whose polygon is null are skipped. Holes that cannot be added are collected in
			// failed.
			mesh.AddHoles(bounds.Skip(1).Select(x => x.polyline(tol)).Where(x => x != null).Select(x => new TessellationLoop(loop(x), tol)).ToList(), tol, ref failed);
			// Triangles with a repeated index are dropped. This happens when vertex maps distinct
			// points to the same index.
			return new IfcTessellatedFaceSet.Tessellator().Triangulate(mesh, tol).Where(t => t.Item1 != t.Item2 && t.Item2 != t.Item3 && t.Item3 != t.Item1).ToList();
		}
		// The tree holds mesh vertex indices, so faces added one after another share vertices.
		internal void addMesh(Mesh mesh, double tol, NodeOctree ocTree)
		{
			foreach (Tuple<int, int, int> t in triangulate(tol, p =>
			{
				TreeNode<int, PointLocation> node = ocTree.nearestSearchPoint(p);
				// A point with no stored neighbour is added to the mesh, and its new index is
				// stored in the tree.
				return node == null ? ocTree.addPoint(mesh.Vertices.Add(p), p).data : node.data;
			}))
				mesh.Faces.AddFace(t.Item1, t.Item2, t.Item3);
		}
		public Brep GetBrep(GeometryGenerateOptions options) { return getBrep(options, null); }
		// A planar brep within the deviation tolerance, facing as the outer bound winds.
		internal Brep getBrep(GeometryGenerateOptions options, IfcProduct.GeometryCache cache)
		{
			List<GeometryBase> cached = cache == null ? null : cache.getGeometryCache(this);
			// A cached entry is used only if its first item is a Brep.
			if (cached != null && cached.FirstOrDefault() is Brep b)
				return b;
			double tol = options.Tolerance;
			// Bounds without a polygon are dropped, so bounds[0] below is the first kept bound.
			List<IfcFaceBound> bounds = getBounds().Where(x => x.Bound.Polyline(tol) != null).ToList();
			if (bounds.Count == 0)
				return null;
			// Precise mode uses each loop's boundary curve, and null curves are skipped. Otherwise
			// the loop's polygon is used.
			Brep[] breps = Brep.CreatePlanarBreps(bounds.Select(x => options.Precise ? x.Bound.CalculateBoundaryCurve(tol) : new PolylineCurve(x.Bound.Polyline(tol))).Where(x => x != null), options.DeviationTolerance);
			// Anything other than exactly one Brep counts as failure.
			if (breps == null || breps.Length != 1)
				return null;
			Brep brep = breps[0];
			BrepFace face = brep.Faces[0];
			// The face normal is taken at the middle of its domain. It is negated when the face is
			// reversed, so it reflects how the Brep actually faces.
			Vector3d normal = face.NormalAt(face.Domain(0).Mid, face.Domain(1).Mid);
			if (face.OrientationIsReversed)
				normal = -normal;
			Plane plane = PlaneTools.BestFitPlane(bounds[0].polyline(tol), tol, -1);
			// Flips the Brep when it faces against the plane of the first kept bound's oriented
			// polygon.
			if (plane.IsValid && normal * plane.Normal < 0)
				brep.Flip();
			if (cache != null)
				cache.setGeometryCache(this, new List<GeometryBase>() { brep });
			return brep;
		}
	}
}
