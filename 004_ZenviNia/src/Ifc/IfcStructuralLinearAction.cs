using System;

namespace ZenviNia.Ifc
{
	// A curve action whose load varies linearly along the member, as older files write it.
	[Serializable]
	public class IfcStructuralLinearAction : IfcStructuralCurveAction
	{
		internal IfcStructuralLinearAction() : base() { }
	}
}
