/*
 * Holds a connection point on the relating element and its X, Y and Z offsets, and reads and
 * writes them as STEP attributes. The writer emits the point link, an unset attribute, then the
 * three offsets. The parser reads them in that same order, so the two methods must change
 * together.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// The offset from a connection's point to where the member it connects begins.
	[Serializable]
	public class IfcConnectionPointEccentricity : BaseClassIfc
	{
		internal IfcVertexPoint mPointOnRelatingElement = null;
		/// <summary>
		/// NaN marks an offset that has not been set by the constructor or the parser.
		/// </summary>
		internal double mEccentricityInX = double.NaN, mEccentricityInY = double.NaN, mEccentricityInZ = double.NaN;
		internal IfcConnectionPointEccentricity() : base() { }
		internal IfcConnectionPointEccentricity(IfcVertexPoint point, Tuple<double, double, double> eccentricity) : base(point.Database)
		{
			mPointOnRelatingElement = point;
			mEccentricityInX = eccentricity.Item1;
			mEccentricityInY = eccentricity.Item2;
			mEccentricityInZ = eccentricity.Item3;
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			return ParserSTEP.LinkToString(mPointOnRelatingElement) + ",$," + ParserSTEP.DoubleToString(mEccentricityInX) + "," + ParserSTEP.DoubleToString(mEccentricityInY) + "," + ParserSTEP.DoubleToString(mEccentricityInZ);
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mPointOnRelatingElement = ParseLink<IfcVertexPoint>(strDef, ref ipos, len);
			// Skips the attribute that the writer emits as "$", so the parser stays aligned with
			// the three offsets that follow.
			ParserSTEP.NextToken(strDef, ref ipos, len);
			mEccentricityInX = ParserSTEP.StripDouble(strDef, ref ipos, len);
			mEccentricityInY = ParserSTEP.StripDouble(strDef, ref ipos, len);
			mEccentricityInZ = ParserSTEP.StripDouble(strDef, ref ipos, len);
		}
	}
}
