/*
 * A topological vertex that refers to one Cartesian point, which is either given or built from a
 * Rhino point in the same database. The point is the only STEP attribute, written and read as a
 * link, and extraction also walks into it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcVertexPoint : IfcTopologicalRepresentationItem
	{
		internal IfcCartesianPoint mVertexGeometry = null;
		public IfcCartesianPoint VertexGeometry { get { return mVertexGeometry; } }
		internal IfcVertexPoint() : base() { }
		/// <summary>
		/// The vertex joins the point's database, so point must not be null.
		/// </summary>
		public IfcVertexPoint(IfcCartesianPoint point) : base(point.Database) { mVertexGeometry = point; }
		public IfcVertexPoint(DatabaseIfc db, Point3d point) : this(new IfcCartesianPoint(db, point)) { }
		/// <summary>
		/// Adds whatever the point yields to what the base collects; mVertexGeometry must be set
		/// here, as both public constructors ensure, or the call throws.
		/// </summary>
		protected override List<T> Extract<T>(Type type)
		{
			List<T> list = base.Extract<T>(type);
			list.AddRange(mVertexGeometry.Extract<T>());
			return list;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.LinkToString(mVertexGeometry); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mVertexGeometry = ParseLink<IfcCartesianPoint>(strDef, ref ipos, len);
		}
	}
}
