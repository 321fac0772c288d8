/*
 * Connects a structural item to one activity and sets the activity's mAssignedToStructuralItem
 * back to this relation, both on creation and after parsing. After the IfcRoot attributes, the
 * STEP order is item and then activity.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcRelConnectsStructuralActivity : IfcRoot
	{
		internal IfcStructuralItem mRelatingElement = null;
		internal IfcStructuralActivity mRelatedStructuralActivity = null;
		public IfcStructuralActivityAssignmentSelect RelatingElement { get { return mRelatingElement; } }
		internal IfcRelConnectsStructuralActivity() : base() { }
		internal IfcRelConnectsStructuralActivity(IfcStructuralItem item, IfcStructuralActivity activity) : base(item.Database)
		{
			mRelatingElement = item;
			mRelatedStructuralActivity = activity;
			// An activity holds a single assignment, so a newer relation replaces the older link.
			activity.mAssignedToStructuralItem = this;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.LinkToString(mRelatingElement) + "," + ParserSTEP.LinkToString(mRelatedStructuralActivity); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mRelatingElement = ParseLink<IfcStructuralItem>(strDef, ref ipos, len);
			mRelatedStructuralActivity = ParseLink<IfcStructuralActivity>(strDef, ref ipos, len);
			// Guards against a missing activity link in the file.
			if (mRelatedStructuralActivity != null)
				mRelatedStructuralActivity.mAssignedToStructuralItem = this;
		}
	}
}
