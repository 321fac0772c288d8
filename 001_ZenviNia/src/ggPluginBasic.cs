/*
 * Holds fixed plug-in settings: an identifying GUID, file extensions, dialog text, model type
 * labels and command names built from one prefix.
 */
using System;

namespace ZenviNia
{
    internal class ggPluginBasic
    {
        internal static string strCmdPref = "fensaNo";
        public static Guid mPlugInID=new Guid("{020E4FC1-CFF1-48a4-B91C-A1B5DE178A80}");
        internal static string abrev = "SAP";
        internal static string mExt = ".sdb";
        internal static string mExtText = ".s2k";
        internal static string fileDesc = "SAP Structural Data (*.s2k)";
        internal static string dlgFileDesc= "SAP Structural Data (*.s2k)|*.s2k";
        internal static string mStrModelType = "SAP";
        internal static string mStrModelTypeAbrev = "SAP";
        /// <summary>
        /// Static initializers run in textual order, so strCmdPref must stay above these two
        /// fields; otherwise it is still null here and each name becomes only its suffix.
        /// </summary>
        internal static string mLicRequest = strCmdPref + "ZZLicenseRequest";
        internal static string mSupportRequest = strCmdPref + "ZZSupportRequest";

    }
}
