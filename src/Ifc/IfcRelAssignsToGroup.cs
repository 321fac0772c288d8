/*
 * Links a group to the objects it holds and adds itself to the group's mIsGroupedBy so the group
 * can find it. After the IfcRoot attributes it writes and reads its own attributes in one fixed
 * order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcRelAssignsToGroup : IfcRoot
	{
		/// <summary>
		/// Members are kept in insertion order, and Add keeps duplicates.
		/// </summary>
		internal List<IfcObjectDefinition> mRelatedObjects = new List<IfcObjectDefinition>();
		internal IfcGroup mRelatingGroup = null;
		public List<IfcObjectDefinition> RelatedObjects { get { return mRelatedObjects; } }
		internal IfcRelAssignsToGroup() : base() { }
		internal IfcRelAssignsToGroup(IfcGroup group, IEnumerable<IfcObjectDefinition> related) : base(group.Database)
		{
			mRelatingGroup = group;
			// The back link is set at creation, so the group sees this relation without a later
			// search.
			group.mIsGroupedBy.Add(this);
			foreach (IfcObjectDefinition o in related)
				Add(o);
		}
		internal void Add(IfcObjectDefinition related) { mRelatedObjects.Add(related); }
		/// <summary>
		/// The "$" between the list and the group leaves the related object type unset;
		/// ParseStepFaces skips that token at the same position.
		/// </summary>
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.ListLinkToString(mRelatedObjects) + ",$," + ParserSTEP.LinkToString(mRelatingGroup); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			ParseLinks<IfcObjectDefinition>(strDef, ref ipos, len).ForEach(Add);
			ParserSTEP.NextToken(strDef, ref ipos, len);
			mRelatingGroup = ParseLink<IfcGroup>(strDef, ref ipos, len);
			// When the group link is missing, nothing is registered.
			mRelatingGroup?.mIsGroupedBy.Add(this);
		}
	}
}
