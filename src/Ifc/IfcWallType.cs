/*
 * A wall type that only code in the same assembly can create, through its empty constructor.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcWallType : IfcElementType
	{
		internal IfcWallType() : base() { }
	}
}
