/*
 * Model context with a precision and a world coordinate system. It writes fixed leading attributes
 * and skips them when reading.
 */
using System;
using System.Collections.Concurrent;
using Rhino.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcGeometricRepresentationContext : BaseClassIfc
	{
		/// <summary>
		/// 1e-5 applies only when neither the database constructor nor the parser sets the
		/// precision.
		/// </summary>
		internal double mPrecision = 1e-5;
		internal IfcAxis2Placement3D mWorldCoordinateSystem = null;
		internal IfcGeometricRepresentationContext() : base() { }
		internal IfcGeometricRepresentationContext(DatabaseIfc db) : base(db)
		{
			// The precision follows the database tolerance, and the coordinate system is the world
			// XY plane.
			mPrecision = db.Tolerance;
			mWorldCoordinateSystem = new IfcAxis2Placement3D(db, Plane.WorldXY);
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			// The three leading values and the trailing "$" are written as constants, and
			// ParseStepFaces skips the leading three.
			return "$,'Model',3," + ParserSTEP.DoubleToString(mPrecision) + "," + ParserSTEP.LinkToString(mWorldCoordinateSystem) + ",$";
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			// These three skips must match the three constants that BuildStringSTEP writes before
			// the precision.
			ParserSTEP.NextToken(strDef, ref ipos, len);
			ParserSTEP.NextToken(strDef, ref ipos, len);
			ParserSTEP.NextToken(strDef, ref ipos, len);
			mPrecision = ParserSTEP.StripDouble(strDef, ref ipos, len);
			mWorldCoordinateSystem = ParseLink<IfcAxis2Placement3D>(strDef, ref ipos, len);
		}
	}
}
