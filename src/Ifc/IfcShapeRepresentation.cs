/*
 * A shape model whose public constructor fixes the identifier to "Body".
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcShapeRepresentation : IfcShapeModel
	{
		internal IfcShapeRepresentation() : base() { }
		public IfcShapeRepresentation(string type, IfcRepresentationItem item) : base("Body", type, item) { }
	}
}
