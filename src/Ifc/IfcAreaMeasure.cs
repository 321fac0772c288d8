/*
 * Wraps an area so that it can be given wherever an IfcValue is accepted.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcAreaMeasure : IfcValue
	{
		public IfcAreaMeasure(double value) : base(value) { }
	}
}
