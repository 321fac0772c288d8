/*
 * A load applied at a structural item; it adds nothing to the inherited activity.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcStructuralPointAction : IfcStructuralAction
	{
		internal IfcStructuralPointAction() : base() { }
		public IfcStructuralPointAction(IfcStructuralLoadGroup group, IfcStructuralItem item, IfcStructuralLoad load, bool global) : base(group, item, load, global) { }
	}
}
