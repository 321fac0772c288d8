/*
 * A point of two or three coordinates, where a NaN Z marks a two-dimensional point. JSON and STEP
 * output both drop Z for such a point, and parsing sets Z to NaN when fewer than three values are
 * read. For geometry, a missing Z reads as zero.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Rhino.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcCartesianPoint : IfcGeometricRepresentationItem
	{
		internal double mX = 0, mY = 0, mZ = double.NaN;
		/// <summary>
		/// A two-dimensional point reads as Z = 0.
		/// </summary>
		public Point3d Location { get { return new Point3d(mX, mY, double.IsNaN(mZ) ? 0 : mZ); } }
		internal IfcCartesianPoint() : base() { }
		public IfcCartesianPoint(DatabaseIfc db, double x, double y) : base(db) { mX = x; mY = y; }
		public IfcCartesianPoint(DatabaseIfc db, double x, double y, double z) : base(db) { mX = x; mY = y; mZ = z; }
		/// <summary>
		/// A Point3d always gives a three-dimensional point.
		/// </summary>
		public IfcCartesianPoint(DatabaseIfc db, Point3d location) : this(db, location.X, location.Y, location.Z) { }
		/// <summary>
		/// Adds the new point's step id to ids.
		/// </summary>
		public IfcCartesianPoint(DatabaseIfc db, Point3d location, List<int> ids) : this(db, location) { ids.Add(mStepId); }
		internal IfcCartesianPoint(DatabaseIfc db, IfcCartesianPoint p, DuplicateOptions options) : base(db, p, options) { mX = p.mX; mY = p.mY; mZ = p.mZ; }
		/// <summary>
		/// The comparison uses the Z-as-zero locations, so a 2D point (1, 2) equals a 3D point (1,
		/// 2, 0) within tol.
		/// </summary>
		internal override bool IsGeometricallyEqual(BaseClassIfc o, double tol) { return o is IfcCartesianPoint p && p.Location.DistanceTo(Location) < tol; }
		protected override void setJSON(JObject obj, BaseClassIfc host, SetJsonOptions options)
		{
			base.setJSON(obj, host, options);
			obj["Coordinates"] = new JArray(double.IsNaN(mZ) ? new[] { mX, mY } : new[] { mX, mY, mZ });
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			return "(" + ParserSTEP.DoubleToString(mX) + "," + ParserSTEP.DoubleToString(mY) + (double.IsNaN(mZ) ? "" : "," + ParserSTEP.DoubleToString(mZ)) + ")";
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			List<double> xyz = ParserSTEP.StripListDouble(strDef, ref ipos, len);
			mX = xyz[0];
			// A single value gives Y = 0 and a two-dimensional point.
			mY = xyz.Count > 1 ? xyz[1] : 0;
			mZ = xyz.Count > 2 ? xyz[2] : double.NaN;
		}
	}
}
