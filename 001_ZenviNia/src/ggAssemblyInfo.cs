using System;

namespace ZenviNia
{
    internal class ggAssemblyInfo
    {
        internal static string mName = "welraDor";
        internal static string mVersion = "26.4.22.8";
        internal static string Version { get { return mVersion; } }
    }
}
