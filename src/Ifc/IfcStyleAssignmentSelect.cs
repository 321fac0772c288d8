/*
 * Marks items a style can be assigned to, exposing their StepId.
 */
namespace ZenviNia.Ifc
{
	public interface IfcStyleAssignmentSelect
	{
		int StepId { get; }
	}
}
