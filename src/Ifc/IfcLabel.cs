/*
 * A label value built from a string through the IfcValue base.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcLabel : IfcValue
	{
		public IfcLabel(string value) : base(value) { }
	}
}
