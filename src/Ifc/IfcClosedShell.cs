/*
 * A connected face set that adds no fields of its own and is used for shells that enclose a
 * volume.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcClosedShell : IfcConnectedFaceSet { }
}
