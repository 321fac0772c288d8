namespace ZenviNia.GH
{
	/// <summary>
	/// Marks components that solve in the staged pass, after the ordinary components (see ggGHEventHandler.OnSolutionStart).
	/// </summary>
	public interface ggGHStaged
	{
	}
}
