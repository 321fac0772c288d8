/*
 * The analysis model types that can be created; three-dimensional loading is the only one.
 */
namespace ZenviNia.Ifc
{
	public enum IfcAnalysisModelTypeEnum { LOADING_3D }
}
