/*
 * A relation that aggregates objects into one relating object. Constructing or parsing adds the
 * relation to the relating object's IsDecomposedBy list. STEP writes the root attributes, the
 * relating link and the list of related links, in the same order parsing reads them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcRelAggregates : IfcRoot
	{
		internal IfcObjectDefinition mRelatingObject = null;
		internal List<IfcObjectDefinition> mRelatedObjects = new List<IfcObjectDefinition>();
		internal IfcRelAggregates() : base() { }
		/// <summary>
		/// Starts with a single related object; further objects go into mRelatedObjects.
		/// </summary>
		internal IfcRelAggregates(IfcObjectDefinition relating, IfcObjectDefinition related) : base(relating.Database)
		{
			mRelatingObject = relating;
			mRelatedObjects.Add(related);
			relating.mIsDecomposedBy.Add(this);
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.LinkToString(mRelatingObject) + "," + ParserSTEP.ListLinkToString(mRelatedObjects); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mRelatingObject = ParseLink<IfcObjectDefinition>(strDef, ref ipos, len);
			mRelatedObjects = ParseLinks<IfcObjectDefinition>(strDef, ref ipos, len);
			// Linked only after all fields are read; an unset relating link adds nothing.
			mRelatingObject?.mIsDecomposedBy.Add(this);
		}
	}
}
