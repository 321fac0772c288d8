/*
 * A connected face set marked as open; it adds no members of its own.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcOpenShell : IfcConnectedFaceSet { }
}
