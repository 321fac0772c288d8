namespace ZenviNia.Ifc
{
	// What a structural activity is applied to: a structural item.
	public interface IfcStructuralActivityAssignmentSelect
	{
		int StepId { get; }
	}
}
