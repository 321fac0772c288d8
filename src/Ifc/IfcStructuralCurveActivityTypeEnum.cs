/*
 * Distribution kinds of curve actions; concentrated loads use DISCRETE.
 */
namespace ZenviNia.Ifc
{
	public enum IfcStructuralCurveActivityTypeEnum { CONST, LINEAR, DISCRETE, NOTDEFINED }
}
