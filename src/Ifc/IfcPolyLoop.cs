/*
 * Turns a closed polyline into one or more face loops of shared cartesian points, and turns a loop
 * back into a closed polygon. create reuses points already in a NodeOctree, whose node data are
 * step ids resolved through the database. The same point list is what Extract walks and what the
 * loop writes to and reads from its STEP record.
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
	public class IfcPolyLoop : IfcLoop
	{
		internal SET<IfcCartesianPoint> mPolygon = new SET<IfcCartesianPoint>();
		public SET<IfcCartesianPoint> Polygon { get { return mPolygon; } }
		internal IfcPolyLoop() : base() { }
		/// <summary>
		/// The database is taken from the first point, so polygon must not be empty.
		/// </summary>
		public IfcPolyLoop(IEnumerable<IfcCartesianPoint> polygon) : base(polygon.First().Database) { mPolygon.AddRange(polygon); }
		public IfcPolyLoop(IfcCartesianPoint a, IfcCartesianPoint b, IfcCartesianPoint c) : this(new IfcCartesianPoint[] { a, b, c }) { }
		public IfcPolyLoop(IfcCartesianPoint a, IfcCartesianPoint b, IfcCartesianPoint c, IfcCartesianPoint d) : this(new IfcCartesianPoint[] { a, b, c, d }) { }
		// Loops for a closed polyline: repeated points and points within tol of the line through their
		// neighbours are left out, points are shared through the tree (it holds their step ids), and
		// where the polyline passes a point twice it splits into one loop per part. Loops under three
		// points are dropped; the ids of what is created go to entities when given.
		internal static List<IfcPolyLoop> create(DatabaseIfc db, Polyline pl, NodeOctree tree, double tol, List<int> entities)
		{
			List<Point3d> pts = new List<Point3d>();
			foreach (Point3d p in pl)
			{
				// Consecutive points within tol collapse into the first of them.
				if (pts.Count == 0 || pts[pts.Count - 1].DistanceTo(p) > tol)
					pts.Add(p);
			}
			// Drops the closing points that repeat the start, so the loop is kept open.
			while (pts.Count > 1 && pts[0].DistanceTo(pts[pts.Count - 1]) <= tol)
				pts.RemoveAt(pts.Count - 1);
			// Stops once three points are left; i-- re-tests the point that moved into slot i, and
			// the modulo makes the first and last points neighbours.
			for (int i = 0; i < pts.Count && pts.Count > 3; i++)
			{
				if (new Line(pts[(i + pts.Count - 1) % pts.Count], pts[(i + 1) % pts.Count]).DistanceTo(pts[i], true) <= tol)
					pts.RemoveAt(i--);
			}
			List<List<IfcCartesianPoint>> parts = new List<List<IfcCartesianPoint>>();
			List<IfcCartesianPoint> stack = new List<IfcCartesianPoint>();
			foreach (Point3d p in pts)
			{
				// The match radius here is the tree's own tolerance, not tol.
				TreeNode<int, PointLocation> node = tree.nearestSearchPoint(p);
				if (node == null)
				{
					IfcCartesianPoint cp = new IfcCartesianPoint(db, p);
					entities?.Add(cp.StepId);
					node = tree.addPoint(cp.StepId, p);
				}
				IfcCartesianPoint point = db[node.data] as IfcCartesianPoint;
				// A repeated point closes a sub-loop: for A B C D B E, at the second B the part [B
				// C D] is cut off, the stack becomes [A B], and it ends as [A B E].
				int index = stack.IndexOf(point);
				if (index < 0)
					stack.Add(point);
				else
				{
					parts.Add(stack.GetRange(index, stack.Count - index));
					stack.RemoveRange(index + 1, stack.Count - index - 1);
				}
			}
			parts.Add(stack);
			List<IfcPolyLoop> loops = new List<IfcPolyLoop>();
			// Also drops the one- or two-point pieces a split can leave.
			foreach (List<IfcCartesianPoint> part in parts.Where(x => x.Count > 2))
			{
				IfcPolyLoop loop = new IfcPolyLoop(part);
				entities?.Add(loop.StepId);
				loops.Add(loop);
			}
			return loops;
		}
		public override Polyline Polyline(double tol)
		{
			if (mPolygon.Count < 3)
				return null;
			Polyline pl = new Polyline(mPolygon.Select(x => x.Location));
			// Repeats the first point to close the polygon.
			pl.Add(pl[0]);
			return pl;
		}
		protected override List<T> Extract<T>(Type type)
		{
			List<T> list = base.Extract<T>(type);
			foreach (IfcCartesianPoint p in mPolygon)
				list.AddRange(p.Extract<T>());
			return list;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.ListLinkToString(mPolygon); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mPolygon.AddRange(ParseLinks<IfcCartesianPoint>(strDef, ref ipos, len));
		}
	}
}
