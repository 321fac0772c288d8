/*
 * A tessellated face set made of triangles, each a triple of 1-based indices into a 3D point list,
 * read from and written to STEP text. ParseStepFaces reads attributes in the order BuildStringSTEP
 * writes them: the point list link, one skipped attribute, the closed flag, then the index list;
 * the trailing $ is written but not read.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcTriangulatedFaceSet : IfcTessellatedFaceSet
	{
		// Indices into the coordinates count from 1.
		internal List<Tuple<int, int, int>> mCoordIndex = new List<Tuple<int, int, int>>();
		internal IfcTriangulatedFaceSet() : base() { }
		public IfcTriangulatedFaceSet(IfcCartesianPointList3D coordinates, IEnumerable<Tuple<int, int, int>> coordIndex) : base(coordinates) { mCoordIndex.AddRange(coordIndex); }
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			// Closed is written as $ when unknown and as .T. or .F. otherwise; two triangles over
			// points 1 to 4 give, for example, #12,$,.T.,((1,2,3),(1,3,4)),$ where #12 is the
			// point list.
			return ParserSTEP.LinkToString(mCoordinates) + ",$," + (mClosed == IfcLogicalEnum.UNKNOWN ? "$" : ParserSTEP.BoolToString(mClosed == IfcLogicalEnum.TRUE)) + ",(" + string.Join(",", mCoordIndex.Select(t => "(" + t.Item1 + "," + t.Item2 + "," + t.Item3 + ")")) + "),$";
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mCoordinates = ParseLink<IfcCartesianPointList3D>(strDef, ref ipos, len);
			// Skips the attribute between the point list and the closed flag, which is written as
			// $.
			ParserSTEP.NextToken(strDef, ref ipos, len);
			string closed = ParserSTEP.StripField(strDef, ref ipos, len);
			// StripField has already removed the dots, so .T. arrives as T; $ or any other value
			// becomes UNKNOWN.
			mClosed = closed == "T" ? IfcLogicalEnum.TRUE : closed == "F" ? IfcLogicalEnum.FALSE : IfcLogicalEnum.UNKNOWN;
			foreach (string s in ParserSTEP.SplitList(ParserSTEP.NextToken(strDef, ref ipos, len)))
			{
				// Each inner list such as (1,3,4) is split into integers; only the first three are
				// kept, and a list with fewer than three, or a non-integer entry, throws.
				List<int> i = ParserSTEP.SplitList(s).ConvertAll(int.Parse);
				mCoordIndex.Add(new Tuple<int, int, int>(i[0], i[1], i[2]));
			}
		}
	}
}
