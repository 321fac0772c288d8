/*
 * Bakes a structural model into SAP2000 from Grasshopper through the shared pelnoVan object, using
 * one toolbar component and three hidden variants, each with its own GUID and input layout. Each
 * SolveInstance reads its inputs by fixed index. Units, update tag and application path are
 * written onto pelnoVan, while paths, save flags and license go into a BakeOptions instance. The
 * bake runs only when the base class's button or menu activation reports true or an Enabled input
 * is true, and otherwise the solution is aborted. On success, the current, SS4 and SS3 components
 * output a GH_StructModel that wraps the same options for downstream components.
 */
using System;
using Grasshopper;
using Grasshopper.Kernel;
using GH_IO;
using Grasshopper.Kernel.Types;
using Grasshopper.GUI;
using Rhino.Geometry;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel.Parameters;
using System.Runtime.InteropServices;
using ZenviNia.Structure;
using static ZenviNia.Structure.StructureAnalysisModel;
using static ZenviNia.GGRhino.GGRhino;
namespace ZenviNia.GH.Structure
    {
    /// <summary>
    /// The current bake component. The obsolete variants derive from it but override registration
    /// and solving, so index changes made here do not carry over to them.
    /// </summary>
    public class fensaNoBakeModel : ggBakeAbstract
        {

        public fensaNoBakeModel() { }
        /// <summary>
        /// Primary exposure places the component in the first section of its toolbar panel.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        /// <summary>
        /// Registration order fixes the indices that SolveInstance reads: 0 Enabled, 1 Units, 2
        /// Template Path, 3 Save Path, 4 New Model, 5 Tag for Update, 6 Model Options, 7 Save File,
        /// 8 App Path, 9 Attach, 10 License. Inserting or moving one input shifts every later index
        /// in both methods.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
            {
            double dRef = mScaleToCAD;
            pManager.AddBooleanParameter("Enabled", "E", "Runtime Bake the Structure. If set to true the Button will be overriden to bake the structure.", GH_ParamAccess.item, false);
            var unitOpts = Enum.GetNames(typeof(StructureAnalysisModel.UNITS));
            pManager.AddIntegerParameter("Units", "U", "Units" + ggGHBasic.summarizeEnum(unitOpts), GH_ParamAccess.item, (int)UNITS.kN_m_C);
            // pManager[1] is the Units parameter only because Enabled was added first, so this
            // index must follow any reordering.
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, unitOpts);
            pManager.AddTextParameter("Template Path", "T", "OPTIONAL Template Model FilePath. It is suggested that this model does not contain any geometric information and ONLY attributes which you want to reference.", GH_ParamAccess.item);
            pManager.AddTextParameter("Save Path", "F", "OPTIONAL Input for Saving " + ggPluginBasic.mStrModelType + "Model. " + ggGHBasic.filePathInfo(ggPluginBasic.mExt), GH_ParamAccess.item);
            pManager.AddBooleanParameter("New Model", "N", "New Model Each Bake", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Tag for Update", "T", "Tag Model Elements for Update/Replacement with prefix ggGH", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Model Options", "O", "Additional Application File Options that can be set the file on bake", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Save File", "S", "Whether to Save the model as apart of the baking process. By Default this is false. You can use this to bake multiple models using an optimisation procedure.", GH_ParamAccess.item, false);
            pManager.AddTextParameter("App Path", "P", "Path to SAP2000 Application folder. This allows you to specify directly which Version of SAP2000 you want to open. For SAP2000 Versions 20 and Less this input is not required and should be completed automatically. For Versions 21 and higher the latest installed SAP2000 should be started if no path is specified.", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Attach", "A", "Attempt to attach to a running instance of ETABS or SAP2000", GH_ParamAccess.item, false);
            var licenseOpts = Enum.GetNames(typeof(LicenseLevel));
            pManager.AddIntegerParameter("License", "L", "LicenseLevel " + ggGHBasic.summarizeEnum(licenseOpts), GH_ParamAccess.item, 0);
            // Index 10 is the License parameter. It is the last input added, so the enum names are
            // attached after it exists.
            ggGHBasic.setIntParameterWithEnum(pManager[10] as Param_Integer, licenseOpts);

            // These four inputs (template, save path, model options, app path) have no default
            // values, so they are marked optional to let the component solve when they are
            // unwired.
            pManager[2].Optional = pManager[3].Optional = pManager[6].Optional = pManager[8].Optional = true;
            }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
            {
            // Outputs are 0 Succeeded, 1 Model and 2 Error, which are the indices used by SetData
            // in SolveInstance.
            pManager.AddBooleanParameter("Succeeded", "S", "Succeeded", GH_ParamAccess.item);
            pManager.AddGenericParameter("Model", "M", "The application Model COM/API Object which can be wired into the Analysis or Design Component", GH_ParamAccess.item);
            pManager.AddTextParameter("Error", "E", "Error Message", GH_ParamAccess.item);
            }
        /// <summary>
        /// Reads every input, pushes the pelnoVan settings and BakeOptions, then bakes when
        /// triggered. Inputs are read before the trigger check, so pelnoVan is updated even on
        /// solves that end up aborted.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
            {
            // These locals are fallbacks used only when GetData finds no value. Inputs with
            // registered defaults normally overwrite them.
            string templatePath = "", storagePath = "";
            bool saveFile = true;
            bool save = false;
            bool updateTag = true;
            int iUnit = 0, iLicense = 0;
            string appPath = "";
            UNITS units = UNITS.kN_m_C;
            // If Units yields nothing, iUnit stays 0 and is cast as it is.
            DA.GetData(1, ref iUnit);

            try
                {
                units = (UNITS)iUnit;
                }
            catch (Exception) { }
            // Units, UpdateTag and ApplicationPath are set on pelnoVan rather than passed in
            // options, so they must be assigned before bakeVirtual runs. Whichever component
            // solved last decides them.
            pelnoVan.Units = units;
            if (DA.GetData(2, ref templatePath))
                {
                // Relative or blank-folder entries are resolved against the Grasshopper document
                // using the plugin's model extension before the existence check.
                templatePath = ggGHBasic.filePathWithGhDefault(templatePath, OnPingDocument(), ggPluginBasic.mExt, true);
                // A missing template only raises a warning and is cleared to "", so the bake still
                // proceeds without a template instead of failing.
                if (!System.IO.File.Exists(templatePath))
                    {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "File not found at " + templatePath);
                    templatePath = "";
                    }
                }
            // The path is resolved only when non-empty. An empty entry leaves DocumentPath as "".
            if (DA.GetData(3, ref storagePath) && !string.IsNullOrEmpty(storagePath))
                storagePath = ggGHBasic.filePathWithGhDefault(storagePath, OnPingDocument(), ggPluginBasic.mExt, true);
            // The New Model input (index 4) lands in saveFile, which becomes options.NewFile
            // below.
            DA.GetData(4, ref saveFile);
            DA.GetData(5, ref updateTag);
            pelnoVan.UpdateTag = updateTag;
            // Options are built only after both paths are final, so they carry the resolved or
            // cleared values.
            StructureAnalysisModel.BakeOptions options = new StructureAnalysisModel.BakeOptions() { DocumentPath = storagePath, TemplatePath = templatePath, NewFile = saveFile };
            DA.GetData(7, ref save);
            options.SaveModelOnBake = save;
            bool attach = false;
            // AttachToInstance is assigned only when the input yields data. Otherwise the
            // BakeOptions default stays.
            if (DA.GetData(9, ref attach))
                options.AttachToInstance = attach;
            if (DA.GetData(10, ref iLicense))
                {
                try
                    {
                    // The cast value is stored both in the base-class mLicenseLevel field and on
                    // the options, so both agree after a successful read.
                    mLicenseLevel = options.LicenseLevel = (LicenseLevel)iLicense;
                    }
                catch { }
                }
            // App Path is passed through unchanged. When it is unwired, pelnoVan receives "".
            DA.GetData(8, ref appPath);
            pelnoVan.ApplicationPath = appPath;
            bool enabled = false;
            if (DA.GetData(0, ref enabled) && enabled)
                mEnabled = true;

            string message = "";
            try
                {
                // Any one of the three conditions triggers a bake. With Enabled true, every solve
                // bakes without pressing the button.
                if (ButtonActivate() || MenuActivate() || enabled)
                    {
                    // bakeVirtual reports success as its return value and may fill message by
                    // reference even when it succeeds.
                    bool res = pelnoVan.bakeVirtual(options, ref message);
                    if (!string.IsNullOrEmpty(message))
                        {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, message);
                        // A non-empty message is shown both as a warning and on the Error output,
                        // whatever res is.
                        DA.SetData(2, message);
                        }
                    DA.SetData(0, res);
                    if (res)
                        DA.SetData(1, new GH_StructModel(new StructModelContainer(true, options)));
                    // After a bake, mEnabled mirrors the current Enabled input, so a false input
                    // clears the latch set above.
                    mEnabled = enabled;
                    }
                else
                    DA.AbortComponentSolution();

                }
            catch (Exception e)
                {
                // message is declared outside the try, so text that bakeVirtual wrote before
                // throwing is still visible here and is preferred over the exception text and
                // stack trace.
                if (string.IsNullOrEmpty(message))
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, ggGH.mPref + e.Message + e.StackTrace);
                else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, message);
                }
            }
        /// <summary>
        /// Grasshopper matches saved components to this class by GUID, so changing it stops
        /// existing definitions from finding the component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("4294031b-6a0d-4e86-808e-336514a86e78"); } }
        }
    /// <summary>
    /// A hidden layout without the Attach input, so License sits at index 9 and AttachToInstance
    /// keeps its BakeOptions default.
    /// </summary>
    public class fensaNoBakeModelSS4_OBSOLETE : fensaNoBakeModel
        {

        public fensaNoBakeModelSS4_OBSOLETE() { }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar while saved definitions can still
        /// load it by GUID.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// Indices are 0 Enabled, 1 Units, 2 Template Path, 3 Save Path, 4 New Model, 5 Tag for
        /// Update, 6 Model Options, 7 Save File, 8 App Path, 9 License.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
            {
            double dRef = mScaleToCAD;
            pManager.AddBooleanParameter("Enabled", "E", "Runtime Bake the Structure. If set to true the Button will be overriden to bake the structure.", GH_ParamAccess.item, false);
            var unitOpts = Enum.GetNames(typeof(StructureAnalysisModel.UNITS));
            pManager.AddIntegerParameter("Units", "U", "Units" + ggGHBasic.summarizeEnum(unitOpts), GH_ParamAccess.item, (int)UNITS.kN_m_C);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, unitOpts);
            pManager.AddTextParameter("Template Path", "T", "OPTIONAL Template Model FilePath. It is suggested that this model does not contain any geometric information and ONLY attributes which you want to reference.", GH_ParamAccess.item);
            pManager.AddTextParameter("Save Path", "F", "OPTIONAL Input for Saving " + ggPluginBasic.mStrModelType + "Model. " + ggGHBasic.filePathInfo(ggPluginBasic.mExt), GH_ParamAccess.item);
            pManager.AddBooleanParameter("New Model", "N", "New Model Each Bake", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Tag for Update", "T", "Tag Model Elements for Update/Replacement with prefix ggGH", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Model Options", "O", "Additional Application File Options that can be set the file on bake", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Save File", "S", "Whether to Save the model as apart of the baking process. By Default this is false. You can use this to bake multiple models using an optimisation procedure.", GH_ParamAccess.item, false);
            pManager.AddTextParameter("App Path", "P", "Path to SAP2000 Application folder. This allows you to specify directly which Version of SAP2000 you want to open. For SAP2000 Versions 20 and Less this input is not required and should be completed automatically. For Versions 21 and higher the latest installed SAP2000 should be opened if no path is specified.", GH_ParamAccess.item);
            var licenseOpts = Enum.GetNames(typeof(LicenseLevel));
            pManager.AddIntegerParameter("License", "L", "LicenseLevel " + ggGHBasic.summarizeEnum(licenseOpts), GH_ParamAccess.item, 0);
            // Without Attach, License is at index 9 here rather than 10.
            ggGHBasic.setIntParameterWithEnum(pManager[9] as Param_Integer, licenseOpts);


            // The optional set matches the current component: template, save path, model options
            // and app path.
            pManager[2].Optional = pManager[3].Optional = pManager[6].Optional = pManager[8].Optional = true;
            }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
            {
            pManager.AddBooleanParameter("Succeeded", "S", "Succeeded", GH_ParamAccess.item);
            pManager.AddGenericParameter("Model", "M", "The application Model COM/API Object which can be wired into the Analysis or Design Component", GH_ParamAccess.item);
            pManager.AddTextParameter("Error", "E", "Error Message", GH_ParamAccess.item);
            }
        protected override void SolveInstance(IGH_DataAccess DA)
            {
            string templatePath = "", storagePath = "";
            bool saveFile = true;
            bool save = false;
            bool updateTag = true;
            int iUnit = 0, iLicense = 0;
            string appPath = "";
            UNITS units = UNITS.kN_m_C;
            DA.GetData(1, ref iUnit);

            try
                {
                units = (UNITS)iUnit;
                }
            catch (Exception)
                {
                }
            pelnoVan.Units = units;
            if (DA.GetData(2, ref templatePath))
                {
                templatePath = ggGHBasic.filePathWithGhDefault(templatePath, OnPingDocument(), ggPluginBasic.mExt, true);
                if (!System.IO.File.Exists(templatePath))
                    {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "File not found at " + templatePath);
                    templatePath = "";
                    }
                }
            if (DA.GetData(3, ref storagePath) && !string.IsNullOrEmpty(storagePath))
                storagePath = ggGHBasic.filePathWithGhDefault(storagePath, OnPingDocument(), ggPluginBasic.mExt, true);
            DA.GetData(4, ref saveFile);
            DA.GetData(5, ref updateTag);
            pelnoVan.UpdateTag = updateTag;

            // Only the two paths are set in the initializer. The other BakeOptions fields keep
            // their defaults, apart from SaveModelOnBake and LicenseLevel, which are assigned
            // below.
            StructureAnalysisModel.BakeOptions options = new StructureAnalysisModel.BakeOptions() { DocumentPath = storagePath, TemplatePath = templatePath };
            DA.GetData(7, ref save);
            options.SaveModelOnBake = save;
            // License is read from index 9 to match this layout.
            if (DA.GetData(9, ref iLicense))
                {
                try
                    {
                    mLicenseLevel = options.LicenseLevel = (LicenseLevel)iLicense;
                    }
                catch { }
                }

            // App Path is index 8, the same as in the current component.
            DA.GetData(8, ref appPath);
            pelnoVan.ApplicationPath = appPath;
            bool enabled = false;
            if (DA.GetData(0, ref enabled) && enabled)
                mEnabled = true;

            string message = "";
            try
                {
                // The trigger rule is the same as in the current component: button, menu or
                // Enabled input.
                if (ButtonActivate() || MenuActivate() || enabled)
                    {
                    bool res = pelnoVan.bakeVirtual(options, ref message);
                    if (!string.IsNullOrEmpty(message))
                        {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, message);
                        DA.SetData(2, message);
                        }
                    // Succeeded is written whether or not the bake produced a model.
                    DA.SetData(0, res);
                    if (res)
                        DA.SetData(1, new GH_StructModel(new StructModelContainer(true, options)));
                    mEnabled = enabled;
                    }
                else
                    DA.AbortComponentSolution();

                }
            catch (Exception e)
                {
                // The message is preferred over the exception text for the same reason as in the
                // current component, because it is declared before the try.
                if (string.IsNullOrEmpty(message))
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, ggGH.mPref + e.Message + e.StackTrace);
                else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, message);
                }
            }
        /// <summary>
        /// This GUID ties saved definitions to this hidden layout.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("7c30c69d-3986-4d93-9e85-b814f03b4b18"); } }
        }
    /// <summary>
    /// A hidden layout with Units first and Enabled last, no License or Attach input, and a fixed
    /// button caption.
    /// </summary>
    public class fensaNoBakeModelSS3_OBSOLETE : fensaNoBakeModel
        {

        public fensaNoBakeModelSS3_OBSOLETE() { }
        public override GH_Exposure Exposure
            {
            get { return GH_Exposure.hidden; }
            }
        /// <summary>
        /// The override fixes the base-class button caption for this variant.
        /// </summary>
        public override string getButtonText() { return "Bake Model"; }
        /// <summary>
        /// Indices are 0 Units, 1 Template Path, 2 Save Path, 3 New Model, 4 Tag for Update, 5
        /// Model Options, 6 Save File, 7 App Path, 8 Enabled. SolveInstance reads them by these
        /// positions.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
            {
            double dRef = mScaleToCAD;
            var unitOpts = Enum.GetNames(typeof(StructureAnalysisModel.UNITS));
            pManager.AddIntegerParameter("Units", "U", "Units" + ggGHBasic.summarizeEnum(unitOpts), GH_ParamAccess.item, (int)UNITS.kN_m_C);
            // With no Enabled input in front, Units is at index 0 here.
            ggGHBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, unitOpts);

            pManager.AddTextParameter("Template Path", "T", "OPTIONAL Template Model FilePath. It is suggested that this model does not contain any geometric information and ONLY attributes which you want to reference.", GH_ParamAccess.item);
            pManager.AddTextParameter("Save Path", "F", "OPTIONAL Input for Saving " + ggPluginBasic.mStrModelType + "Model. " + ggGHBasic.filePathInfo(ggPluginBasic.mExt), GH_ParamAccess.item);
            pManager.AddBooleanParameter("New Model", "N", "New Model Each Bake", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Tag for Update", "T", "Tag Model Elements for Update/Replacement with prefix ggGH", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Model Options", "O", "Additional Application File Options that can be set the file on bake", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Save File", "S", "Whether to Save the model as apart of the baking process. By Default this is false. You can use this to bake multiple models using an optimisation procedure.", GH_ParamAccess.item, false);
            pManager.AddTextParameter("App Path", "P", "Path to SAP2000 Application folder. This allows you to specify directly which Version of SAP2000 you want to open. For SAP2000 Versions 20 and Less this input is not required and should be completed automatically. For Versions 21 and higher the latest installed SAP2000 should be opened if no path is specified.", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Enabled", "A", "Actively Bake the Structure. If set to true the Button will be overriden to bake the structure.", GH_ParamAccess.item, false);

            // The optional inputs shift down by one compared with the newer layouts: template 1,
            // save path 2, model options 5, app path 7.
            pManager[1].Optional = pManager[2].Optional = pManager[5].Optional = pManager[7].Optional = true;
            }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
            {
            pManager.AddBooleanParameter("Succeeded", "S", "Succeeded", GH_ParamAccess.item);
            pManager.AddGenericParameter("Model", "M", "The application Model COM/API Object which can be wired into the Analysis or Design Component", GH_ParamAccess.item);
            // The third output is Log rather than Error, and this SolveInstance sets only outputs
            // 0 and 1.
            pManager.AddTextParameter("Log", "L", "Log of Bake" + ggGHBasic.NotImplementedMsg(), GH_ParamAccess.item);
            }

        protected override void SolveInstance(IGH_DataAccess DA)
            {
            string templatePath = "", storagePath = "";
            bool saveFile = true;
            bool save = false;
            bool updateTag = true;
            int iUnit = 0;
            UNITS units = UNITS.kN_m_C;
            string appPath = "";
            // Units is read from index 0 to match this layout.
            DA.GetData(0, ref iUnit);
            try
                {
                units = (UNITS)iUnit;
                }
            catch (Exception) { }
            pelnoVan.Units = units;
            if (DA.GetData(1, ref templatePath))
                {
                templatePath = ggGHBasic.filePathWithGhDefault(templatePath, OnPingDocument(), ggPluginBasic.mExt, true);
                if (!System.IO.File.Exists(templatePath))
                    {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "File not found at " + templatePath);
                    templatePath = "";
                    }
                }
            if (DA.GetData(2, ref storagePath) && !string.IsNullOrEmpty(storagePath))
                storagePath = ggGHBasic.filePathWithGhDefault(storagePath, OnPingDocument(), ggPluginBasic.mExt, true);
            DA.GetData(3, ref saveFile);
            DA.GetData(4, ref updateTag);
            pelnoVan.UpdateTag = updateTag;

            // As in SS4, only the paths go into the initializer, and there is no license or attach
            // setting here.
            StructureAnalysisModel.BakeOptions options = new StructureAnalysisModel.BakeOptions() { DocumentPath = storagePath, TemplatePath = templatePath };
            DA.GetData(6, ref save);
            options.SaveModelOnBake = save;
            DA.GetData(7, ref appPath);
            pelnoVan.ApplicationPath = appPath;

            bool enabled = false;
            // Enabled is read from index 8, the last input in this layout.
            if (DA.GetData(8, ref enabled) && enabled)
                mEnabled = true;
            try
                {
                if (ButtonActivate() || MenuActivate() || enabled)
                    {
                    // message lives inside the try here, so the catch reports only the exception
                    // text and stack trace.
                    string message = "";
                    bool res = pelnoVan.bakeVirtual(options, ref message);
                    if (!string.IsNullOrEmpty(message))
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, message);
                    DA.SetData(0, res);
                    if (res)
                        DA.SetData(1, new GH_StructModel(new StructModelContainer(true, options)));
                    mEnabled = enabled;
                    }
                else
                    DA.AbortComponentSolution();
                }
            catch (Exception e)
                {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, ggGH.mPref + e.Message + e.StackTrace);
                }
            }
        /// <summary>
        /// Loading sets mBake to this component and copies a stored ClipSummary flag into the
        /// document settings' BakeOptions.PlaceInClipboard before base.Read restores the rest of
        /// the component state.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
            {
            mBake = this;
            bool clipSummary = false;
            ggGHSettingsDocObject settings = ggGHSettingsDocObject.EnsureSettings(this);
            if (reader.TryGetBoolean("ClipSummary", ref clipSummary))
                settings.BakeOptions.PlaceInClipboard = clipSummary;
            return base.Read(reader);
            }
        /// <summary>
        /// Write adds nothing of its own. ClipSummary is only ever read, so the flag is not written
        /// back by this class.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid
            {
            get { return new Guid("{9EFBDC51-D850-4EE2-A3E9-8B2018C96C9A}"); }
            }
        /// <summary>
        /// The icon override supplies this variant's toolbar bitmap.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
            {
            get { return Properties.Resources.BakeStructure; }
            }
        }
    /// <summary>
    /// The oldest hidden layout. It has five inputs and no Enabled or save inputs, and its bake
    /// options start from the document settings rather than from inputs.
    /// </summary>
    public class fensaNoBakeModelSS2_OBSOLETE : fensaNoBakeModel
        {

        public fensaNoBakeModelSS2_OBSOLETE() { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// The button caption matches SS3.
        /// </summary>
        public override string getButtonText() { return "Bake Model"; }
        /// <summary>
        /// Indices are 0 Units, 1 Template Path (default ""), 2 New Model, 3 Tag for Update, 4 App
        /// Path.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
            {
            double dRef = mScaleToCAD;
            var unitOpts = Enum.GetNames(typeof(StructureAnalysisModel.UNITS));
            pManager.AddIntegerParameter("Units", "U", "Units" + ggGHBasic.summarizeEnum(unitOpts), GH_ParamAccess.item, (int)UNITS.kN_m_C);
            ggGHBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, unitOpts);

            // The "" default lets Template Path solve unwired even though it is not marked
            // optional.
            pManager.AddTextParameter("Template Path", "T", "Template Model FilePath", GH_ParamAccess.item, "");

            pManager.AddBooleanParameter("New Model", "N", "New Model Each Bake", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Tag for Update", "T", "Tag Model Elements for Update/Replacement", GH_ParamAccess.item, true);
            pManager.AddTextParameter("App Path", "P", "Path to SAP2000 Application folder. This allows you to specify directly which Version of SAP2000 you want to open. For SAP2000 Versions 20 and Less this input is not required and should be completed automatically. For Versions 21 and higher the latest installed SAP2000 should be opened if no path is specified.", GH_ParamAccess.item);

            // App Path is the only input without a default, so it is the only one made optional.
            pManager[4].Optional = true;
            }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
            {
            // Outputs are registered as Log, Succeeded, API Object, and SolveInstance sets none of
            // them.
            pManager.AddTextParameter("Log", "L", "Log of Bake" + ggGHBasic.NotImplementedMsg(), GH_ParamAccess.item);
            pManager.AddBooleanParameter("Succeeded", "S", "Succeeded", GH_ParamAccess.item);
            pManager.AddGenericParameter("API Object", "M", "The application COM/API Object" + ggGHBasic.NotImplementedMsg(), GH_ParamAccess.item);
            }

        protected override void SolveInstance(IGH_DataAccess DA)
            {
            string path = "";
            bool b = true;
            // The document settings object is fetched first, because it seeds the BakeOptions
            // below.
            ggGHSettingsDocObject settings = ggGHSettingsDocObject.EnsureSettings(this);
            bool updateTag = true;
            int iUnit = 0;
            UNITS units = UNITS.kN_m_C;
            string appPath = "";
            DA.GetData(0, ref iUnit);
            try
                {
                units = (UNITS)iUnit;
                }
            catch (Exception) { }
            pelnoVan.Units = units;
            DA.GetData(1, ref path);
            // The New Model value is read into b at index 2.
            DA.GetData(2, ref b);
            DA.GetData(3, ref updateTag);
            pelnoVan.UpdateTag = updateTag;
            DA.GetData(4, ref appPath);
            pelnoVan.ApplicationPath = appPath;
            // Options start from the document's BakeOptions, which may include a PlaceInClipboard
            // value that Read took from a saved ClipSummary flag.
            StructureAnalysisModel.BakeOptions options = new StructureAnalysisModel.BakeOptions(settings.BakeOptions);
            // The template path is used exactly as entered, without the document-relative
            // resolution or existence check of the newer layouts.
            options.TemplatePath = path;
            try
                {
                // Only the button or menu can trigger a bake here, because there is no Enabled
                // input.
                if (ButtonActivate() || MenuActivate())
                    {

                    string message = "";
                    // The return value is discarded. Only a non-empty message surfaces, as a
                    // warning.
                    pelnoVan.bakeVirtual(options, ref message);
                    if (!string.IsNullOrEmpty(message))
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, message);
                    }
                else
                    DA.AbortComponentSolution();
                }
            catch (Exception e)
                {
                // The exception message and stack trace are reported with the ggGH.mPref prefix.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, ggGH.mPref + e.Message + e.StackTrace);
                }
            }
        /// <summary>
        /// This Read behaves the same as in SS3: it registers mBake, copies ClipSummary into the
        /// settings, then calls base.Read.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
            {
            mBake = this;
            bool clipSummary = false;
            ggGHSettingsDocObject settings = ggGHSettingsDocObject.EnsureSettings(this);
            if (reader.TryGetBoolean("ClipSummary", ref clipSummary))
                settings.BakeOptions.PlaceInClipboard = clipSummary;
            return base.Read(reader);
            }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// This GUID ties saved definitions to the oldest layout.
        /// </summary>
        public override Guid ComponentGuid
            {
            get { return new Guid("{1C4FF8B9-0CFD-4619-8A07-960169A7FE37}"); }
            }
        /// <summary>
        /// The icon is the same BakeStructure bitmap that SS3 uses.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
            {
            get { return Properties.Resources.BakeStructure; }
            }
        }
    }
