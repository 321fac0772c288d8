using System;
using System.Runtime.CompilerServices;

namespace ZenviNia
{
    internal class ggAssemblyInfo
    {
        internal static string Version { get { return mVersion; } }
        internal static string mName = "ggRhinoSAP";
        internal static string mVersion = "26.9.18.8";
    }
}
