/*
 * Holds the fixed identity strings and IDs that the plug-in shares: the BullAnt names and
 * categories, plus the command prefix, file extensions and dialog filter that ggPluginAssembly
 * copies into its own static fields. Static initializers run in text order, so strCmdPref must
 * stay above the request names built from it, which evaluate to "fensaNoZZLicenseRequest" and
 * "fensaNoZZSupportRequest".
 */
using System;

namespace ZenviNia
{
    internal static class BullAntPlugin
    {
        internal static Guid mPlgInGuid = new Guid("0B2413D8-027C-4212-878E-6A8D9A9D375C");
        internal static string mName = "BullAnt";
        internal static string mGHSubCat = "BullAnt";
        internal static string mGHProfileCat = "MelmeBex";
        internal static string mGHProfileSubCat = " Profiles";
        internal static string mGHCat = "MelmeBex";
    }
    class ggPluginBasic
    {
        /// <summary>
        /// This prefix starts every command's English name, for example "fensaNoVersion".
        /// </summary>
        internal static string strCmdPref = "fensaNo";
        public static Guid mPlugInID = new Guid("{020E4FC1-CFF1-48a4-B91C-A1B5DE178A80}");
        internal static string abrev = "SAP";
        internal static string mExt = ".sdb";
        internal static string mExtText = ".s2k";
        internal static string fileDesc = "SAP Structural Data (*.s2k)";
        /// <summary>
        /// Filter text in the description|pattern form that Eto and Rhino file dialogs take.
        /// </summary>
        internal static string dlgFileDesc = "SAP Structural Data (*.s2k)|*.s2k";
        internal static string mStrModelType = "SAP";
        internal static string mStrModelTypeAbrev = "SAP";
        internal static string mLicRequest = strCmdPref + "ZZLicenseRequest";
        internal static string mSupportRequest = strCmdPref + "ZZSupportRequest";

    }
}
