/*
 * Abstract base of structural members: a numbered item on the model's shared placement, with a
 * list of member connections that nothing here fills.
 */
using System;
using System.Collections.Generic;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcStructuralMember : IfcStructuralItem
	{
		internal List<IfcRelConnectsStructuralMember> mConnectedBy = new List<IfcRelConnectsStructuralMember>();
		public List<IfcRelConnectsStructuralMember> ConnectedBy { get { return mConnectedBy; } }
		protected IfcStructuralMember() : base() { }
		protected IfcStructuralMember(IfcStructuralAnalysisModel sam, int id) : base(sam, id) { }
	}
}
