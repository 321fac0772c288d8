using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using Rhino;
using Rhino.Commands;
using Rhino.PlugIns;
using ZenviNia.Ifc;
using ZenviNia.Structure;

namespace ZenviNia
{
    /// <summary>
    /// What the Rhino plug-in (or, headless, the Grasshopper loader with no plug-in) does at start,
    /// in its commands and at shutdown. The one instance is Instance.
    /// </summary>
    public class GGRhinoUtil
    {
        public static GGRhinoUtil Instance { get; private set; }
        private readonly PlugIn mPlugin;
        // One watcher serves as EventWatcher (undo recording and document events) and
        // processingInstance (selection handling).
        internal readonly Watcher EventWatcher = new Watcher();
        internal Watcher processingInstance { get { return EventWatcher; } }
        private readonly Dictionary<string, string> mSettings = new Dictionary<string, string>();
        // The model file last opened into Rhino; kept in the .3dm through writeDoc.
        private string mModelPath = "";

        internal static string SettingsPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ggAssemblyInfo.mName, "settings.txt"); }
        }

        public GGRhinoUtil(PlugIn plugin)
        {
            mPlugin = plugin;
            // The instance replaced stops watching, or its handlers would keep answering events.
            if (Instance != null)
                Instance.EventWatcher.setWatching(false);
            Instance = this;
        }

        public LoadReturnCode init(ref string errorMessage)
        {
            try
            {
                if (File.Exists(SettingsPath))
                    foreach (string line in File.ReadAllLines(SettingsPath))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0)
                            mSettings[line.Substring(0, i)] = line.Substring(i + 1);
                    }
                pelnoVan.init();
                GGRhino.GGRhino.setScales(RhinoDoc.ActiveDoc);
                EventWatcher.setWatching(true);
                // The licence comes only as a lease through the plug-in's licence request.
                ggPlugin plugin = mPlugin as ggPlugin;
                if (plugin != null)
                    plugin.getLicense(Validation.Instance.OnLeaseChanged);
                return LoadReturnCode.Success;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return LoadReturnCode.ErrorShowDialog;
            }
        }
        public void unload()
        {
            EventWatcher.setWatching(false);
            SaveAppSettings();
            if (StructureAnalysisModel.SapObject != null && Marshal.IsComObject(StructureAnalysisModel.SapObject))
                Marshal.ReleaseComObject(StructureAnalysisModel.SapObject);
            StructureAnalysisModel.SapObject = null;
        }
        // Returns the description and sets the extension (no dot) of the files the plug-in opens.
        public string AddFileType(ref string extension)
        {
            extension = ggPluginBasic.mExtText.TrimStart('.');
            return ggPluginBasic.fileDesc;
        }
        /// <summary>
        /// Reads a model file into the active model and draws it. With no file name it asks for
        /// one when prompting is allowed, else it takes the file last opened.
        /// </summary>
        public bool openModel(RhinoDoc doc, string file, bool prompt)
        {
            if (string.IsNullOrEmpty(file))
            {
                if (!prompt || RhinoApp.IsRunningHeadless)
                    file = mModelPath;
                else
                    using (OpenFileDialog dialog = new OpenFileDialog { Filter = ggPluginBasic.dlgFileDesc, CheckFileExists = true })
                    {
                        if (dialog.ShowDialog() != DialogResult.OK)
                            return false;
                        file = dialog.FileName;
                    }
            }
            if (string.IsNullOrEmpty(file))
                return false;
            if (!pelnoVan.ActiveModel.ImportModel(doc, StructureModel.DocOptions.optDraw2DCL, StructureModel.DocOptions.optDrawCLon3dLayer, file))
                return false;
            mModelPath = file;
            return true;
        }
        public string writeDoc()
        {
            return string.IsNullOrEmpty(mModelPath) ? "" : new XElement("ggRhino", new XAttribute("ModelPath", mModelPath)).ToString();
        }
        public void ReadDocument(string xmlString)
        {
            mModelPath = (string)XElement.Parse(xmlString).Attribute("ModelPath") ?? "";
        }
        /// <summary>
        /// The object scripts reach through the plug-in: this instance; id is set to its type's Guid.
        /// </summary>
        public static object GetPlugInObjectInterface(ref Guid id)
        {
            id = typeof(GGRhinoUtil).GUID;
            return Instance;
        }
        public Result requestLicense()
        {
            ggPlugin plugin = mPlugin as ggPlugin;
            return plugin != null && plugin.getLicense(Validation.Instance.OnLeaseChanged) ? Result.Success : Result.Failure;
        }
        // Asks for the lease again; Success (as Rhino's Result number) once a valid lease is held.
        public int updateLicense()
        {
            requestLicense();
            return (int)(Validation.Instance.Validate() == Validation.VALIDATE.VALID ? Result.Success : Result.Failure);
        }
        public void SaveAppSettings()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsPath));
            File.WriteAllLines(SettingsPath, mSettings.Select(kv => kv.Key + "=" + kv.Value));
        }
        public bool GetSetting(string key, bool defaultValue)
        {
            string s;
            bool b;
            return mSettings.TryGetValue(key, out s) && bool.TryParse(s, out b) ? b : defaultValue;
        }
        public string GetSetting(string key, string defaultValue)
        {
            string s;
            return mSettings.TryGetValue(key, out s) ? s : defaultValue;
        }
        public bool ConvertToIFC()
        {
            return pelnoVan.ExportToIFC(ModelView.Ifc4, "", new StructureAnalysisModel.ConvertToIfcOptions());
        }
        /// <summary>
        /// Reads an IFC file the user picks into the active model and draws it.
        /// </summary>
        public bool convertFromIFC()
        {
            if (RhinoApp.IsRunningHeadless)
                return false;
            string path;
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "IFC (*.ifc)|*.ifc", CheckFileExists = true })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;
                path = dialog.FileName;
            }
            string log = "";
            bool ok = pelnoVan.ConvertFromIFC(new DatabaseIfc(path), true, new IfcStructuralAnalysisModel.ConvertFromIfcOptions(), ref log);
            if (!string.IsNullOrEmpty(log))
                ggBasic.printMessage(log);
            return ok && pelnoVan.ActiveModel.DrawModel(RhinoDoc.ActiveDoc) == Result.Success;
        }
        public void disableEventWatcher()
        {
            EventWatcher.setWatching(false);
        }

        /// <summary>
        /// Watches the document: while on (isWatching), unit changes and opened documents reset the
        /// CAD scales. It also holds whether changes are recorded for undo and whether selections
        /// are being handled.
        /// </summary>
        internal class Watcher
        {
            internal bool UndoRecord = true;
            internal bool isSelected = true;
            internal bool isWatching { get; private set; }

            internal bool getUndoRecord() { return UndoRecord; }
            internal void suspendUndoRecord() { UndoRecord = false; }
            internal void setUndoRecord(bool record) { UndoRecord = record; }
            internal void clearSelected() { isSelected = false; }
            internal void setSelected(bool selected) { isSelected = selected; }
            internal void setWatching(bool on)
            {
                RhinoDoc.DocumentPropertiesChanged -= OnDocumentChanged;
                RhinoDoc.EndOpenDocument -= OnDocumentOpened;
                if (on)
                {
                    RhinoDoc.DocumentPropertiesChanged += OnDocumentChanged;
                    RhinoDoc.EndOpenDocument += OnDocumentOpened;
                }
                isWatching = on;
            }
            private void OnDocumentChanged(object sender, DocumentEventArgs e) { GGRhino.GGRhino.setScales(e.Document); }
            private void OnDocumentOpened(object sender, DocumentOpenEventArgs e) { GGRhino.GGRhino.setScales(e.Document); }
        }
    }
}
