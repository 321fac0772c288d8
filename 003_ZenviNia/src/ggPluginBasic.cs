/*
 * Static plug-in settings: a command prefix, a fixed plug-in GUID, file extensions, dialog filter
 * text and two request names built from the prefix.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenviNia
{
	internal class ggPluginBasic
	{
		internal static string strCmdPref = "fensaNo";
		public static Guid mPlugInID = new Guid("{020E4FC1-CFF1-48a4-B91C-A1B5DE178A80}");
		internal static string abrev = "SAP";
		internal static string mExt = ".sdb";
		internal static string mExtText = ".s2k";
		internal static string fileDesc = "SAP Structural Data (*.s2k)";
		internal static string dlgFileDesc = "SAP Structural Data (*.s2k)|*.s2k";
		internal static string mStrModelType = "SAP";
		internal static string mStrModelTypeAbrev = "SAP";
		/// <summary>
		/// Built once at type initialization from strCmdPref, which is declared earlier so it is
		/// already set; later changes to strCmdPref do not update these names.
		/// </summary>
		internal static string mLicRequest = strCmdPref + "ZZLicenseRequest";
		internal static string mSupportRequest = strCmdPref + "ZZSupportRequest";
	}
}
