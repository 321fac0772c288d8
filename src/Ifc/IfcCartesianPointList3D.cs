/*
 * A flat list of three-dimensional points. It is written as one outer STEP list of coordinate
 * triples, and that nesting is split back into points when parsing.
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
	public class IfcCartesianPointList3D : IfcGeometricRepresentationItem
	{
		internal List<Point3d> mCoordList = new List<Point3d>();
		internal IfcCartesianPointList3D() : base() { }
		public IfcCartesianPointList3D(DatabaseIfc db, IEnumerable<Point3d> coordList) : base(db) { mCoordList.AddRange(coordList); }
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			// Each point is written as a parenthesised X, Y, Z triple, and the triples are joined
			// inside one outer list.
			return "(" + string.Join(",", mCoordList.Select(p => "(" + ParserSTEP.DoubleToString(p.X) + "," + ParserSTEP.DoubleToString(p.Y) + "," + ParserSTEP.DoubleToString(p.Z) + ")")) + ")";
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			// NextToken takes the whole outer list, and SplitList separates it into the text of
			// each triple.
			foreach (string s in ParserSTEP.SplitList(ParserSTEP.NextToken(strDef, ref ipos, len)))
			{
				List<double> xyz = ParserSTEP.SplitList(s).ConvertAll(ParserSTEP.ParseDouble);
				// Each inner list needs at least three numbers; any values after the third are not
				// read.
				mCoordList.Add(new Point3d(xyz[0], xyz[1], xyz[2]));
			}
		}
	}
}
