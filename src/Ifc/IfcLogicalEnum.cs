/*
 * A three-valued logical: true, false, or unknown when neither holds.
 */
namespace ZenviNia.Ifc
{
	public enum IfcLogicalEnum { TRUE, FALSE, UNKNOWN }
}
