using System.Globalization;

namespace ZenviNia
{
	/// <summary>
	/// The product's own strings are hidden behind numeric keys. They are not decoded here:
	/// each call returns a placeholder made from the key alone.
	/// </summary>
	internal static class StringTable
	{
		internal static string sgk(int key) { return "#" + key.ToString(CultureInfo.InvariantCulture); }
		internal static string Get(int key) { return sgk(key); }
		internal static string GetString(int key) { return sgk(key); }
	}
}
