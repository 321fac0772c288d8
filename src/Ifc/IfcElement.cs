/*
 * Abstract element placed in a spatial host. It adds a tag attribute after the product attributes.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcElement : IfcProduct
	{
		internal string mTag = null;
		protected IfcElement() : base() { }
		protected IfcElement(IfcSpatialElement host, IfcLocalPlacement placement, IfcProductDefinitionShape representation) : base(host.Database)
		{
			mObjectPlacement = placement;
			mRepresentation = representation;
			// Placement and representation are set before the element is handed to its host, so
			// the host receives a complete element.
			host.AddElement(this);
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.StringToString(mTag); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mTag = ParserSTEP.StripString(strDef, ref ipos, len);
		}
	}
}
