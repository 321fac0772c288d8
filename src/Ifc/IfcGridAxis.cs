/*
 * A named grid axis. Its curve is a two-point polyline built from a line's ends. It is written to
 * and read from a STEP record in the same three-field order: tag, curve link and sense flag.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcGridAxis : BaseClassIfc
	{
		internal string mAxisTag = null;
		internal IfcCurve mAxisCurve = null;
		internal bool mSameSense = true;
		internal IfcGridAxis() : base() { }
		public IfcGridAxis(DatabaseIfc db, string tag, Line line) : base(db)
		{
			mAxisTag = tag;
			// Only the X and Y of each end are kept, so the axis lies flat and any Z in the line
			// is dropped.
			mAxisCurve = new IfcPolyline(new List<IfcCartesianPoint>() { new IfcCartesianPoint(db, line.From.X, line.From.Y), new IfcCartesianPoint(db, line.To.X, line.To.Y) });
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.StringToString(mAxisTag) + "," + ParserSTEP.LinkToString(mAxisCurve) + "," + ParserSTEP.BoolToString(mSameSense); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mAxisTag = ParserSTEP.StripString(strDef, ref ipos, len);
			mAxisCurve = ParseLink<IfcCurve>(strDef, ref ipos, len);
			mSameSense = ParserSTEP.StripBool(strDef, ref ipos, len);
		}
	}
}
