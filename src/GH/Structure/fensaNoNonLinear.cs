/*
 * Three hidden Grasshopper components build nonlinear load cases for the structural model from
 * their inputs: two build nonlinear static cases and one builds a staged-construction case. Each
 * SolveInstance reads the required inputs first and returns with no output if any of them is
 * absent. It fills optional settings with null when they are not supplied, builds the case object,
 * wraps it in a GH_AnalysisCaseNL for output, and registers it through
 * pelnoVan.allocateAnalysisCase. Each created case ID is kept in mExistData so that ClearData can
 * release every registered case before the next solution.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Rhino;
using Rhino.Runtime.InteropServices;
using Rhino.DocObjects;
using Rhino.Geometry;

using ZenviNia;
using ZenviNia.Structure.SAP;
using ZenviNia.GH;

namespace ZenviNia.GH.Structure
{ 
    /// <summary>
    /// Builds a nonlinear static load case from goo-typed inputs. Geometric nonlinearity and hinge
    /// unloading arrive as custom parameter types, each with persistent default data.
    /// </summary>
    public  class fensaNoAnalysisNonLinear_OBSOLETE : ggGHComp
    {
        public fensaNoAnalysisNonLinear_OBSOLETE()
          : base(ggGH.mPref + "LoadCaseNonLinearStatic", "ggNLS", "Create NonLinear Static Load Case", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        {
        }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, but definitions that already
        /// contain it still load it through ComponentGuid.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// Input order defines the indices used in SolveInstance: 0 name, 1 geometric nonlinearity,
        /// 2 initial case, 3 load application control, 4 solution control, 5 target force, 6 hinge
        /// unloading, 7 mass source, 8 load patterns, 9 factors, 10 results options.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
          
            // Persistent data on this parameter gives it a default value, so index 1 yields data
            // even when nothing is wired in.
            ParamGeometricNonLinearity nLinearity = new ParamGeometricNonLinearity();
            nLinearity.SetPersistentData(new GH_GeometricNonLinearity());
            pManager.AddParameter(nLinearity, "GeometricNonLinearity", "G", "Geometric Non Linearity", GH_ParamAccess.item);
            pManager.AddGenericParameter("Initial Case", "I", "Initial Non Linear Load Case", GH_ParamAccess.item);
            pManager.AddGenericParameter("Load Application Control", "C", "Load Application Control", GH_ParamAccess.item);
            pManager.AddGenericParameter("Solution Contol", "S", "Solution Control", GH_ParamAccess.item);
            pManager.AddGenericParameter("Target Force Iteration", "T", "Target Force Iteration", GH_ParamAccess.item);

            // Added without a name or access argument, so this parameter's own name and nickname
            // are used; its persistent data supplies a default for index 6.
            ParamHingeUnloading hingeUnload = new ParamHingeUnloading();
            hingeUnload.SetPersistentData(new GH_HingeUnloading());
            pManager.AddParameter(hingeUnload);
            pManager.AddGenericParameter("Mass Source", "M", "Mass Source", GH_ParamAccess.item);
            pManager.AddGenericParameter("Struct Load Patterns", "P", "Struct Load Patterns", GH_ParamAccess.list);
            pManager.AddNumberParameter("Load Factors", "F", "Load Case Factors", GH_ParamAccess.list);
            pManager.AddGenericParameter("Results Saved Options", "R", "Results Saved Options", GH_ParamAccess.item);

            // Indices 0, 1, 6 and 8 stay required. Indices 1 and 6 carry persistent defaults, so
            // in practice only the name and the load pattern list must be wired.
            pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[7].Optional = pManager[9].Optional = pManager[10].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Non Linear Static Load Case", "C", "Non Linear Static Load Case", GH_ParamAccess.item);
        }
        /// <summary>
        /// Inputs are read in nested order: name, then geometric nonlinearity, then the load
        /// pattern list. A case is created only when all three are present, and a case is allocated
        /// only when one is output.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_String gh_Name = null;
            if (DA.GetData(0, ref gh_Name))
            {
                GH_GeometricNonLinearity gh_GeoNonLinearity = null;
                if (DA.GetData(1, ref gh_GeoNonLinearity))
                {
                    SAPLoadCaseNonLinear ghInitialCase = null;
                    GH_AnalysisCaseNL gh_initCase = null;
                    // The as-cast leaves the initial case null when the incoming case is not an
                    // SAPLoadCaseNonLinear, so other case types are passed on as if no initial
                    // case were given.
                    if (DA.GetData(2, ref gh_initCase))
                        ghInitialCase = gh_initCase.Value as SAPLoadCaseNonLinear;

                    SAPFullLoadApplicationControl ghAppliedControl = null;
                    GH_FullLoadApplicationControl gh_appLoadControl = null;
                    if (DA.GetData(3, ref gh_appLoadControl))
                        ghAppliedControl = gh_appLoadControl.Value;

                    SAPNonLinearSolutionOptions ghSolutionControl = null;
                    GH_NonLinearSolutionOptions gh_SolutionControl = null;
                    if (DA.GetData(4, ref gh_SolutionControl))
                        ghSolutionControl = gh_SolutionControl.Value;

                    SAPTargetForceOptions ghTargetForce = null;
                    GH_TargetForceOptions gh_TargetForce = null;
                    if (DA.GetData(5, ref gh_TargetForce))
                        ghTargetForce = gh_TargetForce.Value;

                    GH_HingeUnloading gh_Hu = null;
                    // The return value is ignored here. The hinge unloading value depends on the
                    // persistent default set in RegisterInputParams.
                    DA.GetData(6, ref gh_Hu);

                    GH_MassSource gh_massSource = null;
                    SAPMassSource ghMassSource = null;
                    if (DA.GetData(7, ref gh_massSource))
                        ghMassSource = gh_massSource.Value;

                    GH_ResultsSavedOptions gh_resultsOptions = null;
                    SAPResultsSavedOptions ghResultsOptions = null;
                    if (DA.GetData(10, ref gh_resultsOptions))
                        ghResultsOptions = gh_resultsOptions.Value;

                    List<GH_Number> gh_LoadPatterns_Factors = new List<GH_Number>();
                    List<GH_LoadCase> gh_loadPatternsList = new List<GH_LoadCase>();
                    // Load patterns gate case creation. With no patterns nothing is output and
                    // nothing is allocated.
                    if(DA.GetDataList(8, gh_loadPatternsList))
                    {
                        // Factors pair with patterns by position.
                        DA.GetDataList(9, gh_LoadPatterns_Factors);
                        List<SAPLoadPattern> ghLoadPatterns = new List<SAPLoadPattern>(gh_loadPatternsList.Count);
                        List<double> load_Factors = new List<double>(gh_loadPatternsList.Count);
                        // Each pattern without a matching factor gets 1, and factors beyond the
                        // pattern count are ignored. For example, patterns [A, B, C] with factors
                        // [1.2] give factors [1.2, 1, 1].
                        for (int i = 0; i < gh_loadPatternsList.Count; i++)
                        {
                            ghLoadPatterns.Add(gh_loadPatternsList[i].Value);
                            if (i < gh_LoadPatterns_Factors.Count)
                                load_Factors.Add(gh_LoadPatterns_Factors[i].Value);
                            else
                                load_Factors.Add(1);
                        }

                        // Results-saved options are set through the initializer rather than the
                        // constructor, and they stay null when index 10 is empty.
                        SAPLoadCaseNonLinear sapLoadCase = new SAPLoadCaseNonLinear(gh_Name.Value, gh_GeoNonLinearity.Value, ghInitialCase,
                              ghAppliedControl, ghSolutionControl, ghTargetForce, gh_Hu.Value, ghMassSource, ghLoadPatterns, load_Factors) { mResultsSaved = ghResultsOptions };
                        GH_AnalysisCaseNL result = new GH_AnalysisCaseNL(sapLoadCase);
                        DA.SetData(0, result);
                        // Registration follows output. The ID is recorded so that ClearData can
                        // release this case when the component's data is cleared.
                        pelnoVan.allocateAnalysisCase(sapLoadCase);
                        mExistData.Add(sapLoadCase.ID);
                    }
                }
            }
        }
        /// <summary>
        /// Releases every case this component registered since the last clear, then empties the
        /// list. This keeps registrations from accumulating across recomputes. The base ClearData
        /// is called last.
        /// </summary>
        public override void ClearData()
        {
            for(int i=0; i<mExistData.Count; i++)
            {
                pelnoVan.releaseAnalysisCase(mExistData[i]);
            }
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// A fixed GUID lets saved definitions resolve to this component, so it must not change.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{5CD6B838-C29F-4D23-AF72-F768F0A4DD98}"); } }
        protected override Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
    }
    /// <summary>
    /// Builds a staged-construction nonlinear load case from a list of stages. There is no load
    /// application control or load factor input. The results-saved mode comes as an enum integer,
    /// and there is a time-dependent material flag.
    /// </summary>
    public class fensaNoAnalysisNonLinearStaged_OBSOLETE : ggGHComp
    {
        public fensaNoAnalysisNonLinearStaged_OBSOLETE()
          : base(ggGH.mPref + "LoadCaseNonLinearStaged", "ggNLSt", "Create NonLinear Staged Construction Load Case. Works with SAP2000 V19 and above.", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// Input indices: 0 name, 1 geometric nonlinearity, 2 initial case, 3 solution control, 4
        /// target force, 5 hinge unloading, 6 mass source, 7 stages, 8 results-saved integer, 9
        /// time-dependent flag.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            ParamGeometricNonLinearity nLinearity = new ParamGeometricNonLinearity();
            nLinearity.SetPersistentData(new GH_GeometricNonLinearity());
            pManager.AddParameter(nLinearity, "GeometricNonLinearity", "G", "Geometric Non Linearity", GH_ParamAccess.item);
            pManager.AddGenericParameter("Initial Case", "I", "Initial Non Linear Load Case", GH_ParamAccess.item);
            pManager.AddGenericParameter("Solution Contol", "S", "Solution Control", GH_ParamAccess.item);
            pManager.AddGenericParameter("Target Force Iteration", "T", "Target Force Iteration", GH_ParamAccess.item);
            ParamHingeUnloading hingeUnload = new ParamHingeUnloading();
            hingeUnload.SetPersistentData(new GH_HingeUnloading());
            pManager.AddParameter(hingeUnload);
            pManager.AddGenericParameter("Mass Source", "M", "Mass Source", GH_ParamAccess.item);
            pManager.AddGenericParameter("Stages", "S", "Staged Construction LoadCase Stages", GH_ParamAccess.list);
            // Graft mapping places each item arriving at the stages input on its own branch before
            // the list is collected.
            pManager[7].DataMapping = GH_DataMapping.Graft;
            string[] options = Enum.GetNames(typeof(SAPLoadCaseStagedConstruction.ResultsSaved));
            // The default EndOfEachStage is stored as its integer value. SolveInstance casts it
            // back to the enum.
            pManager.AddIntegerParameter("Results Saved", "R", "Result Saved Options: " + ggGHBasic.summarizeEnum(options), GH_ParamAccess.item, (int)SAPLoadCaseStagedConstruction.ResultsSaved.EndOfEachStage);
            // Index 8 is the results-saved integer just added. The enum names give its value list.
            ggGHBasic.setIntParameterWithEnum(pManager[8] as Param_Integer, options);
            pManager.AddBooleanParameter("Mat Props T Dependent", "T", "Material Properties are time dependent", GH_ParamAccess.item, true);
            // Indices 0 and 7 are required. Indices 8 and 9 have defaults, and 1 and 5 have
            // persistent data.
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;

        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Non Linear Static Load Case", "C", "Non Linear Static Load Case", GH_ParamAccess.item);
        }
        /// <summary>
        /// Same gating as the static component, except that the stage list at index 7 replaces the
        /// load patterns as the final condition for creating a case.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_String gh_Name = null;
            if (DA.GetData(0, ref gh_Name))
            {
                GH_GeometricNonLinearity gh_GeoNonLinearity = null;
                if (DA.GetData(1, ref gh_GeoNonLinearity))
                {
                    // riLc starts at 0, which is used if index 8 yields nothing. Normally the
                    // parameter's default EndOfEachStage is read instead.
                    int riLc = 0;
                    GH_AnalysisCaseNL gh_initCase = null;
                    SAPLoadCaseNonLinear ghInitialCase = null;
                    if (DA.GetData(2, ref gh_initCase))
                        ghInitialCase = gh_initCase.Value as SAPLoadCaseNonLinear;
                    GH_NonLinearSolutionOptions gh_SolutionControl = null;
                    SAPNonLinearSolutionOptions ghSolutionControl = null;
                    if (DA.GetData(3, ref gh_SolutionControl))
                        ghSolutionControl = gh_SolutionControl.Value;
                    GH_TargetForceOptions gh_TargetForce = null;
                    SAPTargetForceOptions ghTargetForce = null;
                    if (DA.GetData(4, ref gh_TargetForce))
                        ghTargetForce = gh_TargetForce.Value;
                    GH_HingeUnloading gh_Hu = null;
                    // As in the static component, the unloading value comes from the parameter's
                    // persistent default when nothing is connected.
                    DA.GetData(5, ref gh_Hu);
                    GH_MassSource gh_massSource = null;
                    SAPMassSource ghMassSource = null;
                    if (DA.GetData(6, ref gh_massSource))
                        ghMassSource = gh_massSource.Value;
                    List<GH_SAPStructStage> gh_Stages = new List<GH_SAPStructStage>();
                    // Both scalar options are read before the stage list. rb keeps true, matching
                    // the parameter default, if index 9 yields nothing.
                    DA.GetData(8, ref riLc);
                    bool rb = true;
                    DA.GetData(9, ref rb);
                    if (DA.GetDataList(7, gh_Stages))
                    {
                        List<SAPStage> ghLoadPatterns = new List<SAPStage>();
                        // The stages are unwrapped in order, so the case receives them in the
                        // order they arrived at the input.
                        ghLoadPatterns = gh_Stages.ConvertAll(x => {return x.Value;});

                        SAPLoadCaseStagedConstruction sapLoadCase = new SAPLoadCaseStagedConstruction(gh_Name.Value, gh_GeoNonLinearity.Value, ghInitialCase,
                              ghSolutionControl, ghTargetForce, gh_Hu.Value, ghMassSource, ghLoadPatterns, (SAPLoadCaseStagedConstruction.ResultsSaved)riLc, rb);
                        GH_AnalysisCaseNL result = new GH_AnalysisCaseNL(sapLoadCase);
                        DA.SetData(0, result);
                        // The case is registered and its ID recorded, exactly as in the static
                        // component. ClearData below releases it.
                        pelnoVan.allocateAnalysisCase(sapLoadCase);
                        mExistData.Add(sapLoadCase.ID);
                    }
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{025543A7-3DC3-45F3-AB93-921CA12A9F46}"); } }
        protected override Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// Releases each registered staged case, then clears the ID list and calls the base method,
        /// in the same order as the other components.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
            {
                pelnoVan.releaseAnalysisCase(mExistData[i]);
            }
            mExistData.Clear();
            base.ClearData();
        }
    }
    /// <summary>
    /// Builds a nonlinear static load case like the first component. Here geometric nonlinearity
    /// and hinge unloading are plain integers mapped onto their enums, not custom parameter types.
    /// It shares the first component's name and nickname but has its own GUID.
    /// </summary>
    public class fensaNoAnalysisNonLinear2_OBSOLETE : ggGHComp
    {
        public fensaNoAnalysisNonLinear2_OBSOLETE()
          : base(ggGH.mPref + "LoadCaseNonLinearStatic", "ggNLS", "Create NonLineaer Static Load Case", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// Indices match the first component: 1 is the geometric nonlinearity integer, defaulting
        /// to PDelta, and 6 is the hinge unloading integer, defaulting to Unloadx.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            string[] options = Enum.GetNames(typeof(SAPGeometricNonLinearity));
            pManager.AddIntegerParameter("GeometricNonLinearity", "G", "Geometric Non Linearity " + ggGHBasic.summarizeEnum(options), GH_ParamAccess.item, (int)SAPGeometricNonLinearity.PDelta);
            // Index 1 is the geometric-nonlinearity integer just added. Its value list is built
            // from the enum names.
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, options);
            pManager.AddGenericParameter("Initial Case", "I", "Initial Non Linear Load Case", GH_ParamAccess.item);
            pManager.AddGenericParameter("Load Application Control", "C", "Load Application Control", GH_ParamAccess.item);
            pManager.AddGenericParameter("Solution Contol", "S", "Solution Control", GH_ParamAccess.item);
            pManager.AddGenericParameter("Target Force Iteration", "T", "Target Force Iteration", GH_ParamAccess.item);

            options = Enum.GetNames(typeof(SAPHingeUnloading));
            pManager.AddIntegerParameter("HingeUnloading", "U", "Hinge Unloading " + ggGHBasic.summarizeEnum(options), GH_ParamAccess.item, (int)SAPHingeUnloading.Unloadx);
            // Index 6 is the hinge-unloading integer.
            ggGHBasic.setIntParameterWithEnum(pManager[6] as Param_Integer, options);
            pManager.AddGenericParameter("Mass Source", "M", "Mass Source", GH_ParamAccess.item);
            pManager.AddGenericParameter("Struct Load Patterns", "P", "Struct Load Patterns", GH_ParamAccess.list);
            pManager.AddNumberParameter("Load Factors", "F", "Load Case Factors", GH_ParamAccess.list);
            pManager.AddGenericParameter("Results Saved Options", "R", "Results Saved Options", GH_ParamAccess.item);

            // The optional set is the same as in the first component. Indices 1 and 6 have
            // defaults, so only the name and load patterns must be wired.
            pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[7].Optional = pManager[9].Optional = pManager[10].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Non Linear Static Load Case", "C", "Non Linear Static Load Case", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sName = "";
            // The name is read as a plain string rather than as GH_String goo, and it is passed
            // straight to the constructor.
            if (DA.GetData(0, ref sName))
            {
                SAPGeometricNonLinearity geoNonLinear = SAPGeometricNonLinearity.PDelta;
                int riLc = 0; 
                // Index 1 has a default value, so this branch is normally entered. geoNonLinear
                // keeps PDelta only until the cast replaces it.
                if (DA.GetData(1, ref riLc))
                {
                    // A cast from int to enum does not throw in C#, so the catch is never reached.
                    // Any integer, including one outside the named values, becomes the enum value.
                    try { geoNonLinear = (SAPGeometricNonLinearity)riLc; }
                    catch { }

                    SAPLoadCaseNonLinear ghInitialCase = null;
                    GH_AnalysisCaseNL gh_initCase = null;
                    if (DA.GetData(2, ref gh_initCase))
                        ghInitialCase = gh_initCase.Value as SAPLoadCaseNonLinear;

                    SAPFullLoadApplicationControl ghAppliedControl = null;
                    GH_FullLoadApplicationControl gh_appLoadControl = null;
                    if (DA.GetData(3, ref gh_appLoadControl))
                        ghAppliedControl = gh_appLoadControl.Value;

                    SAPNonLinearSolutionOptions ghSolutionControl = null;
                    GH_NonLinearSolutionOptions gh_SolutionControl = null;
                    if (DA.GetData(4, ref gh_SolutionControl))
                        ghSolutionControl = gh_SolutionControl.Value;

                    SAPTargetForceOptions ghTargetForce = null;
                    GH_TargetForceOptions gh_TargetForce = null;
                    if (DA.GetData(5, ref gh_TargetForce))
                        ghTargetForce = gh_TargetForce.Value;

                    SAPHingeUnloading hu = SAPHingeUnloading.LoadCaseInitial;
                    // riLc is reused. Its earlier geometric value is overwritten here, so hu falls
                    // back to LoadCaseInitial only when index 6 yields no data.
                    if (DA.GetData(6, ref riLc))
                    {
                        try { hu = (SAPHingeUnloading)riLc; }
                        catch { }
                    }
                    GH_MassSource gh_massSource = null;
                    SAPMassSource ghMassSource = null;
                    if (DA.GetData(7, ref gh_massSource))
                        ghMassSource = gh_massSource.Value;

                    GH_ResultsSavedOptions gh_resultsOptions = null;
                    SAPResultsSavedOptions ghResultsOptions = null;
                    if (DA.GetData(10, ref gh_resultsOptions))
                        ghResultsOptions = gh_resultsOptions.Value;

                    List<GH_Number> gh_LoadPatterns_Factors = new List<GH_Number>();
                    List<GH_LoadCase> gh_loadPatternsList = new List<GH_LoadCase>();
                    if (DA.GetDataList(8, gh_loadPatternsList))
                    {
                        DA.GetDataList(9, gh_LoadPatterns_Factors);
                        List<SAPLoadPattern> ghLoadPatterns = new List<SAPLoadPattern>(gh_loadPatternsList.Count);
                        List<double> load_Factors = new List<double>(gh_loadPatternsList.Count);
                        // Factors pair with patterns by position. Missing factors default to 1 and
                        // extra factors are dropped. For example, two patterns with factors [0.9,
                        // 1.1, 2] give [0.9, 1.1].
                        for (int i = 0; i < gh_loadPatternsList.Count; i++)
                        {
                            ghLoadPatterns.Add(gh_loadPatternsList[i].Value);
                            if (i < gh_LoadPatterns_Factors.Count)
                                load_Factors.Add(gh_LoadPatterns_Factors[i].Value);
                            else
                                load_Factors.Add(1);
                        }

                        SAPLoadCaseNonLinear sapLoadCase = new SAPLoadCaseNonLinear(sName, geoNonLinear, ghInitialCase,
                              ghAppliedControl, ghSolutionControl, ghTargetForce, hu, ghMassSource, ghLoadPatterns, load_Factors) { mResultsSaved = ghResultsOptions };
                        GH_AnalysisCaseNL result = new GH_AnalysisCaseNL(sapLoadCase);
                        DA.SetData(0, result);
                        // The case is registered after it is output. Its ID goes into mExistData
                        // for ClearData to release later.
                        pelnoVan.allocateAnalysisCase(sapLoadCase);
                        mExistData.Add(sapLoadCase.ID);
                    }
                }
            }
        }
        /// <summary>
        /// Releases each case this instance registered, empties the ID list, and then defers to the
        /// base ClearData.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
            {
                pelnoVan.releaseAnalysisCase(mExistData[i]);
            }
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// A fixed GUID distinct from the first component's lets saved definitions tell the two
        /// same-named components apart.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("26b27a47-3388-4bb8-ad3a-006a16279e9a"); } }
        protected override Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
    }
}
