/*
 * Acts as a Rhino file-import plug-in that hands nearly all of its work to GGRhinoUtil. The static
 * constructor fills the product settings once from StringTable lookups. At startup Rhino calls
 * OnLoad, which builds a GGRhinoUtil and runs its init. Later callbacks for file types, import,
 * saving and reading document data, shutdown and the plug-in object all go through
 * GGRhinoUtil.Instance. Plug-in data in a .3dm file is one string that follows a version 1.0 chunk
 * header.
 */
using System;
using Rhino.FileIO;
using System.Reflection;

namespace ZenviNia
{
    public class ggPlugin : Rhino.PlugIns.FileImportPlugIn
    {
        internal static string BaseFolder;
        public static Guid mPlugInID;
        internal static string ProductName;
        internal static string ReleaseTag;
        internal static string UpdateUrl;
        internal static string SupportEmail;
        internal static string HelpUrl;
        internal static string Edition;
        internal static string Channel;
        internal static string LicensePath;
        internal static string PluginFolder;
        internal static string AssemblyVersion;
        internal static bool IsInitialized;

        private static ggPlugin sPlugin = null;
        /// <summary>
        /// Holds the instance most recently built by the public constructor, so the value is null
        /// until Rhino creates the plug-in.
        /// </summary>
        public static ggPlugin mPlugin { get { return sPlugin; } private set { sPlugin = value; } }
        public ggPlugin()
        {
            mPlugin = this;
        }

        static ggPlugin()
        {
            BaseFolder = StringTable.sgk(30031); mPlugInID = new Guid(StringTable.sgk(30144)); ProductName = StringTable.sgk(30185);
            ReleaseTag = StringTable.sgk(29763); UpdateUrl = StringTable.sgk(29775); SupportEmail = StringTable.sgk(29778); HelpUrl = StringTable.sgk(31064); Edition = StringTable.sgk(29763); Channel = StringTable.sgk(29763);
            // LicensePath and PluginFolder are built from ReleaseTag and BaseFolder, so these
            // assignments must come after those fields are set.
            LicensePath = StringTable.sgk(31110) + ReleaseTag; PluginFolder = BaseFolder + StringTable.sgk(31107);
            AssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // Set last, so it is true only after every assignment above has run without throwing.
            IsInitialized = true;
        }

        /// <summary>
        /// Asks Rhino for a license with Rhino accounts support and passes
        /// ValidateProductKeyDelegate as the product-key check.
        /// </summary>
        public bool getLicense(Rhino.PlugIns.OnLeaseChangedDelegate leaseChangedDelegate)
        {
            Rhino.PlugIns.LicenseCapabilities lic = Rhino.PlugIns.LicenseCapabilities.SupportsRhinoAccounts;
            return this.GetLicense(lic, null, this.ValidateProductKeyDelegate, leaseChangedDelegate);
        }
        public Rhino.PlugIns.ValidateResult ValidateProductKeyDelegate(string productKey, out Rhino.PlugIns.LicenseData licenseData)
        {
            // Rejects every product key: no license data is returned, and ErrorHideMessage
            // suppresses the error message, so a typed key never validates here.
            licenseData = null;
            return Rhino.PlugIns.ValidateResult.ErrorHideMessage;
        }

        public override Rhino.PlugIns.PlugInLoadTime LoadTime
        {
            get
            {
                // Loading at startup makes OnLoad run when Rhino starts, rather than when the
                // plug-in is first used.
                return Rhino.PlugIns.PlugInLoadTime.AtStartup;
            }
        }

        protected override Rhino.PlugIns.LoadReturnCode OnLoad(ref string errorMessage)
        {
            try
            {
                GGRhinoUtil a = new GGRhinoUtil(this);
                return a.init(ref errorMessage);
              }
            catch (Exception e) { errorMessage = StringTable.sgk(29980) + ProductName + StringTable.sgk(30008) + e.Message; }
            // Reached only when the constructor or init throws; errorMessage then joins two table
            // strings, the product name and the exception text.
            return Rhino.PlugIns.LoadReturnCode.ErrorShowDialog;
        }
        protected override void OnShutdown()
        {
            GGRhinoUtil.Instance.unload();
        }

        protected override Rhino.PlugIns.FileTypeList AddFileTypes(FileReadOptions options)
        {
            Rhino.PlugIns.FileTypeList rc = new Rhino.PlugIns.FileTypeList();
            string auto = "";
            string manual = "";
            // AddFileType returns one string and fills manual by reference, and the pair registers
            // a single file type.
            auto = GGRhinoUtil.Instance.AddFileType(ref manual);
            rc.AddFileType(auto, manual);
            return rc;
        }
        protected override bool ReadFile(string filename, int index, Rhino.RhinoDoc doc, FileReadOptions options)
        {
            return GGRhinoUtil.Instance.openModel(doc, filename, true);
        }

        protected override bool ShouldCallWriteDocument(FileWriteOptions options)
        {
            // File versions 2 and 3 never get plug-in data. Other versions get it only when the
            // whole document is saved, not just the selected objects.
            if (options.FileVersion == 2)
                return false;
            else if (options.FileVersion == 3)
                return false;

            // Not saving selected object only
            if (false == options.WriteSelectedObjectsOnly)
                return true;

            return false;
        }
        protected override void WriteDocument(Rhino.RhinoDoc doc, BinaryArchiveWriter archive, FileWriteOptions options)
        {
            string x = GGRhinoUtil.Instance.writeDoc();
            // A null or empty string writes nothing, not even the chunk header.
            if (!string.IsNullOrEmpty(x))
            {
                archive.Write3dmChunkVersion(1, 0);
                archive.WriteString(x);
            }
        }

        protected override void ReadDocument(Rhino.RhinoDoc doc, BinaryArchiveReader archive, FileReadOptions options)
        {
            int major = 0;
            int minor = 0;

            try
            {
                // Any read failure is swallowed, so missing or damaged data leaves the document
                // loaded without this plug-in's state.
                archive.Read3dmChunkVersion(out major, out minor);
                string xmlString = archive.ReadString();
                if (!String.IsNullOrEmpty(xmlString))
                    GGRhinoUtil.Instance.ReadDocument(xmlString);
            }
            catch (Exception)
            {
            }
        }

        public override object GetPlugInObject()
        {
            // An empty Guid is passed by reference to the lookup.
            Guid re = Guid.Empty;
            return GGRhinoUtil.GetPlugInObjectInterface(ref re);
        }
    }
}
