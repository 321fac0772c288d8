namespace ZenviNia
{
	/// <summary>
	/// The product's options object held by ggAssembly.mOptions; callers only create it.
	/// </summary>
	internal class MelmeBexOptions
	{
	}
}
