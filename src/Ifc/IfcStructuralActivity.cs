/*
 * Base of the loads applied to structural items. The constructor takes the item's database and
 * placement, adds the activity to the load group when one is given, and links it to the item. The
 * STEP writer and reader then handle the load link and the coordinate choice in the same order,
 * after the inherited fields.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcStructuralActivity : IfcProduct
	{
		internal BaseClassIfc mAppliedLoad = null;
		internal IfcGlobalOrLocalEnum mGlobalOrLocal = IfcGlobalOrLocalEnum.GLOBAL_COORDS;
		internal IfcRelConnectsStructuralActivity mAssignedToStructuralItem = null;
		/// <summary>
		/// Null when the stored load is not an IfcStructuralLoad, such as the load configuration
		/// made for a concentrated curve action.
		/// </summary>
		public IfcStructuralLoad AppliedLoad { get { return mAppliedLoad as IfcStructuralLoad; } }
		public IfcGlobalOrLocalEnum GlobalOrLocal { get { return mGlobalOrLocal; } }
		public IfcRelConnectsStructuralActivity AssignedToStructuralItem { get { return mAssignedToStructuralItem; } }
		protected IfcStructuralActivity() : base() { }
		// The load on item, grouped in the load group.
		protected IfcStructuralActivity(IfcStructuralLoadGroup group, IfcStructuralItem item, BaseClassIfc load, bool global) : base(item.Database)
		{
			mAppliedLoad = load;
			mGlobalOrLocal = global ? IfcGlobalOrLocalEnum.GLOBAL_COORDS : IfcGlobalOrLocalEnum.LOCAL_COORDS;
			mObjectPlacement = item.ObjectPlacement;
			group?.AddRelated(this);
			new IfcRelConnectsStructuralActivity(item, this);
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.LinkToString(mAppliedLoad) + "," + ParserSTEP.EnumToString(mGlobalOrLocal); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mAppliedLoad = ParseLink<BaseClassIfc>(strDef, ref ipos, len);
			mGlobalOrLocal = ParseEnum<IfcGlobalOrLocalEnum>(strDef, ref ipos, len);
		}
	}
}
