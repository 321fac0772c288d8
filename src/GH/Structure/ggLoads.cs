/*
 * Grasshopper components that turn canvas inputs into structural load patterns, analysis cases and
 * the applied-load parts those cases are built from, each output wrapped in a goo type. The case
 * and pattern components follow one sequence: read the name first and stop if it is missing, build
 * the object, set it on the output, call pelnoVan's allocate method with it, then add its ID to
 * mExistData. ClearData walks mExistData, releases each ID through the matching pelnoVan method
 * and empties the list, so each recompute starts with no registrations left over from the last.
 * The applied-load components only build values that feed the moving and multi-step cases, and
 * register nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Builds one auto-wind load pattern fixed to the NBCC2005 version, registered as a load case
    /// rather than an analysis case.
    /// </summary>
    public class ggLoadPatternAutoWindNBCC2005 : ggGHComp
    {
        public ggLoadPatternAutoWindNBCC2005() : base(ggGH.mPref + "LoadPatternAutoWindNBCC2005", "ggLPAWNBCC", "Create Load Pattern AutoWind NBCC2005", ggGH.mGHCat, ggGH.mGHSubCat + "Loads") { }
        /// <summary>
        /// Hidden exposure keeps it off the toolbar, while documents that already contain it can
        /// still load it by its Guid.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Exposure", "E", "ExposureFromAreaElements, Rigid Diphragms if false", GH_ParamAccess.item, true);
            // Inputs 2 to 4 have defaults of zero and, per their descriptions, only matter when
            // input 1 is false.
            pManager.AddNumberParameter("DirAngle", "A", "DirAngle This item applies only when ExposureFrom Rigid Diaphragms", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Cpw", "W", "The windward coefficient, Cp. This item applies only when ExposureFrom Rigid Diaphragms", GH_ParamAccess.item, 0.0);
            pManager.AddNumberParameter("Cpl", "L", "The leeward coefficient, Cp. This item applies only when ExposureFrom Rigid Diaphragms", GH_ParamAccess.item, 0.0);
            pManager.AddNumberParameter("TopZ", "T", "It is the global Z-coordinate at the highest level where auto wind loads are applied.", GH_ParamAccess.item);
            pManager.AddNumberParameter("BottomZ", "B", "It is the global Z-coordinate at the lowest level where auto wind loads are applied.", GH_ParamAccess.item);
            pManager.AddNumberParameter("q", "q", "The velocity pressure in kPa", GH_ParamAccess.item);
            pManager.AddNumberParameter("GustFactor", "G", "The gust effect factor", GH_ParamAccess.item);
            pManager.AddNumberParameter("I", "I", "The importance factor.", GH_ParamAccess.item, 1);
            pManager.AddBooleanParameter("UserExposure", "E", "If this item is True, the wind exposure widths are provided by the user. If it is False, the wind exposure widths are calculated by the program from the extents of the diaphragms", GH_ParamAccess.item, false);

            // Indices 5 and 6 are TopZ and BottomZ. They are optional and have no default, so
            // SolveInstance copies them only when data actually arrives.
            pManager[5].Optional = pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("LoadPattern", "P", "Structural Load Pattern", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            // With no name, nothing is built, output or allocated, and mExistData is left as it
            // is.
            if (!DA.GetData(0, ref name))
                return;
            // The pattern is constructed with 0 as its first argument; the ID that is later
            // recorded is read only after allocateLoadCase has run.
            SAPLoadPatternAutoWindNBCC lp = new SAPLoadPatternAutoWindNBCC(0, name, SAPLoadPatternAutoWindNBCC.Version.NBCC2005);
            bool exposureFromAreaElements = true;
            // The return value is ignored here because the input has a default; the local initial
            // value only stands if no data is collected.
            DA.GetData(1, ref exposureFromAreaElements);
            lp.ExposureFromAreaElements = exposureFromAreaElements;
            double dir = 0, cpw = 0, cpl = 0;
            DA.GetData(2, ref dir);
            lp.DirAngle = dir;
            DA.GetData(3, ref cpw);
            lp.Cpw = cpw;
            DA.GetData(4, ref cpl);
            lp.Cpl = cpl;
            // NaN is just the starting value. The properties are assigned only when GetData
            // succeeds, so otherwise TopZ and BottomZ keep whatever the constructor gave them.
            double topZ = double.NaN, botZ = double.NaN;
            if (DA.GetData(5, ref topZ))
                lp.TopZ = topZ;
            if (DA.GetData(6, ref botZ))
                lp.BottomZ = botZ;
            // importance starts at 0, but input 9 defaults to 1, so an unconnected input still
            // yields 1.
            double pressure = 0, gust = 0, importance = 0;
            DA.GetData(7, ref pressure);
            lp.q = pressure;
            DA.GetData(8, ref gust);
            lp.GustFactor = gust;
            DA.GetData(9, ref importance);
            lp.ImportanceFactor = importance;
            bool user = false;
            DA.GetData(10, ref user);
            lp.UserExposure = user;

            GH_LoadCase goo = new GH_LoadCase(lp);
            DA.SetData(0, goo);
            // The ID is added after allocation so that ClearData can release exactly the load
            // cases this instance created; each successful solve adds one entry.
            pelnoVan.allocateLoadCase(lp);
            mExistData.Add(lp.ID);
            return;
        }
        public override Guid ComponentGuid { get { return new Guid("{13DA6F70-6314-441D-AB0D-888225DE31DC}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// Releases through releaseLoadCase, which pairs with allocateLoadCase above, whereas the
        /// analysis-case components use releaseAnalysisCase.
        /// </summary>
        public override void ClearData() { foreach (int id in mExistData) { pelnoVan.releaseLoadCase(id); } mExistData.Clear(); base.ClearData(); }
    }

    /// <summary>
    /// Combines load patterns with scale factors into a static analysis case, with an optional
    /// initial nonlinear case.
    /// </summary>
    public class fensaNoLoadCaseStatic : ggGHComp
    {
        public fensaNoLoadCaseStatic() : base(ggGH.mPref + "LoadCaseStatic", "ggSLC", "Create Static Load Case", ggGH.mGHCat, ggGH.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Struct Load Patterns", "P", "Struct Load Patterns", GH_ParamAccess.list);
            pManager.AddNumberParameter("Load Factors", "F", "Load Pattern scale factors", GH_ParamAccess.list);
            pManager.AddGenericParameter("Initial", "I", "Initial Non-Linear Load Case", GH_ParamAccess.item);
            // Indices 2 and 3 are the factor list and the initial case. With no factors, every
            // pattern gets a factor of 1.
            pManager[2].Optional = pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Static Load Case", "C", "Static Load Case", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (!DA.GetData(0, ref name))
                return;
            List<GH_LoadCase> ghLoadPatterns = new List<GH_LoadCase>();
            // The pattern list is required; if it cannot be collected, nothing is output or
            // allocated.
            if (!DA.GetDataList(1, ghLoadPatterns))
                return;
            List<double> dblFactors = new List<double>();
            DA.GetDataList(2, dblFactors);
            List<SAPLoadPattern> patterns = new List<SAPLoadPattern>(ghLoadPatterns.Count);
            List<double> factors = new List<double>(ghLoadPatterns.Count);
            // Factor i goes with pattern i. Missing factors are padded with 1 and extra ones are
            // dropped. For example, three patterns with factors [1.2, 1.5] give [1.2, 1.5, 1], and
            // two patterns with factors [1, 2, 3] give [1, 2].
            for (int i = 0; i < ghLoadPatterns.Count; i++)
            {
                patterns.Add(ghLoadPatterns[i].Value);
                factors.Add(i < dblFactors.Count ? dblFactors[i] : 1);
            }
            GH_AnalysisCaseNL nlcase = null;
            SAPLoadCaseStatic ls = new SAPLoadCaseStatic(name, patterns, factors);
            // Only the initial case's Name is stored, so the static case refers to it by name and
            // not by object.
            if(DA.GetData(3, ref nlcase))
                    ls.InitialCase = nlcase.Value.Name;
            GH_AnalysisCase goo = new GH_AnalysisCase(ls);
            DA.SetData(0, goo);
            pelnoVan.allocateAnalysisCase(ls);
            mExistData.Add(ls.ID);
        }
        public override Guid ComponentGuid { get { return new Guid("64e061a3-3f98-4fda-afc8-a0a3e578f3fe"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        public override void ClearData() { foreach (int id in mExistData) { pelnoVan.releaseAnalysisCase(id); } mExistData.Clear(); base.ClearData(); }
    }
    /// <summary>
    /// Builds one applied-load entry for a moving load case. It allocates nothing and keeps no IDs,
    /// so it has no ClearData override.
    /// </summary>
    public class fensaNoLoadCaseMovingAppliedLoad : ggGHComp
    {
        public fensaNoLoadCaseMovingAppliedLoad() : base(ggGH.mPref + "LoadCaseMovingAppliedLoad", "ggMLCAL", "Create Applied Load for Moving Load Case", ggGH.mGHCat, ggGH.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Vehicle", "V", "Vehicle", GH_ParamAccess.item);
            pManager.AddGenericParameter("LoadedPaths", "P", "Loaded Paths", GH_ParamAccess.list);
            pManager.AddNumberParameter("Scale Factor", "F", "Scale Factor", GH_ParamAccess.item, 1.0);
            pManager.AddIntegerParameter("Min", "M", "Minimum Loaded Paths", GH_ParamAccess.item, 1);
            // Min and Max share the nickname "M". Both default to 1.
            pManager.AddIntegerParameter("Max", "M", "Maximum Loaded Paths", GH_ParamAccess.item, 1);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("AppliedLoad", "A", "Moving Load Case Applied Load", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Vehicle vehicle = null;
            List<GH_MovingLoadPath> ghPaths = new List<GH_MovingLoadPath>();
            // Both the vehicle and the path list must be collected; otherwise the output is left
            // empty.
            if (DA.GetData(0, ref vehicle) && DA.GetDataList(1, ghPaths))
            {
                double dblFactor = 1;
                // These starting values match the parameter defaults registered above.
                int minPaths = 1, maxPaths = 1;
                DA.GetData(2, ref dblFactor);
                DA.GetData(3, ref minPaths);
                DA.GetData(4, ref maxPaths);
                // ConvertAll unwraps each path goo into its Value, keeping the input order.
                SAPLoadCaseMoving.SAPMovingLoadApplied appliedLoad = new SAPLoadCaseMoving.SAPMovingLoadApplied(vehicle.Value, ghPaths.ConvertAll(x => x.Value), dblFactor, minPaths, maxPaths);
                DA.SetData(0, new GH_MovingLoadCaseAppliedLoad(appliedLoad));
            }
        }
        public override Guid ComponentGuid { get { return new Guid("44861c3c-74f2-4dd7-a8b4-bda4bb1bdb9e"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }
    /// <summary>
    /// Combines applied moving loads with a list of multi-path reduction factors into a moving load
    /// case.
    /// </summary>
    public class fensaNoLoadCaseMoving : ggGHComp
    {
        public fensaNoLoadCaseMoving() : base(ggGH.mPref + "LoadCaseMoving", "ggMLC", "Create Moving Load Case", ggGH.mGHCat, ggGH.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Applied Loads", "A", "Applied Loads Moving", GH_ParamAccess.list);
            // Unlike the static case, the factor list is not marked optional and receives no
            // padding.
            pManager.AddNumberParameter("Scale Factors", "F", "Reduction Multi Path Scale Factors", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("MovingLoadCase", "C", "MovingLoadCase", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (!DA.GetData(0, ref name))
                return;
            List<GH_MovingLoadCaseAppliedLoad> ghLoads = new List<GH_MovingLoadCaseAppliedLoad>();
            List<double> factors = new List<double>();
            // The case is built only when both lists are collected. The factor list is passed
            // through exactly as received, with no matching to the count of applied loads.
            if (DA.GetDataList(1, ghLoads) && DA.GetDataList(2, factors))
            {
                SAPLoadCaseMoving lp = new SAPLoadCaseMoving(name, ghLoads.ConvertAll(x => x.Value), factors);
                GH_AnalysisCase goo = new GH_AnalysisCase(lp);
                DA.SetData(0, goo);
                pelnoVan.allocateAnalysisCase(lp);
                mExistData.Add(lp.ID);
            }
        }
        public override Guid ComponentGuid { get { return new Guid("2d2c590d-d327-4269-9bde-45b13bd04b91"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        public override void ClearData() { foreach (int id in mExistData) { pelnoVan.releaseAnalysisCase(id); } mExistData.Clear(); base.ClearData(); }
    }
    /// <summary>
    /// Builds a multi-step static case from applied-load entries made by
    /// fensaNoMultiStepStaticLoadApplied, with an optional initial nonlinear case.
    /// </summary>
    public class fensaNoLoadCaseMultiStepStatic : ggGHComp
    {
        public fensaNoLoadCaseMultiStepStatic() : base(ggGH.mPref + "LoadCaseMultiStepStatic", "ggMSSLC", "Create Multi Step Static Load Case", ggGH.mGHCat, ggGH.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Applied Loads", "A", "Applied Loads Multi Step Static", GH_ParamAccess.list);
            pManager.AddGenericParameter("Initial", "I", "Initial Non-Linear Load Case", GH_ParamAccess.item);
            pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("MultiStepStaticLoadCase", "C", "MultiStepStaticLoadCase", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (!DA.GetData(0, ref name))
                return;
            List<GH_PatternAndFactorMultiStep> ghLoads = new List<GH_PatternAndFactorMultiStep>();
            // A missing applied-load list leaves the output empty and registers nothing.
            if (DA.GetDataList(1, ghLoads))
            {
                GH_AnalysisCaseNL init = null;
                SAPLoadCaseMultiStepStatic lp = new SAPLoadCaseMultiStepStatic(name, ghLoads.ConvertAll(x => x.Value));
                // As in the static case, the initial case is stored only by its Name.
                if(DA.GetData(2, ref init))
                    lp.InitialCase = init.Value.Name;
                GH_AnalysisCase goo = new GH_AnalysisCase(lp);
                DA.SetData(0, goo);
                pelnoVan.allocateAnalysisCase(lp);
                mExistData.Add(lp.ID);
            }
        }
        public override Guid ComponentGuid { get { return new Guid("2f67ab2a-ead2-4edf-88a0-f793565be455"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        public override void ClearData() { foreach (int id in mExistData) { pelnoVan.releaseAnalysisCase(id); } mExistData.Clear(); base.ClearData(); }
    }
    /// <summary>
    /// Builds one pattern-plus-factor entry with a step range and extrapolation setting, which the
    /// multi-step static case consumes. Nothing is allocated here.
    /// </summary>
    public class fensaNoMultiStepStaticLoadApplied : ggGHComp
    {
        public fensaNoMultiStepStaticLoadApplied() : base(ggGH.mPref + "LoadAppliedMultiStepStatic", "ggLAMSS", "Create Load Applied for Multi Step Static Load Case", ggGH.mGHCat, ggGH.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Struct Load Pattern", "P", "Load Patterns", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load Factor", "F", "Load Pattern scale factor", GH_ParamAccess.item, 1.0);
            // First and Last Step have no defaults and are optional, so when they are absent
            // GetData fails and the code falls back to -1.
            pManager.AddIntegerParameter("First Step", "F", "First Step (all if not provided or negative)", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Last Step", "L", "Last Step", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Start Step", "S", "Start Step", GH_ParamAccess.item, 1);
            // The enum's member names supply both the description text and the named values of the
            // integer input at index 5.
            string[] names = Enum.GetNames(typeof(PatternAndFactorMultiStep.Extrapolate));
            pManager.AddIntegerParameter("Extrapolate", "E", "Extrapolate " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, names);

            pManager[2].Optional = pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("AppliedLoad", "A", "Applied Load for Static Load Case", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_LoadCase ghLoad = null;
            if (!DA.GetData(0, ref ghLoad))
                return;
            double factor = 1;
            // The input has a default of 1, so this fallback only applies if collection fails.
            if (!DA.GetData(1, ref factor))
                factor = 1;
            int start = -1, end = -1, extrapStep = -1;
            // A missing first step becomes -1, which the input description treats as meaning all
            // steps.
            if (!DA.GetData(2, ref start))
                start = -1;
            // The last step is kept only when it was supplied and the first step is not negative.
            // For example, first 2 and last 5 give 2 and 5; first absent and last 5 give -1 and
            // -1; first 3 and last absent give 3 and -1.
            if (!DA.GetData(3, ref end) || start < 0)
                end = -1;
            // extrapStep starts at -1, but input 4 defaults to 1, so an unconnected input yields
            // 1.
            DA.GetData(4, ref extrapStep);
            PatternAndFactorMultiStep.Extrapolate extrap = PatternAndFactorMultiStep.Extrapolate.None;
            int input = 0;
            // If no integer arrives, extrapolation stays None; otherwise the integer is cast to
            // the enum.
            if (DA.GetData(5, ref input))
            {
                try { extrap = (PatternAndFactorMultiStep.Extrapolate)input; }
                catch { }
            }
            // The entry holds the pattern's ID taken from the goo, not the pattern object itself.
            GH_PatternAndFactorMultiStep ghMSSLoad = new GH_PatternAndFactorMultiStep(new PatternAndFactorMultiStep(ghLoad.ID, factor, start, end, extrapStep, extrap));
            DA.SetData(0, ghMSSLoad);
        }
        public override Guid ComponentGuid { get { return new Guid("fd641e90-e478-4970-8353-84128b2e9e85"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }
    /// <summary>
    /// This is the earlier static-case component, without the initial-case input. It is hidden but
    /// keeps its own Guid, so that definitions saved with it still load. It shares its name and
    /// nickname with fensaNoLoadCaseStatic.
    /// </summary>
    public class fensaNoLoadCaseStatic_OBSOLETE : ggGHComp
    {
        public fensaNoLoadCaseStatic_OBSOLETE() : base(ggGH.mPref + "LoadCaseStatic", "ggSLC", "Create Static Load Case", ggGH.mGHCat, ggGH.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Struct Load Patterns", "P", "Struct Load Patterns", GH_ParamAccess.list);
            // Factors are optional here as well, and are paired with patterns in the loop below.
            pManager.AddNumberParameter("Load Factors", "F", "Load Case Factors", GH_ParamAccess.list);
            pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Static Load Case", "C", "Static Load Case", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (!DA.GetData(0, ref name))
                return;
            List<GH_LoadCase> ghLoadPatterns = new List<GH_LoadCase>();
            if (!DA.GetDataList(1, ghLoadPatterns))
                return;
            List<double> dblFactorsIn = new List<double>();
            DA.GetDataList(2, dblFactorsIn);
            List<SAPLoadPattern> patterns = new List<SAPLoadPattern>(ghLoadPatterns.Count);
            List<double> factors = new List<double>(ghLoadPatterns.Count);
            for (int i = 0; i < ghLoadPatterns.Count; i++)
            {
                patterns.Add(ghLoadPatterns[i].Value);
                // Factors are padded with 1 and trimmed to the pattern count, the same as in
                // fensaNoLoadCaseStatic.
                factors.Add(i < dblFactorsIn.Count ? dblFactorsIn[i] : 1);
            }
            // No initial case is set on this path, because this component has no input for one.
            SAPLoadCase ls = new SAPLoadCaseStatic(name, patterns, factors);
            GH_AnalysisCase goo = new GH_AnalysisCase(ls);
            DA.SetData(0, goo);
            pelnoVan.allocateAnalysisCase(ls);
            mExistData.Add(ls.ID);
        }
        public override Guid ComponentGuid { get { return new Guid("{860f994e-91cf-4e5d-8c33-9c73cc122ac2}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// Releases each recorded ID as an analysis case, the same as the current static component
        /// does.
        /// </summary>
        public override void ClearData() { foreach (int id in mExistData) { pelnoVan.releaseAnalysisCase(id); } mExistData.Clear(); base.ClearData(); }
    }

    /// <summary>
    /// Creates a hyperstatic case that refers to an existing linear static case by name.
    /// </summary>
    public class fensaNoLoadCaseHyperStatic : ggGHComp
    {
        public fensaNoLoadCaseHyperStatic() : base(ggGH.mPref + "LoadCaseHyperStatic", "ggSLHC", "Create Hyper Static Load Case", ggGH.mGHCat, ggGH.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            // This input is generic, so any analysis case can be connected; the type is checked in
            // SolveInstance.
            pManager.AddGenericParameter("Base Case", "P", "Linear Static Base Case", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Load Case", "C", "Hyper Static Load Case", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (!DA.GetData(0, ref name))
                return;
            GH_AnalysisCase ghBase = null;
            // If the base case is missing, the component returns silently with no message and no
            // output.
            if (DA.GetData(1, ref ghBase))
            {
                // The as cast gives null for any case that is not a SAPLoadCaseStatic; that case
                // is reported as an error and nothing is built.
                SAPLoadCaseStatic loadBase = ghBase.Value as SAPLoadCaseStatic;
                if(loadBase == null)
                {
                    this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Base case not identifed as linear static");
                    return;
                }
                // Only the base case's Name is passed on, so the hyperstatic case depends on that
                // name staying the same.
                SAPLoadCaseHyperStatic ls = new SAPLoadCaseHyperStatic(name, loadBase.Name);
                GH_AnalysisCase goo = new GH_AnalysisCase(ls);
                DA.SetData(0, goo);
                pelnoVan.allocateAnalysisCase(ls);
                mExistData.Add(ls.ID);
            }
        }
        public override Guid ComponentGuid { get { return new Guid("c77d4cca-f11f-4bca-853b-6e4d06415664"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// This index loop has the same effect as the foreach used in the other ClearData
        /// overrides.
        /// </summary>
        public override void ClearData() { for (int i = 0; i < mExistData.Count; i++) pelnoVan.releaseAnalysisCase(mExistData[i]); mExistData.Clear(); base.ClearData(); }
    }
}
