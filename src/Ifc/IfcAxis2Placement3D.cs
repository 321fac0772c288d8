/*
 * A three-dimensional placement made of a location and optional axis and reference directions. It
 * converts to a Rhino Plane and can be built from one. Missing directions read as global Z and X,
 * so a world-aligned plane needs only its origin.
 */
using System;
using System.Collections.Concurrent;
using Rhino.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcAxis2Placement3D : IfcGeometricRepresentationItem
	{
		internal IfcCartesianPoint mLocation = null;
		internal IfcDirection mAxis = null, mRefDirection = null;
		public Plane Plane
		{
			get
			{
				// A null axis means global Z, and a null reference direction means global X.
				Vector3d z = mAxis == null ? Vector3d.ZAxis : mAxis.Vector, x = mRefDirection == null ? Vector3d.XAxis : mRefDirection.Vector;
				// Y is Z cross X. With both defaults that gives global Y, so the result is WorldXY
				// moved to the location.
				return new Plane(mLocation.Location, x, Vector3d.CrossProduct(z, x));
			}
		}
		internal IfcAxis2Placement3D() : base() { }
		public IfcAxis2Placement3D(IfcCartesianPoint location) : base(location.Database) { mLocation = location; }
		public IfcAxis2Placement3D(DatabaseIfc db, Plane plane) : base(db)
		{
			mLocation = new IfcCartesianPoint(db, plane.Origin);
			// Directions are stored only when an axis differs from world Z or X beyond 1e-9. An
			// aligned plane keeps both null and reads back through the defaults above.
			if (!plane.ZAxis.EpsilonEquals(Vector3d.ZAxis, 1e-9) || !plane.XAxis.EpsilonEquals(Vector3d.XAxis, 1e-9))
			{
				mAxis = new IfcDirection(db, plane.ZAxis);
				mRefDirection = new IfcDirection(db, plane.XAxis);
			}
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			return ParserSTEP.LinkToString(mLocation) + "," + ParserSTEP.LinkToString(mAxis) + "," + ParserSTEP.LinkToString(mRefDirection);
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mLocation = ParseLink<IfcCartesianPoint>(strDef, ref ipos, len);
			mAxis = ParseLink<IfcDirection>(strDef, ref ipos, len);
			mRefDirection = ParseLink<IfcDirection>(strDef, ref ipos, len);
		}
	}
}
