/*
 * A mass value, held through the numeric IfcValue base constructor.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcMassMeasure : IfcValue
	{
		public IfcMassMeasure(double value) : base(value) { }
	}
}
