/*
 * Base for shape models: a context, an identifier, a type and a list of representation items. They
 * are written in that order, with no IfcRoot attributes, and Extract walks into every item.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcShapeModel : BaseClassIfc
	{
		internal IfcGeometricRepresentationContext mContextOfItems = null;
		internal string mRepresentationIdentifier = null, mRepresentationType = null;
		internal List<IfcRepresentationItem> mItems = new List<IfcRepresentationItem>();
		protected IfcShapeModel() : base() { }
		protected IfcShapeModel(string identifier, string type, IfcRepresentationItem item) : base(item.Database)
		{
			// Takes the database's first representation context; the link stays null when the
			// database has no Context.
			mContextOfItems = mDatabase.Context?.mRepresentationContexts[0];
			mRepresentationIdentifier = identifier;
			mRepresentationType = type;
			// The list starts with one item.
			mItems.Add(item);
		}
		protected override List<T> Extract<T>(Type type)
		{
			// Results from the base come first, then those of each item in list order.
			List<T> list = base.Extract<T>(type);
			foreach (IfcRepresentationItem i in mItems)
				list.AddRange(i.Extract<T>());
			return list;
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			return ParserSTEP.LinkToString(mContextOfItems) + "," + ParserSTEP.StringToString(mRepresentationIdentifier) + "," + ParserSTEP.StringToString(mRepresentationType) + "," + ParserSTEP.ListLinkToString(mItems);
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mContextOfItems = ParseLink<IfcGeometricRepresentationContext>(strDef, ref ipos, len);
			mRepresentationIdentifier = ParserSTEP.StripString(strDef, ref ipos, len);
			mRepresentationType = ParserSTEP.StripString(strDef, ref ipos, len);
			// Replaces the list rather than appending to it.
			mItems = ParseLinks<IfcRepresentationItem>(strDef, ref ipos, len);
		}
	}
}
