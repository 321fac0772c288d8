using System;

namespace ZenviNia
{
	internal class ggAssemblyInfo
	{
		#region assembly 
		internal static string Version { get { return mVersion; } }

		internal static string mName = "ggRhinoSAP";
		internal static string mVersion = "26.7.24.8";

		#endregion
	}
}
