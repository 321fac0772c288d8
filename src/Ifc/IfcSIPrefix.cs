/*
 * The SI prefixes supported; IfcSIUnit writes NONE as "$".
 */
namespace ZenviNia.Ifc
{
	public enum IfcSIPrefix { NONE, KILO, CENTI, MILLI }
}
