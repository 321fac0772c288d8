// Stand-in for the analysis program's API (SAP2000v1): members called by the project's own classes written beside the first commit.
namespace SAP2000v1
{
    public partial interface cPointObj
    {
        /// <summary>
        /// The SAP2000 API gives the trailing Remove/Replace, CSys and ItemType parameters of these
        /// point-object calls default values, so they may be left out; none are optional here, so
        /// every caller must pass each argument.
        /// </summary>
        int SetGroupAssign(string Name, string GroupName, bool Remove, eItemType ItemType);
        int SetLoadDispl(string Name, string LoadPat, ref double[] Value, bool Replace, string CSys, eItemType ItemType);
        int SetLoadForce(string Name, string LoadPat, ref double[] Value, bool Replace, string CSys, eItemType ItemType);
    }
    public partial interface cFrameObj
    {
        /// <summary>
        /// As with the point calls, the SAP2000 API lets callers leave out trailing arguments that
        /// have defaults there, such as ItemType. In these frame-load declarations each one must be
        /// given.
        /// </summary>
        int SetLoadDistributed(string Name, string LoadPat, int MyType, int Dir, double Dist1, double Dist2, double Val1, double Val2, string CSys, bool RelDist, bool Replace, eItemType ItemType);
        int SetLoadPoint(string Name, string LoadPat, int MyType, int Dir, double Dist, double Val, string CSys, bool RelDist, bool Replace, eItemType ItemType);
        int SetLoadStrain(string Name, string LoadPat, int DOF, double Val, bool Replace, string PatternName, eItemType ItemType);
        int SetLoadTemperature(string Name, string LoadPat, int MyType, double Val, string PatternName, bool Replace, eItemType ItemType);
    }
    public partial interface cAreaObj
    {
        int SetLoadStrain(string Name, string LoadPat, int Component, double Value, bool Replace, string PatternName, eItemType ItemType);
        int SetLoadSurfacePressure(string Name, string LoadPat, int Face, double Value, string PatternName, bool Replace, eItemType ItemType);
        int SetLoadTemperature(string Name, string LoadPat, int MyType, double Value, string PatternName, bool Replace, eItemType ItemType);
        int SetLoadUniform(string Name, string LoadPat, double Value, int Dir, bool Replace, string CSys, eItemType ItemType);
        int SetLoadUniformLoadSet(string Name, string LoadSet, bool Replace, eItemType ItemType);
    }
    public partial interface cTendonObj
    {
        int SetLoadForceStress(string Name, string LoadPat, int JackFrom, int LoadType, double Value, double CurvatureCoeff, double WobbleCoeff, double LossAnchorage, double LossShortening, double LossCreep, double LossShrinkage, double LossSteelRelax, bool Replace, eItemType ItemType);
    }
    public partial interface cPropFrame
    {
        /// <summary>
        /// Color, Notes and GUID are optional parameters in the SAP2000 API's section setters, but
        /// every section setter in this stub requires them.
        /// </summary>
        int SetAngle(string Name, string MatProp, double T3, double T2, double Tf, double Tw, int Color, string Notes, string GUID);
        int SetChannel(string Name, string MatProp, double T3, double T2, double Tf, double Tw, int Color, string Notes, string GUID);
        int SetCircle(string Name, string MatProp, double T3, int Color, string Notes, string GUID);
        int SetColdZ(string Name, string MatProp, double T3, double T2, double Thickness, double Radius, double LipDepth, double LipAngle, int Color, string Notes, string GUID);
        int SetDblAngle(string Name, string MatProp, double T3, double T2, double Tf, double Tw, double Dis, int Color, string Notes, string GUID);
        int SetISection(string Name, string MatProp, double T3, double T2, double Tf, double Tw, double T2b, double Tfb, int Color, string Notes, string GUID);
        int SetPipe(string Name, string MatProp, double T3, double Tw, int Color, string Notes, string GUID);
        int SetRectangle(string Name, string MatProp, double T3, double T2, int Color, string Notes, string GUID);
        int SetTee(string Name, string MatProp, double T3, double T2, double Tf, double Tw, int Color, string Notes, string GUID);
        int SetTube(string Name, string MatProp, double T3, double T2, double Tf, double Tw, int Color, string Notes, string GUID);
    }
    public partial interface cPropArea
    {
        int SetModifiers(string Name, ref double[] Value);
        int SetPlane(string Name, int MyType, string MatProp, double MatAng, double Thickness, bool Incompatible, int Color, string Notes, string GUID);
        int SetShellDesign(string Name, string MatProp, int SteelLayoutOption, double DesignCoverTopDir1, double DesignCoverTopDir2, double DesignCoverBotDir1, double DesignCoverBotDir2);
        int SetShellLayer_1(string Name, ref int NumberLayers, ref string[] LayerName, ref double[] Dist, ref double[] Thickness, ref int[] MyType, ref int[] NumIntegrationPts, ref string[] MatProp, ref double[] MatAng, ref int[] S11Type, ref int[] S22Type, ref int[] S12Type);
        int SetShell_1(string Name, int ShellType, bool IncludeDrillingDOF, string MatProp, double MatAng, double Thickness, double Bending, int Color, string Notes, string GUID);
    }
    public partial interface cLoadPatterns
    {
        cAutoSeismic AutoSeismic { get; }
        cAutoWind AutoWind { get; }
        /// <summary>
        /// SelfWTMultiplier and AddAnalysisCase have defaults in the SAP2000 API, but this
        /// declaration requires both.
        /// </summary>
        int Add(string Name, eLoadPatternType MyType, double SelfWTMultiplier, bool AddAnalysisCase);
    }
    public interface cAutoSeismic
    {
        int SetAS11702007(string Name, int DirFlag, double Eccen, int PeriodFlag, double CtType, double UserT, bool UserZ, double TopZ, double BottomZ, double Kp, int SiteClass, double Z, double Sp, double Mu);
        int SetASCE716(string Name, int DirFlag, double Eccen, int PeriodFlag, int CtType, double UserT, bool UserZ, double TopZ, double BottomZ, double R, double Omega, double Cd, double I, double Ss, double S1, double TL, int SiteClass, double Fa, double Fv);
        int SetNBCC2005(string Name, int DirFlag, double Eccen, int PeriodFlag, int CtType, double UserT, bool UserZ, double TopZ, double BottomZ, double PGA, double S02, double S05, double S1, double S2, int SiteClass, double Fa, double Fv, double I, double Mv, double Rd, double Ro);
        int SetNZS11705(string Name, int DirFlag, double Eccen, int PeriodFlag, double UserT, bool UserZ, double TopZ, double BottomZ, int SiteClass, double Z, double R, double D, double Sp, double Mu);
    }
    public interface cAutoWind
    {
        int SetEurocode12005_1(string Name, int ExposureFrom, double DirAngle, double Cpw, double Cpl, bool UserZ, double TopZ, double BottomZ, double WindSpeed, int Terrain, double Orography, double K1, double CsCd, double Rho, bool UserExposure);
        int SetNBCC2005(string Name, int ExposureFrom, double DirAngle, double Cpw, double Cpl, int WindCase, double E1, double E2, bool UserZ, double TopZ, double BottomZ, double Q, double Gust, double Topo, double Importance, bool UserExposure, int Terrain, double CeWindward, double CeLeeward);
        int SetNBCC2010(string Name, int ExposureFrom, double DirAngle, double Cpw, double Cpl, int WindCase, double E1, double E2, bool UserZ, double TopZ, double BottomZ, double Q, double Gust, double Topo, double Importance, bool UserExposure, int Terrain, double CeWindward, double CeLeeward);
        int SetNBCC2015(string Name, int ExposureFrom, double DirAngle, double Cpw, double Cpl, int WindCase, double E1, double E2, bool UserZ, double TopZ, double BottomZ, double Q, double Gust, double Topo, double Importance, bool UserExposure, int Terrain, double CeWindward, double CeLeeward);
    }
    public partial interface cLoadCases { cCaseHyperStatic HyperStatic { get; } cCaseStaticLinearMultistep StaticLinearMultistep { get; } }
    public interface cCaseHyperStatic { int SetBaseCase(string Name, string BaseCase); int SetCase(string Name); }
    public interface cCaseStaticLinearMultistep
    {
        int SetCase(string Name);
        int SetInitialCase(string Name, string InitialCase);
        int SetLoads_1(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] SF, ref int[] FirstLoadStep, ref int[] LastLoadStep, ref int[] StartCaseStep, ref int[] ExtrapolateOption);
    }
    public partial interface cCaseStaticLinear
    {
        int SetCase(string Name);
        int SetInitialCase(string Name, string InitialCase);
        int SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] SF);
    }
    public partial interface cCaseBuckling
    {
        int SetCase(string Name);
        int SetInitialCase(string Name, string InitialCase);
        int SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] SF);
        int SetParameters(string Name, int NumBucklingModes, double EigenTol);
    }
    public partial interface cCaseStaticNonlinear
    {
        int SetCase(string Name);
        int SetGeometricNonlinearity(string Name, int NLGeomType);
        int SetHingeUnloading(string Name, int UnloadType);
        int SetInitialCase(string Name, string InitialCase);
        int SetLoadApplication(string Name, int LoadControl, int DispType, double Displ, int Monitor, int DOF, string PointName, string GDispl);
        int SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] SF);
        int SetMassSource(string Name, string Source);
        int SetResultsSaved(string Name, bool SaveMultipleSteps, int MinSavedStates, int MaxSavedStates, bool PositiveOnly);
        int SetSolControlParameters(string Name, int MaxTotalSteps, int MaxFailedSubSteps, int MaxIterCS, int MaxIterNR, double TolConvD, bool UseEventStepping, double TolEventD, int MaxLineSearchPerIter, double TolLineSearch, double LineSearchStepFact);
        int SetTargetForceParameters(string Name, double TolConvF, int MaxIter, double AccelFact, bool NoStop);
    }
    public partial interface cCaseStaticNonlinearStaged
    {
        int SetCase(string Name);
        int SetMaterialNonlinearity(string Name, bool TimeDepMatProp);
        int SetResultsSaved(string Name, int StagedSaveOption);
        int SetStageDefinitions_2(string Name, int NumberStages, ref double[] Duration, ref bool[] Output, ref string[] OutputName, ref string[] Comment);
    }
    public partial interface cCombo
    {
        int Add(string Name, int ComboType);
        int SetCaseList(string Name, ref eCNameType CNameType, string CName, double SF);
        int SetNote(string Name, string Note);
    }
    public partial interface cMassSource { int SetMassSource(string Name, bool MassFromElements, bool MassFromMasses, bool MassFromLoads, bool IsDefault, int NumberLoads, ref string[] LoadPat, ref double[] SF); }
    public partial interface cGroup { int SetGroup_1(string Name, int Color, bool SpecifiedForSelection, bool SpecifiedForSectionCutDefinition, bool SpecifiedForSteelDesign, bool SpecifiedForConcreteDesign, bool SpecifiedForAluminumDesign, bool SpecifiedForColdFormedDesign, bool SpecifiedForStaticNLActiveStage, bool SpecifiedForBridgeResponseOutput, bool SpecifiedForAutoSeismicOutput, bool SpecifiedForAutoWindOutput, bool SpecifiedForMassAndWeight); }
    public partial interface cDatabaseTables { int GetAllTables(ref int NumberTables, ref string[] TableKey, ref string[] TableName, ref int[] ImportType, ref bool[] IsEmpty); }
    public partial interface cSapModel { cPropSolid PropSolid { get; } }
    public interface cPropSolid { int SetProp(string Name, string MatProp, double A, double B, double C, bool Incompatible, int Color, string Notes, string GUID); }
    public partial interface cPropMaterial
    {
        int SetDamping(string Name, double ModalRatio, double ViscousMassCoeff, double ViscousStiffCoeff, double Temp);
        int SetMPOrthotropic(string Name, ref double[] E, ref double[] U, ref double[] A, ref double[] G, double Temp);
        int SetOConcrete_2(string Name, double Fc, double FcE, bool IsLightweight, double FcsFactor, int SSType, int SSHysType, double StrainAtFc, double StrainUltimate, double FinalSlope, double FrictionAngle, double DilatationalAngle, double Temp);
        int SetORebar_1(string Name, double Fy, double Fu, double EFy, double EFu, int SSType, int SSHysType, double StrainAtHardening, double StrainUltimate, double FinalSlope, bool UseCaltransSSDefaults, double Temp);
        int SetOSteel_1(string Name, double Fy, double Fu, double EFy, double EFu, int SSType, int SSHysType, double StrainAtHardening, double StrainAtMaxStress, double StrainAtRupture, double FinalSlope, double Temp);
    }
    public partial interface cPropFrame { int SetGeneral(string Name, string MatProp, double T3, double T2, double Area, double As2, double As3, double Torsion, double I22, double I33, double S22, double S33, double Z22, double Z33, double R22, double R33, int Color, string Notes, string GUID); }
    public partial interface cPropLink
    {
        int SetGap(string Name, ref bool[] DOF, ref bool[] Fixed, ref bool[] NonLinear, ref double[] Ke, ref double[] Ce, ref double[] K, ref double[] Dis, double DJ2, double DJ3, string Notes, string GUID);
        int SetLinear(string Name, ref bool[] DOF, ref bool[] Fixed, ref double[] Ke, ref double[] Ce, double DJ2, double DJ3, bool KeCoupled, bool CeCoupled, string Notes, string GUID);
        int SetMultiLinearElastic(string Name, ref bool[] DOF, ref bool[] Fixed, ref bool[] NonLinear, ref double[] Ke, ref double[] Ce, double DJ2, double DJ3, string Notes, string GUID);
        int SetMultiLinearPlastic(string Name, ref bool[] DOF, ref bool[] Fixed, ref bool[] NonLinear, ref double[] Ke, ref double[] Ce, double DJ2, double DJ3, string Notes, string GUID);
        int SetMultiLinearPoints(string Name, int DOF, int NumberPoints, ref double[] F, ref double[] D, int MyType, double A1, double A2, double B1, double B2, double Eta);
        int SetSpringData(string Name, double DefinedForThisLength, double DefinedForThisArea);
        int SetWeightAndMass(string Name, double W, double M, double R1, double R2, double R3);
    }
    public interface cDesignCode { int SetOverwrite(string Name, int Item, double Value, eItemType ItemType); int SetPreference(int Item, double Value); }
    public partial interface cDesignSteel
    {
        cDesignCode AISC360_05 { get; } cDesignCode AISC360_10 { get; } cDesignCode AISC360_16 { get; } cDesignCode CSA_S16_09 { get; } cDesignCode AS_4100_1998 { get; } cDesignCode CSA_S16_14 { get; } cDesignCode Eurocode_3_2005 { get; } cDesignCode NZS_3404_1997 { get; }
        int SetCode(string CodeName); int SetComboDeflection(string Name, bool Selected); int SetComboStrength(string Name, bool Selected); int SetGroup(string Name, bool Selected);
    }
    public partial interface cDesignConcrete
    {
        cDesignCode ACI318_08 { get; } cDesignCode ACI318_11 { get; } cDesignCode ACI318_14 { get; } cDesignCode ACI318_19 { get; } cDesignCode ACI350_06 { get; } cDesignCode Eurocode_2_2004 { get; }
        int SetCode(string CodeName); int SetComboStrength(string Name, bool Selected); int SetGroup(string Name, bool Selected);
    }
    public partial interface cDesignColdFormed
    {
        cDesignCode Eurocode_3_2005 { get; }
        int SetCode(string CodeName); int SetComboDeflection(string Name, bool Selected); int SetComboStrength(string Name, bool Selected); int SetGroup(string Name, bool Selected);
    }
    public partial interface cFunction { cFunctionRS FuncRS { get; } cFunctionTH FuncTH { get; } cFunctionPSD FuncPSD { get; } cFunctionSS FuncSS { get; } }
    public interface cFunctionRS
    {
        int SetEurocode8(string Name, double AG, int S, double N, double DampRatio);
        int SetEurocode82004_1(string Name, int Country, int Direction, double Ag, int SpectrumType, int GroundType, double S, double AvgOverAg, double Tb, double Tc, double Td, double Beta, double Q, double DampRatio);
        int SetNZS11705(string Name, int SpectrumType, int SiteClass, double Z, double R, double D, double DampRatio);
        int SetUser(string Name, int NumberItems, ref double[] Period, ref double[] Value, double DampRatio);
    }
    public interface cFunctionTH { int SetUser(string Name, int NumberItems, ref double[] MyTime, ref double[] Value); }
    public interface cFunctionPSD { int SetUser(string Name, int NumberItems, ref double[] Frequency, ref double[] Value); }
    public interface cFunctionSS { int SetUser(string Name, int NumberItems, ref double[] Frequency, ref double[] Value); }
    public partial interface cLoadCases { cCaseModalHistoryLinear ModHistLinear { get; } cCasePSD PSD { get; } cCaseSteadyState SteadyState { get; } }
    public interface cCaseModalHistoryLinear
    {
        int SetCase(string Name);
        int SetDampConstant(string Name, double Damp);
        int SetDampInterpolated(string Name, int DampType, int NumberItems, ref double[] Time, ref double[] Damp);
        int SetDampOverrides(string Name, int NumberItems, ref int[] Mode, ref double[] Damp);
        int SetDampProportional(string Name, int DampType, double DampA, double DampB, double DampF1, double DampF2, double DampD1, double DampD2);
        int SetInitialCase(string Name, string InitialCase);
        int SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref string[] Func, ref double[] SF, ref double[] TF, ref double[] AT, ref string[] CSys, ref double[] Ang);
        int SetModalCase(string Name, string ModalCase);
        int SetMotionType(string Name, int MotionType);
        int SetTimeStep(string Name, int NumberSteps, double StepSize);
    }
    public interface cCasePSD
    {
        int SetCase(string Name);
        int SetDampConstant(string Name, double MassCoeff, double StiffCoeff);
        int SetDampInterpolated(string Name, int DampType, int NumberItems, ref double[] Frequency, ref double[] MassCoeff, ref double[] StiffCoeff);
        int SetFreqData(string Name, double FreqFirst, double FreqLast, int FreqNumIncs, bool FreqAddModal, string FreqModalCase, int FreqNumDev, ref double[] FreqDev, int FreqNumAdd, ref double[] FreqAdd);
        int SetInitialCase(string Name, string InitialCase);
        int SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref string[] Func, ref double[] SF, ref double[] PhaseAngle, ref string[] CSys, ref double[] Ang);
    }
    public interface cCaseSteadyState
    {
        int SetCase(string Name);
        int SetDampConstant(string Name, double MassCoeff, double StiffCoeff);
        int SetDampInterpolated(string Name, int DampType, int NumberItems, ref double[] Frequency, ref double[] MassCoeff, ref double[] StiffCoeff);
        int SetFreqData(string Name, double FreqFirst, double FreqLast, int FreqNumIncs, bool FreqAddModal, string FreqModalCase, int FreqNumDev, ref double[] FreqDev, int FreqNumAdd, ref double[] FreqAdd);
        int SetInitialCase(string Name, string InitialCase);
        int SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref string[] Func, ref double[] SF, ref double[] PhaseAngle, ref string[] CSys, ref double[] Ang);
    }
    public partial interface cPropFrame
    {
        int SetAutoSelectSteel(string Name, int NumberItems, ref string[] SectName, string AutoStartSection, string Notes, string GUID);
        int SetNonPrismatic(string Name, int NumberItems, ref string[] StartSec, ref string[] EndSec, ref double[] MyLength, ref int[] MyType, ref int[] EI33, ref int[] EI22, int Color, string Notes, string GUID);
        int SetSDSection(string Name, string MatProp, int DesignType, int Color, string Notes, string GUID);
    }
    public partial interface cPropFrameSDShape
    {
        int SetPlate(string Name, ref string ShapeName, string MatProp, int Color, double XCenter, double YCenter, double Thickness, double W, double Rotation);
        int SetSolidRect(string Name, ref string ShapeName, string MatProp, string PSSOverwrite, int Color, double XCenter, double YCenter, double H, double W, double Rotation, bool Reinf, string MatRebar);
        int SetPolygon(string Name, ref string ShapeName, string MatProp, string SSOverwrite, int NumberPoints, ref double[] X, ref double[] Y, ref double[] Radius, int Color, bool Reinf, string MatRebar);
        int SetTube(string Name, ref string ShapeName, string MatProp, string PropName, int Color, double XCenter, double YCenter, double H, double W, double Tf, double Tw, double Rotation);
        int SetPipe(string Name, ref string ShapeName, string MatProp, string PropName, int Color, double XCenter, double YCenter, double Diameter, double Thickness);
        int SetDblAngle(string Name, ref string ShapeName, string MatProp, string PropName, int Color, double XCenter, double YCenter, double H, double W, double Tf, double Tw, double Dis, double Rotation);
        int SetISection(string Name, ref string ShapeName, string MatProp, string PropName, int Color, double XCenter, double YCenter, double H, double Bf, double Tf, double Tw, double Bfb, double Tfb, double Rotation);
    }
    public partial interface cAnalysisResults
    {
        int FrameForce(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref double[] ObjSta, ref string[] Elm, ref double[] ElmSta, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] P, ref double[] V2, ref double[] V3, ref double[] Tq, ref double[] M2, ref double[] M3);
        int ModalParticipatingMassRatios(ref int NumberResults, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] Period, ref double[] UX, ref double[] UY, ref double[] UZ, ref double[] SumUX, ref double[] SumUY, ref double[] SumUZ, ref double[] RX, ref double[] RY, ref double[] RZ, ref double[] SumRX, ref double[] SumRY, ref double[] SumRZ);
        int ModalParticipationFactors(ref int NumberResults, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] Period, ref double[] UX, ref double[] UY, ref double[] UZ, ref double[] RX, ref double[] RY, ref double[] RZ, ref double[] ModalMass, ref double[] ModalStiff);
        int ModalPeriod(ref int NumberResults, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] Period, ref double[] Frequency, ref double[] CircFreq, ref double[] EigenValue);
        int ModeShape(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] U1, ref double[] U2, ref double[] U3, ref double[] R1, ref double[] R2, ref double[] R3);
    }
    public partial interface cAnalysisResults
    {
        int BaseReact(ref int NumberResults, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] Fx, ref double[] Fy, ref double[] Fz, ref double[] Mx, ref double[] ParamMy, ref double[] Mz, ref double gx, ref double gy, ref double gz);
        int JointAcc(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] U1, ref double[] U2, ref double[] U3, ref double[] R1, ref double[] R2, ref double[] R3);
        int JointDispl(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] U1, ref double[] U2, ref double[] U3, ref double[] R1, ref double[] R2, ref double[] R3);
        int JointReact(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] F1, ref double[] F2, ref double[] F3, ref double[] M1, ref double[] M2, ref double[] M3);
        int JointVel(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] U1, ref double[] U2, ref double[] U3, ref double[] R1, ref double[] R2, ref double[] R3);
    }
    public partial interface cDesignSteel { int GetSummaryResults(string Name, ref int NumberItems, ref string[] FrameName, ref double[] Ratio, ref int[] RatioType, ref double[] Location, ref string[] ComboName, ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType); }
    public partial interface cDesignColdFormed { int GetSummaryResults(string Name, ref int NumberItems, ref string[] FrameName, ref double[] Ratio, ref int[] RatioType, ref double[] Location, ref string[] ComboName, ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType); }
    public partial interface cDesignConcrete
    {
        int GetSummaryResultsBeam(string Name, ref int NumberItems, ref string[] FrameName, ref double[] Location, ref string[] TopCombo, ref double[] TopArea, ref string[] BotCombo, ref double[] BotArea, ref string[] VmajorCombo, ref double[] VmajorArea, ref string[] TLCombo, ref double[] TLArea, ref string[] TTCombo, ref double[] TTArea, ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType);
        int GetSummaryResultsColumn(string Name, ref int NumberItems, ref string[] FrameName, ref int[] MyOption, ref double[] Location, ref string[] PMMCombo, ref double[] PMMArea, ref double[] PMMRatio, ref string[] VmajorCombo, ref double[] AVmajor, ref string[] VminorCombo, ref double[] AVminor, ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType);
    }
    public partial interface cDatabaseTables
    {
        int GetTableForDisplayArray(string TableKey, ref string[] FieldKeyList, string GroupName, ref int TableVersion, ref string[] FieldsKeysIncluded, ref int NumberRecords, ref string[] TableData);
        int SetLoadCasesSelectedForDisplay(ref string[] LoadCaseList);
        int SetLoadCombinationsSelectedForDisplay(ref string[] LoadCombinationList);
    }
    public partial interface cPropMaterial { int AddMaterial(ref string Name, eMatType MatType, string Region, string Standard, string Grade, string UserName); }
    public partial interface cAreaObj
    {
        int SetLoadUniformToFrame(string Name, string LoadPat, double Value, int Dir, int DistType, bool Replace, string CSys, eItemType ItemType);
        int SetLoadWindPressure(string Name, string LoadPat, int MyType, double Cp, eItemType ItemType);
    }
    public partial interface cFrameObj { int SetLoadTargetForce(string Name, string LoadPat, ref bool[] DOF, ref double[] f, ref double[] RD, eItemType ItemType); }
    public partial interface cCableObj { int SetLoadTargetForce(string Name, string LoadPat, double P, double RD, eItemType ItemType); }
    public partial interface cSapModel { cPropCable PropCable { get; } cPropTendon PropTendon { get; } }
    public interface cPropCable { int SetModifiers(string Name, ref double[] Value); int SetProp(string Name, string MatProp, double Area, int Color, string Notes, string GUID); }
    public interface cPropTendon { int SetProp(string Name, string MatProp, int ModelingOption, double Area, int Color, string Notes, string GUID); }
}
