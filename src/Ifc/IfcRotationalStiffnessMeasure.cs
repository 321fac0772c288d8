/*
 * Wraps a rotational stiffness number as an IfcValue.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcRotationalStiffnessMeasure : IfcValue
	{
		public IfcRotationalStiffnessMeasure(double value) : base(value) { }
	}
}
