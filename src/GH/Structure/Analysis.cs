/*
 * Builds SAP non-linear load cases, both static and staged construction, from Grasshopper inputs
 * and outputs each one wrapped in GH_AnalysisCaseNL. Each SolveInstance reads its inputs by
 * registration index and leaves optional settings null or at a default when they are absent. It
 * then constructs the case, passes it to pelnoVan.allocateAnalysisCase and records its ID in
 * mExistData. ClearData hands every recorded ID to pelnoVan.releaseAnalysisCase before the base
 * clear. The two visible components also remember the last case they built in mPreviousNonLinear,
 * so a later solve can use it as its initial case, and ClearData resets that link.
 */
using System.Drawing;
using GH_IO = GH_IO;
using ZenviNia.Structure;
using System.Collections.Generic;
using System.Linq;
using system = System;
using System.Windows.Forms;
using ZenviNia.Properties;
using ZenviNia.GH.Structure;

using SAP = ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    using GH = Grasshopper;

    /// <summary>
    /// Produces a staged-construction case only when a name, a geometric non-linearity value and at
    /// least one stage are all read; otherwise the output stays empty and nothing is allocated.
    /// </summary>
    public class fensaNoAnalysisNonLinearStaged : ggGHComp
    {
        public fensaNoAnalysisNonLinearStaged()
            : base(ggGH.mPref + "LoadCaseNonLinearStaged", "ggNLSt", "Create NonLineaer Staged Construction Load Case. Works with SAP2000 V19 and above.", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        {
        }
        /// <summary>
        /// Places the component in the fourth exposure group of its subcategory, the same group as
        /// the static non-linear component further down.
        /// </summary>
        public override GH.Kernel.GH_Exposure Exposure => GH.Kernel.GH_Exposure.quarternary;
        protected override void RegisterInputParams(GH.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH.Kernel.GH_ParamAccess.item);
            // The enum names feed both the parameter description and setIntParameterWithEnum, and
            // the default value is the integer of PDelta.
            string[] en = system.Enum.GetNames(typeof(SAP.SAPGeometricNonLinearity));
            pManager.AddIntegerParameter("GeometricNonLinearity", "G", "Geometric Non Linearity " + ggGHBasic.summarizeEnum(en), GH.Kernel.GH_ParamAccess.item, (int)SAP.SAPGeometricNonLinearity.PDelta);
            // pManager[1] must be the integer just added. Every index used here and in
            // SolveInstance follows registration order, so inserting an input shifts all later
            // indices.
            ggGHBasic.setIntParameterWithEnum(pManager[1] as GH.Kernel.Parameters.Param_Integer, en);


            pManager.AddGenericParameter("Initial Case", "I", "Initial Non Linear Load Case", GH.Kernel.GH_ParamAccess.item);
            // Defaults to false, so chaining to the previously built case happens only when the
            // user sets it.
            pManager.AddBooleanParameter("Previous as Initial", "P", "Use previously generated Non Linear Load Case on this component as initial load case", GH.Kernel.GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Solution Contol", "S", "Solution Control", GH.Kernel.GH_ParamAccess.item);
            pManager.AddGenericParameter("Target Force Iteration", "T", "Target Force Iteration", GH.Kernel.GH_ParamAccess.item);
            en = system.Enum.GetNames(typeof(SAP.SAPHingeUnloading));
            pManager.AddIntegerParameter("HingeUnloading", "U", "Hinge Unloading " + ggGHBasic.summarizeEnum(en), GH.Kernel.GH_ParamAccess.item, (int)SAP.SAPHingeUnloading.OriginalStiffness);
            // Index 6 is the hinge unloading integer here; in the hidden component, which lacks
            // Previous as Initial, the same input sits at index 5.
            ggGHBasic.setIntParameterWithEnum(pManager[6] as GH.Kernel.Parameters.Param_Integer, en);
            pManager.AddGenericParameter("Mass Source", "M", "Mass Source", GH.Kernel.GH_ParamAccess.item);
            // Read as a list; SolveInstance converts each GH_SAPStructStage to its Value in input
            // order.
            pManager.AddGenericParameter("Stages", "S", "Staged Construction LoadCase Stages", GH.Kernel.GH_ParamAccess.list);

            en = system.Enum.GetNames(typeof(SAP.SAPLoadCaseStagedConstruction.ResultsSaved));
            pManager.AddIntegerParameter("Results Saved", "R", "Result Saved Options: " + ggGHBasic.summarizeEnum(en), GH.Kernel.GH_ParamAccess.item, (int)SAP.SAPLoadCaseStagedConstruction.ResultsSaved.MultipleStep);
            ggGHBasic.setIntParameterWithEnum(pManager[9] as GH.Kernel.Parameters.Param_Integer, en);

            pManager.AddBooleanParameter("Mat Props T Dependent", "T", "Material Properties are time dependent", GH.Kernel.GH_ParamAccess.item, true);

            // Index 1 and the initial case, solution control, target force, hinge unloading and
            // mass source inputs may be left unconnected. Previous as Initial, Stages, Results
            // Saved and the time-dependence flag are not marked optional.
            pManager[1].Optional = pManager[2].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Non Linear Static Load Case", "C", "Non Linear Static Load Case", GH.Kernel.GH_ParamAccess.item);
        }
        protected override void SolveInstance(GH.Kernel.IGH_DataAccess DA)
        {
            // Without a name nothing is built and no output is set.
            string Name = null;
            if (DA.GetData(0, ref Name))
            {
                SAP.SAPGeometricNonLinearity gnl = SAP.SAPGeometricNonLinearity.PDelta;
                int item = 0;
                // Input 1 carries a PDelta default, so this read normally succeeds; if it fails,
                // the whole build is skipped rather than falling back to the local default.
                if (DA.GetData(1, ref item))
                {
                    try { gnl = (SAP.SAPGeometricNonLinearity)item; } catch { }

                    // If the Results Saved read fails, rs stays 0 and is cast to ResultsSaved as
                    // it is.
                    int rs = 0;
                    DA.GetData(9, ref rs);
                    bool matPropsTDep = true;
                    DA.GetData(10, ref matPropsTDep);

                    SAP.SAPLoadCaseNonLinear prev = null;
                    GH_AnalysisCaseNL wrapperAC = null;
                    bool usePrev = false;
                    if (DA.GetData(2, ref wrapperAC))
                        prev = (SAP.SAPLoadCaseNonLinear)wrapperAC.Value;
                    else if (DA.GetData(3, ref usePrev) && usePrev == true)
                        prev = mPreviousNonLinear;

                    SAP.SAPNonLinearSolutionOptions solnOption = null;
                    GH_NonLinearSolutionOptions wrapperSol = null;
                    if (DA.GetData(4, ref wrapperSol))
                        solnOption = wrapperSol.Value;

                    SAP.SAPTargetForceOptions targ = null;
                    GH_TargetForceOptions wrapperTarg = null;
                    if (DA.GetData(5, ref wrapperTarg))
                        targ = wrapperTarg.Value;

                    // The parameter's own default is OriginalStiffness, so zeroUnload is used only
                    // when the read at index 6 fails.
                    SAP.SAPHingeUnloading hingeUnload = SAP.SAPHingeUnloading.zeroUnload;
                    // item is reused here. If this read fails, item keeps the geometric value, but
                    // the block is skipped, so hingeUnload is untouched.
                    if (DA.GetData(6, ref item))
                    {
                        try { hingeUnload = (SAP.SAPHingeUnloading)item; } catch { }
                    }
                    GH_MassSource wrapMass = null;
                    SAP.SAPMassSource ms = null;
                    if (DA.GetData(7, ref wrapMass))
                        ms = wrapMass.Value;
                    List<GH_SAPStructStage> inpStages = new List<GH_SAPStructStage>();
                    // An empty or unread stage list ends the solve here, so mPreviousNonLinear
                    // also stays at the last case that was built.
                    if (DA.GetDataList(8, inpStages))
                    {
                        // The remaining options, any of which may be null, are passed to the SAP
                        // constructor unchanged, and the stages are passed in input order.
                        SAP.SAPLoadCaseStagedConstruction lc = new SAP.SAPLoadCaseStagedConstruction(Name, gnl, prev, solnOption, targ, hingeUnload, ms, inpStages.ConvertAll(x => x.Value), (SAP.SAPLoadCaseStagedConstruction.ResultsSaved)rs, matPropsTDep);
                        // Stored before output, so the next iteration or solve of this component
                        // can chain to it through Previous as Initial.
                        mPreviousNonLinear = lc;
                        GH_AnalysisCaseNL wrapper = new GH_AnalysisCaseNL(lc);
                        DA.SetData(0, wrapper);
                        // Each built case is allocated and its ID kept, so ClearData can release
                        // exactly the cases this component created.
                        pelnoVan.allocateAnalysisCase(lc);
                        mExistData.Add(lc.ID);
                    }
                }
            }
        }
        /// <summary>
        /// Saved definitions locate the component by this Guid, so changing it stops them from
        /// loading it.
        /// </summary>
        public override system.Guid ComponentGuid => new system.Guid("1fd38619-c1ef-4f71-8910-c49e4478a7ff");
        protected override Bitmap Icon => Resources.TributoryLoad;
        /// <summary>
        /// Releases every case allocated since the last clear, then drops the chaining link so a
        /// fresh solution cannot start from a stale case.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseAnalysisCase(mExistData[i]);
            mExistData.Clear();
            mPreviousNonLinear = null;
            base.ClearData();
        }
        /// <summary>
        /// The last case this component built. It is null after construction and after ClearData,
        /// and it is used as the initial case only when Previous as Initial is true and no initial
        /// case is read.
        /// </summary>
        SAP.SAPLoadCaseNonLinear mPreviousNonLinear = null;
    }
    /// <summary>
    /// Has the same name, nickname and description as the staged component above but a different
    /// Guid and hidden exposure. It has no Previous as Initial input, so its indices from 3 on are
    /// one lower, and it keeps no previously built case.
    /// </summary>
    public class fensaNoAnalysisNonLinearStaged2_OBSOLETE : ggGHComp
    {
        public fensaNoAnalysisNonLinearStaged2_OBSOLETE()
            : base(ggGH.mPref + "LoadCaseNonLinearStaged", "ggNLSt", "Create NonLineaer Staged Construction Load Case. Works with SAP2000 V19 and above.", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        {
        }
        /// <summary>
        /// Hidden exposure keeps it off the toolbar, while definitions that already contain its
        /// Guid can still load it.
        /// </summary>
        public override GH.Kernel.GH_Exposure Exposure => GH.Kernel.GH_Exposure.hidden;
        protected override void RegisterInputParams(GH.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH.Kernel.GH_ParamAccess.item);
            string[] en = system.Enum.GetNames(typeof(SAP.SAPGeometricNonLinearity));
            pManager.AddIntegerParameter("GeometricNonLinearity", "G", "Geometric Non Linearity " + ggGHBasic.summarizeEnum(en), GH.Kernel.GH_ParamAccess.item, (int)SAP.SAPGeometricNonLinearity.PDelta);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as GH.Kernel.Parameters.Param_Integer, en);


            pManager.AddGenericParameter("Initial Case", "I", "Initial Non Linear Load Case", GH.Kernel.GH_ParamAccess.item);
            pManager.AddGenericParameter("Solution Contol", "S", "Solution Control", GH.Kernel.GH_ParamAccess.item);
            pManager.AddGenericParameter("Target Force Iteration", "T", "Target Force Iteration", GH.Kernel.GH_ParamAccess.item);
            en = system.Enum.GetNames(typeof(SAP.SAPHingeUnloading));
            pManager.AddIntegerParameter("HingeUnloading", "U", "Hinge Unloading " + ggGHBasic.summarizeEnum(en), GH.Kernel.GH_ParamAccess.item, (int)SAP.SAPHingeUnloading.OriginalStiffness);
            ggGHBasic.setIntParameterWithEnum(pManager[5] as GH.Kernel.Parameters.Param_Integer, en);
            pManager.AddGenericParameter("Mass Source", "M", "Mass Source", GH.Kernel.GH_ParamAccess.item);
            pManager.AddGenericParameter("Stages", "S", "Staged Construction LoadCase Stages", GH.Kernel.GH_ParamAccess.list);
            // Flattens the incoming stage tree, so stages from every branch arrive in one list per
            // solve.
            pManager[7].DataMapping = GH.Kernel.GH_DataMapping.Flatten;
            en = system.Enum.GetNames(typeof(SAP.SAPLoadCaseStagedConstruction.ResultsSaved));
            pManager.AddIntegerParameter("Results Saved", "R", "Result Saved Options: " + ggGHBasic.summarizeEnum(en), GH.Kernel.GH_ParamAccess.item, (int)SAP.SAPLoadCaseStagedConstruction.ResultsSaved.MultipleStep);
            ggGHBasic.setIntParameterWithEnum(pManager[8] as GH.Kernel.Parameters.Param_Integer, en);

            pManager.AddBooleanParameter("Mat Props T Dependent", "T", "Material Properties are time dependent", GH.Kernel.GH_ParamAccess.item, true);

            // Indices 1 to 6 are optional here; stages, Results Saved and the time-dependence flag
            // are not.
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Non Linear Static Load Case", "C", "Non Linear Static Load Case", GH.Kernel.GH_ParamAccess.item);
        }
        protected override void SolveInstance(GH.Kernel.IGH_DataAccess DA)
        {
            string Name = null;
            if (DA.GetData(0, ref Name))
            {
                SAP.SAPGeometricNonLinearity gnl = SAP.SAPGeometricNonLinearity.PDelta;
                int item = 0;
                if (DA.GetData(1, ref item))
                {
                    try { gnl = (SAP.SAPGeometricNonLinearity)item; } catch { }

                    int rs = 0;
                    DA.GetData(8, ref rs);
                    bool matPropsTDep = true;
                    DA.GetData(9, ref matPropsTDep);

                    SAP.SAPLoadCaseNonLinear prev = null;
                    GH_AnalysisCaseNL wrapperAC = null;
                    // There is no fallback to a previous case, so without input 2 prev stays null.
                    if (DA.GetData(2, ref wrapperAC))
                        prev = (SAP.SAPLoadCaseNonLinear)wrapperAC.Value;
                    SAP.SAPNonLinearSolutionOptions solnOption = null;
                    GH_NonLinearSolutionOptions wrapperSol = null;
                    if (DA.GetData(3, ref wrapperSol))
                        solnOption = wrapperSol.Value;

                    SAP.SAPTargetForceOptions targ = null;
                    GH_TargetForceOptions wrapperTarg = null;
                    if (DA.GetData(4, ref wrapperTarg))
                        targ = wrapperTarg.Value;

                    SAP.SAPHingeUnloading hingeUnload = SAP.SAPHingeUnloading.zeroUnload;
                    if (DA.GetData(5, ref item))
                    {
                        try { hingeUnload = (SAP.SAPHingeUnloading)item; } catch { }
                    }

                    GH_MassSource wrapMass = null;
                    SAP.SAPMassSource ms = null;
                    if (DA.GetData(6, ref wrapMass))
                        ms = wrapMass.Value;
                    List<GH_SAPStructStage> inpStages = new List<GH_SAPStructStage>();
                    List<SAP.SAPStage> stages = new List<SAP.SAPStage>();
                    // Unlike the staged component, a failed stage read does not stop the build;
                    // the case is made with an empty stage list.
                    if (DA.GetDataList(7, inpStages))
                        stages = inpStages.ConvertAll(x => x.Value);

                    SAP.SAPLoadCaseStagedConstruction lc = new SAP.SAPLoadCaseStagedConstruction(Name, gnl, prev, solnOption, targ, hingeUnload, ms, stages, (SAP.SAPLoadCaseStagedConstruction.ResultsSaved)rs, matPropsTDep);
                    GH_AnalysisCaseNL wrapper = new GH_AnalysisCaseNL(lc);
                    DA.SetData(0, wrapper);
                    pelnoVan.allocateAnalysisCase(lc);
                    mExistData.Add(lc.ID);
                }
            }
        }
        public override system.Guid ComponentGuid => new system.Guid("e4224285-6925-47b6-a885-8e4f76c95d73");
        protected override Bitmap Icon => Resources.TributoryLoad;
        /// <summary>
        /// Only releases the allocated IDs, because this component has no chaining field to reset.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseAnalysisCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
    /// <summary>
    /// Builds a non-linear static case from load patterns and their scale factors, and requires a
    /// name, the geometric non-linearity value and at least one pattern.
    /// </summary>
    public class fensaNoAnalysisNonLinear : ggGHComp
    {
        public fensaNoAnalysisNonLinear()
            : base(ggGH.mPref + "LoadCaseNonLinearStatic", "ggNLS", "Create NonLineaer Static Load Case", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        {
        }
        public override GH.Kernel.GH_Exposure Exposure => GH.Kernel.GH_Exposure.quarternary;
        protected override void RegisterInputParams(GH.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH.Kernel.GH_ParamAccess.item);
            string[] enGNL = system.Enum.GetNames(typeof(SAP.SAPGeometricNonLinearity));
            pManager.AddIntegerParameter("GeometricNonLinearity", "G", "Geometric Non Linearity " + ggGHBasic.summarizeEnum(enGNL), GH.Kernel.GH_ParamAccess.item, (int)SAP.SAPGeometricNonLinearity.PDelta);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as GH.Kernel.Parameters.Param_Integer, enGNL);
            pManager.AddGenericParameter("Initial Case", "I", "Initial Non Linear Load Case", GH.Kernel.GH_ParamAccess.item);
            pManager.AddBooleanParameter("Previous as Initial", "P", "Use previously generated Non Linear Load Case on this component as initial load case", GH.Kernel.GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Load Application Control", "C", "Load Application Control", GH.Kernel.GH_ParamAccess.item);
            pManager.AddGenericParameter("Solution Contol", "S", "Solution Control", GH.Kernel.GH_ParamAccess.item);
            pManager.AddGenericParameter("Target Force Iteration", "T", "Target Force Iteration", GH.Kernel.GH_ParamAccess.item);
            string[] en = system.Enum.GetNames(typeof(SAP.SAPHingeUnloading));
            pManager.AddIntegerParameter("HingeUnloading", "U", "Hinge Unloading " + ggGHBasic.summarizeEnum(en), GH.Kernel.GH_ParamAccess.item, (int)SAP.SAPHingeUnloading.OriginalStiffness);
            ggGHBasic.setIntParameterWithEnum(pManager[7] as GH.Kernel.Parameters.Param_Integer, en);
            pManager.AddGenericParameter("Mass Source", "M", "Mass Source", GH.Kernel.GH_ParamAccess.item);
            pManager.AddGenericParameter("Struct Load Patterns", "P", "Struct Load Patterns", GH.Kernel.GH_ParamAccess.list);
            // Factors pair with patterns by position; SolveInstance pads or trims them to the
            // pattern count.
            pManager.AddNumberParameter("Load Factors", "F", "Load Case Factors", GH.Kernel.GH_ParamAccess.list);
            pManager.AddGenericParameter("Results Saved Options", "R", "Results Saved Options", GH.Kernel.GH_ParamAccess.item);
            // Optional inputs are the initial case, load application control, solution control,
            // target force, mass source, factors and results-saved options. Hinge unloading and
            // Previous as Initial rely on their defaults instead.
            pManager[2].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[8].Optional = pManager[10].Optional = pManager[11].Optional = true;
        }
        protected override void RegisterOutputParams(GH.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Non Linear Static Load Case", "C", "Non Linear Static Load Case", GH.Kernel.GH_ParamAccess.item);
        }
        protected override void SolveInstance(GH.Kernel.IGH_DataAccess DA)
        {
            string Name = "";
            if (DA.GetData(0, ref Name))
            {
                SAP.SAPGeometricNonLinearity gnl = SAP.SAPGeometricNonLinearity.PDelta;
                int item = 0;
                if (DA.GetData(1, ref item))
                {
                    try { gnl = (SAP.SAPGeometricNonLinearity)item; } catch { }
                    SAP.SAPLoadCaseNonLinear prev = null;
                    GH_AnalysisCaseNL wrapperAC = null;
                    if (DA.GetData(2, ref wrapperAC))
                        prev = (SAP.SAPLoadCaseNonLinear)wrapperAC.Value;
                    bool usePrev = false;
                    // Falls back to the remembered case only when input 2 gave nothing or its
                    // Value was null, and only if P reads true.
                    if (prev == null && DA.GetData(3, ref usePrev) && usePrev == true)
                        prev = mPreviousNonLinear;

                    SAP.SAPFullLoadApplicationControl control = null;
                    GH_FullLoadApplicationControl wrapperFLC = null;
                    if (DA.GetData(4, ref wrapperFLC))
                        control = wrapperFLC.Value;

                    SAP.SAPNonLinearSolutionOptions solnOption = null;
                    GH_NonLinearSolutionOptions wrapperSol = null;
                    if (DA.GetData(5, ref wrapperSol))
                        solnOption = wrapperSol.Value;

                    SAP.SAPTargetForceOptions targ = null;
                    GH_TargetForceOptions wrapperTarg = null;
                    if (DA.GetData(6, ref wrapperTarg))
                        targ = wrapperTarg.Value;

                    SAP.SAPHingeUnloading hingeUnload = SAP.SAPHingeUnloading.zeroUnload;
                    if (DA.GetData(7, ref item))
                    {
                        try { hingeUnload = (SAP.SAPHingeUnloading)item; } catch { }
                    }
                    GH_MassSource wrapMass = null;
                    SAP.SAPMassSource ms = null;
                    if (DA.GetData(8, ref wrapMass))
                        ms = wrapMass.Value;

                    GH_ResultsSavedOptions wrapRes = null;
                    SAP.SAPResultsSavedOptions rso = null;
                    // Read at index 11 and assigned through the object initializer after
                    // construction; it stays null when unconnected.
                    if (DA.GetData(11, ref wrapRes))
                        rso = wrapRes.Value;

                    List<GH.Kernel.Types.GH_Number> modFactorsIn = new List<GH.Kernel.Types.GH_Number>();
                    List<GH_LoadCase> listPatterns = new List<GH_LoadCase>();
                    // The pattern list drives the loop, so without patterns no case is built and
                    // the remembered case is unchanged.
                    if (DA.GetDataList(9, listPatterns))
                    {
                        // A failed factor read leaves modFactorsIn empty, so every pattern then
                        // gets factor 1.
                        DA.GetDataList(10, modFactorsIn);
                        List<SAP.SAPLoadPattern> patterns = new List<SAP.SAPLoadPattern>(listPatterns.Count);
                        List<double> modFactors = new List<double>(listPatterns.Count);
                        // Pads or trims the factors to the pattern count. Patterns A, B, C with
                        // factors 1.5 give 1.5, 1, 1; with factors 2, 3, 4, 5 the 5 is ignored.
                        for (int i = 0; i < listPatterns.Count; i++)
                        {
                            patterns.Add(listPatterns[i].Value);
                            if (i < modFactorsIn.Count)
                                modFactors.Add(modFactorsIn[i].Value);
                            else
                                modFactors.Add(1);
                        }
                        SAP.SAPLoadCaseNonLinear lc = new SAP.SAPLoadCaseNonLinear(Name, gnl, prev, control, solnOption, targ, hingeUnload, ms, patterns, modFactors) { mResultsSaved = rso };
                        // Remembered so a later iteration or solve can use this case through
                        // Previous as Initial.
                        mPreviousNonLinear = lc;
                        GH_AnalysisCaseNL wrapper = new GH_AnalysisCaseNL(lc);
                        DA.SetData(0, wrapper);
                        // Allocation and ID recording pair with the release loop in ClearData.
                        pelnoVan.allocateAnalysisCase(lc);
                        mExistData.Add(lc.ID);
                    }
                }
            }
        }

        /// <summary>
        /// Releases the allocated IDs, clears the list and the base data, then drops the remembered
        /// case. The step order differs from the staged component, but both end with the link set
        /// to null.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseAnalysisCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
            mPreviousNonLinear = null;
        }
        /// <summary>
        /// The last case built here, used for Previous as Initial and reset by ClearData.
        /// </summary>
        SAP.SAPLoadCaseNonLinear mPreviousNonLinear = null;
        /// <summary>
        /// Saved definitions locate the component by this Guid, so it has to stay fixed.
        /// </summary>
        public override system.Guid ComponentGuid => new system.Guid("8bba858a-c04b-4dbd-8a59-1fcdd382ed2a");
        protected override Bitmap Icon => Resources.TributoryLoad;
    }
}
