/*
 * Force value held in the value base class.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcForceMeasure : IfcValue
	{
		public IfcForceMeasure(double value) : base(value) { }
	}
}
