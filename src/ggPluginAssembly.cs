/*
 * Defines a Rhino file-import plug-in and a set of commands that each hand their work to the
 * helper reached through GGRhinoUtil.Instance, turning its bool or status result into a Rhino
 * Result. The plug-in loads when Rhino starts. OnLoad creates the helper with this plug-in and
 * returns its init code, and OnShutdown asks the same instance to unload. Imports go through
 * openModel. Plug-in data in a .3dm file is written by WriteDocument as a chunk version followed
 * by one string, which ReadDocument reads back in that order.
 */
using System;
using Rhino;
using Rhino.Commands;
using Rhino.Input.Custom;
using Rhino.PlugIns;

namespace ZenviNia
{
    /// <summary>
    /// The English name comes from ggPluginAssembly.mLicRequest, that is "fensaNoZZLicenseRequest",
    /// and the command returns whatever Result the helper gives.
    /// </summary>
    public class SSIRequestLicense : Command
    {

        public override System.Guid Id
        {
            get { return new System.Guid("{3C62C0E8-9656-4144-BFEE-30176A7D6085}"); }
        }
        public override string EnglishName
        {
            get { return ggPluginAssembly.mLicRequest; }
        }
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            return GGRhinoUtil.Instance.requestLicense();
        }
    }
    public class SSIUpdateLicense : Command
    {
        public override System.Guid Id
        {
            get { return new Guid("{C14080CB-9D87-4868-8E1E-02D1F05FD1D5}"); }
        }
        public override string EnglishName
        {
            get { return ggPluginAssembly.strCmdPref + "ZZLicenseUpdate"; }
        }
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            // The return value of updateLicense is cast straight to Result, so its number is taken
            // as the Result member with the same value.
            return (Result)GGRhinoUtil.Instance.updateLicense();
        }
    }
    public class ssiVerCommand : Command
    {
        public override System.Guid Id
        {
            get { return new Guid("{8BEBEE13-98AB-4e03-BB7E-9DE593F2A391}"); }
        }
        public override string EnglishName
        {
            get { return ggPluginAssembly.strCmdPref + "Version"; }
        }
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            System.Reflection.Assembly a = this.GetType().Assembly;
            // Writes the assembly's full display name, then its version and file path, to the
            // Rhino command line as one line.
            RhinoApp.Write(a.GetName()?.ToString() + " Version " + a.GetName().Version.ToString() + " Location " + a.Location + "\n");
            return Result.Success;
        }
    }
    public class ggSaveSettingsCommand : Command
    {
        public override System.Guid Id
        {
            get { return new Guid("{857C4AEF-B733-4414-AD9F-59267B6102F5}"); }
        }
        public override string EnglishName
        {
            get { return ggPluginAssembly.strCmdPref + "SaveSettings"; }
        }
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            GGRhinoUtil.Instance.SaveAppSettings();
            return Result.Success;
        }
    }
    /// <summary>
    /// ScriptRunner style lets this command run scripts or other commands while it executes, and
    /// its English name is fixed rather than built from strCmdPref.
    /// </summary>
    [Rhino.Commands.CommandStyle(Style.ScriptRunner)]
    public class GGInterpret : Command
    {
        public override string EnglishName
        {
            get { return "ggInterpretSAP"; }
        }
        public override System.Guid Id
        {
            get { return new System.Guid("{ED72004D-3D2A-475d-85EC-FA95BFD65DE6}"); }
        }
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            GetOption gsf = new GetOption();
            // Passes an empty filename and an interactive flag taken from the run mode, leaving
            // the helper to decide how to pick the model; a true return maps to Success.
            if (GGRhinoUtil.Instance.openModel(doc, "", mode == RunMode.Interactive))
                return Result.Success;
            return Result.Failure;
        }
    }
    //*****************************************
    //*****************************************
    public class ggConvertToIFC : Command
    {
        public override System.Guid Id
        {
            get { return new System.Guid("{31A8E94B-FA26-4ABB-85D8-FD965FB9691E}"); }
        }
        public override string EnglishName
        {
            get { return ggPluginAssembly.strCmdPref + "ConvertToIFC"; }
        }
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            if (GGRhinoUtil.Instance.ConvertToIFC())
                return Result.Success;
            return Result.Failure;
        }
    }
    public class ggConvertFromIFC : Command
    {
        public override System.Guid Id
        {
            get { return new Guid("{91D39CA0-DCF8-4E96-AEDA-49AA9CCF862D}"); }
        }
        public override string EnglishName
        {
            get { return ggPluginAssembly.strCmdPref + "ConvertFromIFC"; }
        }
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            if (GGRhinoUtil.Instance.convertFromIFC())
                return Result.Success;
            return Result.Failure;
        }
    }
    public class disableEventWatcher : Command
    {
        public override System.Guid Id
        {
            get { return new Guid("{CE8C315C-0268-43de-B043-FE7822196D77}"); }
        }
        public override string EnglishName
        {
            get { return ggPluginAssembly.strCmdPref + "DisableEventWatcher"; }
        }
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            // Whatever the helper does, the command reports Success.
            GGRhinoUtil.Instance.disableEventWatcher();
            return Result.Success;
        }
    }
    public class ggPluginAssembly : Rhino.PlugIns.FileImportPlugIn
    {
        /// <summary>
        /// These static fields mostly mirror ggPluginBasic so the commands above can read them from
        /// the plug-in class. Initializers run in text order, so abrev must come before mSSITAG,
        /// which becomes "ggSAP".
        /// </summary>
        internal static string strCmdPref = ggPluginBasic.strCmdPref;
        public static Guid mPlugInID = ggPluginBasic.mPlugInID;
        internal static string mName = "ggRhinoSAP";
        internal static string abrev = ggPluginBasic.abrev;
        /// <summary>
        /// Set directly to ".s2k" rather than copied, so it differs from ggPluginBasic.mExt, which
        /// is ".sdb".
        /// </summary>
        internal static string mExt = ".s2k";
        internal static string fileDesc = ggPluginBasic.fileDesc;
        internal static string dlgFileDesc = ggPluginBasic.dlgFileDesc;
        internal static string mStrModelType = ggPluginBasic.mStrModelType;
        internal static string mStrModelTypeAbrev = ggPluginBasic.mStrModelTypeAbrev;
        internal static string mSSITAG = "gg" + abrev;
        internal static string mLicRequest = ggPluginBasic.mLicRequest;
        internal static string mVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        internal static bool mInit = true;
        public override Rhino.PlugIns.PlugInLoadTime LoadTime
        {
            get
            {
                return Rhino.PlugIns.PlugInLoadTime.AtStartup;
            }
        }
        protected override Rhino.PlugIns.LoadReturnCode OnLoad(ref string errorMessage)
        {
            try
            {
                // The helper's init decides the load return code and may fill errorMessage.
                return new GGRhinoUtil(this).init(ref errorMessage);
            }
            catch (Exception e)
            {
                // A thrown exception is reported through errorMessage together with the plug-in
                // name, and the load still returns Success.
                errorMessage = "Exception " + mName + " " + e.Message;
            }
            return Rhino.PlugIns.LoadReturnCode.Success;
        }
        protected override void OnShutdown()
        {
            GGRhinoUtil.Instance.unload();
        }

        protected override Rhino.PlugIns.FileTypeList AddFileTypes(Rhino.FileIO.FileReadOptions options)
        {
            Rhino.PlugIns.FileTypeList fileTypes = new Rhino.PlugIns.FileTypeList();
            string s = "", code = "";
            // The helper returns the description and fills code through the ref argument, and only
            // this one type is registered.
            s = GGRhinoUtil.Instance.AddFileType(ref code);
            fileTypes.AddFileType(s, code);
            return fileTypes;
        }
        protected override bool ReadFile(string filename, int index, Rhino.RhinoDoc doc, Rhino.FileIO.FileReadOptions options)
        {
            // Reads that come through file import are always treated as interactive.
            return GGRhinoUtil.Instance.openModel(doc, filename, true);
        }
        protected override bool ShouldCallWriteDocument(Rhino.FileIO.FileWriteOptions options)
        {
            // No plug-in data is saved for file versions 2 and 3, or for saves of selected objects
            // only.
            if (options.FileVersion == 2 || options.FileVersion == 3)
                return false;
            if (options.WriteSelectedObjectsOnly)
                return false;
            return true;
        }
        protected override void WriteDocument(RhinoDoc doc, Rhino.FileIO.BinaryArchiveWriter archive, Rhino.FileIO.FileWriteOptions options)
        {
            string s = GGRhinoUtil.Instance.writeDoc();
            // Nothing, not even the chunk version, is written when the helper returns null or
            // empty.
            if (!string.IsNullOrEmpty(s))
            {
                archive.Write3dmChunkVersion(1, 0);
                archive.WriteString(s);
            }
        }
        protected override void ReadDocument(RhinoDoc doc, Rhino.FileIO.BinaryArchiveReader archive, Rhino.FileIO.FileReadOptions options)
        {
            int major = 0, minor = 0;
            // Any exception while reading, such as from a short or unexpected archive, is caught
            // and ignored so the document still opens.
            try
            {
                // Must read in the same order that WriteDocument writes: version 1.0 first, then
                // the string. The version values read here are not checked.
                archive.Read3dmChunkVersion(out major, out minor);
                string s = archive.ReadString();
                if (!string.IsNullOrEmpty(s))
                    GGRhinoUtil.Instance.ReadDocument(s);
            }
            catch (Exception) { }
        }

        public override object GetPlugInObject()
        {
            // Passes Guid.Empty by reference and leaves the helper to choose which interface
            // object to return.
            Guid id = Guid.Empty;
            return GGRhinoUtil.GetPlugInObjectInterface(ref id);
        }
    }
}
