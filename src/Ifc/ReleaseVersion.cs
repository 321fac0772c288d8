/*
 * The schema releases that the STEP build and parse methods take as an argument.
 */
namespace ZenviNia.Ifc
{
	public enum ReleaseVersion { IFC2x3, IFC4, IFC4A2 }
}
