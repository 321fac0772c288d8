namespace ZenviNia
{
    class ggAssemblyInfo
    {
        internal static string mVersion = "26.7.3.8";
    }
}
