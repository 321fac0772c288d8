/*
 * Holds process-wide static state: a name string, a version string read once from the executing
 * assembly and then cached, and one shared options instance.
 */
using System;
using System.Reflection;
using Rhino;

namespace ZenviNia
{
  internal class ggAssembly
  {
    internal static string mName = "ggRhinoSAP";
    static string mVersion = "";
    internal static string Version { get {
        try
        {
          if (string.IsNullOrEmpty(mVersion))
          {
            mVersion = "0.0.0.0";
            try
            {
              System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
              AssemblyName assemblyName = assembly.GetName();
              mVersion = assemblyName.Version.ToString();
            }
            catch (Exception) { }
          }
        }
        catch (Exception) { }
        return mVersion;
      } }
    internal static MelmeBexOptions mOptions = new MelmeBexOptions();
  }
}
