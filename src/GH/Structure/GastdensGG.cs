/*
 * Declares Grasshopper parameter types for the DIRECTION and AxisReference enums by specialising
 * ggEnumParam; each overrides ComponentGuid with a fixed GUID that identifies the parameter type
 * to Grasshopper.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
	public class ParameterDirection : ggEnumParam<DIRECTION>
	{
		public ParameterDirection() { }
		public override Guid ComponentGuid { get { return new Guid("{81204c17-771d-4fc0-8e02-129ba4a13d3b}"); } }
	}
	public class ParamAxisReference : ggEnumParam<AxisReference>
	{
		public ParamAxisReference() { }
		public override Guid ComponentGuid { get { return new Guid("{7c3a942a-19c4-48f5-a59f-e731d14fb301}"); } }
	}
}
