/*
 * Static plug-in settings: a command prefix, file extensions, file-dialog filter text, command
 * names built from the prefix, and a fixed Guid.
 */
namespace ZenviNia
{
    class ggPluginBasic
    {
        internal static string strCmdPref = "fensaNo";
        static internal string abrev = "SAP";
        static internal string mExt = ".sdb", mExtText = ".s2k";
        static internal string fileDesc = "SAP Structural Data (*.s2k)", dlgFileDesc = "SAP Structural Data (*.s2k)|*.s2k", mStrModelType = "SAP", mStrModelTypeAbrev = "SAP";
        /// <summary>
        /// strCmdPref must stay declared above this line, because static initializers run in
        /// textual order; otherwise it is still null here and the prefix is dropped.
        /// </summary>
        static internal string mLicRequest = strCmdPref + "ZZLicenseRequest", mSupportRequest = strCmdPref + "ZZSupportRequest";
        public static System.Guid mPlugInID = new System.Guid("{020E4FC1-CFF1-48a4-B91C-A1B5DE178A80}");
    }
}
