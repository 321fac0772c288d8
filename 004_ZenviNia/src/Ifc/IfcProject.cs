using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcProject : IfcContext
	{
		internal IfcProject() : base() { }
		public IfcProject(IfcSpatialElement spatial, string name, IfcUnitAssignment.Length length) : base(spatial.Database)
		{
			Name = name;
			UnitsInContext = new IfcUnitAssignment(spatial.Database, length);
			AddAggregated(spatial);
		}
	}
}
