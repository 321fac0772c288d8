/*
 * A moment of inertia value, held through the numeric IfcValue base constructor.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcMomentOfInertiaMeasure : IfcValue
	{
		public IfcMomentOfInertiaMeasure(double value) : base(value) { }
	}
}
