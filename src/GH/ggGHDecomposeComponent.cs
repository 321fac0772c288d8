namespace ZenviNia.GH
{
	/// <summary>
	/// Marks components that are left out of staging and solve in every pass (see ggGHEventHandler.OnSolutionStart).
	/// </summary>
	public interface ggGHDecomposeComponent
	{
	}
}
