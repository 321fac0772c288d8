// Stand-in for the analysis program's API (SAP2000v1): written from this project's calls; not the real library.
namespace SAP2000v1
{
    public enum eUnits { lb_in_F = 1, lb_ft_F, kip_in_F, kip_ft_F, kN_mm_C, kN_m_C, kgf_mm_C, kgf_m_C, N_mm_C, N_m_C, Ton_mm_C, Ton_m_C, kN_cm_C, kgf_cm_C, N_cm_C, Ton_cm_C }
    /// <summary>
    /// Only four force units are named here. The API's eForce also has N (3) and kgf (5), which
    /// have no member in this stub. The values it does keep are the API's.
    /// </summary>
    public enum eForce { lb = 1, kip, kN = 4, tonf = 6 }
    public enum eLength { inch = 1, ft, micron, mm, cm = 6 }
    /// <summary>
    /// Only Celsius is declared here, while the API's eTemperature also names Fahrenheit as 1.
    /// </summary>
    public enum eTemperature { C = 2 }
    public enum eItemType { Objects, Group, SelectedObjects }
    /// <summary>
    /// SelectionElm, which the API's eItemTypeElm has after GroupElm, is not declared here.
    /// </summary>
    public enum eItemTypeElm { ObjectElm, Element, GroupElm }
    public enum eMatType { Steel = 1, Concrete, NoDesign, Aluminum, ColdFormed, Rebar, Tendon }
    public enum eLoadPatternType { Other = 8 }
    public enum eLoadCaseType { LinearStatic = 1, NonlinearStatic, Modal, ResponseSpectrum, LinearModalHistory = 5, Buckling = 7, SteadyState = 10, PowerSpectralDensity = 11, MovingLoad = 12, HyperStatic = 14, LinearStaticMultiStep = 16 }
    public enum eCNameType { LoadCase, LoadCombo }
    /// <summary>
    /// The enum has no members here, so SetBeam, SetDiaphragm and the like can only be given 0 or a
    /// cast value. The API's eConstraintAxis names the X, Y, Z and automatic axis choices.
    /// </summary>
    public enum eConstraintAxis { }
    public enum eFramePropType { I = 1, Channel, T, Angle, DblAngle, Box, Pipe, Rectangular, Circle, General, DbChannel, Auto, SD, Variable, Joist, Cold_C = 21, Cold_Z = 23, Cold_L, HybridI = 39, HybridU = 40 }
    public enum eLinkPropType { Hook = 6 }
    public enum eSDShapeType { SolidRect = 1, Plate = 3, Polygon, ISection, Tube, Pipe, DblAngle }
    // Constants rather than an enum: the code compares its own section-cut type with this value (analysis cuts are result type 1, i.e. its value 0).
    public static class eSectionCutDesign { public const int Analysis_Section_Cut = 0; }
    public enum eObject { JOINT = 1, FRAME = 2, SHELL = 5 }

    /// <summary>
    /// Only three of the API helper's creation and attach methods are declared. The API also
    /// supplies a Helper class that implements this interface, and this stub defines none.
    /// </summary>
    public interface cHelper { cOAPI CreateObject(string FullPath); cOAPI CreateObjectProgID(string ProgID); cOAPI GetObject(string TypeName); }
    /// <summary>
    /// The API gives ApplicationStart optional arguments (units kip_in_F, visible true, no file
    /// name), while here all three must be passed.
    /// </summary>
    public interface cOAPI { cSapModel SapModel { get; } int ApplicationStart(eUnits Units, bool Visible, string FileName); int ApplicationExit(bool FileSave); int Hide(); int Unhide(); }
    public partial interface cSapModel
    {
        /// <summary>
        /// Only part of the API's cSapModel is declared. Further sub-objects and methods of the
        /// real interface have no member here, so code using them cannot compile against this stub.
        /// </summary>
        cAnalyze Analyze { get; } cAreaObj AreaObj { get; } cCableObj CableObj { get; } cConstraint ConstraintDef { get; } cCoordSys CoordSys { get; }
        cDatabaseTables DatabaseTables { get; } cDesignColdFormed DesignColdFormed { get; } cDesignConcrete DesignConcrete { get; } cDesignSteel DesignSteel { get; }
        cEditArea EditArea { get; } cEditFrame EditFrame { get; } cEditPoint EditPoint { get; } cFile File { get; } cFrameObj FrameObj { get; } cFunction Func { get; }
        cGroup GroupDef { get; } cLinkObj LinkObj { get; } cLoadCases LoadCases { get; } cLoadPatterns LoadPatterns { get; } cPatternDef PatternDef { get; }
        cPointObj PointObj { get; } cPropArea PropArea { get; } cPropFrame PropFrame { get; } cPropLink PropLink { get; } cPropMaterial PropMaterial { get; }
        cCombo RespCombo { get; } cAnalysisResults Results { get; } cSectCut SectCut { get; } cSelect SelectObj { get; } cSolidObj SolidObj { get; }
        cMassSource SourceMass { get; } cTendonObj TendonObj { get; } cView View { get; }
        eUnits GetDatabaseUnits(); string GetModelFilename(bool IncludePath = true); string GetModelFilepath(); bool GetModelIsLocked(); string GetPresentCoordSystem();
        eUnits GetPresentUnits(); int GetVersion(ref string Version, ref double MyVersionNumber); int InitializeNewModel(eUnits Units); int SetModelIsLocked(bool LockIt); int SetPresentUnits(eUnits Units);
    }
    public partial interface cPointObj
    {
        /// <summary>
        /// In the API the last four arguments are optional, with CSys defaulting to "Global". This
        /// declaration makes all eight required.
        /// </summary>
        int AddCartesian(double X, double Y, double Z, ref string Name, string UserName, string CSys, bool MergeOff, int MergeNumber);
        int ChangeName(string Name, string NewName);
        int DeleteLoadForce(string Name, string LoadPat, eItemType ItemType);
        int DeleteRestraint(string Name, eItemType ItemType);
        int DeleteSpecialPoint(string Name, eItemType ItemType);
        int GetCommonTo(string Name, ref int CommonTo);
        int GetCoordCartesian(string Name, ref double X, ref double Y, ref double Z, string CSys);
        int GetLoadForce(string Name, ref int NumberItems, ref string[] PointName, ref string[] LoadPat, ref int[] LCStep, ref string[] CSys, ref double[] F1, ref double[] F2, ref double[] F3, ref double[] M1, ref double[] M2, ref double[] M3, eItemType ItemType);
        int GetMergeNumber(string Name, ref int MergeNumber);
        int GetNameList(ref int NumberNames, ref string[] MyName);
        int GetRestraint(string Name, ref bool[] Value);
        int GetSpecialPoint(string Name, ref bool SpecialPoint);
        int GetSpring(string Name, ref double[] K);
        int SetConstraint(string Name, ref string ConstraintName, eItemType ItemType, bool Replace);
        int SetGUID(string Name, string GUID);
        int SetLocalAxesAdvanced(string Name, bool Active, int AxVectOpt, string AxCSys, ref int[] AxDir, ref string[] AxPt, ref double[] AxVect, int Plane2, int PlVectOpt, string PlCSys, ref int[] PlDir, ref string[] PlPt, ref double[] PlVect, eItemType ItemType);
        int SetMass(string Name, ref double[] M, eItemType ItemType, bool IsLocalCSys, bool Replace);
        int SetMergeNumber(string Name, int MergeNumber, eItemType ItemType);
        int SetPatternByXYZ(string Name, string PatternName, double A, double B, double C, double D, eItemType ItemType, int Restriction, bool Replace);
        /// <summary>
        /// The API's ItemType arguments default to eItemType.Objects, but no declaration in this
        /// stub gives ItemType a default, so every call has to name it.
        /// </summary>
        int SetRestraint(string Name, ref bool[] Value, eItemType ItemType);
        int SetSpecialPoint(string Name, bool SpecialPoint, eItemType ItemType);
        int SetSpring(string Name, ref double[] K, eItemType ItemType, bool IsLocalCSys, bool Replace);
    }
    public partial interface cFrameObj
    {
        /// <summary>
        /// The API makes PropName (defaulting to "Default") and UserName optional, while both are
        /// required here.
        /// </summary>
        int AddByPoint(string Point1, string Point2, ref string Name, string PropName, string UserName);
        int ChangeName(string Name, string NewName);
        int Delete(string Name, eItemType ItemType);
        int DeleteLoadDistributed(string Name, string LoadPat, eItemType ItemType);
        int DeleteLoadPoint(string Name, string LoadPat, eItemType ItemType);
        int GetGUID(string Name, ref string GUID);
        int GetInsertionPoint(string Name, ref int CardinalPoint, ref bool Mirror2, ref bool StiffTransform, ref double[] Offset1, ref double[] Offset2, ref string CSys);
        int GetLoadDistributed(string Name, ref int NumberItems, ref string[] FrameName, ref string[] LoadPat, ref int[] MyType, ref string[] CSys, ref int[] Dir, ref double[] RD1, ref double[] RD2, ref double[] Dist1, ref double[] Dist2, ref double[] Val1, ref double[] Val2, eItemType ItemType);
        int GetLoadPoint(string Name, ref int NumberItems, ref string[] FrameName, ref string[] LoadPat, ref int[] MyType, ref string[] CSys, ref int[] Dir, ref double[] RelDist, ref double[] Dist, ref double[] Val, eItemType ItemType);
        int GetLoadTemperature(string Name, ref int NumberItems, ref string[] FrameName, ref string[] LoadPat, ref int[] MyType, ref double[] Val, ref string[] PatternName, eItemType ItemType);
        int GetLocalAxes(string Name, ref double Ang, ref bool Advanced);
        int GetLocalAxesAdvanced(string Name, ref bool Active, ref int Plane2, ref int PlVectOpt, ref string PlCSys, ref int[] PlDir, ref string[] PlPt, ref double[] PlVect);
        int GetModifiers(string Name, ref double[] Value);
        int GetNameList(ref int NumberNames, ref string[] MyName);
        int GetPoints(string Name, ref string Point1, ref string Point2);
        int GetReleases(string Name, ref bool[] II, ref bool[] JJ, ref double[] StartValue, ref double[] EndValue);
        int GetSection(string Name, ref string PropName, ref string SAuto);
        int SetAutoMesh(string Name, bool AutoMesh, bool AutoMeshAtPoints, bool AutoMeshAtLines, int NumSegs, double AutoMeshMaxLength, eItemType ItemType);
        int SetCurved(string Name, int CurveType, double X, double Y, double Z, string Point, double Tension, int NumSegs, string CSys);
        int SetDesignProcedure(string Name, int MyType, eItemType ItemType);
        int SetEndLengthOffset(string Name, bool AutoOffset, double Length1, double Length2, double RZ, eItemType ItemType);
        int SetGroupAssign(string Name, string GroupName, bool Remove, eItemType ItemType);
        int SetGUID(string Name, string GUID);
        int SetInsertionPoint(string Name, int CardinalPoint, bool Mirror2, bool StiffTransform, ref double[] Offset1, ref double[] Offset2, string CSys, eItemType ItemType);
        int SetLateralBracing(string Name, int MyType, int Loc, double RD1, double RD2, bool RelDist, eItemType ItemType);
        int SetLoadTransfer(string Name, bool Value, eItemType ItemType);
        int SetLocalAxes(string Name, double Ang, eItemType ItemType);
        int SetLocalAxesAdvanced(string Name, bool Active, int Plane2, int PlVectOpt, string PlCSys, ref int[] PlDir, ref string[] PlPt, ref double[] PlVect, eItemType ItemType);
        int SetModifiers(string Name, ref double[] Value, eItemType ItemType);
        int SetOutputStations(string Name, int MyType, double MaxSegSize, int MinSections, bool NoOutputAndDesignAtElementEnds, bool NoOutputAndDesignAtPointLoads, eItemType ItemType);
        int SetReleases(string Name, ref bool[] II, ref bool[] JJ, ref double[] StartValue, ref double[] EndValue, eItemType ItemType);
        /// <summary>
        /// The API's SetSection also takes optional SVarRelStartLoc and SVarTotalLength arguments
        /// after ItemType, for variable sections. They are not declared here.
        /// </summary>
        int SetSection(string Name, string PropName, eItemType ItemType);
        int SetSpring(string Name, int MyType, double S, int SimpleSpringType, string LinkProp, int SpringLocalOneType, int Dir, double Plane23Angle, ref double[] Vec, double Ang, bool Replace, string CSys, eItemType ItemType);
        int SetTCLimits(string Name, bool LimitCompressionExists, double LimitCompression, bool LimitTensionExists, double LimitTension, eItemType ItemType);
    }
    public partial interface cCableObj
    {
        int AddByPoint(string Point1, string Point2, ref string Name, string PropName, string UserName);
        int Delete(string Name, eItemType ItemType);
        int GetNameList(ref int NumberNames, ref string[] MyName);
        int SetCableData(string Name, int CableType, int NumSegs, double Weight, double ProjectedLoad, double Value, bool UseDeformedGeom, bool ModelUsingFrames);
        int SetGroupAssign(string Name, string GroupName, bool Remove, eItemType ItemType);
    }
    public partial interface cTendonObj
    {
        int AddByPoint(string Point1, string Point2, ref string Name, string PropName, string UserName);
        int SetDiscretization(string Name, double Value, eItemType ItemType);
        int SetGUID(string Name, string GUID);
        int SetLoadedGroup(string Name, string GroupName, eItemType ItemType);
        int SetLocalAxes(string Name, double Ang, eItemType ItemType);
        int SetTendonData(string Name, int NumberPoints, ref int[] MyType, ref double[] X, ref double[] Y, ref double[] Z, string CSys);
    }
    public partial interface cAreaObj
    {
        int AddByPoint(int NumberPoints, ref string[] Point, ref string Name, string PropName, string UserName);
        int Delete(string Name, eItemType ItemType);
        int DeleteLoadSurfacePressure(string Name, string LoadPat, eItemType ItemType);
        int GetAutoMesh(string Name, ref int MeshType, ref int N1, ref int N2, ref double MaxSize1, ref double MaxSize2, ref bool PointOnEdgeFromLine, ref bool PointOnEdgeFromPoint, ref bool ExtendCookieCutLines, ref double Rotation, ref double MaxSizeGeneral, ref bool LocalAxesOnEdge, ref bool LocalAxesOnFace, ref bool RestraintsOnEdge, ref bool RestraintsOnFace, ref string Group, ref bool SubMesh, ref double SubMeshSize);
        int GetGUID(string Name, ref string GUID);
        int GetLoadUniform(string Name, ref int NumberItems, ref string[] AreaName, ref string[] LoadPat, ref string[] CSys, ref int[] Dir, ref double[] Value, eItemType ItemType);
        int GetNameList(ref int NumberNames, ref string[] MyName);
        int GetPoints(string Name, ref int NumberPoints, ref string[] Point);
        int GetProperty(string Name, ref string PropName);
        int SetAutoMesh(string Name, int MeshType, int N1, int N2, double MaxSize1, double MaxSize2, bool PointOnEdgeFromLine, bool PointOnEdgeFromPoint, bool ExtendCookieCutLines, double Rotation, double MaxSizeGeneral, bool LocalAxesOnEdge, bool LocalAxesOnFace, bool RestraintsOnEdge, bool RestraintsOnFace, string Group, bool SubMesh, double SubMeshSize, eItemType ItemType);
        int SetEdgeConstraint(string Name, bool ConstraintExists, eItemType ItemType);
        int SetGroupAssign(string Name, string GroupName, bool Remove, eItemType ItemType);
        int SetLocalAxesAdvanced(string Name, bool Active, int Plane2, int PlVectOpt, string PlCSys, ref int[] PlDir, ref string[] PlPt, ref double[] PlVect, eItemType ItemType);
        int SetModifiers(string Name, ref double[] Value, eItemType ItemType);
        int SetOffsets(string Name, int OffsetType, string OffsetPattern, double OffsetPatternSF, ref double[] Offset, eItemType ItemType);
        int SetOpening(string Name, bool IsOpening, eItemType ItemType);
        int SetProperty(string Name, string PropName, eItemType ItemType);
        int SetSpring(string Name, int MyType, double S, int SimpleSpringType, string LinkProp, int Face, int SpringLocalOneType, int Dir, bool Outward, ref double[] Vec, double Ang, bool Replace, string CSys, eItemType ItemType);
    }
    public interface cSolidObj
    {
        int AddByPoint(ref string[] Point, ref string Name, string PropName, string UserName);
        int Delete(string Name, eItemType ItemType);
        int GetNameList(ref int NumberNames, ref string[] MyName);
        int SetSpring(string Name, int MyType, double S, int SimpleSpringType, string LinkProp, int Face, int SpringLocalOneType, int Dir, bool Outward, ref double[] Vec, double Ang, bool Replace, string CSys, eItemType ItemType);
    }
    public interface cLinkObj
    {
        int AddByPoint(string Point1, string Point2, ref string Name, bool IsSingleJoint, string PropName, string UserName);
        int Delete(string Name, eItemType ItemType);
        int GetGUID(string Name, ref string GUID);
        int GetLocalAxes(string Name, ref double Ang, ref bool Advanced);
        int GetNameList(ref int NumberNames, ref string[] MyName);
        int GetPoints(string Name, ref string Point1, ref string Point2);
        int GetProperty(string Name, ref string PropName);
        int SetGroupAssign(string Name, string GroupName, bool Remove, eItemType ItemType);
        int SetLocalAxes(string Name, double Ang, eItemType ItemType);
        int SetLocalAxesAdvanced(string Name, bool Active, int AxVectOpt, string AxCSys, ref int[] AxDir, ref string[] AxPt, ref double[] AxVect, int Plane2, int PlVectOpt, string PlCSys, ref int[] PlDir, ref string[] PlPt, ref double[] PlVect, eItemType ItemType);
    }
    public interface cEditPoint { int ChangeCoordinates_1(string Name, double X, double Y, double Z, bool NoRefresh); }
    public interface cEditFrame { int ChangeConnectivity(string Name, string Point1, string Point2); }
    public interface cEditArea { int ChangeConnectivity(string Name, int NumberPoints, ref string[] Point); }
    /// <summary>
    /// The API's All takes an optional DeSelect flag, where false selects everything and true
    /// clears the selection. Here it takes no argument.
    /// </summary>
    public interface cSelect { int All(); int ClearSelection(); }
    public interface cView { int RefreshView(int Window, bool Zoom); int RefreshWindow(); }
    public interface cCoordSys { int Delete(string Name); int GetNameList(ref int NumberNames, ref string[] MyName); }
    public interface cFile { int GetFilePath(ref string FilePath); int NewBlank(); int OpenFile(string FileName); int Save(string FileName); }
    public partial interface cPropMaterial
    {
        int Count(eMatType MatType);
        int GetMPIsotropic(string Name, ref double E, ref double U, ref double A, ref double G, double Temp);
        /// <summary>
        /// In the API, MatType is optional and a value of 0 lists materials of every type. Here it
        /// has to be passed.
        /// </summary>
        int GetNameList(ref int NumberNames, ref string[] MyName, eMatType MatType);
        int GetOAluminum(string Name, ref int MyType, ref string Alloy, ref double Fcy, ref double Fty, ref double Ftu, ref double Fsu, ref int SSHysType, double Temp);
        int GetOSteel_1(string Name, ref double Fy, ref double Fu, ref double EFy, ref double EFu, ref int SSType, ref int SSHysType, ref double StrainAtHardening, ref double StrainAtMaxStress, ref double StrainAtRupture, ref double FinalSlope, double Temp);
        int GetWeightAndMass(string Name, ref double W, ref double M, double Temp);
        int SetMaterial(string Name, eMatType MatType, int Color, string Notes, string GUID);
        int SetMPIsotropic(string Name, double E, double U, double A, double Temp);
        int SetWeightAndMass(string Name, int MyOption, double Value, double Temp);
    }
    public partial interface cPropFrameSDShape
    {
        int GetPlate(string Name, string ShapeName, ref string MatProp, ref int Color, ref double XCenter, ref double YCenter, ref double Thickness, ref double W, ref double Rotation);
        int GetSolidRect(string Name, string ShapeName, ref string MatProp, ref string PSSOverwrite, ref int Color, ref double XCenter, ref double YCenter, ref double H, ref double W, ref double Rotation, ref bool Reinf, ref string MatRebar);
    }
    public partial interface cPropFrame
    {
        cPropFrameSDShape SDShape { get; }
        int ChangeName(string Name, string NewName);
        int GetAngle(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref int Color, ref string Notes, ref string GUID);
        int GetAutoSelectAluminum(string Name, ref int NumberItems, ref string[] SectName, ref string AutoStartSection, ref string Notes, ref string GUID);
        int GetAutoSelectColdFormed(string Name, ref int NumberItems, ref string[] SectName, ref string AutoStartSection, ref string Notes, ref string GUID);
        int GetAutoSelectSteel(string Name, ref int NumberItems, ref string[] SectName, ref string AutoStartSection, ref string Notes, ref string GUID);
        int GetChannel(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref int Color, ref string Notes, ref string GUID);
        int GetCircle(string Name, ref string FileName, ref string MatProp, ref double T3, ref int Color, ref string Notes, ref string GUID);
        int GetColdC(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Thickness, ref double Radius, ref double LipDepth, ref int Color, ref string Notes, ref string GUID);
        int GetColdZ(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Thickness, ref double Radius, ref double LipDepth, ref double LipAngle, ref int Color, ref string Notes, ref string GUID);
        int GetDblAngle(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref double Dis, ref int Color, ref string Notes, ref string GUID);
        int GetDblChannel(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref double Dis, ref int Color, ref string Notes, ref string GUID);
        int GetGeneral(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Area, ref double As2, ref double As3, ref double Torsion, ref double I22, ref double I33, ref double S22, ref double S33, ref double Z22, ref double Z33, ref double R22, ref double R33, ref int Color, ref string Notes, ref string GUID);
        int GetISection(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref double T2b, ref double Tfb, ref int Color, ref string Notes, ref string GUID);
        int GetNameList(ref int NumberNames, ref string[] MyName, eFramePropType PropType = 0);
        int GetNonPrismatic(string Name, ref int NumberItems, ref string[] StartSec, ref string[] EndSec, ref double[] MyLength, ref int[] MyType, ref int[] EI33, ref int[] EI22, ref int Color, ref string Notes, ref string GUID);
        int GetPipe(string Name, ref string FileName, ref string MatProp, ref double T3, ref double Tw, ref int Color, ref string Notes, ref string GUID);
        int GetRectangle(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref int Color, ref string Notes, ref string GUID);
        int GetSDSection(string Name, ref string MatProp, ref int NumberItems, ref string[] ShapeName, ref int[] MyType, ref int DesignType, ref int Color, ref string Notes, ref string GUID);
        int GetSectProps(string Name, ref double Area, ref double As2, ref double As3, ref double Torsion, ref double I22, ref double I33, ref double S22, ref double S33, ref double Z22, ref double Z33, ref double R22, ref double R33);
        int GetTee(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref int Color, ref string Notes, ref string GUID);
        int GetTube(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref int Color, ref string Notes, ref string GUID);
        int ImportProp(string Name, string MatProp, string FileName, string PropName, int Color, string Notes, string GUID);
        int SetColdC(string Name, string MatProp, double T3, double T2, double Thickness, double Radius, double LipDepth, int Color, string Notes, string GUID);
        int SetDblChannel(string Name, string MatProp, double T3, double T2, double Tf, double Tw, double Dis, int Color, string Notes, string GUID);
        int SetHybridISection(string Name, string MatPropTopFlange, string MatPropWeb, string MatPropBotFlange, double T3, double T2, double Tf, double Tw, double T2b, double Tfb, int Color, string Notes, string GUID);
        int SetHybridUSection(string Name, string MatPropWeb, string MatPropTopFlange, string MatPropBotFlange, ref double[] T, int Color, string Notes, string GUID);
        int SetModifiers(string Name, ref double[] Value);
        int SetNotionalSize(string Name, string SizeType, double Value);
        int SetRebarBeam(string Name, string MatPropLong, string MatPropConfine, double CoverTop, double CoverBot, double TopLeftArea, double TopRightArea, double BotLeftArea, double BotRightArea);
        int SetRebarColumn(string Name, string MatPropLong, string MatPropConfine, int Pattern, int ConfineType, double Cover, int NumberCBars, int NumberR3Bars, int NumberR2Bars, string RebarSize, string TieSize, double TieSpacingLongit, int Number2DirTieBars, int Number3DirTieBars, bool ToBeDesigned);
    }
    public partial interface cPropArea
    {
        int GetNameList(ref int NumberNames, ref string[] MyName, int PropType = 0);
        int GetPlane(string Name, ref int MyType, ref string MatProp, ref double MatAng, ref double Thickness, ref bool Incompatible, ref int Color, ref string Notes, ref string GUID);
        int GetShell_1(string Name, ref int ShellType, ref bool IncludeDrillingDOF, ref string MatProp, ref double MatAng, ref double Thickness, ref double Bending, ref int Color, ref string Notes, ref string GUID);
    }
    public partial interface cPropLink { int GetNameList(ref int NumberNames, ref string[] MyName, eLinkPropType PropType); }
    public partial interface cLoadPatterns
    {
        int GetLoadType(string Name, ref eLoadPatternType MyType);
        int GetNameList(ref int NumberNames, ref string[] MyName);
        int GetSelfWTMultiplier(string Name, ref double SelfWTMultiplier);
        int SetSelfWTMultiplier(string Name, double SelfWTMultiplier);
    }
    public interface cPatternDef { int GetNameList(ref int NumberNames, ref string[] MyName); int SetPattern(string Name); }
    public partial interface cLoadCases
    {
        cCaseBuckling Buckling { get; } cCaseModalEigen ModalEigen { get; } cCaseModalRitz ModalRitz { get; } cCaseMovingLoad Moving { get; }
        cCaseResponseSpectrum ResponseSpectrum { get; } cCaseStaticLinear StaticLinear { get; } cCaseStaticNonlinear StaticNonlinear { get; } cCaseStaticNonlinearStaged StaticNonlinearStaged { get; }
        int GetNameList(ref int NumberNames, ref string[] MyName);
        int GetTypeOAPI(string Name, ref eLoadCaseType CaseType, ref int SubType);
    }
    public partial interface cCaseStaticLinear { int GetLoads(string Name, ref int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] SF); }
    public partial interface cCaseStaticNonlinear
    {
        int GetGeometricNonlinearity(string Name, ref int NLGeomType);
        int GetHingeUnloading(string Name, ref int UnloadType);
        int GetInitialCase(string Name, ref string InitialCase);
        int GetLoadApplication(string Name, ref int LoadControl, ref int DispType, ref double Displ, ref int Monitor, ref int DOF, ref string PointName, ref string GDispl);
        int GetLoads(string Name, ref int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] SF);
        int GetSolControlParameters(string Name, ref int MaxTotalSteps, ref int MaxFailedSubSteps, ref int MaxIterCS, ref int MaxIterNR, ref double TolConvD, ref bool UseEventStepping, ref double TolEventD, ref int MaxLineSearchPerIter, ref double TolLineSearch, ref double LineSearchStepFact);
        int GetTargetForceParameters(string Name, ref double TolConvF, ref int MaxIter, ref double AccelFact, ref bool NoStop);
    }
    public partial interface cCaseStaticNonlinearStaged { int SetStageData_2(string Name, int Stage, int NumberOperations, ref int[] Operation, ref string[] ObjectType, ref string[] ObjectName, ref double[] Age, ref string[] MyType, ref string[] MyName, ref double[] SF); }
    public partial interface cCaseBuckling
    {
        int GetInitialCase(string Name, ref string InitialCase);
        int GetLoads(string Name, ref int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] SF);
        int GetParameters(string Name, ref int NumBucklingModes, ref double EigenTol);
    }
    public interface cCaseModalEigen
    {
        int GetInitialCase(string Name, ref string InitialCase);
        int GetLoads(string Name, ref int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] TargetPar, ref bool[] StaticCorrect);
        int GetNumberModes(string Name, ref int MaxModes, ref int MinModes);
        int GetParameters(string Name, ref double EigenShiftFreq, ref double EigenCutOff, ref double EigenTol, ref int AllowAutoFreqShift);
        int SetCase(string Name);
        int SetInitialCase(string Name, string InitialCase);
        int SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] TargetPar, ref bool[] StaticCorrect);
        int SetNumberModes(string Name, int MaxModes, int MinModes);
        int SetParameters(string Name, double EigenShiftFreq, double EigenCutOff, double EigenTol, int AllowAutoFreqShift);
    }
    public interface cCaseModalRitz
    {
        int GetInitialCase(string Name, ref string InitialCase);
        int GetLoads(string Name, ref int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref int[] RitzMaxCyc, ref double[] TargetPar);
        int GetNumberModes(string Name, ref int MaxModes, ref int MinModes);
        int SetCase(string Name);
        int SetInitialCase(string Name, string InitialCase);
        int SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref int[] RitzMaxCyc, ref double[] TargetPar);
        int SetNumberModes(string Name, int MaxModes, int MinModes);
    }
    public interface cCaseResponseSpectrum
    {
        int GetDampConstant(string Name, ref double Damp);
        int GetDirComb(string Name, ref int MyType, ref double SF);
        int GetEccentricity(string Name, ref double Eccen);
        int GetLoads(string Name, ref int NumberLoads, ref string[] LoadName, ref string[] Func, ref double[] SF, ref string[] CSys, ref double[] Ang);
        int GetModalCase(string Name, ref string ModalCase);
        int GetModalComb(string Name, ref int MyType, ref double F1, ref double F2, ref double TD);
        int SetCase(string Name);
        int SetDampConstant(string Name, double Damp);
        int SetDirComb(string Name, int MyType, double SF);
        int SetEccentricity(string Name, double Eccen);
        int SetLoads(string Name, int NumberLoads, ref string[] LoadName, ref string[] Func, ref double[] SF, ref string[] CSys, ref double[] Ang);
        int SetModalCase(string Name, string ModalCase);
        int SetModalComb(string Name, int MyType, double F1, double F2, double TD);
    }
    public interface cCaseMovingLoad
    {
        int SetCase(string Name);
        int SetLanesLoaded(string Name, int LoadNumber, int NumberLanes, ref string[] LaneName);
        int SetLoads(string Name, int NumberLoads, ref string[] LoadName, ref double[] SF, ref double[] Min, ref double[] Max);
        int SetMultiLaneSF(string Name, int NumberItems, ref double[] SF);
    }
    public partial interface cCombo
    {
        int GetCaseList(string Name, ref int NumberItems, ref eCNameType[] CType, ref string[] CName, ref double[] SF);
        int GetNameList(ref int NumberNames, ref string[] MyName);
        int GetNote(string Name, ref string Note);
        int GetTypeOAPI(string Name, ref int ComboType);
    }
    public partial interface cMassSource { int GetNameList(ref int NumberNames, ref string[] MyName); }
    public partial interface cGroup { int GetAssignments(string Name, ref int NumberItems, ref int[] ObjectType, ref string[] ObjectName); int GetNameList(ref int NumberNames, ref string[] MyName); }
    public interface cConstraint
    {
        int Delete(string Name);
        int GetNameList(ref int NumberNames, ref string[] MyName);
        int SetBeam(string Name, eConstraintAxis Axis, string CSys);
        int SetBody(string Name, ref bool[] Value, string CSys);
        int SetDiaphragm(string Name, eConstraintAxis Axis, string CSys);
        int SetEqual(string Name, ref bool[] Value, string CSys);
        int SetLine(string Name, ref bool[] Value, string CSys);
        int SetLocal(string Name, ref bool[] Value);
        int SetPlate(string Name, eConstraintAxis Axis, string CSys);
        int SetRod(string Name, eConstraintAxis Axis, string CSys);
        int SetWeld(string Name, ref bool[] Value, double Tolerance, string CSys);
    }
    public partial interface cFunction
    {
        int GetNameList(ref int NumberNames, ref string[] MyName, int FuncType);
        int GetTypeOAPI(string Name, ref int FuncType, ref int AddType);
        int GetValues(string Name, ref int NumberItems, ref double[] MyTime, ref double[] Value);
    }
    public interface cSectCut
    {
        int SetByGroup(string Name, string GroupName, int Result);
        int SetByQuad(string Name, string GroupName, int Result, ref double[] X, ref double[] Y, ref double[] Z);
        int SetLocalAxesAdvancedAnalysis(string Name, bool Active, int AxVectOpt, string AxCSys, ref int[] AxDir, ref string[] AxPt, ref double[] AxVect, int Plane2, int PlVectOpt, string PlCSys, ref int[] PlDir, ref string[] PlPt, ref double[] PlVect);
        int SetLocalAxesAngleDesign(string Name, double Angle);
        int SetResultLocation(string Name, bool IsDefault, double X, double Y, double Z);
        int SetResultsSide(string Name, int Side);
    }
    public interface cAnalyze
    {
        int DeleteResults(string Name, bool All);
        int GetRunCaseFlag(ref int NumberItems, ref string[] CaseName, ref bool[] Run);
        int RunAnalysis();
        int SetActiveDOF(ref bool[] DOF);
        int SetRunCaseFlag(string Name, bool Run, bool All);
        int SetSolverOption_1(int SolverType, int SolverProcessType, bool Force32BitSolver, string StiffCase);
        int SetSolverOption_3(int SolverType, int SolverProcessType, int NumberParallelRuns, int ResponseFileSizeMaxMB, int NumberAnalysisThreads, string StiffCase);
    }
    public partial interface cDesignSteel { int SetDesignSection(string Name, string PropName, bool LastAnalysis); int StartDesign(); }
    public partial interface cDesignConcrete { int SetDesignSection(string Name, string PropName, bool LastAnalysis); int StartDesign(); }
    public partial interface cDesignColdFormed { int StartDesign(); }
    public interface cAnalysisResultsSetup
    {
        int DeselectAllCasesAndCombosForOutput();
        int SelectAllSectionCutsForOutput(bool Selected);
        int SetCaseSelectedForOutput(string Name, bool Selected = true);
        int SetComboSelectedForOutput(string Name, bool Selected = true);
        int SetSectionCutSelectedForOutput(string Name, bool Selected);
    }
    public partial interface cAnalysisResults
    {
        cAnalysisResultsSetup Setup { get; }
        int AreaForceShell(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] PointElm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] F11, ref double[] F22, ref double[] F12, ref double[] FMax, ref double[] FMin, ref double[] FAngle, ref double[] FVM, ref double[] M11, ref double[] M22, ref double[] M12, ref double[] MMax, ref double[] MMin, ref double[] MAngle, ref double[] V13, ref double[] V23, ref double[] VMax, ref double[] VAngle);
        int AreaStrainShell(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] PointElm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] E11Top, ref double[] E22Top, ref double[] G12Top, ref double[] EMaxTop, ref double[] EMinTop, ref double[] EAngleTop, ref double[] EVMTop, ref double[] E11Bot, ref double[] E22Bot, ref double[] G12Bot, ref double[] EMaxBot, ref double[] EMinBot, ref double[] EAngleBot, ref double[] EVMBot, ref double[] G13Avg, ref double[] G23Avg, ref double[] GMaxAvg, ref double[] GAngleAvg);
        int AreaStressShell(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] PointElm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] S11Top, ref double[] S22Top, ref double[] S12Top, ref double[] SMaxTop, ref double[] SMinTop, ref double[] SAngleTop, ref double[] SVMTop, ref double[] S11Bot, ref double[] S22Bot, ref double[] S12Bot, ref double[] SMaxBot, ref double[] SMinBot, ref double[] SAngleBot, ref double[] SVMBot, ref double[] S13Avg, ref double[] S23Avg, ref double[] SMaxAvg, ref double[] SAngleAvg);
        int SectionCutAnalysis(ref int NumberResults, ref string[] SCut, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] F1, ref double[] F2, ref double[] F3, ref double[] M1, ref double[] M2, ref double[] M3);
        int SectionCutDesign(ref int NumberResults, ref string[] SCut, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] F1, ref double[] F2, ref double[] F3, ref double[] M1, ref double[] M2, ref double[] M3);
    }
    public partial interface cDatabaseTables
    {
        int ApplyEditedTables(bool FillImportLog, ref int NumFatalErrors, ref int NumErrorMsgs, ref int NumWarnMsgs, ref int NumInfoMsgs, ref string ImportLog);
        int GetTableForEditingArray(string TableKey, string GroupName, ref int TableVersion, ref string[] FieldsKeysIncluded, ref int NumberRecords, ref string[] TableData);
        int SetTableForEditingArray(string TableKey, ref int TableVersion, ref string[] FieldsKeysIncluded, int NumberRecords, ref string[] TableData);
    }
}
