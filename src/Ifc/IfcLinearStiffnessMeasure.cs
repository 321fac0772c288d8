/*
 * A linear stiffness value, held through the numeric IfcValue base constructor.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcLinearStiffnessMeasure : IfcValue
	{
		public IfcLinearStiffnessMeasure(double value) : base(value) { }
	}
}
