namespace ZenviNia.GH
{
	/// <summary>
	/// Marks components that solve in the first stage, after the import components (see ggGHEventHandler.OnSolutionStart).
	/// </summary>
	public interface ggGHFirstSolve
	{
	}
}
