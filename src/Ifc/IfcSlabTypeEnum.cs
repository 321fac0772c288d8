/*
 * The kinds of slab that a slab or slab type can declare.
 */
namespace ZenviNia.Ifc
{
	public enum IfcSlabTypeEnum { FLOOR, ROOF, LANDING, BASESLAB, USERDEFINED, NOTDEFINED }
}
