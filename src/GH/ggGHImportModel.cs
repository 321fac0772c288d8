namespace ZenviNia.GH
{
	/// <summary>
	/// Marks components that import a model and solve before every other stage (see ggGHEventHandler.OnSolutionStart).
	/// </summary>
	public interface ggGHImportModel
	{
	}
}
