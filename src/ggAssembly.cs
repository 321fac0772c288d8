/*
 * Holds assembly-wide static settings: the display name, a shared options object, and a version
 * string that is read from the executing assembly's metadata on first use and then cached.
 */
using System;
using System.Reflection;

namespace ZenviNia
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    class ggAssembly
    {
        internal static string mName = "ggRhinoSAP";

        // ReSharper disable once InconsistentNaming
        internal static MelmeBexOptions mOptions = new MelmeBexOptions();

        private static string mVersion = "";

        internal static string Version
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(mVersion))
                    {
                        mVersion = "0.0.0.0";
                        try
                        {
                            mVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                        }
                        catch (Exception)
                        { } 
                    }
                }
                catch (Exception)
                {}
                return mVersion;
            }
        }
    }  
}
