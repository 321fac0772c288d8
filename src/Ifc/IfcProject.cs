using System;
using System.Collections.Generic;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcProject : IfcContext
	{
		internal IfcRelDeclares mDeclares = null;
		internal IfcProject() : base() { }
		// A project of spatial whose units are assigned afterwards.
		public IfcProject(IfcSpatialElement spatial, string name) : base(spatial.Database)
		{
			Name = name;
			AddAggregated(spatial);
		}
		public IfcProject(IfcSpatialElement spatial, string name, IfcUnitAssignment.Length length) : base(spatial.Database)
		{
			Name = name;
			UnitsInContext = new IfcUnitAssignment(spatial.Database, length);
			AddAggregated(spatial);
		}
		// Declares a type in the project; IFC2x3 has no such relation and relates types only to their objects.
		public void AddDeclared(IfcObjectDefinition definition)
		{
			if (mDatabase.Release == ReleaseVersion.IFC2x3)
				return;
			if (mDeclares == null)
				mDeclares = new IfcRelDeclares(this, definition);
			else
				mDeclares.mRelatedDefinitions.Add(definition);
		}
		// The SI units of a structural model: those of assignStandard, with moment of inertia and
		// linear and planar force in newtons and metres.
		public void SetStructuralUnits()
		{
			if (UnitsInContext == null)
				UnitsInContext = new IfcUnitAssignment(mDatabase, IfcUnitAssignment.Length.Metre);
			UnitsInContext.assignStandard();
			IfcNamedUnit length = UnitsInContext[IfcUnitEnum.LENGTHUNIT], force = UnitsInContext[IfcUnitEnum.FORCEUNIT];
			UnitsInContext.mUnits.Add(new IfcDerivedUnit(new IfcDerivedUnitElement(length, 4), IfcDerivedUnitEnum.MOMENTOFINERTIAUNIT));
			UnitsInContext.mUnits.Add(new IfcDerivedUnit(new IfcDerivedUnitElement(force, 1), new IfcDerivedUnitElement(length, -1), IfcDerivedUnitEnum.LINEARFORCEUNIT));
			UnitsInContext.mUnits.Add(new IfcDerivedUnit(new IfcDerivedUnitElement(force, 1), new IfcDerivedUnitElement(length, -2), IfcDerivedUnitEnum.PLANARFORCEUNIT));
		}
	}
}
