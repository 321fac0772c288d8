using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcColumnType : IfcElementType
	{
		internal IfcColumnType() : base() { }
	}
}
