/*
 * Collects a profile's mechanical section values as single-value properties in a property set
 * named Pset_ProfileMechanical. Each write-only property wraps its number in an area or
 * moment-of-inertia measure and passes it to setValue, which replaces any earlier property of the
 * same name.
 */
using System;

namespace ZenviNia.Ifc
{
	// The mechanical properties of a profile, written as its profile properties of that name.
	[Serializable]
	public class Pset_ProfileMechanical : IfcProfileProperties
	{
		public double CrossSectionArea { set { setValue("CrossSectionArea", new IfcAreaMeasure(value)); } }
		public double ShearAreaY { set { setValue("ShearAreaY", new IfcAreaMeasure(value)); } }
		public double ShearAreaZ { set { setValue("ShearAreaZ", new IfcAreaMeasure(value)); } }
		public double MomentOfInertiaY { set { setValue("MomentOfInertiaY", new IfcMomentOfInertiaMeasure(value)); } }
		public double MomentOfInertiaZ { set { setValue("MomentOfInertiaZ", new IfcMomentOfInertiaMeasure(value)); } }
		public double TorsionalConstantX { set { setValue("TorsionalConstantX", new IfcMomentOfInertiaMeasure(value)); } }
		public Pset_ProfileMechanical(IfcProfileDef profile) : base("Pset_ProfileMechanical", profile) { }
		/// <summary>
		/// Removing first keeps one property per name: setting CrossSectionArea to 0.01 and then to
		/// 0.02 leaves a single CrossSectionArea of 0.02.
		/// </summary>
		private void setValue(string name, IfcValue value)
		{
			mProperties.RemoveAll(x => x.Name == name);
			mProperties.Add(new IfcPropertySingleValue(mDatabase, name, value));
		}
	}
}
