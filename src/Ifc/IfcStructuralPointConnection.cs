/*
 * A node of an analysis model. Its location is stored as a vertex in a topology representation and
 * read back from there.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcStructuralPointConnection : IfcStructuralConnection
	{
		internal IfcAxis2Placement3D mConditionCoordinateSystem = null;
		public IfcVertexPoint Vertex { get { return mRepresentation?.Extract<IfcVertexPoint>().FirstOrDefault(); } }
		/// <summary>
		/// Unset when there is no representation, or no vertex with a location.
		/// </summary>
		public Point3d Coordinates { get { return Vertex?.VertexGeometry?.Location ?? Point3d.Unset; } }
		public IfcAxis2Placement3D ConditionCoordinateSystem { get { return mConditionCoordinateSystem; } set { mConditionCoordinateSystem = value; } }
		internal IfcStructuralPointConnection() : base() { }
		public IfcStructuralPointConnection(IfcStructuralAnalysisModel sam, Point3d point, int id) : base(sam, id)
		{
			mRepresentation = new IfcProductDefinitionShape(new IfcTopologyRepresentation("Vertex", new IfcVertexPoint(sam.Database, point)));
		}
		/// <summary>
		/// The condition coordinate system exists only after IFC2x3, so it is written only there.
		/// Records that end before it leave it null.
		/// </summary>
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + (release == ReleaseVersion.IFC2x3 ? "" : "," + ParserSTEP.LinkToString(mConditionCoordinateSystem)); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mConditionCoordinateSystem = ipos < len ? ParseLink<IfcAxis2Placement3D>(strDef, ref ipos, len) : null;
		}
	}
}
