/*
 * A length value, held through the numeric IfcValue base constructor.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcLengthMeasure : IfcValue
	{
		public IfcLengthMeasure(double value) : base(value) { }
	}
}
