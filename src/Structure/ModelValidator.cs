using System;
using System.IO;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Checks that the analysis program can work in the current directory: it must exist, be a
    /// local path short enough for the program, and accept a new file.
    /// </summary>
    internal class ModelValidator
    {
        internal enum VALIDATE { VALID, INVALID }
        internal static ModelValidator Instance { get; } = new ModelValidator();

        internal VALIDATE Validate()
        {
            string dir = ErrorMessages.CURRENT_DIRECTORY;
            if (!Directory.Exists(dir) || dir.StartsWith(@"\\") || dir.Length > 200)
                return VALIDATE.INVALID;
            try
            {
                using (new FileStream(Path.Combine(dir, Guid.NewGuid().ToString("N") + ".tmp"), FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose)) { }
                return VALIDATE.VALID;
            }
            catch (Exception) { return VALIDATE.INVALID; }
        }
        internal VALIDATE Validate(ref string message)
        {
            VALIDATE v = Validate();
            if (v != VALIDATE.VALID)
                message = "The current computer configuration prevents the use of SAP2000 with file directory : " + ErrorMessages.CURRENT_DIRECTORY;
            return v;
        }
    }
}
