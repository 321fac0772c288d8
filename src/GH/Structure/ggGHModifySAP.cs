/*
 * Grasshopper components that build structural model modifications and apply them to a model file.
 * Five builder components each wrap one modification (a section by frame or group name, a hinge
 * property, a hinge assignment, or a frame deletion) in a GH_Modification on their output. The two
 * inline components take a baked model and a flattened list of modifications, and convert each
 * modification to a ModifyModel through GetModification. They resolve the model's document path
 * and, when the button fires or Enabled is true, pass everything to pelnoVan.modifyModel or
 * pelnoVan.modifyDesignModel, then output the success flag, the model and the log. The hidden
 * obsolete component also gathers load cases, result queries and solver options, and calls
 * pelnoVan.modifySolve to produce a results tree. Builder outputs are meant to be wired into the
 * Modifications input of the apply components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;

using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Applies general modifications to a model that has already been baked, driven either by the
    /// component button or by the Enabled input.
    /// </summary>
    public class fensaNoModifyInline : ggGHButtonComponentNonSolve
    {
        /// <summary>
        /// Registers the display name, the nickname, the long warning description, the category and
        /// the "Modify" subcategory that the toolbar uses.
        /// </summary>
        public fensaNoModifyInline()
          : base(ggGH.mPref + "ModifyInline",
                  "ggMI",
                  "This component will modify a model AFTER the bake process has occured. This component will force the model to unlock during the Modify Process. USE THIS COMPONENT WITH CAUTION AND DO NOT RUN IN PARRALLEL WITH ANY OTHER SOLVER/DESIGN/QUERY COMPONENTS.",
                  ggGH.mGHCat, ggGH.mGHSubCat + "Modify")
        { }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        public override string getButtonText() { return "Modify Model"; }
        /// <summary>
        /// The inputs must stay in this order, because SolveInstance reads them by index: 0 model,
        /// 1 modifications, 2 save, 3 enabled.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
           pManager.AddGenericParameter("Model", "M", ggGH.mApplication + " model to be modified", GH_ParamAccess.item);
            pManager.AddGenericParameter("Modifications", "M", "Modifications", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Save File", "S", "Bool whether to Save the model after modification have been completed. By Default this is True although Saving the model can have performance impacts when performing Optimisation Procedures", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, false);
            // Flattening collapses any incoming data tree into a single list, so one solve
            // receives every modification at once instead of one solve running per branch.
            pManager[1].DataMapping = GH_DataMapping.Flatten;
        }
        /// <summary>
        /// The output indices 0 success, 1 model and 2 log match the SetData calls in
        /// SolveInstance.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddBooleanParameter("Success", "S", "Modified Successfully", GH_ParamAccess.item);
            pManager.AddGenericParameter("Model", "M", "Output Model", GH_ParamAccess.item);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }
        /// <summary>
        /// Checks that a baked model is present, resolves its document path, gathers the
        /// modifications and flags, and only then, when triggered, calls modifyModel and writes all
        /// three outputs.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These defaults mirror the registered input defaults, so save stays true and enabled
            // stays false if GetData leaves them untouched.
            bool enabled = false, save = true;
            string log = "";
            List<IGH_StructureModification> modifications = new List<IGH_StructureModification>();
            List<ModifyModel> arguments = new List<ModifyModel>();
            GH_StructModel structModel = null;
            // A missing model, a null model or an unbaked model each add an error and return
            // before any output is set.
            if (DA.GetData(0, ref structModel))
            {
                // The resolved path is written into the model's own bake options, so the same
                // object sent out on output 1 carries the path that was used for the modification.
                if (structModel == null || !structModel.Value.mBaked) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Model Needs to be Baked"); return; }
                else structModel.Value.mBakeOptions.DocumentPath = ggGHBasic.filePathWithGhDefault(structModel.Value.mBakeOptions.DocumentPath, OnPingDocument(), ggPluginBasic.mExt);
            }
            else { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Model Needs to be Baked"); return; }
            // GetDataList returns false for an empty input, which leaves arguments empty; the call
            // below then still runs with an empty list.
            if (DA.GetDataList(1, modifications))
                arguments.AddRange(modifications.Select(x => x.GetModification()));
            DA.GetData(2, ref save);  
            DA.GetData(3, ref enabled);

            // With the button not pressed and Enabled false, nothing runs and all outputs stay
            // empty for this solve.
            if (ButtonActivate() || enabled)
            {
                try
                {
                    bool successful = false;
                    // The result reports whether the modification succeeded, and the ref parameter
                    // fills log with the messages from the run.
                    successful = pelnoVan.modifyModel(arguments, structModel.Value.mBakeOptions.DocumentPath, save, ref log);
                    // Outputs are set only on this path; if an exception is thrown, the catch adds
                    // an error carrying the exception message and leaves every output empty.
                    DA.SetData(0, successful);
                    DA.SetData(1, structModel);
                    DA.SetData(2, log);
                }
                catch (Exception e) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  If you have closed" + ggGH.mApplication + "application, please restart Rhino/Grasshoper and retry.  Else please contact Alex for assistance " + e.Message); }
            }
        }
        /// <summary>
        /// Adds nothing to serialisation; the base class writes all component state.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) {return base.Write(writer);}

        /// <summary>
        /// Grasshopper uses this GUID to match saved definitions to the component, so changing it
        /// stops existing files from finding it.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{EDAC15B3-2A66-4A93-A2B3-8EFBB0B05CA0}");
        protected override System.Drawing.Bitmap Icon => ggGH.mBeamAtt;
    }

    /// <summary>
    /// Same flow as fensaNoModifyInline, except the modifications are design section changes, which
    /// go through modifyDesignModel on a model that has been designed.
    /// </summary>
    public class fensaNoModifyDesignSectionInline : ggGHButtonComponentNonSolve
    {
        public fensaNoModifyDesignSectionInline()
          : base(ggGH.mPref + "ModifyDesignSectionInline",
                  "ggMDSI",
                  "This component will can change the Design Section of a Designed model AFTER the bake, analysis and design process has occured. This component forces the model to NOT UNLOCK through its process. USE THIS COMPONENT WITH CAUTION AND DO NOT RUN IN PARRALLEL WITH ANY OTHER SOLVER/DESIGN/QUERY COMPONENTS.",
                  ggGH.mGHCat, ggGH.mGHSubCat + "Modify")
        { }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        public override string getButtonText() { return "Modify Model"; }
        /// <summary>
        /// The input indices are the same as in fensaNoModifyInline, so the SolveInstance reads
        /// below line up one to one.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Model", "M", ggGH.mApplication + " model to be modified", GH_ParamAccess.item);
            pManager.AddGenericParameter("Section Modifications", "M", "Design Frame Section Modifications", GH_ParamAccess.list);
            // Saving defaults to false here, unlike fensaNoModifyInline, so repeated optimisation
            // runs skip the file write unless Save is set.
            pManager.AddBooleanParameter("Save File", "S", "Bool whether to Save the model after modification have been completed. By Default this is False to help save performance impacts when performing Optimisation Procedures", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, false);
            // Flattened for the same reason as the general modify component, so all section
            // changes reach one call.
            pManager[1].DataMapping = GH_DataMapping.Flatten;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddBooleanParameter("Success", "S", "Modified Successfully", GH_ParamAccess.item);
            pManager.AddGenericParameter("Model", "M", "Output Model", GH_ParamAccess.item);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }
        /// <summary>
        /// Follows the general modify flow step for step, except that it collects
        /// GH_ModifyDesignSection items and calls modifyDesignModel.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // save starts false to match this component's registered default for the Save input.
            bool enabled = false, save = false;
            string log = "";
            List<GH_ModifyDesignSection> modifications = new List<GH_ModifyDesignSection>();
            List<ModifyModel> arguments = new List<ModifyModel>();
            GH_StructModel structModel = null;
            if (DA.GetData(0, ref structModel))
            {
                // Same bake and path checks as fensaNoModifyInline; the resolved path is stored back
                // into the model passed downstream.
                if (structModel == null || !structModel.Value.mBaked) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Model Needs to be Baked"); return; }
                else structModel.Value.mBakeOptions.DocumentPath = ggGHBasic.filePathWithGhDefault(structModel.Value.mBakeOptions.DocumentPath, OnPingDocument(), ggPluginBasic.mExt);
            }
            else { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Model Needs to be Baked"); return; }
            // Each design section item converts itself to a ModifyModel; an empty input leaves the
            // argument list empty.
            if (DA.GetDataList(1, modifications))
                arguments.AddRange(modifications.Select(x => x.GetModification()));
            DA.GetData(2, ref save);
            DA.GetData(3, ref enabled);

            // The trigger rule is the button press or Enabled, as in the general component.
            if (ButtonActivate() || enabled)
            {
                try
                {
                    bool successful = false;
                    // The save flag and the ref log are passed the same way as in modifyModel;
                    // success, model and log are output only if no exception is thrown.
                    successful = pelnoVan.modifyDesignModel(arguments, structModel.Value.mBakeOptions.DocumentPath, save, ref log);
                    DA.SetData(0, successful);
                    DA.SetData(1, structModel);
                    DA.SetData(2, log);
                }
                catch (Exception e) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  If you have closed" + ggGH.mApplication + "application, please restart Rhino/Grasshoper and retry.  Else please contact Alex for assistance " + e.Message); }
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        /// <summary>
        /// Identifies this component in saved definitions, so it must not change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{2ABB8B1F-BB8E-4F56-9504-10471883BA55}");
        protected override System.Drawing.Bitmap Icon => ggGH.mBeamAtt;
    }

    /// <summary>
    /// Opens an existing model, applies the modifications, solves it for the given cases and
    /// extracts the requested results in one step.
    /// </summary>
    public class fensaNoModifySolveSS_OBSOLETE : ggGHButtonComponentSolveBase
    {
        public fensaNoModifySolveSS_OBSOLETE() : base(ggGH.mPref + "ModifySolve", "ggMS", "This component will open existing model, " +
            "assign nominated frame sections, save and solve.  " +
            "Advisable to have only one solver component per model and " +
            "manage result extraction using list access in Grasshopper.", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }

        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while definitions that already
        /// contain it still load.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        public override string getButtonText() { return "Modify Solve"; }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Enabled is input 0 here, unlike the inline components, so the indices read in
            // SolveInstance differ from theirs.
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Modifications", "M", "Modifications", GH_ParamAccess.list);
            pManager[1].DataMapping = GH_DataMapping.Flatten;
            // The Target Path input defaults to an empty string; SolveInstance turns that into a
            // default path with filePathWithGhDefault.
            pManager.AddTextParameter("Target Path", "F", "Optional Input for Saving the Target Path " + ggPluginBasic.mStrModelType + "Model. " + ggGHBasic.filePathInfo(ggPluginBasic.mExt), GH_ParamAccess.item, "");
            pManager.AddTextParameter("Model Path", "M", "Existing Model Document file name(file name should end with " + ggPluginBasic.mExt + ")", GH_ParamAccess.item);
            pManager.AddGenericParameter("Load Cases or Combos", "C", "Structural Load Cases or Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            // Index 4 is the load case and combo list, flattened so that every case reaches one
            // solve.
            pManager[4].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Solver Options", "O", "Solver Options", GH_ParamAccess.item);
            // Index 4 is registered as optional, but SolveInstance still stops with an error when
            // it has no items.
            pManager[2].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.tree);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }
        /// <summary>
        /// Gathers the modifications, paths, cases, queries and options inside one try block, so
        /// any thrown exception, including the extension check, ends in the single catch.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool enabled = false;
            List<List<object>> results = new List<List<object>>();
            string log = "";
            // mEnabled is set only to true here and is never cleared in this method.
            if (DA.GetData(0, ref enabled) && enabled)
                mEnabled = true;
            if (ButtonActivate() || enabled)
            {
                try
                {
                    List<IGH_StructureModification> modifications = new List<IGH_StructureModification>();
                    List<ModifyModel> arguments = new List<ModifyModel>();
                    if (DA.GetDataList(1, modifications))
                        arguments.AddRange(modifications.Select(x => x.GetModification()));

                    // With no modifications this adds an error and returns before any output is
                    // set.
                    if (arguments.Count == 0)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No identified modifications");
                        return;
                    }
                    string initialPath = "", modelPath = "";
                    DA.GetData(2, ref initialPath);
                    // An empty or missing target path is passed in as an empty string and resolved
                    // to a default using the current Grasshopper document and the plugin
                    // extension.
                    initialPath = ggGHBasic.filePathWithGhDefault(initialPath, OnPingDocument(), ggPluginBasic.mExt);

                    // The extension check runs only when a model path is supplied, and it ignores
                    // case through ToLower; the thrown exception ends up in the catch as a runtime
                    // error.
                    if (DA.GetData(3, ref modelPath) && !modelPath.ToLower().EndsWith(ggPluginBasic.mExt))
                        throw new Exception("XXX Template File extension should end with " + ggPluginBasic.mExt);
                    List<GH_LoadAggregate> ghLoadCasesCombos = new List<GH_LoadAggregate>();
                    List<SAPLoadCase> loadCases = new List<SAPLoadCase>();
                    if (!DA.GetDataList(4, ghLoadCasesCombos))
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No Load Cases/Combos to Analzye");
                        return;
                    }
                    // Analysis cases are added directly, and every other item is cast to a combo
                    // and expanded into its cases. For example, case A followed by a combo of B
                    // and C gives [A, B, C]. Repeats are not removed, and any other item type
                    // fails the cast and lands in the catch.
                    for (int i = 0; i < ghLoadCasesCombos.Count; i++)
                    {
                        if (ghLoadCasesCombos[i] is GH_AnalysisCase lca)
                            loadCases.Add((SAPLoadCase)lca.Value);
                        else
                        {
                            GH_LoadCaseCombo lcc = (GH_LoadCaseCombo)ghLoadCasesCombos[i];
                            List<SAPLoadCase> cases = lcc.Value.Cases();
                            loadCases.AddRange(cases);
                        }
                    }
                    // The result queries are optional, so an unconnected input leaves extracts
                    // empty, and it is passed on as empty.
                    List<GH_ResultsExtract> ghResults = new List<GH_ResultsExtract>();
                    DA.GetDataList(5, ghResults);
                    List<ResultsExtract> extracts = new List<ResultsExtract>(ghResults.Count);
                    for (int i = 0; i < ghResults.Count; i++)
                        extracts.Add(ghResults[i].Value);
                    // A fresh GH_SolverOptions is used when input 6 is not connected, because
                    // GetData then leaves ghso as it is.
                    GH_SolverOptions ghso = new GH_SolverOptions();
                    DA.GetData(6, ref ghso);
                    // results is filled in place by modifySolve, and log is updated through the
                    // ref parameter.
                    pelnoVan.modifySolve(arguments, modelPath, initialPath, new SolveOptions(loadCases, null, ghso.Value), extracts, results, false, ref log);
                }
                catch (Exception e) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  If you have closed SAP application, please restart Rhino/Grasshoper and retry.  Else please contact Alex for assistance " + e.Message); return; }
            }
            else return;
            DA.ParameterTargetPath(0);
            // These outputs are reached only when the solve ran without an exception; the nested
            // result lists are converted into the Grasshopper tree output.
            DA.SetDataTree(0, GH_ResultsExtract.convert(results));
            DA.SetData(1, log);
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        public override Guid ComponentGuid => new Guid("{F8E71A84-06B8-4C61-9A6C-6467D8456387}");
        protected override System.Drawing.Bitmap Icon => ggGH.mBeamAtt;
    }

    /// <summary>
    /// Produces one section assignment keyed by frame name, for the modify components to consume.
    /// </summary>
    public class fensaNoNominateFrameSection : ggGHCompStructureModify
    {
        public fensaNoNominateFrameSection() : base(ggGH.mPref + "NominateFrameSection", "ggNFS", "Nominate Section name to assign to frame") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Frame Name", "F", "Name of frame for assignment", GH_ParamAccess.item);
            pManager.AddTextParameter("Section Name", "S", "Name of Section for assignment", GH_ParamAccess.item);
        }
        /// <summary>
        /// The output is registered with list access, but SolveInstance sets a single modification
        /// on it.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Modification", "M", "Frame Section Assignment Modification", GH_ParamAccess.list); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string frameName = "", sectionName = "";
            // Both names must be present and non-empty; otherwise the output stays empty and no
            // runtime message is added.
            if (DA.GetData(0, ref frameName) && DA.GetData(1, ref sectionName) && !string.IsNullOrEmpty(frameName) && !string.IsNullOrEmpty(sectionName))
                DA.SetData(0, new GH_Modification(new SectionAssignmentByName(frameName, sectionName)));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        public override Guid ComponentGuid => new Guid("{17352C70-D036-443E-84A5-2F7455C65365}");
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.NodeAttribute;
    }
    /// <summary>
    /// Same as the frame nomination, but the section is assigned to every frame in a named group.
    /// </summary>
    public class fensaNoNominateFrameSectionByGroup : ggGHCompStructureModify
    {
        public fensaNoNominateFrameSectionByGroup() : base(ggGH.mPref + "NominateFrameSectionGroup", "ggNFSG", "Nominate Section name to assign to group of frames") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Group Name", "G", "Name of group (frames) for assignment", GH_ParamAccess.item);
            pManager.AddTextParameter("Section Name", "S", "Name of Section for assignment", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Modification", "M", "Frame Section Assignment Modification", GH_ParamAccess.list); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string groupName = "", sectionName = "";
            // Both the group and section names are required and must be non-empty, or nothing is
            // output.
            if (DA.GetData(0, ref groupName) && DA.GetData(1, ref sectionName) && !string.IsNullOrEmpty(groupName) && !string.IsNullOrEmpty(sectionName))
                DA.SetData(0, new GH_Modification(new SectionAssignmentByGroup(groupName, sectionName)));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        public override Guid ComponentGuid => new Guid("{C8BBD2D2-C6C8-4674-999A-DE41FE1105A8}");
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.NodeAttribute;
    }

    /// <summary>
    /// Wraps a hinge property definition in a SetHinge modification.
    /// </summary>
    public class fensaNoAppendHingeProperty : ggGHCompStructureModify
    {
        public fensaNoAppendHingeProperty() : base(ggGH.mPref + "SetHingeProperty", "ggSHP", "Modification to set hinge property") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Hinge", "H", "Hinge Property", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Modification", "M", "Set Hinge Property Modification", GH_ParamAccess.list); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructPropSec hingePropSec = null;
            if (DA.GetData(0, ref hingePropSec))
            {
                // The "as" cast gives null for any value that is not a SAPHinge, which leads to
                // the error branch below with that value's text in the message.
                SAPHinge hinge = hingePropSec.Value as SAPHinge;
                if(hinge != null)
                {
                    SetHinge modification = new SetHinge(hinge);
                    DA.SetData(0, new GH_Modification(modification));
                }
                else AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX Provide Hinge Property "+ hingePropSec.Value.ToString());
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        public override Guid ComponentGuid => new Guid("494f1f92-f4bc-40cf-94f8-a93f758e4f32");
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.NodeAttribute;
    }
    /// <summary>
    /// Pairs a frame with a hinge assignment in one AssignHinge modification.
    /// </summary>
    public class fensaNoAssignHingeProperty : ggGHCompStructureModify
    {
        public fensaNoAssignHingeProperty() : base(ggGH.mPref + "AssignHingeProperty", "ggAHP", "Modification to assign hinge property to frame element") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame", "F", "SAP Frame", GH_ParamAccess.item);
            pManager.AddGenericParameter("Hinge", "H", "Hinge Assignment", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Modification", "M", "Set Hinge Property Modification", GH_ParamAccess.list); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_HingeAssign ghHinge = null;
            GH_Beam frame = null;
            // The modification is built only when both inputs are received; otherwise the output
            // stays empty.
            if (DA.GetData(0, ref frame) && DA.GetData(1, ref ghHinge))
            {
                AssignHinge modification = new AssignHinge(frame.Value as SAPFrame, ghHinge.Value);
                DA.SetData(0, new GH_Modification(modification));
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        public override Guid ComponentGuid => new Guid("c04dd152-65f1-469e-96d2-7fa605774869");
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.NodeAttribute;
    }

    /// <summary>
    /// Produces one modification that removes a frame, identified by its label, from the existing
    /// model.
    /// </summary>
    public class fensaNoDeleteFrameElement : ggGHCompStructureModify
    {
        public fensaNoDeleteFrameElement() : base(ggGH.mPref + "ModifyFrameElementDelete", "ggNFS", "Nominate Frame Element to Delete from Existing Model") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Frame Name", "F", "Name of frame to be deleted from the model", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Modification", "M", "Frame Element Deletion Model Modification", GH_ParamAccess.list); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string frameLabel = "";
            // Only the presence of the input is checked here, and the label goes to
            // DeleteFrameElement exactly as received.
            if (DA.GetData(0, ref frameLabel))
                DA.SetData(0, new GH_Modification(new DeleteFrameElement(frameLabel)));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        /// <summary>
        /// Identifies this component in saved definitions, so it must not change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{2AA1FF94-C004-4B9E-B934-FFFA90E60748}");
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.NodeAttribute;
    }
}
