/*
 * Kinds of surface member; new members default to SHELL.
 */
namespace ZenviNia.Ifc
{
	public enum IfcStructuralSurfaceMemberTypeEnum { BENDING_ELEMENT, MEMBRANE_ELEMENT, SHELL, USERDEFINED, NOTDEFINED }
}
