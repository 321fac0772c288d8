/*
 * Shared plug-in constants: the command prefix, the model file extensions and dialog filter text,
 * the plug-in Guid, model-type labels, and command names derived from the prefix.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenviNia
{
    internal class ggPluginBasic
    {
        internal static string strCmdPref = "fensaNo";
        internal static string mExt = ".sdb", mExtText=".s2k", fileDesc = "SAP Structural Data (*.s2k)", dlgFileDesc = "SAP Structural Data (*.s2k)|*.s2k";
        /// <summary>
        /// The plug-in's fixed Guid, built from its numeric parts.
        /// </summary>
        public static Guid mPlugInID = new Guid(0x020E4FC1, 0xCFF1, 0x48a4, 0xB9, 0x1C, 0xA1, 0xB5, 0xDE, 0x17, 0x8A, 0x80);
        internal static string abrev = "SAP";
        internal static string mStrModelType = "SAP", mStrModelTypeAbrev = "SAP";
        /// <summary>
        /// The request command names depend on strCmdPref being initialised first, which its
        /// earlier position in the class ensures.
        /// </summary>
        internal static string mLicRequest = strCmdPref + "ZZLicenseRequest";
        internal static string mSupportRequest = strCmdPref + "ZZSupportRequest";
    }
}
