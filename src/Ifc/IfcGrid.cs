/*
 * Grid of U, V and optional W axes in a spatial host, placed at the world origin. STEP output
 * leaves an empty W list unset and adds a fixed predefined type outside IFC2x3. Parsing reads the
 * three axis lists.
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
	public class IfcGrid : IfcProduct
	{
		internal List<IfcGridAxis> mUAxes = new List<IfcGridAxis>(), mVAxes = new List<IfcGridAxis>(), mWAxes = new List<IfcGridAxis>();
		internal IfcGrid() : base() { }
		// A grid of the given axes in host, at the world origin; ids takes the step ids of what is made.
		public IfcGrid(IfcSpatialElement host, List<IfcGridAxis> uAxes, List<IfcGridAxis> vAxes, List<IfcGridAxis> wAxes, List<int> ids) : base(host.Database)
		{
			// Taken before the placement is made, so the range below starts at the grid's own step
			// id.
			int first = mStepId;
			mUAxes.AddRange(uAxes);
			mVAxes.AddRange(vAxes);
			// wAxes may be null, which leaves the W list empty. uAxes, vAxes and ids must not be
			// null.
			if (wAxes != null)
				mWAxes.AddRange(wAxes);
			mObjectPlacement = new IfcLocalPlacement(new IfcAxis2Placement3D(host.Database, Plane.WorldXY));
			host.AddElement(this);
			// For example, first 100 and NextStepId 103 add 100, 101 and 102. These are the ids of
			// the grid and everything made after it in this constructor.
			ids.AddRange(Enumerable.Range(first, mDatabase.NextStepId - first));
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			// An empty W list is written as "$", and a parsed "$" is read back through ParseLinks.
			return base.BuildStringSTEP(release) + "," + ParserSTEP.ListLinkToString(mUAxes) + "," + ParserSTEP.ListLinkToString(mVAxes) + "," + (mWAxes.Count == 0 ? "$" : ParserSTEP.ListLinkToString(mWAxes)) +
				(release == ReleaseVersion.IFC2x3 ? "" : ",.NOTDEFINED.");
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mUAxes = ParseLinks<IfcGridAxis>(strDef, ref ipos, len);
			mVAxes = ParseLinks<IfcGridAxis>(strDef, ref ipos, len);
			// The trailing predefined type is not read back.
			mWAxes = ParseLinks<IfcGridAxis>(strDef, ref ipos, len);
		}
	}
}
