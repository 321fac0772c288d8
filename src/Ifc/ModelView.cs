/*
 * Names model views with explicit numbers; no member uses the value 4.
 */
namespace ZenviNia.Ifc
{
	public enum ModelView { Ifc4 = 0, DesignTransferView = 1, Ifc4NotAssigned = 2, Ifc2x3Coordination = 3, Ifc2x3 = 5, CoordinationView_V2 = 6, Ifc2x3NotAssigned = 7 }
}
