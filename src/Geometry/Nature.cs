/*
 * Three values for a loop vertex's Nature; General, the first, is the default.
 */
namespace ZenviNia.Geometry
{
	public enum Nature { General, NorthSouthFocus, EastWestFocus }
}
