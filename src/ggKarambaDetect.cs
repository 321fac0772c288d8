/*
 * Works out which Karamba release is loaded and maps it to a KarambaReference the plug-in can bind
 * to. Detection runs at most once per session; its result is cached in static fields and returned
 * by both public entry points. It tries four sources in turn: loaded assemblies carrying a
 * specific Guid attribute, loaded .gha assemblies whose product name is "Karamba3D", the Rhino
 * plug-in registry, and known install paths checked for a 1.15 file version. A human-readable
 * trace of the outcome is written to the caller's log string.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Diagnostics;
using Rhino;
using Rhino.ApplicationSettings;
using Rhino.PlugIns;

namespace ZenviNia
{
    internal static class ggKarambaDetect
    {
        /// <summary>
        /// Callers pass a log string and get it back either cleared on success or replaced with an
        /// explanation on failure.
        /// </summary>
        internal static KarambaReference CheckKaramba(ref string log)
        {
            if (!mCheckedVersion)
                mKarambaVersion = detectKaramba(ref log);
            // None means no source yielded a version. The detection trace is kept after the prefix
            // so the reason reaches the user.
            if (mKarambaVersion == KarambaVersion.None)
            {
                log = "v" + ggAssemblyInfo.Version + " Can't locate Karamba Installation, please install or contact support@zenvinia.com " + log;
                return KarambaReference.None;
            }
            else if (mKarambaVersion == KarambaVersion.v3_3)
            {
                log = "";
                return KarambaReference.Latest;
            }
            else if (mKarambaVersion == KarambaVersion.v3_0)
            {
                log = "";
                return KarambaReference.Penultimate;
            }
            else if (mKarambaVersion == KarambaVersion.v2_2)
            {
                log = "";
                return KarambaReference.Antepenultimate;
            }
            else if (mKarambaVersion == KarambaVersion.v1_15)
            {
                log = "";
                return KarambaReference.Preantepenultimate;
            }
            // Releases that were detected but have no reference mapping, such as v2_1 or v1_13,
            // end up here.
            log = "Incompatible Karamba Installed " + mKarambaVersion.ToString() + ", please contact support@zenvinia.com";
            return KarambaReference.None;
        }

        /// <summary>
        /// Returns the cached raw version without the compatibility mapping, triggering detection
        /// only on first use.
        /// </summary>
        internal static KarambaVersion getKarambaVersion(ref string log)
        {
            if (!mCheckedVersion)
                mKarambaVersion = detectKaramba(ref log);
            return mKarambaVersion;
        }

        private static KarambaVersion detectKaramba(ref string log)
        {
            try
            {
                // The flag is set before any probing, so a detection that throws or finds nothing
                // is not retried.
                mCheckedVersion = true;
                string v = "";
                // Assemblies are matched against this fixed Guid, read from each one's
                // GuidAttribute.
                Guid karambaGUID = new Guid("bc862cda-098e-4d35-b817-d7a4f8ff0e3d");
                Assembly[] assys = AppDomain.CurrentDomain.GetAssemblies();
                foreach (Assembly a in assys)
                {
                    try
                    {
                        // Dynamic or unusual assemblies can throw when reading attributes; the
                        // surrounding catch blocks just skip them.
                        object[] theGuidAttributes = a.GetCustomAttributes(typeof(GuidAttribute), true);
                        if (theGuidAttributes != null && theGuidAttributes.Length > 0)
                        {
                            GuidAttribute theGuidAttribute = theGuidAttributes[0] as GuidAttribute;
                            if (theGuidAttribute != null)
                            {
                                try
                                {
                                    Guid gh_assemblyGUID = new Guid(theGuidAttribute.Value);
                                    if (karambaGUID == gh_assemblyGUID)
                                    {
                                        try
                                        {
                                            KarambaVersion kv = getKarambaVersion(a, ref v);
                                            log = "Sourcing Karamba version at " + a.CodeBase + " " + v;
                                            return kv;
                                        }
                                        catch (Exception x)
                                        {
                                            // A failure to read the version keeps the message in
                                            // the log but lets the scan go on to other assemblies.
                                            log = "gha Exception " + a.CodeBase + " " + x.Message;
                                        }
                                    }
                                }
                                catch
                                { }
                            }
                        }
                    }
                    catch
                    { }
                }
                // The fallback scan considers only file-backed .gha assemblies and matches the
                // product name case-insensitively.
                foreach (Assembly a in assys)
                {
                    try
                    {
                        // Dynamic assemblies have no CodeBase, so they are skipped before it is
                        // read.
                        if (a.IsDynamic || !a.CodeBase.ToLower().EndsWith(".gha"))
                            continue;
                        object[] theProductAttributes = a.GetCustomAttributes(typeof(AssemblyProductAttribute), true);
                        if (theProductAttributes != null && theProductAttributes.Length > 0)
                        {
                            AssemblyProductAttribute theProductAttribute = theProductAttributes[0] as AssemblyProductAttribute;
                            if (theProductAttribute != null && string.Compare(theProductAttribute.Product, "Karamba3D", true) == 0)
                            {
                                KarambaVersion kv = getKarambaVersion(a, ref v);
                                // The log is only written when the major version is unrecognised,
                                // carrying the "major.minor" string set by the helper.
                                if (kv == KarambaVersion.None)
                                    log = "Sourcing Karamba version at " + a.CodeBase + " " + v;
                                return kv;
                            }
                        }
                    }
                    catch
                    { }
                }

                // When no loaded assembly matched, the Rhino plug-in registry is checked for the
                // Karamba plug-in's version string.
                PlugInInfo info = PlugIn.GetPlugInInfo(new Guid("06bb1e79-5456-47a1-ad6d-111118cd894b"));
                if (info != null)
                {
                    try
                    {
                        string version = info.Version;
                        // A trailing dot is dropped so the string can be turned into an enum name.
                        if (version.EndsWith("."))
                            version = version.Substring(0, version.Length - 1);
                        log = "Found Rhino plugin v" + version;
                        KarambaVersion kv = KarambaVersion.None;
                        // Enum names use underscores, so "3.3" becomes "v3_3". A fuller string
                        // such as "3.3.1" fails here and is cut below to "3.3".
                        if (Enum.TryParse("v" + version.Replace('.', '_'), out kv))
                            return kv;
                        // Finds the second dot and truncates there, keeping major.minor. A string
                        // with only one dot is left as is.
                        int index = version.IndexOf('.');
                        if (index > 0)
                        {
                            index = version.IndexOf('.', index + 1);
                            if (index > 0)
                            {
                                version = version.Substring(0, index);
                            }
                        }
                        kv = KarambaVersion.None;
                        if (Enum.TryParse("v" + version.Replace('.', '_'), out kv))
                            return kv;
                    }
                    catch
                    { }
                }
                HashSet<string> paths = new HashSet<string>();
                // Candidate files are tried in order: the Rhino Plug-ins\Karamba folder, Plug-ins
                // itself, the roaming Grasshopper Libraries folder, then Program Files Grasshopper
                // Libraries. The first existing one wins.
                string path = System.IO.Path.Combine(FileSettings.InstallFolder.FullName, "Plug-ins", "Karamba", "Karamba.gha");
                if (!File.Exists(path))
                {
                    // Each missing candidate except the last is recorded for the diagnostic log.
                    // If none exists, path ends up empty.
                    paths.Add(path);
                    path = System.IO.Path.Combine(FileSettings.InstallFolder.FullName, "Plug-ins", "Karamba.gha");
                    if (!File.Exists(path))
                    {
                        paths.Add(path);
                        path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Grasshopper", "Libraries", "Karamba.gha");
                        if (!File.Exists(path))
                        {
                            paths.Add(path);
                            path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Grasshopper", "Libraries", "Karamba.gha");
                            if (!File.Exists(path))
                                path = "";
                        }
                    }
                }
                if (!string.IsNullOrEmpty(path))
                {
                    try
                    {
                        FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(path);
                        // Only a 1.15 file version is recognised from a file on disk; any other
                        // version falls through to None.
                        if (fileVersion.FileVersion.StartsWith("1.15"))
                            return KarambaVersion.v1_15;
                    }
                    catch (Exception x) { log = "Problem extracting version from " + path + " " + x.Message; }
                }
                // Paths are listed whenever the first candidate was missing, replacing any earlier
                // log text.
                if (paths.Count > 0)
                    log = "Paths checked when searching for Karamba : " + String.Join(", ", paths);
            }
            catch (Exception e) { log = e.Message; }
            return KarambaVersion.None;
        }
        /// <summary>
        /// Cache shared by CheckKaramba and getKarambaVersion.
        /// </summary>
        static bool mCheckedVersion = false;
        private static KarambaVersion mKarambaVersion = KarambaVersion.None;
        /// <summary>
        /// Maps an assembly's major.minor version to the enum. For example, 1.1 gives v1_13, 2.0
        /// gives v2_1 with a console warning, 3.2 gives v3_3, and 4.0 gives None with "4.0"
        /// reported.
        /// </summary>
        private static KarambaVersion getKarambaVersion(Assembly assy, ref string versionString)
        {
            AssemblyName aName = assy.GetName();
            int major = aName.Version.Major;
            int minor = aName.Version.Minor;
            if (major == 1)
            {
                if (minor == 0)
                    return KarambaVersion.v1_12_p1;
                if (minor == 1)
                    return KarambaVersion.v1_13;
                if (minor == 2)
                    return KarambaVersion.v1_14;
                if (minor == 15)
                    return KarambaVersion.v1_15;
                // Any other 1.x minor, including 15, is treated as v1_15.
                return KarambaVersion.v1_15;
            }
            else if (major == 2)
            {
                // Minor 0 or 1 under major 2 is reported as v2_1, which CheckKaramba then rejects
                // as incompatible.
                if (minor < 2)
                {
                    ggBasic.printMessage("!!! Please update to Karamba v2.2 or newer");
                    return KarambaVersion.v2_1;
                }
                return KarambaVersion.v2_2;
            }
            else if (major == 3)
            {
                if (minor == 0)
                    return KarambaVersion.v3_0;
                return KarambaVersion.v3_3;
            }
            // Only unknown majors fill versionString, so callers can report the version they could
            // not map.
            versionString = major.ToString() + "." + minor.ToString();
            return mKarambaVersion = KarambaVersion.None;
        }

        /// <summary>
        /// Grasshopper tab and panel names; the export and import components read the subcategory
        /// fields for placement.
        /// </summary>
        internal static string category = "GeomGymAnalysis";
        internal static string subcategory = "Karamba";
        internal static string subcategoryImport = "Karamba";
    }
}
