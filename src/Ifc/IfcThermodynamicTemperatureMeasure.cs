/*
 * Holds a temperature value; STEP writes it as IFCTHERMODYNAMICTEMPERATUREMEASURE(value), the type
 * name taken from the class name.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcThermodynamicTemperatureMeasure : IfcValue
	{
		public IfcThermodynamicTemperatureMeasure(double value) : base(value) { }
	}
}
