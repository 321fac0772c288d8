/*
 * A button-driven Grasshopper component that applies a list of structure modifications to an
 * existing model file. SolveInstance first resolves the model path and stops with an error if no
 * file is there. It then resolves the optional save path and asks each modification input for its
 * ModifyModel. Only when the button is pressed or Enabled is true does it call
 * pelnoVan.modifyBake, then output the result flag, a model container pointing at the file that
 * holds the result, and the log. An exception from that step becomes an error message, and no
 * outputs are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper.Kernel;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// The base class supplies the button; getButtonText sets its label, and ButtonActivate reports
    /// a press.
    /// </summary>
    public class fensaNoModifyBake : ggGHButtonComponentNonSolve
    {
        public fensaNoModifyBake() : base(ggGH.mPref + "ModifyBake", "ggMB", "This component will open existing model, and then perform the nominated modifications.  Advised to have only one bake component on the canvas", ggGH.mGHCat, ggGH.mGHSubCat + "Modify") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        public override string getButtonText()
        { return "Modify Model"; }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Inputs 0 and 2 share the nickname "M"; SolveInstance reads inputs by index, not by
            // nickname.
            pManager.AddTextParameter("Model Path", "M", "Existing Model Document file name(file name should end with " + ggPluginBasic.mExt + ")", GH_ParamAccess.item);
            pManager.AddTextParameter("Save Path", "F", "Optional Input for Saving the Target Path " + ggPluginBasic.mStrModelType + "Model. " + ggGHBasic.filePathInfo(ggPluginBasic.mExt), GH_ParamAccess.item, "");
            pManager.AddGenericParameter("Modifications", "M", "Modifications", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Save File", "S", "Bool whether to Save As the model OR perform analysis operations on the Existing Model. By Default this is True although Saving As the model can have performance impacts when performing Optimisation Procedures", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled", GH_ParamAccess.item, false);
            // Flatten merges all incoming branches into one list, so a single modifyBake call
            // receives every modification.
            pManager[2].DataMapping = GH_DataMapping.Flatten;
            // Optional, so a run with no modifications still reaches modifyBake with an empty
            // list.
            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddBooleanParameter("Results", "R", "Results", GH_ParamAccess.item);
            pManager.AddGenericParameter("Model", "M", "Results", GH_ParamAccess.item);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Defaults hold if the optional inputs supply nothing; each GetData call only
            // overwrites its variable when data is present.
            bool enabled = false;
            string log = "";
            bool save = true;
            string strModelDocumentSaveAs = "";
            string strModelDocument = "";
            if (DA.GetData(0, ref strModelDocument))
            {
                // The path is passed through the helper together with the owning Grasshopper
                // document and the model extension before the existence check, so the check and
                // the later call both use the resolved path.
                strModelDocument = ggGHBasic.filePathWithGhDefault(strModelDocument, OnPingDocument(), ggPluginBasic.mExt, true);
                if (!System.IO.File.Exists(strModelDocument))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "File not found at " + strModelDocument);
                    // Returning here skips reading every other input, so no outputs are set.
                    return;
                }

                DA.GetData(1, ref strModelDocumentSaveAs);
                // The empty default is also passed through the same helper, so the path given to
                // modifyBake is the helper's result, not the raw input.
                strModelDocumentSaveAs = ggGHBasic.filePathWithGhDefault(strModelDocumentSaveAs, OnPingDocument(), ggPluginBasic.mExt, true);
                List<IGH_StructureModification> lmods = new List<IGH_StructureModification>();
                List<ModifyModel> mods = new List<ModifyModel>();
                // GetDataList returns false when the input is empty, leaving mods as an empty
                // list.
                if (DA.GetDataList(2, lmods))
                {
                    // Each wrapper is asked for its ModifyModel, and the results keep the input
                    // order.
                    mods.AddRange(lmods.Select(x => x.GetModification()));
                }
                DA.GetData(3, ref save);
                DA.GetData(4, ref enabled);
                // Either a button press or the Enabled flag triggers the run, so with Enabled true
                // the model is modified on every solve.
                if (ButtonActivate() || enabled)
                {
                    try
                    {
                        bool result = false;
                        // log is passed by reference and filled by the call; its final text goes
                        // to output 2.
                        result = pelnoVan.modifyBake(mods, strModelDocument, strModelDocumentSaveAs, save, false, ref log);
                        // The returned container points to the save-as path when saving, else to
                        // the opened path.
                        StructModelContainer cont = new StructModelContainer(true, new ZenviNia.Structure.StructureAnalysisModel.BakeOptions() { DocumentPath = save ? strModelDocumentSaveAs : strModelDocument });
                        DA.SetData(0, result);
                        DA.SetData(1, new GH_StructModel(cont));
                        DA.SetData(2, log);
                    }
                    catch (System.Exception e)
                    {
                        // Catches every exception from the modify and container steps and reports
                        // it as a component error, appending the exception message.
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  If you have closed" + ggGH.mApplication + "application, please restart Rhino/Grasshoper and retry.  Else please contact Sam for assistance " + e.Message);
                    }
                }
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{1C45A290-056C-4ED0-AD55-E59366B1EC0B}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
    }
}
