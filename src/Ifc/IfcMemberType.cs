/*
 * A member element type that adds nothing to IfcElementType and can only be made internally.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcMemberType : IfcElementType
	{
		internal IfcMemberType() : base() { }
	}
}
