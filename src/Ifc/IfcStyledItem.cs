/*
 * A representation item for styles that adds no fields or behaviour.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcStyledItem : IfcRepresentationItem { }
}
