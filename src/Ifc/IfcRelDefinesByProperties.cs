/*
 * Attaches a property set to object definitions. After IfcRoot it is written as the object list
 * and then the set; after parsing, the set's mDefinesOccurrence points back here.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcRelDefinesByProperties : IfcRoot
	{
		internal List<IfcObjectDefinition> mRelatedObjects = new List<IfcObjectDefinition>();
		internal IfcPropertySet mRelatingPropertyDefinition = null;
		internal IfcRelDefinesByProperties() : base() { }
		/// <summary>
		/// The constructor leaves the set's mDefinesOccurrence as it is; only ParseStepFaces
		/// assigns it.
		/// </summary>
		internal IfcRelDefinesByProperties(IfcPropertySet pset, IfcObjectDefinition related) : base(pset.Database)
		{
			mRelatingPropertyDefinition = pset;
			mRelatedObjects.Add(related);
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.ListLinkToString(mRelatedObjects) + "," + ParserSTEP.LinkToString(mRelatingPropertyDefinition); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mRelatedObjects = ParseLinks<IfcObjectDefinition>(strDef, ref ipos, len);
			mRelatingPropertyDefinition = ParseLink<IfcPropertySet>(strDef, ref ipos, len);
			// A set holds one such link, so the last parsed relation that names it is the one
			// kept.
			if (mRelatingPropertyDefinition != null)
				mRelatingPropertyDefinition.mDefinesOccurrence = this;
		}
	}
}
