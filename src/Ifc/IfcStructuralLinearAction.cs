using System;

namespace ZenviNia.Ifc
{
	// A curve action of constant value along the member.
	[Serializable]
	public class IfcStructuralLinearAction : IfcStructuralCurveAction
	{
		internal IfcStructuralLinearAction() : base() { }
		public IfcStructuralLinearAction(IfcStructuralLoadGroup group, IfcStructuralMember member, IfcStructuralLoadLinearForce load, bool global, bool projected) : base(group, member, load, global, projected, IfcStructuralCurveActivityTypeEnum.CONST) { }
	}
}
