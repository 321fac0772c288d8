/*
 * Imports an IFC file from a Grasshopper component. The path input is loaded into an
 * Ifc.DatabaseIfc, conversion options are built from the model's SI scale or taken from the
 * Options input, and pelnoVan.BakeFromIFC does the conversion, writing its success text or warning
 * to the Log output. ggConvertFromIfc runs when its button fires or the Enabled input is true, and
 * it can also pass a template model path. The two obsolete classes are hidden from the toolbar but
 * keep their GUIDs so older definitions still load. One runs only on the Enabled toggle with
 * default options; the other mirrors ggConvertFromIfc without the template input.
 */
using System;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Ifc = ZenviNia.Ifc;
using ggHosting = ZenviNia.GH.Structure;
using ZenviNia.GH.Structure;

namespace ZenviNia.GH
{
    public class ggConvertFromIfc : ggGHButtonComponentSolveBase
    {
        /// <summary>
        /// Saved definitions locate this component by this identifier, so changing it orphans
        /// existing instances.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("e398dea4-4fcb-4f00-8a8b-94a1d638d2f2"); } }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.logo_ifc24x24;
        /// <summary>
        /// Setting Hidden here starts the component with its preview turned off; the name is built
        /// from the shared prefix and category constants.
        /// </summary>
        public ggConvertFromIfc() : base(ggGH.mPref + "ConvertFromIfc", "ggCFI", "Convert From Ifc", ggGH.mGHCat, ggGH.mGHSubCat) { Hidden = true; }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary | GH_Exposure.obscure; } }
        public override string getButtonText() { return "Convert"; }
        /// <summary>
        /// The second button label is left empty.
        /// </summary>
        public override string getButtonTextTwo() { return ""; }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Registration order fixes the indices read in SolveInstance: 0 Enabled, 1 Ifc, 2
            // Options, 3 Template.
            pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Ifc", "I", "Path to Ifc File", GH_ParamAccess.item);
            pManager.AddGenericParameter("Options", "O", "Structural Detection Options", GH_ParamAccess.item);
            // Options and Template may stay unconnected; their GetData calls then return false and
            // the defaults remain.
            pManager[2].Optional = true;
            pManager.AddTextParameter("Template", "T", "Path to Template model file to append with import", GH_ParamAccess.item);
            pManager[3].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool enabled = false, printLog = false;
            // A true Enabled input also sets mEnabled, while a false or missing input leaves it as
            // it was.
            if (DA.GetData(0, ref enabled) && enabled)
                mEnabled = true;
            // Either a button press or a true Enabled input triggers the conversion; otherwise the
            // component only shows Disabled.
            if (ButtonActivate() || enabled)
            {
                try
                {
                    // Clears any earlier Disabled message before converting.
                    Message = "";
                    string file = "", log = "", templatePath = "", warning = "";
                    string path = OnPingDocument().FilePath;
                    // Without a file path nothing is converted and Log receives no value.
                    if (DA.GetData(1, ref file))
                    {
                        Ifc.DatabaseIfc model = new Ifc.DatabaseIfc(file);
                        // The default options use the model's SI scale factor, and
                        // AnalysisMembersOnly is turned off.
                        Ifc.IfcStructuralAnalysisModel.ConvertFromIfcOptions options = new Ifc.IfcStructuralAnalysisModel.ConvertFromIfcOptions(model.ScaleSI);
                        options.AnalysisMembersOnly = false;
                        GH_ConvertFromIfcOptions ghoptions = null;
                        // A connected Options value replaces these defaults entirely, including
                        // its own AnalysisMembersOnly setting.
                        if(DA.GetData(2, ref ghoptions))
                            options = ghoptions.Value;
                        // Template stays empty when the optional input is unconnected, and that
                        // empty path is passed on.
                        DA.GetData(3, ref templatePath);
                        // Success needs both a true return and an empty warning. A true return
                        // with a warning outputs the warning, and a false return with no warning
                        // outputs empty text.
                        if (pelnoVan.BakeFromIFC(model, true, "", templatePath, options, ref warning) && string.IsNullOrEmpty(warning))
                            DA.SetData(0, "Succeeded" + (printLog ? "" : (string.IsNullOrEmpty(log) ? "" : (" File written to : " + log))));
                        else
                            DA.SetData(0, warning);
                    }
                }
                catch (Exception e)
                {
                    // The exception text and stack trace follow the ggIFC prefix directly, with no
                    // separator.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "ggIFC" + e.Message + e.StackTrace);
                }
            }
            else
                Message = "Disabled";
        }
    }

    /// <summary>
    /// Hidden legacy version with no button, no Options input and no Template input; it runs only
    /// when Enabled is true.
    /// </summary>
    public class ggConvertIfc_OBSOLETE : ggGHSolveBase
    {
        public override Guid ComponentGuid { get { return new Guid("{CC5A149E-1072-440E-8CDC-088F9462EE63}"); } }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.logo_ifc24x24;
        public ggConvertIfc_OBSOLETE() : base(ggGH.mPref + "Convert Ifc", "ggSBI", "Convert Ifc", ggGH.mGHCat, ggGH.mGHSubCat) { Hidden = true; }
        public override GH_Exposure Exposure { get { return GH_Exposure.obscure | GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Ifc", "I", "Path to Ifc File", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Unlike ggConvertFromIfc, this try also covers the Enabled check and the Disabled
            // branch.
            try
            {
                bool enabled = false, printLog = false;
                if (DA.GetData(0, ref enabled) && enabled)
                {
                    // ggGHSolveBase.ClearData clears mEnabled after a computed solution, so each
                    // enabled run sets it again.
                    mEnabled = true;
                    Message = "";
                    string file = "", log = "", warning = "";
                    string path = OnPingDocument().FilePath;
                    if (DA.GetData(1, ref file))
                    {
                        Ifc.DatabaseIfc model = new Ifc.DatabaseIfc(file);
                        // The options are always the defaults for the model's SI scale, and the
                        // template path is empty.
                        if (pelnoVan.BakeFromIFC(model, true, "", "", new Ifc.IfcStructuralAnalysisModel.ConvertFromIfcOptions(model.ScaleSI), ref warning) && string.IsNullOrEmpty(warning))
                            DA.SetData(0, "Succeeded" + (printLog ? "" : (string.IsNullOrEmpty(log) ? "" : (" File written to : " + log))));
                        else
                            DA.SetData(0, warning);
                    }
                }
                else
                    Message = "Disabled";
            }
            catch (Exception e)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "ggIFC" + e.Message + e.StackTrace);
            }
        }
    }

    /// <summary>
    /// The parameterless constructor of ggConvertFromIfc supplies the name, icon and hidden
    /// preview, but this class registers only three inputs.
    /// </summary>
    public class ggConvertFromIfc2_OBSOLETE : ggConvertFromIfc
    {
        public override Guid ComponentGuid { get { return new Guid("562E95A2-EA71-4B9B-963B-99D8F2955FDC"); } }
        public override GH_Exposure Exposure { get { return GH_Exposure.obscure | GH_Exposure.hidden; } }
        /// <summary>
        /// With no Template input, index 3 does not exist here, so SolveInstance is overridden as
        /// well.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Ifc", "I", "Path to Ifc File", GH_ParamAccess.item);
            pManager.AddGenericParameter("Options", "O", "Structural Detection Options", GH_ParamAccess.item);
            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool enabled = false, printLog = false;
            if (DA.GetData(0, ref enabled) && enabled)
                mEnabled = true;
            if (ButtonActivate() || enabled)
            {
                try
                {
                    Message = "";
                    string file = "", log = "", warning = "";
                    string path = OnPingDocument().FilePath;
                    if (DA.GetData(1, ref file))
                    {
                        Ifc.DatabaseIfc model = new Ifc.DatabaseIfc(file);
                        Ifc.IfcStructuralAnalysisModel.ConvertFromIfcOptions options = new Ifc.IfcStructuralAnalysisModel.ConvertFromIfcOptions(model.ScaleSI);
                        options.AnalysisMembersOnly = false;
                        GH_ConvertFromIfcOptions ghoptions = null;
                        if (DA.GetData(2, ref ghoptions))
                            options = ghoptions.Value;
                        // The template path is always empty in this version.
                        if (pelnoVan.BakeFromIFC(model, true, "", "", options, ref warning) && string.IsNullOrEmpty(warning))
                            DA.SetData(0, "Succeeded" + (printLog ? "" : (string.IsNullOrEmpty(log) ? "" : (" File written to : " + log))));
                        else
                            DA.SetData(0, warning);
                    }
                }
                catch (Exception e)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "ggIFC" + e.Message + e.StackTrace);
                }
            }
            else
                Message = "Disabled";
        }
    }
} // end of namespace
