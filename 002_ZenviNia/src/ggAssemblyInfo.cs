namespace ZenviNia
{
    class ggAssemblyInfo
    {
        static internal string Version { get { return mVersion; } }
        static internal string mName = "ggRhinoSAP", mVersion = "26.5.12.8";
    }
}
