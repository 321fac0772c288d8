/*
 * A serializable IFC entity type with no members of its own.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcPresentationLayerAssignment : BaseClassIfc { }
}
