/*
 * Links a profile set with a cardinal point. DEFAULT is written as an unset field and any other
 * point as its integer value, and the reader maps a missing number back to DEFAULT.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// A profile set placed on a member's axis at a cardinal point of the profile.
	[Serializable]
	public class IfcMaterialProfileSetUsage : BaseClassIfc
	{
		internal IfcMaterialProfileSet mForProfileSet = null;
		internal IfcCardinalPointReference mCardinalPoint = IfcCardinalPointReference.DEFAULT;
		internal IfcMaterialProfileSetUsage() : base() { }
		public IfcMaterialProfileSetUsage(IfcMaterialProfileSet profileSet, IfcCardinalPointReference cardinalPoint) : base(profileSet.Database)
		{
			mForProfileSet = profileSet;
			mCardinalPoint = cardinalPoint;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.LinkToString(mForProfileSet) + "," + (mCardinalPoint == IfcCardinalPointReference.DEFAULT ? "$" : ((int)mCardinalPoint).ToString()) + ",$"; }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mForProfileSet = ParseLink<IfcMaterialProfileSet>(strDef, ref ipos, len);
			double cardinal = ParserSTEP.StripDouble(strDef, ref ipos, len);
			// A NaN from StripDouble becomes DEFAULT; any other number is truncated to int and
			// cast, so 5.0 becomes the member with value 5.
			mCardinalPoint = double.IsNaN(cardinal) ? IfcCardinalPointReference.DEFAULT : (IfcCardinalPointReference)(int)cardinal;
		}
	}
}
