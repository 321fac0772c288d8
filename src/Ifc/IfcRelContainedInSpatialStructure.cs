/*
 * Places products in a spatial element and registers itself in that element's mContainsElements.
 * After IfcRoot it is written as the product list followed by the structure.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcRelContainedInSpatialStructure : IfcRoot
	{
		internal List<IfcProduct> mRelatedElements = new List<IfcProduct>();
		internal IfcSpatialElement mRelatingStructure = null;
		internal IfcRelContainedInSpatialStructure() : base() { }
		internal IfcRelContainedInSpatialStructure(IfcSpatialElement structure, IfcProduct element) : base(structure.Database)
		{
			mRelatingStructure = structure;
			mRelatedElements.Add(element);
			// IfcSpatialElement.AddElement relies on this: once one relation is registered, later
			// products are appended to it instead of making new relations.
			structure.mContainsElements.Add(this);
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.ListLinkToString(mRelatedElements) + "," + ParserSTEP.LinkToString(mRelatingStructure); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mRelatedElements = ParseLinks<IfcProduct>(strDef, ref ipos, len);
			mRelatingStructure = ParseLink<IfcSpatialElement>(strDef, ref ipos, len);
			// Registers again on load, so AddElement and Extract on the structure see the parsed
			// contents.
			mRelatingStructure?.mContainsElements.Add(this);
		}
	}
}
