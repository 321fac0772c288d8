/*
 * Topological edge between two vertex points. Its base geometry is a straight line between the
 * vertex locations, and callers turn that into a polyline. Geometry extraction walks into both
 * vertices. The STEP form is the start link followed by the end link.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcEdge : IfcTopologicalRepresentationItem
	{
		/// <summary>
		/// A maintainer can't see this from the line: either vertex may be null after parsing.
		/// Extract checks for that, but curve does not.
		/// </summary>
		internal IfcVertexPoint mEdgeStart = null, mEdgeEnd = null;
		internal IfcEdge() : base() { }
		public IfcEdge(IfcVertexPoint start, IfcVertexPoint end) : base(start.Database)
		{
			mEdgeStart = start;
			mEdgeEnd = end;
		}
		// The edge's curve from its start to its end.
		internal virtual Curve curve(double tol) { return new LineCurve(mEdgeStart.VertexGeometry.Location, mEdgeEnd.VertexGeometry.Location); }
		/// <summary>
		/// Subclasses that override curve change what this polyline follows. IfcEdgeLoop joins
		/// these polylines into its loop.
		/// </summary>
		internal Polyline polyline(double tol) { return PlaneTools.ToPolyline(curve(tol), tol, tol, 0, 1, 0); }
		protected override List<T> Extract<T>(Type type)
		{
			List<T> list = base.Extract<T>(type);
			if (mEdgeStart != null)
				list.AddRange(mEdgeStart.Extract<T>());
			if (mEdgeEnd != null)
				list.AddRange(mEdgeEnd.Extract<T>());
			return list;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.LinkToString(mEdgeStart) + "," + ParserSTEP.LinkToString(mEdgeEnd); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mEdgeStart = ParseLink<IfcVertexPoint>(strDef, ref ipos, len);
			mEdgeEnd = ParseLink<IfcVertexPoint>(strDef, ref ipos, len);
		}
	}
}
