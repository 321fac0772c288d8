/*
 * A polyline curve kept as an ordered set of cartesian points. It is written and read in STEP as
 * one list of point links. For geometry it becomes a Rhino PolylineCurve through the points'
 * locations in order.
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
	public class IfcPolyline : IfcCurve
	{
		internal SET<IfcCartesianPoint> mPoints = new SET<IfcCartesianPoint>();
		internal IfcPolyline() : base() { }
		/// <summary>
		/// points[0] supplies the database, so the list must hold at least one point; an empty list
		/// throws.
		/// </summary>
		public IfcPolyline(List<IfcCartesianPoint> points) : base(points[0].Database) { mPoints.AddRange(points); }
		internal override Curve curve(double tol) { return new PolylineCurve(mPoints.Select(x => x.Location)); }
		protected override List<T> Extract<T>(Type type)
		{
			List<T> list = base.Extract<T>(type);
			// Each point's own extraction results are added after those of the base.
			foreach (IfcCartesianPoint p in mPoints)
				list.AddRange(p.Extract<T>());
			return list;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.ListLinkToString(mPoints); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			// Appends to the points already held rather than replacing them.
			mPoints.AddRange(ParseLinks<IfcCartesianPoint>(strDef, ref ipos, len));
		}
	}
}
