/*
 * Static constants for the plug-in: its GUID, abbreviations, model-type labels, the ".sdb" and
 * ".s2k" extensions, and text for file dialogs.
 */
using System;
using System.Runtime.InteropServices;
using Rhino;
using Rhino.DocObjects;
using Rhino.Collections;
using Rhino.Geometry;
using Rhino.Display;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.PlugIns;
using Rhino.Commands;
using ggUtil;

namespace ZenviNia
{
  internal class ggPluginBasic
  {
    internal static string strCmdPref = "fensaNo";
    public static System.Guid mPlugInID = new System.Guid("{020E4FC1-CFF1-48a4-B91C-A1B5DE178A80}");
    internal static string abrev = "SAP";
    internal static string mExt = ".sdb";
    internal static string mExtText = ".s2k";
    internal static string fileDesc = "SAP Structural Data (*.s2k)";
    /// <summary>
    /// Uses the "description|pattern" filter format that file dialogs expect, so only *.s2k files
    /// are listed.
    /// </summary>
    internal static string dlgFileDesc = "SAP Structural Data (*.s2k)|*.s2k";
    internal static string mStrModelType = "SAP";
    internal static string mStrModelTypeAbrev = "SAP";
    /// <summary>
    /// Static initializers run in textual order, so strCmdPref is already set here and the two
    /// names become "fensaNoZZLicenseRequest" and "fensaNoZZSupportRequest".
    /// </summary>
    internal static string mLicRequest = strCmdPref + "ZZLicenseRequest", mSupportRequest = strCmdPref + "ZZSupportRequest";
  }
}
