/*
 * Joins a structural member to a connection, with an optional boundary condition, and adds itself
 * to the member's mConnectedBy list. In STEP it writes the member, connection and condition after
 * IfcRoot, followed by three unset slots. IfcRelConnectsWithEccentricity appends its constraint
 * after those slots and skips them when reading.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcRelConnectsStructuralMember : IfcRoot
	{
		internal IfcStructuralMember mRelatingStructuralMember = null;
		internal IfcStructuralConnection mRelatedStructuralConnection = null;
		internal IfcBoundaryNodeCondition mAppliedCondition = null;
		public IfcStructuralConnection RelatedStructuralConnection { get { return mRelatedStructuralConnection; } }
		public IfcBoundaryNodeCondition AppliedCondition { get { return mAppliedCondition; } }
		internal IfcRelConnectsStructuralMember() : base() { }
		internal IfcRelConnectsStructuralMember(IfcStructuralMember member, IfcStructuralConnection connection, IfcBoundaryNodeCondition condition) : base(member.Database)
		{
			mRelatingStructuralMember = member;
			mRelatedStructuralConnection = connection;
			mAppliedCondition = condition;
			// Appended, so a member can collect many connections; repeats are not checked.
			member.mConnectedBy.Add(this);
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			// The three trailing "$" keep the attribute count fixed, and the subclass's constraint
			// follows them.
			return base.BuildStringSTEP(release) + "," + ParserSTEP.LinkToString(mRelatingStructuralMember) + "," + ParserSTEP.LinkToString(mRelatedStructuralConnection) + "," + ParserSTEP.LinkToString(mAppliedCondition) + ",$,$,$";
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mRelatingStructuralMember = ParseLink<IfcStructuralMember>(strDef, ref ipos, len);
			mRelatedStructuralConnection = ParseLink<IfcStructuralConnection>(strDef, ref ipos, len);
			mAppliedCondition = ParseLink<IfcBoundaryNodeCondition>(strDef, ref ipos, len);
			// Registration is skipped when the member link is absent.
			mRelatingStructuralMember?.mConnectedBy.Add(this);
		}
	}
}
