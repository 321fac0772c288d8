/*
 * The predefined beam kinds; beams built through their constructor get BEAM.
 */
namespace ZenviNia.Ifc
{
	public enum IfcBeamTypeEnum { BEAM, NOTDEFINED }
}
