/*
 * Solid made by sweeping a profile along a direction for a depth, from a position. It writes and
 * reads these four attributes in the order profile, position, direction, depth.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcExtrudedAreaSolid : IfcGeometricRepresentationItem
	{
		internal IfcProfileDef mSweptArea = null;
		internal IfcAxis2Placement3D mPosition = null;
		internal IfcDirection mExtrudedDirection = null;
		/// <summary>
		/// Depth stays 0 until it is set by the constructor or by parsing.
		/// </summary>
		internal double mDepth = 0;
		internal IfcExtrudedAreaSolid() : base() { }
		/// <summary>
		/// The database comes from the profile, so sweptArea must not be null.
		/// </summary>
		public IfcExtrudedAreaSolid(IfcProfileDef sweptArea, IfcAxis2Placement3D position, IfcDirection direction, double depth) : base(sweptArea.Database)
		{
			mSweptArea = sweptArea;
			mPosition = position;
			mExtrudedDirection = direction;
			mDepth = depth;
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			return ParserSTEP.LinkToString(mSweptArea) + "," + ParserSTEP.LinkToString(mPosition) + "," + ParserSTEP.LinkToString(mExtrudedDirection) + "," + ParserSTEP.DoubleToString(mDepth);
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mSweptArea = ParseLink<IfcProfileDef>(strDef, ref ipos, len);
			mPosition = ParseLink<IfcAxis2Placement3D>(strDef, ref ipos, len);
			mExtrudedDirection = ParseLink<IfcDirection>(strDef, ref ipos, len);
			mDepth = ParserSTEP.StripDouble(strDef, ref ipos, len);
		}
	}
}
