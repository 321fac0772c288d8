/*
 * A load acting along a structural member, with a flag for projected or true length and the kind
 * of distribution. The concentrated form wraps a single force and its position into a one-entry
 * load configuration marked DISCRETE.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcStructuralCurveAction : IfcStructuralAction
	{
		internal bool mProjected = false;
		internal IfcStructuralCurveActivityTypeEnum mPredefinedType = IfcStructuralCurveActivityTypeEnum.CONST;
		internal IfcStructuralCurveAction() : base() { }
		// A distributed load (a linear force, or a configuration of them for LINEAR) along member.
		public IfcStructuralCurveAction(IfcStructuralLoadGroup group, IfcStructuralMember member, BaseClassIfc load, bool global, bool projected, IfcStructuralCurveActivityTypeEnum type) : base(group, member, load, global)
		{
			mProjected = projected;
			mPredefinedType = type;
		}
		// A concentrated load at position, the distance from the member's start.
		public IfcStructuralCurveAction(IfcStructuralLoadGroup group, IfcStructuralMember member, IfcStructuralLoadSingleForce load, double position, bool global)
			: this(group, member, new IfcStructuralLoadConfiguration(load, position), global, false, IfcStructuralCurveActivityTypeEnum.DISCRETE) { }
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			return base.BuildStringSTEP(release) + "," + (mProjected ? ".PROJECTED_LENGTH." : ".TRUE_LENGTH.") + "," + ParserSTEP.EnumToString(mPredefinedType);
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			// Any value other than PROJECTED_LENGTH, TRUE_LENGTH included, reads as not projected.
			mProjected = ParserSTEP.StripField(strDef, ref ipos, len) == "PROJECTED_LENGTH";
			mPredefinedType = ParseEnum<IfcStructuralCurveActivityTypeEnum>(strDef, ref ipos, len);
		}
	}
}
