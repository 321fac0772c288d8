using System.IO;

namespace ZenviNia
{
    /// <summary>
    /// Texts added to licence and environment error messages.
    /// </summary>
    internal class ErrorMessages
    {
        internal const string SupportContact = "support@structure-tools.example";
        internal const string LicenseError = " License Error. Contact " + SupportContact;
        // The folder the analysis program would work in.
        internal static string CURRENT_DIRECTORY { get { return Directory.GetCurrentDirectory(); } }
    }
}
