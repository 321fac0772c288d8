/*
 * Enum with two values that tells global coordinates from local ones.
 */
namespace ZenviNia.Ifc
{
	public enum IfcGlobalOrLocalEnum { GLOBAL_COORDS, LOCAL_COORDS }
}
