namespace ZenviNia.Ifc
{
	// A unit of an assignment: a named (SI or conversion based) or a derived unit.
	public interface IfcUnit { }
}
