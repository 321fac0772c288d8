/*
 * A two-dimensional placement made of a location point and an optional reference direction. STEP
 * writes and reads both links in the same order, while JSON output carries only the location.
 */
using System;
using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcAxis2Placement2D : IfcGeometricRepresentationItem
	{
		internal IfcCartesianPoint mLocation = null;
		internal IfcDirection mRefDirection = null;
		internal IfcAxis2Placement2D() : base() { }
		/// <summary>
		/// The reference direction stays null, and the database is taken from the location.
		/// </summary>
		public IfcAxis2Placement2D(IfcCartesianPoint location) : base(location.Database) { mLocation = location; }
		protected override void setJSON(JObject obj, BaseClassIfc host, SetJsonOptions options)
		{
			base.setJSON(obj, host, options);
			// Only the location is added here, and mLocation must be set.
			obj["Location"] = mLocation.getJson(host, options);
		}
		/// <summary>
		/// There is no base part; the record is just the two links.
		/// </summary>
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.LinkToString(mLocation) + "," + ParserSTEP.LinkToString(mRefDirection); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mLocation = ParseLink<IfcCartesianPoint>(strDef, ref ipos, len);
			mRefDirection = ParseLink<IfcDirection>(strDef, ref ipos, len);
		}
	}
}
