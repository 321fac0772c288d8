/*
 * An edge used in a given direction; its ends are the underlying edge's ends, swapped when the
 * orientation is false, both when built and after parsing. curve returns the underlying curve as
 * is, or reversed: arcs are rebuilt through the same three points in the opposite order, and
 * anything else becomes a reversed polyline.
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
	public class IfcOrientedEdge : IfcEdge
	{
		internal IfcEdge mEdgeElement = null;
		internal bool mOrientation = true;
		internal IfcOrientedEdge() : base() { }
		public IfcOrientedEdge(IfcEdge edge, bool orientation) : base(orientation ? edge.mEdgeStart : edge.mEdgeEnd, orientation ? edge.mEdgeEnd : edge.mEdgeStart)
		{
			mEdgeElement = edge;
			mOrientation = orientation;
		}
		// The element's curve, turned round when the orientation is against it.
		internal override Curve curve(double tol)
		{
			Curve c = mEdgeElement.curve(tol);
			if (mOrientation)
				return c;
			Arc arc;
			// A closed arc has equal start and end points, so it is not rebuilt from three points
			// and falls through to the polyline.
			if (!c.IsClosed && c.TryGetArc(out arc, tol))
				return new ArcCurve(new Arc(c.PointAtEnd, c.PointAt(c.Domain.Mid), c.PointAtStart));
			return new PolylineCurve(mEdgeElement.polyline(tol).Reverse<Point3d>());
		}
		protected override List<T> Extract<T>(Type type)
		{
			List<T> list = base.Extract<T>(type);
			list.AddRange(mEdgeElement.Extract<T>());
			return list;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return "*,*," + ParserSTEP.LinkToString(mEdgeElement) + "," + ParserSTEP.BoolToString(mOrientation); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			// The two derived end fields are written as * and skipped here; they are set from the
			// underlying edge below.
			ParserSTEP.NextToken(strDef, ref ipos, len);
			ParserSTEP.NextToken(strDef, ref ipos, len);
			mEdgeElement = ParseLink<IfcEdge>(strDef, ref ipos, len);
			mOrientation = ParserSTEP.StripBool(strDef, ref ipos, len);
			mEdgeStart = mOrientation ? mEdgeElement.mEdgeStart : mEdgeElement.mEdgeEnd;
			mEdgeEnd = mOrientation ? mEdgeElement.mEdgeEnd : mEdgeElement.mEdgeStart;
		}
	}
}
