/*
 * Rebuilds the load cases, load combinations and applied loads of the model open behind SapObject
 * as objects in AnalysisData. ImportLoadCases asks the API for every case name, branches on each
 * case's reported type and reads that type's settings before adding a case object with the next
 * free index. ImportLoadCombinations links each combination to case and combination objects found
 * by name, so it can find only cases that are already in AnalysisData.loadCases. ImportLoads reads
 * point, area, frame distributed, frame point and frame temperature loads for the group named ALL
 * and rescales them with the supplied ScaleFactors. All three methods look load patterns up by
 * name in AnalysisData.loadPatterns.
 */
namespace ZenviNia.Structure
{
    using ZenviNia.Structure.SAP;
    using ZenviNia.Structure.StructLoads;
    using Rhino.Geometry;
    using SAP2000v1;
    using System;
    using System.Collections.Generic;
    using static ggBasic;
    public partial class StructureAnalysisModel : StructureModel
    {

        /// <summary>
        /// Adds one case object per case to AnalysisData.loadCases, in the order the API lists
        /// their names, and gives each one the passed status. Initial and modal cases are looked up
        /// by name at the moment a case is built, so a reference can match only cases added before
        /// it.
        /// </summary>
        private bool ImportLoadCases(ScaleFactors scale, StructObj.STATUS status)
        {
            // Placeholder array: GetNameList replaces it through the ref argument with an array
            // holding one name per case.
            string[] loadCaseNames = new string[1];
            int numberLoadCases = 0;
            string loadCaseName = "";

            // A nonzero return skips the whole loop, and the method still reaches the final return
            // true.
            int ret = SapObject.SapModel.LoadCases.GetNameList(ref numberLoadCases, ref loadCaseNames);
            if (ret == 0)
            {
                for (int i = 0; i < numberLoadCases; i++)
                {
                    loadCaseName = (string)loadCaseNames.GetValue(i);
                    // Each case is read inside its own try block, so an exception while reading
                    // one case loses only that case; the empty catch lets the loop go on with the
                    // next name.
                    try
                    {
                        eLoadCaseType loadCaseType = 0;
                        int type = 0;
                        // The enum result picks the branch below; the integer type is only looked
                        // at for modal cases, where a value of 2 selects the Ritz path.
                        SapObject.SapModel.LoadCases.GetTypeOAPI(loadCaseName, ref loadCaseType, ref type);

                        int numberLoadPatterns = 0;
                        // Zero-length arrays: each GetLoads call below replaces them through its
                        // ref arguments.
                        string[] loadTypes = new string[0];
                        string[] loadNames = new string[0];
                        double[] scaleFactors = new double[0];

                        List<SAPLoadPattern> load_patterns = new List<SAPLoadPattern>();
                        List<double> scaleFactors1 = new List<double>();
                        if (loadCaseType == eLoadCaseType.LinearStatic)
                        {
                            SapObject.SapModel.LoadCases.StaticLinear.GetLoads(loadCaseName, ref numberLoadPatterns, ref loadTypes, ref loadNames, ref scaleFactors);

                            load_patterns = new List<SAPLoadPattern>();
                            scaleFactors1 = new List<double>();
                            // Runs over loadNames.Length and skips null names. Each pattern and
                            // its factor are appended together, so the two lists stay aligned by
                            // position: names [A, null, B] with factors [1.2, 0, 1.6] give
                            // patterns [A, B] with factors [1.2, 1.6].
                            for (int j = 0; j < loadNames.Length; j++)
                            {
                                if (loadNames[j] != null)
                                {
                                    load_patterns.Add(AnalysisData.loadPatterns.getByName(loadNames[j]));
                                    scaleFactors1.Add(scaleFactors[j]);
                                }
                            }
                            SAPLoadCase nm = new SAPLoadCaseStatic(loadCaseName, load_patterns, scaleFactors1);
                            // The index comes from nextIndex(1), and the case is added right away,
                            // so the next case in the loop draws a fresh index.
                            nm.Index = AnalysisData.loadCases.nextIndex(1);
                            nm.Status = status;
                            AnalysisData.loadCases.Add(nm);
                        }

                        else if (loadCaseType == eLoadCaseType.NonlinearStatic)
                        {
                            int numberOfLoadCases = 0;
                            // The integer from GetGeometricNonlinearity is cast straight onto
                            // SAPGeometricNonLinearity, so that enum's numeric values have to
                            // match the API's codes one for one.
                            SapObject.SapModel.LoadCases.StaticNonlinear.GetGeometricNonlinearity(loadCaseName, ref numberOfLoadCases);
                            SAPGeometricNonLinearity geometry = (SAPGeometricNonLinearity)numberOfLoadCases;
                            int LoadType = 0, component = 0, NumberSteps = 0, Monitor_offset = 0;
                            double tolerance = 0;
                            string controlNode = "", controlAssembly = "";

                            SapObject.SapModel.LoadCases.StaticNonlinear.GetLoadApplication(loadCaseName, ref LoadType, ref component, ref tolerance, ref NumberSteps, ref Monitor_offset, ref controlNode, ref controlAssembly);
                            // The monitored degree of freedom is a 1-based code: API value 1
                            // becomes DOF value 0. The control node is found by name among the
                            // imported nodes. The target-displacement control is built before
                            // GetSolControlParameters overwrites Monitor_offset, so it keeps the
                            // value read by GetLoadApplication.
                            SAPFullLoadApplicationControl targetDisp = new SAPFullLoadApplicationControl(AnalysisData.structNodes.getByName(controlNode), (SAPFullLoadApplicationControl.DOF)(Monitor_offset - 1));

                            int AutoStepIter = 0;
                            double AutoStepMaxStepSize = 0;

                            int Stat_iter = 0, stiffNess = 0, Stiff_matrix_iter = 0;
                            double Big_stiff_factor = 0, Convergence_ratio = 0, Divergence_ratio = 0;
                            bool ApplyLocalDampingHinges = false;
                            // Monitor_offset is reused here as a ref argument: the value this call
                            // writes goes into the solution options, not into the control built
                            // above.
                            SapObject.SapModel.LoadCases.StaticNonlinear.GetSolControlParameters(loadCaseName, ref Stat_iter, ref stiffNess, ref Stiff_matrix_iter, ref AutoStepIter, ref AutoStepMaxStepSize, ref ApplyLocalDampingHinges, ref Big_stiff_factor, ref Monitor_offset, ref Convergence_ratio, ref Divergence_ratio);
                            SAPNonLinearSolutionOptions nlsol = new SAPNonLinearSolutionOptions(Stat_iter, stiffNess, Stiff_matrix_iter, AutoStepIter, AutoStepMaxStepSize, ApplyLocalDampingHinges, Big_stiff_factor, Monitor_offset, Convergence_ratio, Divergence_ratio);

                            double StepEvent = 0;
                            int targetSteps = 0;
                            double TargetForceMaxStepSize = 0;
                            bool RunDuringTransformation = false;
                            SapObject.SapModel.LoadCases.StaticNonlinear.GetTargetForceParameters(loadCaseName, ref StepEvent, ref targetSteps, ref TargetForceMaxStepSize, ref RunDuringTransformation);
                            SAPTargetForceOptions tfs = new SAPTargetForceOptions(StepEvent, targetSteps, TargetForceMaxStepSize, RunDuringTransformation);

                            int hingeUnloadStiffnessType = 0;
                            SapObject.SapModel.LoadCases.StaticNonlinear.GetHingeUnloading(loadCaseName, ref hingeUnloadStiffnessType);
                            // The hinge unloading code is 1-based as well, so API code 1 becomes
                            // enum value 0.
                            SAPHingeUnloading hgs = (SAPHingeUnloading)(hingeUnloadStiffnessType - 1);

                            string InitialCase = "";
                            SapObject.SapModel.LoadCases.StaticNonlinear.GetInitialCase(loadCaseName, ref InitialCase);

                            // This is the same alignment filter as in the linear branch: null
                            // names are dropped together with their factors.
                            SapObject.SapModel.LoadCases.StaticNonlinear.GetLoads(loadCaseName, ref numberLoadPatterns, ref loadTypes, ref loadNames, ref scaleFactors);
                            load_patterns = new List<SAPLoadPattern>();
                            scaleFactors1 = new List<double>();
                            for (int j = 0; j < loadNames.Length; j++)
                            {
                                if (loadNames[j] != null)
                                {
                                    load_patterns.Add(AnalysisData.loadPatterns.getByName(loadNames[j]));
                                    scaleFactors1.Add(scaleFactors[j]);
                                }
                            }

                            // The initial case is resolved among cases already added and cast with
                            // as, so a matched case that is not an SAPLoadCaseNonLinear is passed
                            // as null.
                            SAPLoadCaseNonLinear nm = new SAPLoadCaseNonLinear(loadCaseName, geometry, InitialCase == null ? null : AnalysisData.loadCases.getByName(InitialCase) as SAPLoadCaseNonLinear, targetDisp, nlsol, tfs, hgs, load_patterns, scaleFactors1);
                            nm.Index = AnalysisData.loadCases.nextIndex(1);
                            nm.Status = status;
                            AnalysisData.loadCases.Add(nm);
                        }
                        else if (loadCaseType == eLoadCaseType.Buckling)
                        {
                            // Starting values: these 20 results and a zero tolerance reach the
                            // constructor if GetParameters leaves its ref arguments unchanged.
                            int number_results = 20;
                            string initialCase = "";
                            double tolerance = 0;
                            SapObject.SapModel.LoadCases.Buckling.GetLoads(loadCaseName, ref numberLoadPatterns, ref loadTypes, ref loadNames, ref scaleFactors);
                            SapObject.SapModel.LoadCases.Buckling.GetInitialCase(loadCaseName, ref initialCase);
                            SapObject.SapModel.LoadCases.Buckling.GetParameters(loadCaseName, ref number_results, ref tolerance);

                            load_patterns = new List<SAPLoadPattern>();
                            scaleFactors1 = new List<double>();
                            for (int j = 0; j < loadNames.Length; j++)
                            {
                                if (loadNames[j] != null)
                                {
                                    load_patterns.Add(AnalysisData.loadPatterns.getByName(loadNames[j]));
                                    scaleFactors1.Add(scaleFactors[j]);
                                }
                            }

                            // Unlike the nonlinear branch, the initial case is passed as whatever
                            // case type getByName finds.
                            SAPLoadCaseBuckling nm = new SAPLoadCaseBuckling(loadCaseName, load_patterns, scaleFactors1, number_results, tolerance, initialCase == null ? null : AnalysisData.loadCases.getByName(initialCase));
                            nm.Index = AnalysisData.loadCases.nextIndex(1);
                            nm.Status = status;
                            AnalysisData.loadCases.Add(nm);
                        }
                        else if (loadCaseType == eLoadCaseType.Modal)
                        {
                            // Ritz when the integer type is 2; every other value goes to the eigen
                            // branch.
                            if (type == 2)
                            {
                                double[] starting_mode = new double[0];
                                int[] AppliedLoadType = new int[0];
                                string InitialCaseRitz = "";
                                int modeRitz = 0;
                                int minModeRitz = 0;
                                // The Ritz GetLoads call fills per-load type strings, names, an
                                // integer code and a starting-mode value. The loop below runs to
                                // numberLoadPatterns, so these arrays need at least that many
                                // entries.
                                SapObject.SapModel.LoadCases.ModalRitz.GetLoads(loadCaseName, ref numberLoadPatterns, ref loadTypes, ref loadNames, ref AppliedLoadType, ref starting_mode);
                                SapObject.SapModel.LoadCases.ModalRitz.GetInitialCase(loadCaseName, ref InitialCaseRitz);
                                SapObject.SapModel.LoadCases.ModalRitz.GetNumberModes(loadCaseName, ref modeRitz, ref minModeRitz);

                                List<SAPModalCaseAppliedLoad> applied_loads3 = new List<SAPModalCaseAppliedLoad>();
                                for (int j = 0; j < numberLoadPatterns; j++)
                                {
                                    var loadType = SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.Accel;
                                    // The return value of TryParse is ignored; when parsing fails,
                                    // the out argument is set to the enum's zero value, not to the
                                    // Accel assigned just above.
                                    System.Enum.TryParse<SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE>(loadTypes[j], out loadType);
                                    string loadName = "";
                                    var direction = SAPResponseAnalysisAppliedLoad.DIRECTION.U1;
                                    // Accel entries take their direction from ReadAxisNotation
                                    // applied to the name, and Load entries keep the name as
                                    // loadName. Any other type keeps direction U1 and an empty
                                    // name.
                                    if (loadType == SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.Accel)
                                        direction = SAPResponseAnalysisAppliedLoad.ReadAxisNotation(loadNames[j]);
                                    else if (loadType == SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.Load)
                                        loadName = loadNames[j];
                                    // Ritz loads pass the API's integer AppliedLoadType[j] and
                                    // true for the residual flag.
                                    applied_loads3.Add(new SAPModalCaseAppliedLoad(loadType, direction, loadName, AppliedLoadType[j], true, starting_mode[j]));
                                }
                                SAPLoadCaseModalRitz nm = new SAPLoadCaseModalRitz(loadCaseName, modeRitz, minModeRitz, InitialCaseRitz == null ? null : AnalysisData.loadCases.getByName(InitialCaseRitz), applied_loads3);
                                nm.Index = AnalysisData.loadCases.nextIndex(1);
                                nm.Status = status;
                                AnalysisData.loadCases.Add(nm);
                            }
                            else
                            {
                                double[] starting_mode = new double[0];
                                bool[] includeResidual = new bool[0];
                                string InitialCaseEigen = "";
                                double frequencyShift = 0, frequencyCutoff1 = 0, frequencyCutoff2 = 0;
                                int tolPreciseResid = 0, modeRitz = 0, minModeRitz = 0;
                                // The eigen GetLoads call fills a per-load includeResidual flag in
                                // place of the Ritz integer code.
                                SapObject.SapModel.LoadCases.ModalEigen.GetLoads(loadCaseName, ref numberLoadPatterns, ref loadTypes, ref loadNames, ref starting_mode, ref includeResidual);
                                SapObject.SapModel.LoadCases.ModalEigen.GetInitialCase(loadCaseName, ref InitialCaseEigen);
                                SapObject.SapModel.LoadCases.ModalEigen.GetParameters(loadCaseName, ref frequencyShift, ref frequencyCutoff1, ref frequencyCutoff2, ref tolPreciseResid);
                                SapObject.SapModel.LoadCases.ModalEigen.GetNumberModes(loadCaseName, ref modeRitz, ref minModeRitz);
                                List<SAPModalCaseAppliedLoad> applied_loads3 = new List<SAPModalCaseAppliedLoad>();
                                for (int j = 0; j < numberLoadPatterns; j++)
                                {
                                    var loadType = SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.Accel;
                                    System.Enum.TryParse<SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE>(loadTypes[j], out loadType);
                                    string loadName = "";
                                    var direction = SAPResponseAnalysisAppliedLoad.DIRECTION.U1;
                                    if (loadType == SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.Accel)
                                        direction = SAPResponseAnalysisAppliedLoad.ReadAxisNotation(loadNames[j]);
                                    else if (loadType == SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.Load)
                                        loadName = loadNames[j];
                                    // Eigen loads pass 0 for the integer code and the API's
                                    // includeResidual[j] flag.
                                    applied_loads3.Add(new SAPModalCaseAppliedLoad(loadType, direction, loadName, 0, includeResidual[j], starting_mode[j]));
                                }
                                // The literal 0.005 is passed in the slot after frequencyCutoff1,
                                // and the integer tolPreciseResid becomes true for any nonzero
                                // value.
                                SAPLoadCaseModalEigen nm = new SAPLoadCaseModalEigen(loadCaseName, modeRitz, minModeRitz, frequencyShift, frequencyCutoff1, 0.005, tolPreciseResid == 0 ? false : true, InitialCaseEigen == null ? null : AnalysisData.loadCases.getByName(InitialCaseEigen), applied_loads3);
                                nm.Index = AnalysisData.loadCases.nextIndex(1);
                                nm.Status = status;
                                AnalysisData.loadCases.Add(nm);
                            }
                        }
                        else if (loadCaseType == eLoadCaseType.ResponseSpectrum)
                        {
                            string[] loadTypes2 = new string[0];
                            string[] loadNames2 = new string[0];
                            double[] funcScaleFactor = new double[0];
                            string modalCaseName = "";
                            // These starting values (1, 1, 1, 1, 0, 60, 0, 0.05) reach the
                            // constructors below if a getter leaves its ref argument unchanged.
                            int modalCombType = 1;
                            int directCombType = 1;
                            double SRSSScaleFactor = 1;
                            double GMCTPeriodFactor1 = 1;
                            double CQCCDampingRatio = 0;
                            double T2T1 = 60;
                            double centerOfMassShift = 0;
                            double dampConstant = 0.05;


                            // Fills six per-load arrays: direction strings in loadTypes2, spectrum
                            // function names in loadNames2, funcScaleFactor, and two more arrays
                            // that reuse loadTypes and scaleFactors. Only scaleFactors of the last
                            // two is passed on, as the second factor of each applied load.
                            SapObject.SapModel.LoadCases.ResponseSpectrum.GetLoads(loadCaseName, ref numberLoadPatterns, ref loadTypes2, ref loadNames2, ref funcScaleFactor, ref loadTypes, ref scaleFactors);
                            SapObject.SapModel.LoadCases.ResponseSpectrum.GetModalCase(loadCaseName, ref modalCaseName);
                            SapObject.SapModel.LoadCases.ResponseSpectrum.GetModalComb(loadCaseName, ref modalCombType, ref GMCTPeriodFactor1, ref CQCCDampingRatio, ref T2T1);
                            SapObject.SapModel.LoadCases.ResponseSpectrum.GetDampConstant(loadCaseName, ref dampConstant);
                            SapObject.SapModel.LoadCases.ResponseSpectrum.GetDirComb(loadCaseName, ref directCombType, ref SRSSScaleFactor);
                            SapObject.SapModel.LoadCases.ResponseSpectrum.GetEccentricity(loadCaseName, ref centerOfMassShift);

                            // Both combination codes are 1-based. For example, modalCombType 1
                            // becomes ModalCombType value 0, and directCombType 2 becomes
                            // DirectionalCombination value 1.
                            SAPResponseSpectrumModalCombOptions rscb = new SAPResponseSpectrumModalCombOptions((SAPResponseSpectrumModalCombOptions.ModalCombType)(modalCombType - 1), GMCTPeriodFactor1, CQCCDampingRatio, T2T1, (SAPResponseSpectrumModalCombOptions.DirectionalCombination)(directCombType - 1), SRSSScaleFactor);
                            List<SAPResponseSpectrumAppliedLoad> load_patterns1 = new List<SAPResponseSpectrumAppliedLoad>();
                            for (int j = 0; j < numberLoadPatterns; j++)
                            {
                                SAPResponseAnalysisAppliedLoad.DIRECTION direction = SAPResponseAnalysisAppliedLoad.DIRECTION.U1;
                                // As in the modal branches, a string that fails to parse leaves
                                // direction at the enum's zero value.
                                System.Enum.TryParse<SAPResponseAnalysisAppliedLoad.DIRECTION>(loadTypes2[j], out direction);
                                ResponseSpectra rs = AnalysisData.responseSpectra.getByName(loadNames2[j]);
                                // The stored function name is the Name of the matched
                                // ResponseSpectra object; when the lookup gives null, an empty
                                // string is stored.
                                string funcName = rs == null ? "" : rs.Name;
                                load_patterns1.Add(new SAPResponseSpectrumAppliedLoad(funcName, funcScaleFactor[j], scaleFactors[j], direction));
                            }
                            SAPLoadCaseModal caseModal = null;
                            // The modal case is cast with as, so it stays null when no name comes
                            // back and becomes null when the matched case is not an
                            // SAPLoadCaseModal.
                            if (modalCaseName != null)
                                caseModal = AnalysisData.loadCases.getByName(modalCaseName) as SAPLoadCaseModal;
                            SAPLoadCaseResponseSpectrum nm = new SAPLoadCaseResponseSpectrum(loadCaseName, rscb, caseModal, load_patterns1, centerOfMassShift, dampConstant);
                            nm.Index = AnalysisData.loadCases.nextIndex(1);
                            nm.Status = status;
                            AnalysisData.loadCases.Add(nm);
                        }
                    }
                    catch { }
                }
            }
            // True is returned whenever GetNameList does not throw, however many cases were
            // skipped.
            return true;
        }

        /// <summary>
        /// Makes two passes over the combination names. The first creates an entry for every name;
        /// the second fills each entry with its cases, sub-combinations, factors, type, note and
        /// status. Because of this, a combination can refer to another one that comes after it in
        /// the list.
        /// </summary>
        private bool ImportLoadCombinations(StructureModel.ScaleFactors scale, StructObj.STATUS status)
        {
            string[] comboNames = new string[1];
            int numberCombos = 0;
            string comboName = "";

            int ret = SapObject.SapModel.RespCombo.GetNameList(ref numberCombos,ref comboNames);
            if (ret == 0)
            {
                for (int i = 0; i < numberCombos; i++)
                {
                    comboName = (string)comboNames.GetValue(i);
                    // Only registers the name here. The second pass needs every name registered so
                    // that getByName can resolve combinations that refer to later ones.
                    AnalysisData.structLoadCombinationsByName.establishByName(comboName);
                }
                for (int i = 0; i < numberCombos; i++)
                {
                    comboName = (string)comboNames.GetValue(i);
                    StructLoadCaseCombination lc = AnalysisData.structLoadCombinationsByName.getByName(comboName);
                    // A name that did not produce an entry is skipped, with nothing read for it.
                    if (lc == null)
                        continue;
                    int type = 0;
                    string note = "";
                    // The integer type is cast onto StructLoadCaseCombination.Type below, so that
                    // enum's values must follow the API's codes.
                    SapObject.SapModel.RespCombo.GetTypeOAPI(comboName, ref type);
                    SapObject.SapModel.RespCombo.GetNote(comboName, ref note);

                    int numberItems = 0;
                    eCNameType[] cType = new eCNameType[1];
                    string[] cName = new string[1];
                    double[] sf = new double[1];

                    // GetCaseList fills parallel arrays of item kinds, names and factors. If it
                    // returns nonzero, the entry keeps only what establishByName gave it.
                    if (SapObject.SapModel.RespCombo.GetCaseList(comboName, ref numberItems, ref cType, ref cName, ref sf) == 0)
                    {
                        List<SAPLoadCase> load_cases = new List<SAPLoadCase>();
                        List<double> factors_loadcases = new List<double>();
                        List<StructLoadCaseCombination> load_combos = new List<StructLoadCaseCombination>();
                        List<double> factors_combos = new List<double>();

                        // Runs over the length of the returned kind array. An item marked
                        // eCNameType.LoadCase is looked up among the cases, and any other kind is
                        // looked up among the combinations.
                        for (int j = 0; j < cType.Length; j++)
                        {
                            string loadName = cName[j];
                            if (cType[j] == eCNameType.LoadCase)
                            {
                                SAPLoadCase lcc = AnalysisData.loadCases.getByName(loadName);
                                // An unresolved name is reported through printMessage and left out
                                // together with its factor, so the combination is still filled
                                // with the items that did resolve.
                                if (lcc != null)
                                {
                                    load_cases.Add(lcc);
                                    factors_loadcases.Add(sf[j]);
                                }
                                else
                                    printMessage("Combination " + comboName + " not defined, loadcase " + loadName + " not found");
                            }
                            else
                            {
                                StructLoadCaseCombination lcc = AnalysisData.structLoadCombinationsByName.getByName(loadName);
                                if (lcc != null)
                                {
                                    load_combos.Add(lcc);
                                    factors_combos.Add(sf[j]);
                                }
                                else
                                    printMessage("Combination " + comboName + " not defined, combination " + loadName + " not found");
                            }
                        }
                        // Cases and sub-combinations are stored by Index, with factor lists in the
                        // same order. For example, items [case A 1.2, combo C 1.0, case B 1.6]
                        // give mCaseIds [A.Index, B.Index], mFactorsCases [1.2, 1.6], mComboIds
                        // [C.Index] and mFactorsCombos [1.0].
                        lc.mCaseIds = load_cases.ConvertAll(x => x.Index);
                        lc.mFactorsCases = factors_loadcases;
                        lc.mComboIds = load_combos.ConvertAll(x => x.Index);
                        lc.mFactorsCombos = factors_combos;
                        lc.mType = (StructLoadCaseCombination.Type)type;
                        lc.mNote = note;
                        lc.Status = status;
                    }

                }
            }
            // finalizeEstablished runs after both passes, and it also runs when GetNameList failed
            // and nothing was established.
            AnalysisData.structLoadCombinationsByName.finalizeEstablished();
            return true;
        }

        /// <summary>
        /// Reads five kinds of applied loads in a fixed order, each with one API call for the group
        /// named ALL. Each call returns parallel arrays with one entry per load. The array filled
        /// into loadCaseNames carries the loaded element's name, which is looked up in structNodes,
        /// structPanels or structBeams.
        /// </summary>
        private bool ImportLoads(StructureModel.ScaleFactors scale, StructObj.STATUS status)
        {
            string[] loadCaseNames = new string[1];
            int numberLoadCases = 0;
            string loadCaseName = "";

            cSapModel pm = SapObject.SapModel;
            // These arrays are shared by all five calls; each ref call replaces them with arrays
            // sized to its own result.
            string[] loadPatterns = new string[1];
            string[] directions = new string[1];
            int[] cSys = new int[1], types = new int[1];
            double[] f1 = new double[1], f2 = new double[1], f3 = new double[1], m1 = new double[1], m2 = new double[1], m3 = new double[1];
            // loadId is threaded through every section: each nextIndex call receives the previous
            // index, and its result becomes the new one. Point, area and frame loads therefore
            // draw from one running sequence.
            int loadId=1;
            // This cache is shared by all sections, so each pattern name is looked up in
            // AnalysisData.loadPatterns at most once per import.
            Dictionary<string, SAPLoadPattern> ldsByString = new Dictionary<string, SAPLoadPattern>();
            // The name "ALL" combined with eItemType.Group asks for the loads on every member of
            // the group called ALL.
            if (pm.PointObj.GetLoadForce("ALL", ref numberLoadCases, ref loadCaseNames, ref loadPatterns, ref cSys, ref directions, ref f1, ref f2, ref f3, ref m1, ref m2, ref m3, eItemType.Group) == 0)
            {
                for (int i = 0; i < numberLoadCases; i++)
                {
                    loadCaseName = (string)loadCaseNames.GetValue(i);
                    SAPLoadPattern ld = GetOrAddLoadPattern((string)loadPatterns.GetValue(i), ldsByString);
                    var ndLoaded = AnalysisData.structNodes.getByName(loadCaseName);
                    // Force components are multiplied by ScaleMoment, and moment components by
                    // ScaleMoment times ScaleLength. With ScaleMoment 0.001 and ScaleLength 1000,
                    // a force of 5 becomes 0.005 and a moment of 5 stays 5.
                    StructLoadNode ff = new StructLoadNode(ld.Index, ndLoaded.Index, scale.ScaleMoment * new Vector3d((double)f1.GetValue(i), (double)f2.GetValue(i), (double)f3.GetValue(i)), scale.ScaleMoment * scale.ScaleLength * new Vector3d((double)m1.GetValue(i), (double)m2.GetValue(i), (double)m3.GetValue(i)));
                    loadId = ff.Index = AnalysisData.structLoads.nextIndex(loadId);
                    AnalysisData.structLoads.Add(ff);
                }
            }
            if(pm.AreaObj.GetLoadUniform("ALL", ref numberLoadCases, ref loadCaseNames, ref loadPatterns, ref directions, ref types, ref f1, eItemType.Group) == 0)
            {
                // Force per area is scaled by ScaleMoment divided by ScaleLength squared;
                // ScaleMoment 1000 with ScaleLength 10 gives a factor of 10.
                double scaleFU = scale.ScaleMoment / scale.ScaleLength / scale.ScaleLength;
                for (int i = 0; i < numberLoadCases; i++)
                {
                    loadCaseName = (string)loadCaseNames.GetValue(i);
                    SAPLoadPattern ld = GetOrAddLoadPattern((string)loadPatterns.GetValue(i), ldsByString);
                    SAPArea ar = AnalysisData.structPanels.getByName(loadCaseName);
                    int dir = (int)types.GetValue(i);
                    AxisReference axis = AxisReference.GLOBAL;
                    CARTAXIS lax = dir == 2 ? CARTAXIS.Y : dir == 1 ? CARTAXIS.X : CARTAXIS.Z;
                    double directionScale = 1.0;
                    bool bx = false;
                    string ss = (string)directions.GetValue(i);
                    // Codes 1 to 3 give local X, Y and Z. Codes 4 to 6 give global X, Y and Z.
                    // Codes 7 to 9 give global X, Y and Z with bx set. Code 10 gives global Z with
                    // the sign flipped. Any other code gives global Z, flipped, with bx set. For
                    // example, code 10 with a value of 2 and scaleFU of 1 stores -2 along Z.
                    if (dir == 1)
                    {
                        axis = AxisReference.LOCAL;
                        lax = CARTAXIS.X;
                    }
                    else if (dir == 2)
                    {
                        axis = AxisReference.LOCAL;
                        lax = CARTAXIS.Y;
                    }
                    else if (dir == 3)
                    {
                        axis = AxisReference.LOCAL;
                        lax = CARTAXIS.Z;
                    }
                    else if (dir == 4)
                        lax = CARTAXIS.X;
                    else if (dir == 5)
                        lax = CARTAXIS.Y;
                    else if (dir == 6)
                        lax = CARTAXIS.Z;
                    else if (dir == 7)
                    {
                        lax = CARTAXIS.X;
                        bx = true;
                    }
                    else if (dir == 8)
                    {
                        lax = CARTAXIS.Y;
                        bx = true;
                    }
                    else if (dir == 9)
                    {
                        lax = CARTAXIS.Z;
                        bx = true;
                    }
                    else if (dir == 10)
                    {
                        lax = CARTAXIS.Z;
                        directionScale = -1.0;
                    } else
                    {
                        lax = CARTAXIS.Z;
                        directionScale = -1.0;
                        bx = true;
                    }
                    // The panel and pattern are stored by Index, and the magnitude already
                    // includes the unit scale and the sign.
                    SAPLoadAreaUniform ff = new SAPLoadAreaUniform(ar.Index, ld.Index, scaleFU * (double)f1.GetValue(i) * directionScale, axis, bx, lax);
                    loadId = ff.Index = AnalysisData.structLoads.nextIndex(loadId);
                    AnalysisData.structLoads.Add(ff);
                }
            }      
            int[] t = new int[0];
            double[] distA = new double[0];
            double[] distB = new double[0];
            double[] valA = new double[0];
            double[] valB = new double[0];
            // Per load, this call returns a kind code in t, a direction code in types, the pair
            // distA and distB, the pair valA and valB, and the end magnitudes f1 and f2.
            if (pm.FrameObj.GetLoadDistributed("ALL", ref numberLoadCases, ref loadCaseNames, ref loadPatterns, ref t, ref directions, ref types, ref distA, ref distB, ref valA, ref valB, ref f1, ref f2, eItemType.Group) == 0)
            {
                // Converts the force unit per length unit to kN/m, the unit frame loads are held in.
                double scaleFL = scale.ScaleMoment / scale.ScaleLength / 1000;
                for (int i = 0; i < numberLoadCases; i++)
                {
                    loadCaseName = (string)loadCaseNames.GetValue(i);
                    SAPLoadPattern ld = GetOrAddLoadPattern((string)loadPatterns.GetValue(i), ldsByString);
                    SAPFrame bmLoaded = AnalysisData.structBeams.getByName(loadCaseName);
                    int dir = (int)types.GetValue(i);
                    bool bx = false;
                    AxisReference axis = AxisReference.GLOBAL;
                    string ss = (string)directions.GetValue(i);
                    DIRECTION DIR = DIRECTION.X;
                    double scaleF = 1.0;
                    int tt = (int)t.GetValue(i);
                    // The code mapping matches the area loads, but only codes 1 to 6 and 10 are
                    // handled directly. Every other code sets bx; among those, 7 to 9 pick X, Y
                    // and Z, 11 picks Z flipped, and any unlisted code keeps the initial X.
                    if (dir == 1) {
                        axis = AxisReference.LOCAL;
                        DIR = DIRECTION.X;
                    } else if (dir == 2)
                    {
                        axis = AxisReference.LOCAL;
                        DIR = DIRECTION.Y;
                    } else if (dir == 3)
                    {
                        axis = AxisReference.LOCAL;
                        DIR = DIRECTION.Z;
                    } else if (dir == 4)
                        DIR = DIRECTION.X;
                    else if (dir == 5)
                        DIR = DIRECTION.Y;
                    else if (dir == 6)
                        DIR = DIRECTION.Z;
                    else if (dir == 10)
                    {
                        DIR = DIRECTION.Z;
                        scaleF = -1.0;
                    } else
                    {
                        bx = true;
                        if (dir == 7)
                            DIR = DIRECTION.X;
                        else if (dir == 8)
                            DIR = DIRECTION.Y;
                        else if (dir == 9)
                            DIR = DIRECTION.Z;
                        else if (dir == 11)
                        {
                            DIR = DIRECTION.Z;
                            scaleF = -1.0;
                        }
                    }
                    // When the kind code is 2, the direction becomes its doubled counterpart (X to
                    // XX, Y to YY, Z to ZZ). Any other kind code leaves it unchanged.
                    if (tt == 2)
                    {
                        if (DIR == DIRECTION.X)
                            DIR = DIRECTION.XX;
                        else if (DIR == DIRECTION.Y)
                            DIR = DIRECTION.YY;
                        else if (DIR == DIRECTION.Z)
                            DIR = DIRECTION.ZZ;
                    }

                    StructLoad ff = null;
                    double dd1 = (double)distA.GetValue(i), dd2 = (double)distB.GetValue(i), v1 = (double)valA.GetValue(i), v2 = (double)valB.GetValue(i), A1 = (double)f1.GetValue(i), A2 = (double)f2.GetValue(i);
                    // A load counts as uniform when distA is within 1e-9 of 0, distB is within
                    // 1e-9 of 1, and f1 and f2 agree within 1e-5. For example, distA 0, distB 1
                    // and f1 = f2 = 3 give a UDL of scaleFL·3·scaleF, while distB 0.5 gives a
                    // patch. A patch takes its positions from valA and valB times ScaleLength and
                    // its end magnitudes from f1 and f2. The UDL receives the pattern object, and
                    // the patch receives its Index.
                    if(dd1 < 0.000000001 && Math.Abs(dd2-1) < 0.000000001 && Math.Abs(A1-A2) < 0.00001)
                        ff = new StructLoadBeamUDL(bmLoaded.Index, ld, axis, bx, DIR, scaleFL * A1 * scaleF);
                    else
                        ff = new StructLoadBeamPatch(ld.Index,bmLoaded.Index, axis, bx, DIR, v1 * scale.ScaleLength, scaleFL * A1 * scaleF, v2 * scale.ScaleLength, scaleFL * A2 * scaleF);
                    loadId = ff.Index = AnalysisData.structLoads.nextIndex(loadId);
                    AnalysisData.structLoads.Add(ff);
                }
            }
            if (pm.FrameObj.GetLoadPoint("ALL", ref numberLoadCases, ref loadCaseNames, ref loadPatterns,ref t,ref directions, ref types, ref distA, ref valA, ref f1, eItemType.Group) == 0)
            {
                // Point forces on frames are scaled by ScaleMoment only, with no length factor.
                double scaleP = scale.ScaleMoment;
                for (int i = 0; i < numberLoadCases; i++)
                {
                    loadCaseName = (string)loadCaseNames.GetValue(i);
                    SAPLoadPattern ld = GetOrAddLoadPattern((string)loadPatterns.GetValue(i), ldsByString);
                    SAPFrame bmLoaded = AnalysisData.structBeams.getByName(loadCaseName);
                    int dir = (int)types.GetValue(i);
                    bool bx = false;
                    AxisReference axis = AxisReference.GLOBAL;
                    string ss = (string)directions.GetValue(i);
                    DIRECTION DIR = DIRECTION.X;
                    int tt = (int)t.GetValue(i);
                    double scaleF = 1.0;
                    // This is the same chain as for distributed loads, except that in the else
                    // branch any code other than 7 or 8, including 11, becomes Z with bx set. Only
                    // code 10 flips the sign here.
                    if (dir == 1)
                    {
                        axis = AxisReference.LOCAL;
                        DIR = DIRECTION.X;
                    }
                    else if (dir == 2)
                    {
                        axis = AxisReference.LOCAL;
                        DIR = DIRECTION.Y;
                    }
                    else if (dir == 3)
                    {
                        axis = AxisReference.LOCAL;
                        DIR = DIRECTION.Z;
                    }
                    else if (dir == 4)
                        DIR = DIRECTION.X;
                    else if (dir == 5)
                        DIR = DIRECTION.Y;
                    else if (dir == 6)
                        DIR = DIRECTION.Z;
                    else if (dir == 10)
                    {
                        DIR = DIRECTION.Z;
                        scaleF = -1.0;
                    }
                    else
                    {
                        bx = true;
                        if (dir == 7)
                            DIR = DIRECTION.X;
                        else if (dir == 8)
                            DIR = DIRECTION.Y;
                        else
                            DIR = DIRECTION.Z;
                    }
                    if (tt == 2)
                    {
                        if (DIR == DIRECTION.X)
                            DIR = DIRECTION.XX;
                        else if (DIR == DIRECTION.Y)
                            DIR = DIRECTION.YY;
                        else if (DIR == DIRECTION.Z)
                            DIR = DIRECTION.ZZ;
                    }
                    double d1 = (double)valA.GetValue(i);
                    double d2 = (double)distA.GetValue(i);
                    double A1 = (double)f1.GetValue(i);
                    // The position along the beam comes from valA times ScaleLength; the magnitude
                    // comes from f1 times ScaleMoment and the sign.
                    StructLoadBeamPoint ff = new StructLoadBeamPoint(ld.Index, bmLoaded.Index, axis, bx, DIR, d1 * scale.ScaleLength, scaleP * A1 * scaleF);
                    loadId = ff.Index = AnalysisData.structLoads.nextIndex(loadId);
                    AnalysisData.structLoads.Add(ff);
                }
            }
            // directions is reset to an empty array before the temperature call, which fills it
            // through its last ref argument.
            directions = new string[0];
            // For each temperature load, t holds the kind code and f1 holds the amount.
            if (pm.FrameObj.GetLoadTemperature("ALL", ref numberLoadCases, ref loadCaseNames, ref loadPatterns, ref t, ref f1, ref directions, eItemType.Group) ==0)
            {
                for (int i = 0; i < numberLoadCases; i++)
                {
                    loadCaseName = (string)loadCaseNames.GetValue(i);
                    SAPLoadPattern ld = GetOrAddLoadPattern((string)loadPatterns.GetValue(i), ldsByString);
                    SAPFrame bmLoaded = AnalysisData.structBeams.getByName(loadCaseName);
                    // The temperature amount is stored as read; no ScaleFactors value is applied
                    // to it.
                    double amt = (double)f1.GetValue(i);
                    int dir = (int)t.GetValue(i);
                    // Kind code 1 gives AXIAL, code 2 gives BENDINGMINOR, and any other code gives
                    // BENDINGMAJOR.
                    StructLoadBeamTemp.TYPE type = dir == 1 ? StructLoadBeamTemp.TYPE.AXIAL: dir == 2 ? StructLoadBeamTemp.TYPE.BENDINGMINOR : StructLoadBeamTemp.TYPE.BENDINGMAJOR;
                    StructLoadBeamTemp ff = new StructLoadBeamTemp(ld.Index, bmLoaded.Index, amt, type);
                    loadId = ff.Index = AnalysisData.structLoads.nextIndex(loadId);
                    AnalysisData.structLoads.Add(ff);
                }

            }
            // True is returned once all five sections have run, including sections whose API call
            // returned nonzero and was skipped.
            return true;
        }

        /// <summary>
        /// Caches pattern lookups by name in the caller's dictionary. The first request for a name
        /// calls getByName and stores whatever it returns; later requests for that name reuse the
        /// stored result without another lookup.
        /// </summary>
        private SAPLoadPattern GetOrAddLoadPattern(string s, Dictionary<string, SAPLoadPattern> dict)
        {
            if (!dict.TryGetValue(s, out SAPLoadPattern ld))
                dict[s] = ld = AnalysisData.loadPatterns.getByName(s);
            return ld;
        
        }
    }
}
