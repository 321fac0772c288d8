/*
 * Grasshopper component, kept out of the toolbar, that runs a structural analysis and concrete
 * frame design on a baked model when its button is pressed or Enabled is true. SolveInstance
 * checks that the model is baked, resolves its document path, and gathers the design code,
 * optional groups, combinations and queries. It then builds solve options and a design-input
 * bundle and calls pelnoVan.Design once. The two result lists go in empty and are filled by that
 * call. Its three outputs (design results, analysis results, log) are written as soon as the call
 * returns, and any exception becomes a single runtime error.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Data;
using ZenviNia.Structure;

using SAP = ZenviNia.Structure.SAP;
using StructLoads = ZenviNia.Structure.StructLoads;
using StructLists = ZenviNia.Structure.StructLists;
using Design = ZenviNia.Structure.Design;
namespace ZenviNia.GH.Structure
{
    public class ggConcreteFrameDesignSS2_OBSOLETE : ggGHButtonComponentNonSolve
    {
        /// <summary>
        /// Name, nickname "ggCD", category and subcategory are registered through the base
        /// constructor.
        /// </summary>
        public ggConcreteFrameDesignSS2_OBSOLETE()
            : base(ggGH.mPref + "ConcreteFrameDesign", "ggCD", "This component will execute Structural Analysis Solution and Concrete Frame Design process.", ggGH.mGHCat, ggGH.mGHSubCat + "Verify")
        { }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar while saved definitions holding its
        /// GUID still load.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        /// <summary>
        /// Label drawn on the run button.
        /// </summary>
        public override string getButtonText()
        {
            return "Run Design";
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Defaults to false, so with nothing wired the design only runs from the button.
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Model", "M", " Model Output from Bake Component for Analysis", GH_ParamAccess.item);
            pManager.AddGenericParameter("Design Code", "C", "Design Code", GH_ParamAccess.item);
            pManager.AddGenericParameter("Design Groups", "G", "Design Groups. ***NOT Available. This is not yet Available through the API", GH_ParamAccess.list);
            pManager.AddGenericParameter("Strength Combinations", "S", "Strength Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Crack Width Combinations", "D", "Deflection Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Design Result Queries", "DQ", "Design Result Queries", GH_ParamAccess.list);
            pManager.AddGenericParameter("Analysis Result Queries", "AQ", "Analysis Result Queries", GH_ParamAccess.list);
            // Flattening inputs 3 to 7 merges any tree into one list for a single SolveInstance
            // call.
            pManager[3].DataMapping = pManager[4].DataMapping = pManager[5].DataMapping = pManager[6].DataMapping = pManager[7].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Design Options", "O", "Design Options" + ggGHBasic.NotImplementedMsg(), GH_ParamAccess.item);
            // Inputs 0 to 2 stay required. A missing model warns, while a missing design code
            // returns without a message.
            pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Output indices 0 to 2 match the SetData calls at the end of SolveInstance.
            pManager.AddGenericParameter("Design Results", "RD", "Design Results", GH_ParamAccess.tree);
            pManager.AddGenericParameter("Analysis Results", "RA", "Analysi Results", GH_ParamAccess.tree);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool run = false;
            string sapLog = "";
            GH_StructModel ghSM = null;
            // False from GetData and an unbaked model both give the same warning and stop.
            if (DA.GetData(1, ref ghSM))
            {
                // The path is resolved against the current document on every solve, before the
                // trigger is read.
                if (ghSM != null && ghSM.Value.mBaked)
                    ghSM.Value.mBakeOptions.DocumentPath = ggGHBasic.filePathWithGhDefault(ghSM.Value.mBakeOptions.DocumentPath, OnPingDocument(), ggPluginBasic.mExt, true);
                else
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Model Needs to be Baked");
                    return;
                }
            }
            else
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Model Needs to be Baked");
                return;
            }
            DA.GetData(0, ref run);
            if (ButtonActivate() || run)
            {
                try
                {
                    List<List<object>> inDesignLog = new List<List<object>>();
                    List<List<object>> inAnalysisLog = new List<List<object>>();
                    List<GH_LoadCaseCombo> strengthCombos = new List<GH_LoadCaseCombo>();
                    List<GH_LoadCaseCombo> deflectionCombos = new List<GH_LoadCaseCombo>();
                    List<GH_List> designGroups = new List<GH_List>();
                    GH_DesignCode ghDC = null;
                    // Without a design code nothing further happens and no outputs are set.
                    if (DA.GetData(2, ref ghDC))
                    {
                        List<GH_ResultsExtract> qDesigns = new List<GH_ResultsExtract>();
                        List<GH_ResultsExtract> qAnalysis = new List<GH_ResultsExtract>();
                        DA.GetDataList(3, designGroups);
                        // Input 4 (Strength) goes into deflectionCombos and input 5 into
                        // strengthCombos. The AddRange calls below cross them back, so Strength
                        // still reaches StrengthCombinations.
                        DA.GetDataList(4, deflectionCombos);
                        DA.GetDataList(5, strengthCombos);
                        // At least one combination list must be non-empty for the design to run.
                        if (strengthCombos.Count == 0 && deflectionCombos.Count == 0)
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No Load Combinations to Design against");
                            return;
                        }
                        DA.GetDataList(6, qDesigns);
                        DA.GetDataList(7, qAnalysis);
                        // Fallback options use an empty load case list, all six restraint flags
                        // false, and default solver options.
                        StructNodeRestraint nr = new StructNodeRestraint(false, false, false, false, false, false);
                        SolveOptions so = new SolveOptions(new List<SAP.SAPLoadCase>(), nr, new SAP.SAPSolverOptions());
                        // When the model carries its own solve options, they are used instead.
                        if (ghSM.Value.mSolveOptions != null)
                            so = new SolveOptions(ghSM.Value.mSolveOptions);
                        Design.SAPDesignCode.SAPDesignInputs sdi = new Design.SAPDesignCode.SAPDesignInputs();
                        // The `as` casts put a null entry in the list for any item of the wrong
                        // type.
                        sdi.DesignGroups.AddRange(designGroups.ConvertAll(x => x.Value as StructLists.StructList));
                        sdi.DeflectionCombinations.AddRange(strengthCombos.ConvertAll(x => x.Value as StructLoads.StructLoadCaseCombination));
                        sdi.StrengthCombinations.AddRange(deflectionCombos.ConvertAll(x => x.Value as StructLoads.StructLoadCaseCombination));
                        // Design fills inAnalysisLog and inDesignLog in place and appends to
                        // sapLog.
                        pelnoVan.Design(ghSM.Value.mBakeOptions.DocumentPath, false, false, ghSM.Value.mBakeOptions.AttachToInstance, so,
                            qAnalysis.ConvertAll(x => x.Value), inAnalysisLog, qDesigns.ConvertAll(x => x.Value), inDesignLog, ghDC.Value, sdi, ref sapLog);
                        // The outputs are set directly after the call; both nested lists are
                        // converted into data trees.
                        DA.SetDataTree(0, GH_ResultsExtract.convert(inDesignLog));
                        DA.SetDataTree(1, GH_ResultsExtract.convert(inAnalysisLog));
                        DA.SetData(2, sapLog);
                    }
                }
                catch (System.Exception ex)
                {
                    // Catches failures from the run and from result conversion, with the exception
                    // message appended.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  If you have closed SAP application, please restart Rhino/Grasshoper and retry.  Else please contact Sam for assistance " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Serializes only what the base class writes.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// This GUID identifies the component in saved files, so changing it breaks definitions
        /// that use it.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{2A258B64-2D5B-46C5-8A94-51D224CB316B}"); }
        }
        /// <summary>
        /// The icon is shared with other components through ggGH.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ggGH.mBeamAtt;
            }
        }
    }
}
