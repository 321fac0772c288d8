/*
 * The predefined column kinds; columns built through their constructor get COLUMN.
 */
namespace ZenviNia.Ifc
{
	public enum IfcColumnTypeEnum { COLUMN, NOTDEFINED }
}
