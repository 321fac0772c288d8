/*
 * Ties object definitions to a product. After the IfcRoot attributes, the STEP form holds the
 * related list, an unset object type, and then the product.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcRelAssignsToProduct : IfcRoot
	{
		internal List<IfcObjectDefinition> mRelatedObjects = new List<IfcObjectDefinition>();
		internal IfcProduct mRelatingProduct = null;
		internal IfcRelAssignsToProduct() : base() { }
		/// <summary>
		/// The list starts with the single object given.
		/// </summary>
		internal IfcRelAssignsToProduct(IfcObjectDefinition related, IfcProduct product) : base(product.Database)
		{
			mRelatedObjects.Add(related);
			mRelatingProduct = product;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.ListLinkToString(mRelatedObjects) + ",$," + ParserSTEP.LinkToString(mRelatingProduct); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			// Replaces the list outright, so the empty list from the field initializer is
			// discarded.
			mRelatedObjects = ParseLinks<IfcObjectDefinition>(strDef, ref ipos, len);
			// Skips the object type slot that BuildStringSTEP writes as "$".
			ParserSTEP.NextToken(strDef, ref ipos, len);
			mRelatingProduct = ParseLink<IfcProduct>(strDef, ref ipos, len);
		}
	}
}
