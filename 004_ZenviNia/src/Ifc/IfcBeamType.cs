using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcBeamType : IfcElementType
	{
		internal IfcBeamType() : base() { }
	}
}
