/*
 * A shape model of topological items whose representation identifier is fixed to "Reference",
 * while the caller supplies the representation type.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcTopologyRepresentation : IfcShapeModel
	{
		internal IfcTopologyRepresentation() : base() { }
		public IfcTopologyRepresentation(string type, IfcTopologicalRepresentationItem item) : base("Reference", type, item) { }
	}
}
