/*
 * Base for spatial elements that sit under a host, hold products through one shared containment
 * relation, and pass Extract down into those products. Its STEP form adds a long name and a fixed
 * ELEMENT composition after the IfcProduct attributes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcSpatialElement : IfcProduct
	{
		internal string mLongName = null;
		internal List<IfcRelContainedInSpatialStructure> mContainsElements = new List<IfcRelContainedInSpatialStructure>();
		protected IfcSpatialElement() : base() { }
		protected IfcSpatialElement(DatabaseIfc db) : base(db) { }
		protected IfcSpatialElement(IfcSpatialElement host, string name, IfcLocalPlacement placement) : base(host.Database)
		{
			Name = name;
			// Without a placement, the element sits at the origin relative to the host's
			// placement.
			mObjectPlacement = placement ?? new IfcLocalPlacement(host.mObjectPlacement, new IfcAxis2Placement3D(new IfcCartesianPoint(host.Database, 0, 0, 0)));
			host.AddAggregated(this);
		}
		internal void AddElement(IfcProduct product)
		{
			// The first product creates the relation, which registers itself in mContainsElements;
			// later products join that first relation, and repeats are not checked.
			if (mContainsElements.Count == 0)
				new IfcRelContainedInSpatialStructure(this, product);
			else
				mContainsElements[0].mRelatedElements.Add(product);
		}
		protected override List<T> Extract<T>(Type type)
		{
			List<T> list = base.Extract<T>(type);
			// Products of every containment relation, including parsed ones, are searched.
			foreach (IfcProduct p in mContainsElements.SelectMany(x => x.mRelatedElements))
				list.AddRange(p.Extract<T>());
			return list;
		}
		/// <summary>
		/// The composition type is always written as ELEMENT.
		/// </summary>
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.StringToString(mLongName) + ",.ELEMENT."; }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mLongName = ParserSTEP.StripString(strDef, ref ipos, len);
			// Skips the composition type token without keeping its value.
			ParserSTEP.NextToken(strDef, ref ipos, len);
		}
	}
}
