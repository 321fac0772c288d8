/*
 * Closed loop of oriented edges. It builds the polygon by chaining edge polylines and builds the
 * boundary by joining the edge curves. If joining gives more than one piece, it falls back to the
 * base loop. Parsing appends the linked edges to the set.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcEdgeLoop : IfcLoop
	{
		internal SET<IfcOrientedEdge> mEdgeList = new SET<IfcOrientedEdge>();
		internal IfcEdgeLoop() : base() { }
		public IfcEdgeLoop(IEnumerable<IfcOrientedEdge> edges) : base(edges.First().Database) { mEdgeList.AddRange(edges); }
		// The edges' polygons end to end.
		public override Polyline Polyline(double tol)
		{
			Polyline pl = new Polyline();
			foreach (IfcOrientedEdge edge in mEdgeList)
			{
				Polyline p = edge.polyline(tol);
				if (p != null)
					pl.AddRange(pl.Count == 0 ? p : p.Skip(1));
			}
			if (pl.Count > 0 && pl[0].DistanceTo(pl[pl.Count - 1]) > tol)
				pl.Add(pl[0]);
			// A closed triangle is the smallest result. For example, edges A→B, B→C, C→A give A,
			// B, C, A, which is 4 points. Anything shorter is null.
			return pl.Count < 4 ? null : pl;
		}
		public override Curve CalculateBoundaryCurve(double tol)
		{
			Curve[] curves = Curve.JoinCurves(mEdgeList.Select(x => x.curve(tol)), tol);
			// Edges that join into more than one curve, or none, use the base class's boundary.
			return curves.Length == 1 ? curves[0] : base.CalculateBoundaryCurve(tol);
		}
		protected override List<T> Extract<T>(Type type)
		{
			List<T> list = base.Extract<T>(type);
			foreach (IfcOrientedEdge edge in mEdgeList)
				list.AddRange(edge.Extract<T>());
			return list;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.ListLinkToString(mEdgeList); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			// Parsing adds to whatever the set already holds.
			mEdgeList.AddRange(ParseLinks<IfcOrientedEdge>(strDef, ref ipos, len));
		}
	}
}
