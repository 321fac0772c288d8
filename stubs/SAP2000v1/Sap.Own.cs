// Stand-in for the analysis program's API (SAP2000v1): setters called by the project's own classes written beside the first commit,
// keeping loads, patterns, cases, combinations, groups and properties in the same store the getters answer from.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SAP2000v1
{
    internal sealed partial class Sap : cAutoSeismic, cAutoWind, cCaseHyperStatic, cCaseStaticLinearMultistep, cPropSolid,
        cFunctionRS, cFunctionTH, cFunctionPSD, cFunctionSS, cCaseModalHistoryLinear, cCasePSD, cCaseSteadyState
    {
        // Adds one load record per target object; Replace first removes the object's loads of that kind and pattern.
        int AddLoad(string loadKind, string objKind, string name, string pattern, bool replace, eItemType it, Func<Rec, object[]> kv)
        {
            var p = Get("Pattern", pattern);
            if (p == null) return 1;
            return Set(objKind, name, it, o =>
            {
                if (replace) foreach (var l in Loads(loadKind, objKind, o.Name, eItemType.Objects, p.Name)) T(loadKind).Remove(l.Name);
                var r = Add(loadKind, "");
                Put(r, new object[] { "@" + objKind, o.Name, "@Pattern", p.Name });
                Put(r, kv(o));
            });
        }
        double Length(Rec frame)
        {
            var p = frame.A<string>("@" + Pt).Select(n => Get(Pt, n)).ToArray();
            return p.Length < 2 || p.Contains(null) ? 0 : Math.Sqrt(new[] { "X", "Y", "Z" }.Sum(k => Math.Pow(p[1].D(k) - p[0].D(k), 2)));
        }

        int cPointObj.SetGroupAssign(string Name, string GroupName, bool Remove, eItemType ItemType) => GroupAssign(Pt, Name, GroupName, Remove, ItemType);
        int cPointObj.SetLoadDispl(string Name, string LoadPat, ref double[] Value, bool Replace, string CSys, eItemType ItemType)
        {
            var v = Value.Concat(new double[6]).ToArray();
            return AddLoad("LoadPointDispl", Pt, Name, LoadPat, Replace, ItemType, o => new object[] { "CSys", CSys, "U1", v[0], "U2", v[1], "U3", v[2], "R1", v[3], "R2", v[4], "R3", v[5] });
        }
        int cPointObj.SetLoadForce(string Name, string LoadPat, ref double[] Value, bool Replace, string CSys, eItemType ItemType)
        {
            var v = Value.Concat(new double[6]).ToArray();
            return AddLoad("LoadPointForce", Pt, Name, LoadPat, Replace, ItemType, o => new object[] { "CSys", CSys, "F1", v[0], "F2", v[1], "F3", v[2], "M1", v[3], "M2", v[4], "M3", v[5] });
        }
        int cFrameObj.SetLoadDistributed(string Name, string LoadPat, int MyType, int Dir, double Dist1, double Dist2, double Val1, double Val2, string CSys, bool RelDist, bool Replace, eItemType ItemType) =>
            AddLoad("LoadFrameDistributed", Fr, Name, LoadPat, Replace, ItemType, o =>
            {
                double l = Length(o), f = RelDist ? l : l > 0 ? 1 / l : 0;
                return new object[] { "MyType", MyType, "Dir", Dir, "CSys", CSys, "Val1", Val1, "Val2", Val2,
                    "RD1", RelDist ? Dist1 : Dist1 * f, "RD2", RelDist ? Dist2 : Dist2 * f, "Dist1", RelDist ? Dist1 * f : Dist1, "Dist2", RelDist ? Dist2 * f : Dist2 };
            });
        int cFrameObj.SetLoadPoint(string Name, string LoadPat, int MyType, int Dir, double Dist, double Val, string CSys, bool RelDist, bool Replace, eItemType ItemType) =>
            AddLoad("LoadFramePoint", Fr, Name, LoadPat, Replace, ItemType, o =>
            {
                double l = Length(o);
                return new object[] { "MyType", MyType, "Dir", Dir, "CSys", CSys, "Val", Val, "RelDist", RelDist ? Dist : l > 0 ? Dist / l : 0, "Dist", RelDist ? Dist * l : Dist };
            });
        int cFrameObj.SetLoadStrain(string Name, string LoadPat, int DOF, double Val, bool Replace, string PatternName, eItemType ItemType) =>
            AddLoad("LoadFrameStrain", Fr, Name, LoadPat, Replace, ItemType, o => new object[] { "DOF", DOF, "Val", Val, "@JointPattern", PatternName });
        int cFrameObj.SetLoadTemperature(string Name, string LoadPat, int MyType, double Val, string PatternName, bool Replace, eItemType ItemType) =>
            AddLoad("LoadFrameTemperature", Fr, Name, LoadPat, Replace, ItemType, o => new object[] { "MyType", MyType, "Val", Val, "@JointPattern", PatternName });
        int cAreaObj.SetLoadStrain(string Name, string LoadPat, int Component, double Value, bool Replace, string PatternName, eItemType ItemType) =>
            AddLoad("LoadAreaStrain", Ar, Name, LoadPat, Replace, ItemType, o => new object[] { "Component", Component, "Value", Value, "@JointPattern", PatternName });
        int cAreaObj.SetLoadSurfacePressure(string Name, string LoadPat, int Face, double Value, string PatternName, bool Replace, eItemType ItemType) =>
            AddLoad("LoadAreaSurfacePressure", Ar, Name, LoadPat, Replace, ItemType, o => new object[] { "Face", Face, "Value", Value, "@JointPattern", PatternName });
        int cAreaObj.SetLoadTemperature(string Name, string LoadPat, int MyType, double Value, string PatternName, bool Replace, eItemType ItemType) =>
            AddLoad("LoadAreaTemperature", Ar, Name, LoadPat, Replace, ItemType, o => new object[] { "MyType", MyType, "Value", Value, "@JointPattern", PatternName });
        int cAreaObj.SetLoadUniform(string Name, string LoadPat, double Value, int Dir, bool Replace, string CSys, eItemType ItemType) =>
            AddLoad("LoadAreaUniform", Ar, Name, LoadPat, Replace, ItemType, o => new object[] { "Value", Value, "Dir", Dir, "CSys", CSys });
        int cAreaObj.SetLoadUniformLoadSet(string Name, string LoadSet, bool Replace, eItemType ItemType) =>
            Set(Ar, Name, ItemType, r => r.P["UniformLoadSets"] = (Replace ? new string[0] : r.A<string>("UniformLoadSets")).Concat(new[] { LoadSet }).ToArray());
        int cTendonObj.SetLoadForceStress(string Name, string LoadPat, int JackFrom, int LoadType, double Value, double CurvatureCoeff, double WobbleCoeff, double LossAnchorage, double LossShortening, double LossCreep, double LossShrinkage, double LossSteelRelax, bool Replace, eItemType ItemType) =>
            AddLoad("LoadTendonForceStress", "Tendon", Name, LoadPat, Replace, ItemType, o => new object[] { "JackFrom", JackFrom, "LoadType", LoadType, "Value", Value,
                "Coeffs", new[] { CurvatureCoeff, WobbleCoeff }, "Losses", new[] { LossAnchorage, LossShortening, LossCreep, LossShrinkage, LossSteelRelax } });

        // Frame properties: dimensions kept in the order of the matching Get call.
        int cPropFrame.SetAngle(string Name, string MatProp, double T3, double T2, double Tf, double Tw, int Color, string Notes, string GUID) => NewProp(eFramePropType.Angle, Name, MatProp, Color, Notes, GUID, new[] { T3, T2, Tf, Tw });
        int cPropFrame.SetChannel(string Name, string MatProp, double T3, double T2, double Tf, double Tw, int Color, string Notes, string GUID) => NewProp(eFramePropType.Channel, Name, MatProp, Color, Notes, GUID, new[] { T3, T2, Tf, Tw });
        int cPropFrame.SetCircle(string Name, string MatProp, double T3, int Color, string Notes, string GUID) => NewProp(eFramePropType.Circle, Name, MatProp, Color, Notes, GUID, new[] { T3 });
        int cPropFrame.SetColdZ(string Name, string MatProp, double T3, double T2, double Thickness, double Radius, double LipDepth, double LipAngle, int Color, string Notes, string GUID) =>
            NewProp(eFramePropType.Cold_Z, Name, MatProp, Color, Notes, GUID, new[] { T3, T2, Thickness, Radius, LipDepth, LipAngle });
        int cPropFrame.SetDblAngle(string Name, string MatProp, double T3, double T2, double Tf, double Tw, double Dis, int Color, string Notes, string GUID) => NewProp(eFramePropType.DblAngle, Name, MatProp, Color, Notes, GUID, new[] { T3, T2, Tf, Tw, Dis });
        int cPropFrame.SetISection(string Name, string MatProp, double T3, double T2, double Tf, double Tw, double T2b, double Tfb, int Color, string Notes, string GUID) =>
            NewProp(eFramePropType.I, Name, MatProp, Color, Notes, GUID, new[] { T3, T2, Tf, Tw, T2b, Tfb });
        int cPropFrame.SetPipe(string Name, string MatProp, double T3, double Tw, int Color, string Notes, string GUID) => 2 * Tw > T3 ? 1 : NewProp(eFramePropType.Pipe, Name, MatProp, Color, Notes, GUID, new[] { T3, Tw });
        int cPropFrame.SetRectangle(string Name, string MatProp, double T3, double T2, int Color, string Notes, string GUID) => NewProp(eFramePropType.Rectangular, Name, MatProp, Color, Notes, GUID, new[] { T3, T2 });
        int cPropFrame.SetTee(string Name, string MatProp, double T3, double T2, double Tf, double Tw, int Color, string Notes, string GUID) => NewProp(eFramePropType.T, Name, MatProp, Color, Notes, GUID, new[] { T3, T2, Tf, Tw });
        int cPropFrame.SetTube(string Name, string MatProp, double T3, double T2, double Tf, double Tw, int Color, string Notes, string GUID) =>
            2 * Tf > T3 || 2 * Tw > T2 ? 1 : NewProp(eFramePropType.Box, Name, MatProp, Color, Notes, GUID, new[] { T3, T2, Tf, Tw });

        // Area properties: shells are type 1, planes type 2.
        int AreaProp(string name, int type, params object[] kv)
        {
            if (string.IsNullOrEmpty(name)) return 1;
            var r = Get("PropArea", name) ?? Add("PropArea", name);
            r.P.Clear();
            Put(r, new object[] { "Type", type });
            Put(r, kv);
            return 0;
        }
        int cPropArea.SetModifiers(string Name, ref double[] Value) => Value.Length != 10 ? 1 : SetP("PropArea", Name, eItemType.Objects, "Modifiers", Value);
        int cPropArea.SetPlane(string Name, int MyType, string MatProp, double MatAng, double Thickness, bool Incompatible, int Color, string Notes, string GUID) =>
            AreaProp(Name, 2, "PlaneType", MyType, "@Mat", MatProp, "MatAng", MatAng, "Thickness", Thickness, "Incompatible", Incompatible, "Color", Color, "Notes", Notes, "GUID", GUID);
        int cPropArea.SetShellDesign(string Name, string MatProp, int SteelLayoutOption, double DesignCoverTopDir1, double DesignCoverTopDir2, double DesignCoverBotDir1, double DesignCoverBotDir2) =>
            SetP("PropArea", Name, eItemType.Objects, "DesignMat", MatProp, "DesignLayout", SteelLayoutOption, "DesignCovers", new[] { DesignCoverTopDir1, DesignCoverTopDir2, DesignCoverBotDir1, DesignCoverBotDir2 });
        int cPropArea.SetShellLayer_1(string Name, ref int NumberLayers, ref string[] LayerName, ref double[] Dist, ref double[] Thickness, ref int[] MyType, ref int[] NumIntegrationPts, ref string[] MatProp, ref double[] MatAng, ref int[] S11Type, ref int[] S22Type, ref int[] S12Type)
        {
            int n = NumberLayers;
            if (new Array[] { LayerName, Dist, Thickness, MyType, NumIntegrationPts, MatProp, MatAng, S11Type, S22Type, S12Type }.Any(a => a.Length < n)) return 1;
            return SetP("PropArea", Name, eItemType.Objects, "LayerName", LayerName.Take(n).ToArray(), "LayerDist", Dist.Take(n).ToArray(), "LayerThickness", Thickness.Take(n).ToArray(),
                "LayerType", MyType.Take(n).ToArray(), "LayerIntPts", NumIntegrationPts.Take(n).ToArray(), "LayerMat", MatProp.Take(n).ToArray(), "LayerMatAng", MatAng.Take(n).ToArray(),
                "LayerS11", S11Type.Take(n).ToArray(), "LayerS22", S22Type.Take(n).ToArray(), "LayerS12", S12Type.Take(n).ToArray());
        }
        int cPropArea.SetShell_1(string Name, int ShellType, bool IncludeDrillingDOF, string MatProp, double MatAng, double Thickness, double Bending, int Color, string Notes, string GUID) =>
            ShellType < 1 || ShellType > 6 ? 1 : AreaProp(Name, 1, "ShellType", ShellType, "Drilling", IncludeDrillingDOF, "@Mat", MatProp, "MatAng", MatAng, "Thickness", Thickness, "Bending", Bending, "Color", Color, "Notes", Notes, "GUID", GUID);

        // Load patterns and their automatic seismic and wind loads (kept as the code name and its values).
        public cAutoSeismic AutoSeismic => this;
        public cAutoWind AutoWind => this;
        int cLoadPatterns.Add(string Name, eLoadPatternType MyType, double SelfWTMultiplier, bool AddAnalysisCase)
        {
            if (string.IsNullOrEmpty(Name) || Get("Pattern", Name) != null) return 1;
            Put(Add("Pattern", Name), new object[] { "Type", (int)MyType, "SelfWT", SelfWTMultiplier });
            return AddAnalysisCase ? NewCase(Name, eLoadCaseType.LinearStatic, 0, "LoadType", new[] { "Load" }, "LoadName", new[] { Name }, "SF", new[] { 1.0 }) : 0;
        }
        int Auto(string name, string code, params object[] v) => SetP("Pattern", name, eItemType.Objects, "Auto", code, "AutoValues", v.Select(x => Fmt(x)).ToArray());
        int cAutoSeismic.SetAS11702007(string Name, int DirFlag, double Eccen, int PeriodFlag, double CtType, double UserT, bool UserZ, double TopZ, double BottomZ, double Kp, int SiteClass, double Z, double Sp, double Mu) =>
            Auto(Name, "AS11702007", DirFlag, Eccen, PeriodFlag, CtType, UserT, UserZ, TopZ, BottomZ, Kp, SiteClass, Z, Sp, Mu);
        int cAutoSeismic.SetASCE716(string Name, int DirFlag, double Eccen, int PeriodFlag, int CtType, double UserT, bool UserZ, double TopZ, double BottomZ, double R, double Omega, double Cd, double I, double Ss, double S1, double TL, int SiteClass, double Fa, double Fv) =>
            Auto(Name, "ASCE716", DirFlag, Eccen, PeriodFlag, CtType, UserT, UserZ, TopZ, BottomZ, R, Omega, Cd, I, Ss, S1, TL, SiteClass, Fa, Fv);
        int cAutoSeismic.SetNBCC2005(string Name, int DirFlag, double Eccen, int PeriodFlag, int CtType, double UserT, bool UserZ, double TopZ, double BottomZ, double PGA, double S02, double S05, double S1, double S2, int SiteClass, double Fa, double Fv, double I, double Mv, double Rd, double Ro) =>
            Auto(Name, "NBCC2005", DirFlag, Eccen, PeriodFlag, CtType, UserT, UserZ, TopZ, BottomZ, PGA, S02, S05, S1, S2, SiteClass, Fa, Fv, I, Mv, Rd, Ro);
        int cAutoSeismic.SetNZS11705(string Name, int DirFlag, double Eccen, int PeriodFlag, double UserT, bool UserZ, double TopZ, double BottomZ, int SiteClass, double Z, double R, double D, double Sp, double Mu) =>
            Auto(Name, "NZS11705", DirFlag, Eccen, PeriodFlag, UserT, UserZ, TopZ, BottomZ, SiteClass, Z, R, D, Sp, Mu);
        int cAutoWind.SetEurocode12005_1(string Name, int ExposureFrom, double DirAngle, double Cpw, double Cpl, bool UserZ, double TopZ, double BottomZ, double WindSpeed, int Terrain, double Orography, double K1, double CsCd, double Rho, bool UserExposure) =>
            Auto(Name, "Eurocode12005_1", ExposureFrom, DirAngle, Cpw, Cpl, UserZ, TopZ, BottomZ, WindSpeed, Terrain, Orography, K1, CsCd, Rho, UserExposure);
        int cAutoWind.SetNBCC2005(string Name, int ExposureFrom, double DirAngle, double Cpw, double Cpl, int WindCase, double E1, double E2, bool UserZ, double TopZ, double BottomZ, double Q, double Gust, double Topo, double Importance, bool UserExposure, int Terrain, double CeWindward, double CeLeeward) =>
            Auto(Name, "NBCC2005", ExposureFrom, DirAngle, Cpw, Cpl, WindCase, E1, E2, UserZ, TopZ, BottomZ, Q, Gust, Topo, Importance, UserExposure, Terrain, CeWindward, CeLeeward);
        int cAutoWind.SetNBCC2010(string Name, int ExposureFrom, double DirAngle, double Cpw, double Cpl, int WindCase, double E1, double E2, bool UserZ, double TopZ, double BottomZ, double Q, double Gust, double Topo, double Importance, bool UserExposure, int Terrain, double CeWindward, double CeLeeward) =>
            Auto(Name, "NBCC2010", ExposureFrom, DirAngle, Cpw, Cpl, WindCase, E1, E2, UserZ, TopZ, BottomZ, Q, Gust, Topo, Importance, UserExposure, Terrain, CeWindward, CeLeeward);
        int cAutoWind.SetNBCC2015(string Name, int ExposureFrom, double DirAngle, double Cpw, double Cpl, int WindCase, double E1, double E2, bool UserZ, double TopZ, double BottomZ, double Q, double Gust, double Topo, double Importance, bool UserExposure, int Terrain, double CeWindward, double CeLeeward) =>
            Auto(Name, "NBCC2015", ExposureFrom, DirAngle, Cpw, Cpl, WindCase, E1, E2, UserZ, TopZ, BottomZ, Q, Gust, Topo, Importance, UserExposure, Terrain, CeWindward, CeLeeward);

        // Load cases: loads of type "Load" must name existing load patterns.
        int CaseLoads(Rec r, int n, string[] type, string[] name, double[] sf, params object[] kv)
        {
            if (r == null || type.Length < n || name.Length < n || sf.Length < n) return 1;
            for (int i = 0; i < n; i++) if (Same(type[i], "Load") && Get("Pattern", name[i]) == null) return 1;
            Put(r, new object[] { "LoadType", type.Take(n).ToArray(), "LoadName", name.Take(n).ToArray(), "SF", sf.Take(n).ToArray() });
            Put(r, kv);
            return 0;
        }
        int Initial(Rec r, string init) => r == null || init != "" && Get(Ca, init) == null ? 1 : CaseSet(r, "@Case", init);
        public cCaseHyperStatic HyperStatic => this;
        public cCaseStaticLinearMultistep StaticLinearMultistep => this;
        int cCaseHyperStatic.SetBaseCase(string Name, string BaseCase) => Get(Ca, BaseCase) == null ? 1 : CaseSet(Case(Name, eLoadCaseType.HyperStatic), "@Case", Get(Ca, BaseCase).Name);
        int cCaseHyperStatic.SetCase(string Name) => NewCase(Name, eLoadCaseType.HyperStatic, 0);
        Rec Multistep(string n) => Case(n, eLoadCaseType.LinearStaticMultiStep);
        int cCaseStaticLinearMultistep.SetCase(string Name) => NewCase(Name, eLoadCaseType.LinearStaticMultiStep, 0);
        int cCaseStaticLinearMultistep.SetInitialCase(string Name, string InitialCase) => Initial(Multistep(Name), InitialCase);
        int cCaseStaticLinearMultistep.SetLoads_1(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] SF, ref int[] FirstLoadStep, ref int[] LastLoadStep, ref int[] StartCaseStep, ref int[] ExtrapolateOption) =>
            new Array[] { FirstLoadStep, LastLoadStep, StartCaseStep, ExtrapolateOption }.Any(a => a.Length < NumberLoads) ? 1
            : CaseLoads(Multistep(Name), NumberLoads, LoadType, LoadName, SF, "FirstStep", FirstLoadStep.Take(NumberLoads).ToArray(), "LastStep", LastLoadStep.Take(NumberLoads).ToArray(),
                "StartCaseStep", StartCaseStep.Take(NumberLoads).ToArray(), "Extrapolate", ExtrapolateOption.Take(NumberLoads).ToArray());
        int cCaseStaticLinear.SetCase(string Name) => NewCase(Name, eLoadCaseType.LinearStatic, 0);
        int cCaseStaticLinear.SetInitialCase(string Name, string InitialCase) => Initial(Case(Name, eLoadCaseType.LinearStatic), InitialCase);
        int cCaseStaticLinear.SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] SF) => CaseLoads(Case(Name, eLoadCaseType.LinearStatic), NumberLoads, LoadType, LoadName, SF);
        int cCaseBuckling.SetCase(string Name) => NewCase(Name, eLoadCaseType.Buckling, 0);
        int cCaseBuckling.SetInitialCase(string Name, string InitialCase) => Initial(Case(Name, eLoadCaseType.Buckling), InitialCase);
        int cCaseBuckling.SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] SF) => CaseLoads(Case(Name, eLoadCaseType.Buckling), NumberLoads, LoadType, LoadName, SF);
        int cCaseBuckling.SetParameters(string Name, int NumBucklingModes, double EigenTol) => NumBucklingModes < 1 || EigenTol <= 0 ? 1 : CaseSet(Case(Name, eLoadCaseType.Buckling), "BucklingModes", NumBucklingModes, "EigenTol", EigenTol);
        int cCaseStaticNonlinear.SetCase(string Name) => NewCase(Name, eLoadCaseType.NonlinearStatic, 1);
        int cCaseStaticNonlinear.SetGeometricNonlinearity(string Name, int NLGeomType) => NLGeomType < 0 || NLGeomType > 2 ? 1 : CaseSet(Nonlinear(Name), "GeomNonlinearity", NLGeomType);
        int cCaseStaticNonlinear.SetHingeUnloading(string Name, int UnloadType) => UnloadType < 1 || UnloadType > 3 ? 1 : CaseSet(Nonlinear(Name), "HingeUnloading", UnloadType);
        int cCaseStaticNonlinear.SetInitialCase(string Name, string InitialCase) => Initial(Nonlinear(Name), InitialCase);
        int cCaseStaticNonlinear.SetLoadApplication(string Name, int LoadControl, int DispType, double Displ, int Monitor, int DOF, string PointName, string GDispl) =>
            LoadControl == 2 && Get(Pt, PointName) == null ? 1 : CaseSet(Nonlinear(Name), "LoadControl", LoadControl, "DispType", DispType, "Displ", Displ, "Monitor", Monitor, "DOF", DOF, "@Point", PointName, "GDispl", GDispl);
        int cCaseStaticNonlinear.SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] SF) => CaseLoads(Nonlinear(Name), NumberLoads, LoadType, LoadName, SF);
        int cCaseStaticNonlinear.SetMassSource(string Name, string Source) => Source != "" && Get("MassSource", Source) == null ? 1 : CaseSet(Nonlinear(Name), "@MassSource", Source);
        int cCaseStaticNonlinear.SetResultsSaved(string Name, bool SaveMultipleSteps, int MinSavedStates, int MaxSavedStates, bool PositiveOnly) =>
            CaseSet(Nonlinear(Name), "SaveMultiple", SaveMultipleSteps, "MinSaved", MinSavedStates, "MaxSaved", MaxSavedStates, "PositiveOnly", PositiveOnly);
        int cCaseStaticNonlinear.SetSolControlParameters(string Name, int MaxTotalSteps, int MaxFailedSubSteps, int MaxIterCS, int MaxIterNR, double TolConvD, bool UseEventStepping, double TolEventD, int MaxLineSearchPerIter, double TolLineSearch, double LineSearchStepFact) =>
            CaseSet(Nonlinear(Name), "MaxTotalSteps", MaxTotalSteps, "MaxFailedSubSteps", MaxFailedSubSteps, "MaxIterCS", MaxIterCS, "MaxIterNR", MaxIterNR, "TolConvD", TolConvD, "UseEventStepping", UseEventStepping,
                "TolEventD", TolEventD, "MaxLineSearchPerIter", MaxLineSearchPerIter, "TolLineSearch", TolLineSearch, "LineSearchStepFact", LineSearchStepFact);
        int cCaseStaticNonlinear.SetTargetForceParameters(string Name, double TolConvF, int MaxIter, double AccelFact, bool NoStop) =>
            CaseSet(Nonlinear(Name), "TolConvF", TolConvF, "TargetMaxIter", MaxIter, "AccelFact", AccelFact, "NoStop", NoStop);
        int cCaseStaticNonlinearStaged.SetCase(string Name) => NewCase(Name, eLoadCaseType.NonlinearStatic, 2);
        int cCaseStaticNonlinearStaged.SetMaterialNonlinearity(string Name, bool TimeDepMatProp) => CaseSet(Case(Name, eLoadCaseType.NonlinearStatic, 2), "TimeDependentMaterials", TimeDepMatProp);
        int cCaseStaticNonlinearStaged.SetResultsSaved(string Name, int StagedSaveOption) => CaseSet(Case(Name, eLoadCaseType.NonlinearStatic, 2), "StagedSaveOption", StagedSaveOption);
        int cCaseStaticNonlinearStaged.SetStageDefinitions_2(string Name, int NumberStages, ref double[] Duration, ref bool[] Output, ref string[] OutputName, ref string[] Comment) =>
            new Array[] { Duration, Output, OutputName, Comment }.Any(a => a.Length < NumberStages) ? 1
            : CaseSet(Case(Name, eLoadCaseType.NonlinearStatic, 2), "StageDuration", Duration.Take(NumberStages).ToArray(), "StageOutput", Output.Take(NumberStages).ToArray(),
                "StageOutputName", OutputName.Take(NumberStages).ToArray(), "StageComment", Comment.Take(NumberStages).ToArray());

        // Combinations, mass sources, groups, available tables
        int cCombo.Add(string Name, int ComboType)
        {
            if (string.IsNullOrEmpty(Name) || Get(Co, Name) != null || Get(Ca, Name) != null) return 1;
            Put(Add(Co, Name), new object[] { "ComboType", ComboType });
            return 0;
        }
        int cCombo.SetCaseList(string Name, ref eCNameType CNameType, string CName, double SF)
        {
            var c = Get(Co, Name);
            var item = Get(CNameType == eCNameType.LoadCase ? Ca : Co, CName);
            if (c == null || item == null || item == c) return 1;
            var names = c.A<string>("CName").ToList(); var types = c.A<int>("CType").ToList(); var sfs = c.A<double>("SF").ToList();
            int i = names.FindIndex(x => Same(x, item.Name));
            if (i < 0) { names.Add(item.Name); types.Add((int)CNameType); sfs.Add(SF); } else sfs[i] = SF;
            Put(c, new object[] { "CName", names.ToArray(), "CType", types.ToArray(), "SF", sfs.ToArray() });
            return 0;
        }
        int cCombo.SetNote(string Name, string Note) => SetP(Co, Name, eItemType.Objects, "Note", Note);
        int cMassSource.SetMassSource(string Name, bool MassFromElements, bool MassFromMasses, bool MassFromLoads, bool IsDefault, int NumberLoads, ref string[] LoadPat, ref double[] SF)
        {
            if (string.IsNullOrEmpty(Name) || LoadPat.Length < NumberLoads || SF.Length < NumberLoads || LoadPat.Take(NumberLoads).Any(p => Get("Pattern", p) == null)) return 1;
            if (IsDefault) foreach (var m in T("MassSource")) m.P["Default"] = false;
            Put(Get("MassSource", Name) ?? Add("MassSource", Name), new object[] { "FromElements", MassFromElements, "FromMasses", MassFromMasses, "FromLoads", MassFromLoads,
                "Default", IsDefault, "@Pattern", LoadPat.Take(NumberLoads).ToArray(), "SF", SF.Take(NumberLoads).ToArray() });
            return 0;
        }
        int cGroup.SetGroup_1(string Name, int Color, bool SpecifiedForSelection, bool SpecifiedForSectionCutDefinition, bool SpecifiedForSteelDesign, bool SpecifiedForConcreteDesign, bool SpecifiedForAluminumDesign, bool SpecifiedForColdFormedDesign, bool SpecifiedForStaticNLActiveStage, bool SpecifiedForBridgeResponseOutput, bool SpecifiedForAutoSeismicOutput, bool SpecifiedForAutoWindOutput, bool SpecifiedForMassAndWeight)
        {
            if (string.IsNullOrEmpty(Name)) return 1;
            Put(Get(Gr, Name) ?? Add(Gr, Name), new object[] { "Color", Color, "SpecifiedFor", new[] { SpecifiedForSelection, SpecifiedForSectionCutDefinition, SpecifiedForSteelDesign, SpecifiedForConcreteDesign,
                SpecifiedForAluminumDesign, SpecifiedForColdFormedDesign, SpecifiedForStaticNLActiveStage, SpecifiedForBridgeResponseOutput, SpecifiedForAutoSeismicOutput, SpecifiedForAutoWindOutput, SpecifiedForMassAndWeight } });
            return 0;
        }
        // The tables the program offers (those of them this project checks for), and any other it holds; IsEmpty when it holds no rows of one.
        static readonly string[] Offered = { "Coordinate Systems", "Grid Lines", "Grid Lines - General", "Joint Constraint Definitions - Diaphragm", "Definitions - Vehicles",
            "Definitions - Vehicles - Vehicle Loads", "Load Pattern CMM - Definitions - Specified Path Load Assignments - Frame Loads" };
        int cDatabaseTables.GetAllTables(ref int NumberTables, ref string[] TableKey, ref string[] TableName, ref int[] ImportType, ref bool[] IsEmpty)
        {
            // Every table is reported with import type 3 here. The program gives each table its
            // own import type, so code that branches on ImportType sees one fixed value in this
            // stub.
            TableKey = Offered.Union(T("Table").Select(t => t.Name), StringComparer.OrdinalIgnoreCase).ToArray(); TableName = TableKey.ToArray(); ImportType = TableKey.Select(t => 3).ToArray();
            IsEmpty = TableKey.Select(t => !(Get("Table", t) is Rec r) || r.I("Records") == 0).ToArray(); NumberTables = TableKey.Length;
            return 0;
        }

        // Materials: the Set calls of a type refuse materials of another type.
        int MatSet(string name, eMatType t, params object[] kv) => t != 0 && Mat(name, t) == null ? 1 : SetP("Mat", name, eItemType.Objects, kv);
        /// <summary>
        /// This and the other material Set calls below ignore Temp and keep one set of values per
        /// material. The program stores such values for the given temperature of a
        /// temperature-dependent material.
        /// </summary>
        int cPropMaterial.SetDamping(string Name, double ModalRatio, double ViscousMassCoeff, double ViscousStiffCoeff, double Temp) =>
            ModalRatio < 0 || ModalRatio >= 1 ? 1 : MatSet(Name, 0, "Damping", new[] { ModalRatio, ViscousMassCoeff, ViscousStiffCoeff });
        int cPropMaterial.SetMPOrthotropic(string Name, ref double[] E, ref double[] U, ref double[] A, ref double[] G, double Temp) =>
            E.Length != 3 || U.Length != 3 || A.Length != 3 || G.Length != 3 ? 1 : MatSet(Name, 0, "EOrtho", E, "UOrtho", U, "AOrtho", A, "GOrtho", G);
        int cPropMaterial.SetOConcrete_2(string Name, double Fc, double FcE, bool IsLightweight, double FcsFactor, int SSType, int SSHysType, double StrainAtFc, double StrainUltimate, double FinalSlope, double FrictionAngle, double DilatationalAngle, double Temp) =>
            Fc <= 0 ? 1 : MatSet(Name, eMatType.Concrete, "Fc", Fc, "FcE", FcE, "Lightweight", IsLightweight, "FcsFactor", FcsFactor, "SSType", SSType, "SSHysType", SSHysType,
                "StrainAtFc", StrainAtFc, "StrainUltimate", StrainUltimate, "FinalSlope", FinalSlope, "FrictionAngle", FrictionAngle, "DilatationalAngle", DilatationalAngle);
        int cPropMaterial.SetORebar_1(string Name, double Fy, double Fu, double EFy, double EFu, int SSType, int SSHysType, double StrainAtHardening, double StrainUltimate, double FinalSlope, bool UseCaltransSSDefaults, double Temp) =>
            Fy <= 0 || Fu < Fy ? 1 : MatSet(Name, eMatType.Rebar, "Fy", Fy, "Fu", Fu, "EFy", EFy, "EFu", EFu, "SSType", SSType, "SSHysType", SSHysType, "StrainAtHardening", StrainAtHardening,
                "StrainUltimate", StrainUltimate, "FinalSlope", FinalSlope, "Caltrans", UseCaltransSSDefaults);
        int cPropMaterial.SetOSteel_1(string Name, double Fy, double Fu, double EFy, double EFu, int SSType, int SSHysType, double StrainAtHardening, double StrainAtMaxStress, double StrainAtRupture, double FinalSlope, double Temp) =>
            Fy <= 0 || Fu < Fy ? 1 : MatSet(Name, eMatType.Steel, "Fy", Fy, "Fu", Fu, "EFy", EFy, "EFu", EFu, "SSType", SSType, "SSHysType", SSHysType, "StrainAtHardening", StrainAtHardening,
                "StrainAtMaxStress", StrainAtMaxStress, "StrainAtRupture", StrainAtRupture, "FinalSlope", FinalSlope);
        int cPropFrame.SetGeneral(string Name, string MatProp, double T3, double T2, double Area, double As2, double As3, double Torsion, double I22, double I33, double S22, double S33, double Z22, double Z33, double R22, double R33, int Color, string Notes, string GUID) =>
            NewProp(eFramePropType.General, Name, MatProp, Color, Notes, GUID, new[] { T3, T2, Area, As2, As3, Torsion, I22, I33, S22, S33, Z22, Z33, R22, R33 });
        public cPropSolid PropSolid => this;
        int cPropSolid.SetProp(string Name, string MatProp, double A, double B, double C, bool Incompatible, int Color, string Notes, string GUID)
        {
            if (string.IsNullOrEmpty(Name) || Mat(MatProp, 0) == null) return 1;
            Put(Get("PropSolid", Name) ?? Add("PropSolid", Name), new object[] { "@Mat", Mat(MatProp, 0).Name, "Angles", new[] { A, B, C }, "Incompatible", Incompatible, "Color", Color, "Notes", Notes, "GUID", GUID });
            return 0;
        }

        // Link properties, typed 1 linear, 3 gap, 7 multi-linear elastic, 8 multi-linear plastic.
        int LinkProp(string name, int type, params object[] kv)
        {
            if (string.IsNullOrEmpty(name) || kv.OfType<Array>().Any(a => a.Length != 6)) return 1;
            var r = Get("PropLink", name) ?? Add("PropLink", name);
            r.P.Clear();
            Put(r, new object[] { "Type", type });
            Put(r, kv);
            return 0;
        }
        int cPropLink.SetGap(string Name, ref bool[] DOF, ref bool[] Fixed, ref bool[] NonLinear, ref double[] Ke, ref double[] Ce, ref double[] K, ref double[] Dis, double DJ2, double DJ3, string Notes, string GUID) =>
            LinkProp(Name, 3, "DOF", DOF, "Fixed", Fixed, "NonLinear", NonLinear, "Ke", Ke, "Ce", Ce, "K", K, "Dis", Dis, "DJ2", DJ2, "DJ3", DJ3, "Notes", Notes, "GUID", GUID);
        int cPropLink.SetLinear(string Name, ref bool[] DOF, ref bool[] Fixed, ref double[] Ke, ref double[] Ce, double DJ2, double DJ3, bool KeCoupled, bool CeCoupled, string Notes, string GUID) =>
            LinkProp(Name, 1, "DOF", DOF, "Fixed", Fixed, "Ke", Ke, "Ce", Ce, "DJ2", DJ2, "DJ3", DJ3, "KeCoupled", KeCoupled, "CeCoupled", CeCoupled, "Notes", Notes, "GUID", GUID);
        int cPropLink.SetMultiLinearElastic(string Name, ref bool[] DOF, ref bool[] Fixed, ref bool[] NonLinear, ref double[] Ke, ref double[] Ce, double DJ2, double DJ3, string Notes, string GUID) =>
            LinkProp(Name, 7, "DOF", DOF, "Fixed", Fixed, "NonLinear", NonLinear, "Ke", Ke, "Ce", Ce, "DJ2", DJ2, "DJ3", DJ3, "Notes", Notes, "GUID", GUID);
        int cPropLink.SetMultiLinearPlastic(string Name, ref bool[] DOF, ref bool[] Fixed, ref bool[] NonLinear, ref double[] Ke, ref double[] Ce, double DJ2, double DJ3, string Notes, string GUID) =>
            LinkProp(Name, 8, "DOF", DOF, "Fixed", Fixed, "NonLinear", NonLinear, "Ke", Ke, "Ce", Ce, "DJ2", DJ2, "DJ3", DJ3, "Notes", Notes, "GUID", GUID);
        int cPropLink.SetMultiLinearPoints(string Name, int DOF, int NumberPoints, ref double[] F, ref double[] D, int MyType, double A1, double A2, double B1, double B2, double Eta)
        {
            var r = Get("PropLink", Name);
            if (r == null || r.I("Type") < 7 || DOF < 1 || DOF > 6 || NumberPoints < 2 || F.Length < NumberPoints || D.Length < NumberPoints) return 1;
            string k = "Curve" + DOF + ".";
            Put(r, new object[] { k + "F", F.Take(NumberPoints).ToArray(), k + "D", D.Take(NumberPoints).ToArray(), k + "Type", MyType, k + "Params", new[] { A1, A2, B1, B2, Eta } });
            return 0;
        }
        int cPropLink.SetSpringData(string Name, double DefinedForThisLength, double DefinedForThisArea) => SetP("PropLink", Name, eItemType.Objects, "SpringLength", DefinedForThisLength, "SpringArea", DefinedForThisArea);
        int cPropLink.SetWeightAndMass(string Name, double W, double M, double R1, double R2, double R3) => SetP("PropLink", Name, eItemType.Objects, "W", W, "Mass", M, "RotInertia", new[] { R1, R2, R3 });

        // Design settings per material kind ("Design.<kind>" records); code preferences and frame overwrites are kept per code.
        sealed class Code : cDesignCode
        {
            internal Sap S; internal string K;
            public int SetPreference(int Item, double Value)
            {
                if (Item < 1) return 1;
                var r = S.Get("Design", K) ?? S.Add("Design", K);
                var p = r.A<double>("Pref").ToList();
                while (p.Count < Item) p.Add(0);
                p[Item - 1] = Value; r.P["Pref"] = p.ToArray();
                return 0;
            }
            public int SetOverwrite(string Name, int Item, double Value, eItemType ItemType) => Item < 1 ? 1 : S.SetP(Fr, Name, ItemType, "Overwrite." + K + "." + Item, Value);
        }
        cDesignCode DCode(string k) => new Code { S = this, K = k };
        int DSet(string kind, string key, string name, bool sel, bool exists)
        {
            if (!exists) return 1;
            var r = Get("Design", kind) ?? Add("Design", kind);
            var l = r.A<string>(key).Where(x => !Same(x, name));
            r.P[key] = (sel ? l.Concat(new[] { name }) : l).ToArray();
            return 0;
        }
        int DCodeSet(string kind, string code) { if (string.IsNullOrEmpty(code)) return 1; (Get("Design", kind) ?? Add("Design", kind)).P["Code"] = code; return 0; }
        cDesignCode cDesignSteel.AISC360_05 => DCode("Steel.AISC360_05");
        cDesignCode cDesignSteel.AISC360_10 => DCode("Steel.AISC360_10");
        cDesignCode cDesignSteel.AISC360_16 => DCode("Steel.AISC360_16");
        cDesignCode cDesignSteel.CSA_S16_09 => DCode("Steel.CSA_S16_09");
        cDesignCode cDesignSteel.AS_4100_1998 => DCode("Steel.AS_4100_1998");
        cDesignCode cDesignSteel.CSA_S16_14 => DCode("Steel.CSA_S16_14");
        cDesignCode cDesignSteel.Eurocode_3_2005 => DCode("Steel.Eurocode_3_2005");
        cDesignCode cDesignSteel.NZS_3404_1997 => DCode("Steel.NZS_3404_1997");
        int cDesignSteel.SetCode(string CodeName) => DCodeSet("Steel", CodeName);
        int cDesignSteel.SetComboDeflection(string Name, bool Selected) => DSet("Steel", "ComboDeflection", Name, Selected, Get(Co, Name) != null);
        int cDesignSteel.SetComboStrength(string Name, bool Selected) => DSet("Steel", "ComboStrength", Name, Selected, Get(Co, Name) != null);
        int cDesignSteel.SetGroup(string Name, bool Selected) => DSet("Steel", "Groups", Name, Selected, IsGroup(Name));
        cDesignCode cDesignConcrete.ACI318_08 => DCode("Concrete.ACI318_08");
        cDesignCode cDesignConcrete.ACI318_11 => DCode("Concrete.ACI318_11");
        cDesignCode cDesignConcrete.ACI318_14 => DCode("Concrete.ACI318_14");
        cDesignCode cDesignConcrete.ACI318_19 => DCode("Concrete.ACI318_19");
        cDesignCode cDesignConcrete.ACI350_06 => DCode("Concrete.ACI350_06");
        cDesignCode cDesignConcrete.Eurocode_2_2004 => DCode("Concrete.Eurocode_2_2004");
        int cDesignConcrete.SetCode(string CodeName) => DCodeSet("Concrete", CodeName);
        int cDesignConcrete.SetComboStrength(string Name, bool Selected) => DSet("Concrete", "ComboStrength", Name, Selected, Get(Co, Name) != null);
        int cDesignConcrete.SetGroup(string Name, bool Selected) => DSet("Concrete", "Groups", Name, Selected, IsGroup(Name));
        cDesignCode cDesignColdFormed.Eurocode_3_2005 => DCode("ColdFormed.Eurocode_3_2005");
        int cDesignColdFormed.SetCode(string CodeName) => DCodeSet("ColdFormed", CodeName);
        int cDesignColdFormed.SetComboDeflection(string Name, bool Selected) => DSet("ColdFormed", "ComboDeflection", Name, Selected, Get(Co, Name) != null);
        int cDesignColdFormed.SetComboStrength(string Name, bool Selected) => DSet("ColdFormed", "ComboStrength", Name, Selected, Get(Co, Name) != null);
        int cDesignColdFormed.SetGroup(string Name, bool Selected) => DSet("ColdFormed", "Groups", Name, Selected, IsGroup(Name));

        // Functions: type 1 response spectrum, 2 time history, 3 power spectral density, 4 steady state; add type 1 user values, 8/15/17 code spectra.
        static bool Short(int n, params Array[] a) => n < 0 || a.Any(x => x.Length < n);
        static T[] Tk<T>(T[] a, int n) => a.Take(n).ToArray();
        int NewFunc(string name, int type, int add, params object[] kv)
        {
            if (string.IsNullOrEmpty(name)) return 1;
            var r = Get("Func", name) ?? Add("Func", name);
            r.P.Clear();
            Put(r, new object[] { "FuncType", type, "AddType", add });
            Put(r, kv);
            return 0;
        }
        int UserFunc(string name, int type, int n, double[] x, double[] v, double damp = 0) =>
            n < 1 || Short(n, x, v) || Enumerable.Range(1, n - 1).Any(i => x[i] <= x[i - 1]) ? 1 : NewFunc(name, type, 1, "Time", Tk(x, n), "Value", Tk(v, n), "Damp", damp);
        public cFunctionRS FuncRS => this; public cFunctionTH FuncTH => this; public cFunctionPSD FuncPSD => this; public cFunctionSS FuncSS => this;
        int cFunctionRS.SetEurocode8(string Name, double AG, int S, double N, double DampRatio) => NewFunc(Name, 1, 8, "Params", new[] { AG, S, N, DampRatio });
        int cFunctionRS.SetEurocode82004_1(string Name, int Country, int Direction, double Ag, int SpectrumType, int GroundType, double S, double AvgOverAg, double Tb, double Tc, double Td, double Beta, double Q, double DampRatio) =>
            NewFunc(Name, 1, 15, "Params", new[] { Country, Direction, Ag, SpectrumType, GroundType, S, AvgOverAg, Tb, Tc, Td, Beta, Q, DampRatio });
        int cFunctionRS.SetNZS11705(string Name, int SpectrumType, int SiteClass, double Z, double R, double D, double DampRatio) => NewFunc(Name, 1, 17, "Params", new[] { SpectrumType, SiteClass, Z, R, D, DampRatio });
        int cFunctionRS.SetUser(string Name, int NumberItems, ref double[] Period, ref double[] Value, double DampRatio) => UserFunc(Name, 1, NumberItems, Period, Value, DampRatio);
        int cFunctionTH.SetUser(string Name, int NumberItems, ref double[] MyTime, ref double[] Value) => UserFunc(Name, 2, NumberItems, MyTime, Value);
        int cFunctionPSD.SetUser(string Name, int NumberItems, ref double[] Frequency, ref double[] Value) => UserFunc(Name, 3, NumberItems, Frequency, Value);
        int cFunctionSS.SetUser(string Name, int NumberItems, ref double[] Frequency, ref double[] Value) => UserFunc(Name, 4, NumberItems, Frequency, Value);

        // Linear modal time history, power spectral density and steady state cases.
        public cCaseModalHistoryLinear ModHistLinear => this; public cCasePSD PSD => this; public cCaseSteadyState SteadyState => this;
        Rec MHL(string n) => Case(n, eLoadCaseType.LinearModalHistory);
        int cCaseModalHistoryLinear.SetCase(string Name) => NewCase(Name, eLoadCaseType.LinearModalHistory, 0, "@Case", T(Ca).FirstOrDefault(c => c.I("Type") == (int)eLoadCaseType.Modal)?.Name ?? "");
        int cCaseModalHistoryLinear.SetDampConstant(string Name, double Damp) => Damp < 0 || Damp >= 1 ? 1 : CaseSet(MHL(Name), "Damp", Damp);
        int cCaseModalHistoryLinear.SetDampInterpolated(string Name, int DampType, int NumberItems, ref double[] Time, ref double[] Damp) =>
            Short(NumberItems, Time, Damp) ? 1 : CaseSet(MHL(Name), "DampInterpType", DampType, "DampInterpX", Tk(Time, NumberItems), "DampInterp", Tk(Damp, NumberItems));
        int cCaseModalHistoryLinear.SetDampOverrides(string Name, int NumberItems, ref int[] Mode, ref double[] Damp) =>
            Short(NumberItems, Mode, Damp) ? 1 : CaseSet(MHL(Name), "DampModes", Tk(Mode, NumberItems), "DampOverrides", Tk(Damp, NumberItems));
        int cCaseModalHistoryLinear.SetDampProportional(string Name, int DampType, double DampA, double DampB, double DampF1, double DampF2, double DampD1, double DampD2) =>
            CaseSet(MHL(Name), "DampPropType", DampType, "DampProp", new[] { DampA, DampB, DampF1, DampF2, DampD1, DampD2 });
        int cCaseModalHistoryLinear.SetInitialCase(string Name, string InitialCase) => InitialCase != "" && Get(Ca, InitialCase) == null ? 1 : CaseSet(MHL(Name), "InitialCase", InitialCase);
        int cCaseModalHistoryLinear.SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref string[] Func, ref double[] SF, ref double[] TF, ref double[] AT, ref string[] CSys, ref double[] Ang) =>
            Short(NumberLoads, LoadType, LoadName, Func, SF, TF, AT, CSys, Ang) || Tk(Func, NumberLoads).Any(f => Get("Func", f) == null) ? 1
            : CaseSet(MHL(Name), "LoadType", Tk(LoadType, NumberLoads), "LoadName", Tk(LoadName, NumberLoads), "@Func", Tk(Func, NumberLoads), "SF", Tk(SF, NumberLoads),
                "TF", Tk(TF, NumberLoads), "AT", Tk(AT, NumberLoads), "CSys", Tk(CSys, NumberLoads), "Ang", Tk(Ang, NumberLoads));
        int cCaseModalHistoryLinear.SetModalCase(string Name, string ModalCase) => Get(Ca, ModalCase)?.I("Type") != (int)eLoadCaseType.Modal ? 1 : CaseSet(MHL(Name), "@Case", Get(Ca, ModalCase).Name);
        int cCaseModalHistoryLinear.SetMotionType(string Name, int MotionType) => MotionType < 1 || MotionType > 2 ? 1 : CaseSet(MHL(Name), "MotionType", MotionType);
        int cCaseModalHistoryLinear.SetTimeStep(string Name, int NumberSteps, double StepSize) => NumberSteps < 1 || StepSize <= 0 ? 1 : CaseSet(MHL(Name), "Steps", NumberSteps, "StepSize", StepSize);

        int FreqDamp(eLoadCaseType t, string name, double mass, double stiff) => CaseSet(Case(name, t), "DampMass", mass, "DampStiff", stiff);
        int FreqInterp(eLoadCaseType t, string name, int type, int n, double[] f, double[] mc, double[] sc) =>
            Short(n, f, mc, sc) ? 1 : CaseSet(Case(name, t), "DampInterpType", type, "DampInterpX", Tk(f, n), "DampInterpMass", Tk(mc, n), "DampInterpStiff", Tk(sc, n));
        int FreqData(eLoadCaseType t, string name, double first, double last, int incs, bool addModal, string modal, int nDev, double[] dev, int nAdd, double[] add) =>
            incs < 1 || last < first || Short(nDev, dev) || Short(nAdd, add) || addModal && Get(Ca, modal) == null ? 1
            : CaseSet(Case(name, t), "FreqRange", new[] { first, last }, "FreqIncs", incs, "FreqAddModal", addModal, "FreqModalCase", modal ?? "", "FreqDev", Tk(dev, nDev), "FreqAdd", Tk(add, nAdd));
        int FreqLoads(eLoadCaseType t, string name, int n, string[] type, string[] lname, string[] func, double[] sf, double[] phase, string[] csys, double[] ang) =>
            Short(n, type, lname, func, sf, phase, csys, ang) || Tk(func, n).Any(f => Get("Func", f) == null) ? 1
            : CaseSet(Case(name, t), "LoadType", Tk(type, n), "LoadName", Tk(lname, n), "@Func", Tk(func, n), "SF", Tk(sf, n), "Phase", Tk(phase, n), "CSys", Tk(csys, n), "Ang", Tk(ang, n));
        const eLoadCaseType PSDt = eLoadCaseType.PowerSpectralDensity, SSt = eLoadCaseType.SteadyState;
        int cCasePSD.SetCase(string Name) => NewCase(Name, PSDt, 0);
        int cCasePSD.SetDampConstant(string Name, double MassCoeff, double StiffCoeff) => FreqDamp(PSDt, Name, MassCoeff, StiffCoeff);
        int cCasePSD.SetDampInterpolated(string Name, int DampType, int NumberItems, ref double[] Frequency, ref double[] MassCoeff, ref double[] StiffCoeff) => FreqInterp(PSDt, Name, DampType, NumberItems, Frequency, MassCoeff, StiffCoeff);
        int cCasePSD.SetFreqData(string Name, double FreqFirst, double FreqLast, int FreqNumIncs, bool FreqAddModal, string FreqModalCase, int FreqNumDev, ref double[] FreqDev, int FreqNumAdd, ref double[] FreqAdd) =>
            FreqData(PSDt, Name, FreqFirst, FreqLast, FreqNumIncs, FreqAddModal, FreqModalCase, FreqNumDev, FreqDev, FreqNumAdd, FreqAdd);
        int cCasePSD.SetInitialCase(string Name, string InitialCase) => Initial(Case(Name, PSDt), InitialCase);
        int cCasePSD.SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref string[] Func, ref double[] SF, ref double[] PhaseAngle, ref string[] CSys, ref double[] Ang) =>
            FreqLoads(PSDt, Name, NumberLoads, LoadType, LoadName, Func, SF, PhaseAngle, CSys, Ang);
        int cCaseSteadyState.SetCase(string Name) => NewCase(Name, SSt, 0);
        int cCaseSteadyState.SetDampConstant(string Name, double MassCoeff, double StiffCoeff) => FreqDamp(SSt, Name, MassCoeff, StiffCoeff);
        int cCaseSteadyState.SetDampInterpolated(string Name, int DampType, int NumberItems, ref double[] Frequency, ref double[] MassCoeff, ref double[] StiffCoeff) => FreqInterp(SSt, Name, DampType, NumberItems, Frequency, MassCoeff, StiffCoeff);
        int cCaseSteadyState.SetFreqData(string Name, double FreqFirst, double FreqLast, int FreqNumIncs, bool FreqAddModal, string FreqModalCase, int FreqNumDev, ref double[] FreqDev, int FreqNumAdd, ref double[] FreqAdd) =>
            FreqData(SSt, Name, FreqFirst, FreqLast, FreqNumIncs, FreqAddModal, FreqModalCase, FreqNumDev, FreqDev, FreqNumAdd, FreqAdd);
        int cCaseSteadyState.SetInitialCase(string Name, string InitialCase) => Initial(Case(Name, SSt), InitialCase);
        int cCaseSteadyState.SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref string[] Func, ref double[] SF, ref double[] PhaseAngle, ref string[] CSys, ref double[] Ang) =>
            FreqLoads(SSt, Name, NumberLoads, LoadType, LoadName, Func, SF, PhaseAngle, CSys, Ang);

        // Auto-select lists, non-prismatic and section designer sections with their shapes.
        int cPropFrame.SetAutoSelectSteel(string Name, int NumberItems, ref string[] SectName, string AutoStartSection, string Notes, string GUID)
        {
            if (NumberItems < 1 || Short(NumberItems, SectName) || Tk(SectName, NumberItems).Any(n => Get(PF, n) == null)) return 1;
            return NewProp(eFramePropType.Auto, Name, "", -1, Notes, GUID, new double[0], "AutoMat", (int)eMatType.Steel, "Sections", Tk(SectName, NumberItems).Select(n => Get(PF, n).Name).ToArray(), "AutoStart", AutoStartSection);
        }
        int cPropFrame.SetNonPrismatic(string Name, int NumberItems, ref string[] StartSec, ref string[] EndSec, ref double[] MyLength, ref int[] MyType, ref int[] EI33, ref int[] EI22, int Color, string Notes, string GUID) =>
            NumberItems < 1 || Short(NumberItems, StartSec, EndSec, MyLength, MyType, EI33, EI22) || Tk(StartSec, NumberItems).Concat(Tk(EndSec, NumberItems)).Any(n => Get(PF, n) == null) ? 1
            : NewProp(eFramePropType.Variable, Name, "", Color, Notes, GUID, new double[0], "StartSec", Tk(StartSec, NumberItems), "EndSec", Tk(EndSec, NumberItems), "Length", Tk(MyLength, NumberItems),
                "VarType", Tk(MyType, NumberItems), "EI33", Tk(EI33, NumberItems), "EI22", Tk(EI22, NumberItems));
        int cPropFrame.SetSDSection(string Name, string MatProp, int DesignType, int Color, string Notes, string GUID) => NewProp(eFramePropType.SD, Name, MatProp, Color, Notes, GUID, new double[0], "DesignType", DesignType);
        // Adds or replaces a shape of a section designer section; an empty shape name gets "Shape<n>".
        int SDAdd(string name, ref string shape, eSDShapeType t, params object[] kv)
        {
            if (!(FP(name, eFramePropType.SD) is Rec r)) return 1;
            var names = r.A<string>("Shapes").ToList(); var types = r.A<int>("ShapeTypes").ToList();
            if (string.IsNullOrEmpty(shape)) { int i = names.Count; do shape = "Shape" + ++i; while (names.Contains(shape)); }
            int k = names.IndexOf(shape);
            if (k < 0) { names.Add(shape); types.Add((int)t); } else types[k] = (int)t;
            string p = "Shape." + shape + ".";
            foreach (var key in r.P.Keys.Where(x => x.StartsWith(p)).ToList()) r.P.Remove(key);
            Put(r, new object[] { "Shapes", names.ToArray(), "ShapeTypes", types.ToArray(), p + "Type", (int)t });
            Put(r, kv.Select((v, i) => i % 2 == 0 ? p + v : v).ToArray());
            return 0;
        }
        int cPropFrameSDShape.SetPlate(string Name, ref string ShapeName, string MatProp, int Color, double XCenter, double YCenter, double Thickness, double W, double Rotation) =>
            SDAdd(Name, ref ShapeName, eSDShapeType.Plate, "Mat", MatProp, "Color", Color, "Dims", new[] { XCenter, YCenter, Thickness, W, Rotation });
        int cPropFrameSDShape.SetSolidRect(string Name, ref string ShapeName, string MatProp, string PSSOverwrite, int Color, double XCenter, double YCenter, double H, double W, double Rotation, bool Reinf, string MatRebar) =>
            SDAdd(Name, ref ShapeName, eSDShapeType.SolidRect, "Mat", MatProp, "SSOverwrite", PSSOverwrite, "Color", Color, "Dims", new[] { XCenter, YCenter, H, W, Rotation }, "Reinf", Reinf, "MatRebar", MatRebar);
        int cPropFrameSDShape.SetPolygon(string Name, ref string ShapeName, string MatProp, string SSOverwrite, int NumberPoints, ref double[] X, ref double[] Y, ref double[] Radius, int Color, bool Reinf, string MatRebar) =>
            NumberPoints < 3 || Short(NumberPoints, X, Y, Radius) ? 1 : SDAdd(Name, ref ShapeName, eSDShapeType.Polygon, "Mat", MatProp, "SSOverwrite", SSOverwrite, "Color", Color,
                "X", Tk(X, NumberPoints), "Y", Tk(Y, NumberPoints), "Radius", Tk(Radius, NumberPoints), "Reinf", Reinf, "MatRebar", MatRebar);
        // A profile shape: "Dims" holds the centre, the dimensions and the rotation (none for a pipe). A PropName names a frame
        // property of the matching type, whose dimensions (in the order of its Get call) replace those given.
        int SDProfile(string name, ref string shape, eSDShapeType t, string mat, string prop, int color, eFramePropType pt, double[] dims, params double[] centreAndRotation)
        {
            if (!string.IsNullOrEmpty(prop))
            {
                if (!(FP(prop, pt) is Rec p)) return 1;
                dims = Dm(p).Take(dims.Length).ToArray();
            }
            return SDAdd(name, ref shape, t, "Mat", mat, "PropName", prop ?? "", "Color", color, "Dims", centreAndRotation.Take(2).Concat(dims).Concat(centreAndRotation.Skip(2)).ToArray());
        }
        int cPropFrameSDShape.SetTube(string Name, ref string ShapeName, string MatProp, string PropName, int Color, double XCenter, double YCenter, double H, double W, double Tf, double Tw, double Rotation) =>
            SDProfile(Name, ref ShapeName, eSDShapeType.Tube, MatProp, PropName, Color, eFramePropType.Box, new[] { H, W, Tf, Tw }, XCenter, YCenter, Rotation);
        int cPropFrameSDShape.SetPipe(string Name, ref string ShapeName, string MatProp, string PropName, int Color, double XCenter, double YCenter, double Diameter, double Thickness) =>
            SDProfile(Name, ref ShapeName, eSDShapeType.Pipe, MatProp, PropName, Color, eFramePropType.Pipe, new[] { Diameter, Thickness }, XCenter, YCenter);
        int cPropFrameSDShape.SetDblAngle(string Name, ref string ShapeName, string MatProp, string PropName, int Color, double XCenter, double YCenter, double H, double W, double Tf, double Tw, double Dis, double Rotation) =>
            SDProfile(Name, ref ShapeName, eSDShapeType.DblAngle, MatProp, PropName, Color, eFramePropType.DblAngle, new[] { H, W, Tf, Tw, Dis }, XCenter, YCenter, Rotation);
        int cPropFrameSDShape.SetISection(string Name, ref string ShapeName, string MatProp, string PropName, int Color, double XCenter, double YCenter, double H, double Bf, double Tf, double Tw, double Bfb, double Tfb, double Rotation) =>
            SDProfile(Name, ref ShapeName, eSDShapeType.ISection, MatProp, PropName, Color, eFramePropType.I, new[] { H, Bf, Tf, Tw, Bfb, Tfb }, XCenter, YCenter, Rotation);

        // Frame forces: one row per output station of each requested frame and per output case. Stations follow the frame's
        // output-station settings (by maximum spacing, or by minimum number of segments, 2 when unset).
        int cAnalysisResults.FrameForce(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref double[] ObjSta, ref string[] Elm, ref double[] ElmSta, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] P, ref double[] V2, ref double[] V3, ref double[] Tq, ref double[] M2, ref double[] M3)
        {
            var frames = ItemTypeElm == eItemTypeElm.GroupElm ? T(Fr).Where(r => InGroup(r, Name)).ToList() : T(Fr).Where(r => Same(r.Name, Name)).ToList();
            if (!HasResults || (ItemTypeElm == eItemTypeElm.GroupElm ? !IsGroup(Name) : frames.Count == 0)) return 1;
            var rows = (from f in frames let l = Length(f) let seg = Segments(f, l) from c in OutCases() from i in Enumerable.Range(0, seg + 1) select new { f.Name, c, x = l * i / seg }).ToList();
            int n = NumberResults = rows.Count;
            Obj = rows.Select(r => r.Name).ToArray(); Elm = Obj.ToArray(); ObjSta = rows.Select(r => r.x).ToArray(); ElmSta = ObjSta.ToArray();
            LoadCase = rows.Select(r => r.c).ToArray(); StepType = rows.Select(r => "").ToArray(); StepNum = new double[n];
            // Every force and moment here is zero in this stub. The program returns the values
            // computed by its analysis at each station.
            P = new double[n]; V2 = new double[n]; V3 = new double[n]; Tq = new double[n]; M2 = new double[n]; M3 = new double[n];
            return 0;
        }
        static int Segments(Rec f, double l) => f.I("StationType") == 1 && f.D("StationMaxSeg") > 0 ? Math.Max(1, (int)Math.Ceiling(l / f.D("StationMaxSeg"))) : Math.Max(1, f.G("StationMinSections", 2));

        // Modal results: one row per mode (up to the case's maximum number of modes) of each modal case selected for output.
        int ModeRows(ref int n, ref string[] lc, ref string[] st, ref double[] sn)
        {
            if (!HasResults) return 1;
            // Each selected, run modal case yields its maximum number of modes (at least one)
            // here. The program reports only the modes its solver actually found, which can be
            // fewer than the maximum.
            var rows = (from c in T(Ca) where c.B("Out") && c.B("Done") && c.I("Type") == (int)eLoadCaseType.Modal from m in Enumerable.Range(1, Math.Max(1, c.I("MaxModes"))) select new { c.Name, m }).ToList();
            n = rows.Count; lc = rows.Select(r => r.Name).ToArray(); st = rows.Select(r => "Mode").ToArray(); sn = rows.Select(r => (double)r.m).ToArray();
            return 0;
        }
        int cAnalysisResults.ModalParticipatingMassRatios(ref int NumberResults, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] Period, ref double[] UX, ref double[] UY, ref double[] UZ, ref double[] SumUX, ref double[] SumUY, ref double[] SumUZ, ref double[] RX, ref double[] RY, ref double[] RZ, ref double[] SumRX, ref double[] SumRY, ref double[] SumRZ)
        {
            if (ModeRows(ref NumberResults, ref LoadCase, ref StepType, ref StepNum) != 0) return 1;
            int n = NumberResults; Func<double[]> z = () => new double[n];
            // Periods and all mass ratios and their running sums stay zero here. The program
            // returns those of the solved modes.
            Period = z(); UX = z(); UY = z(); UZ = z(); SumUX = z(); SumUY = z(); SumUZ = z(); RX = z(); RY = z(); RZ = z(); SumRX = z(); SumRY = z(); SumRZ = z();
            return 0;
        }
        int cAnalysisResults.ModalParticipationFactors(ref int NumberResults, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] Period, ref double[] UX, ref double[] UY, ref double[] UZ, ref double[] RX, ref double[] RY, ref double[] RZ, ref double[] ModalMass, ref double[] ModalStiff)
        {
            if (ModeRows(ref NumberResults, ref LoadCase, ref StepType, ref StepNum) != 0) return 1;
            int n = NumberResults; Func<double[]> z = () => new double[n];
            // Periods, participation factors, modal masses and stiffnesses stay zero here. The
            // program returns the values of each solved mode.
            Period = z(); UX = z(); UY = z(); UZ = z(); RX = z(); RY = z(); RZ = z(); ModalMass = z(); ModalStiff = z();
            return 0;
        }
        int cAnalysisResults.ModalPeriod(ref int NumberResults, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] Period, ref double[] Frequency, ref double[] CircFreq, ref double[] EigenValue)
        {
            if (ModeRows(ref NumberResults, ref LoadCase, ref StepType, ref StepNum) != 0) return 1;
            // Periods, frequencies, circular frequencies and eigenvalues stay zero here, unlike
            // the program, which reports those of its modal solution.
            int n = NumberResults; Period = new double[n]; Frequency = new double[n]; CircFreq = new double[n]; EigenValue = new double[n];
            return 0;
        }
        int cAnalysisResults.ModeShape(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] U1, ref double[] U2, ref double[] U3, ref double[] R1, ref double[] R2, ref double[] R3)
        {
            var pts = ItemTypeElm == eItemTypeElm.GroupElm ? T(Pt).Where(r => InGroup(r, Name)).ToList() : T(Pt).Where(r => Same(r.Name, Name)).ToList();
            int m = 0; string[] lc = null, st = null; double[] sn = null;
            if ((ItemTypeElm == eItemTypeElm.GroupElm ? !IsGroup(Name) : pts.Count == 0) || ModeRows(ref m, ref lc, ref st, ref sn) != 0) return 1;
            var rows = (from p in pts from i in Enumerable.Range(0, m) select new { p.Name, i }).ToList();
            int n = NumberResults = rows.Count;
            Obj = rows.Select(r => r.Name).ToArray(); Elm = Obj.ToArray(); LoadCase = rows.Select(r => lc[r.i]).ToArray(); StepType = rows.Select(r => st[r.i]).ToArray(); StepNum = rows.Select(r => sn[r.i]).ToArray();
            // Mode shape components stay zero here. The program returns each point's displacement
            // in each solved mode.
            U1 = new double[n]; U2 = new double[n]; U3 = new double[n]; R1 = new double[n]; R2 = new double[n]; R3 = new double[n];
            return 0;
        }
    }
    internal sealed partial class Sap : cPropCable, cPropTendon
    {
        // Joint results: one row per requested point (or point of the group) and per output case, all values zero;
        // reactions only at points with a restraint.
        int Joint(string name, eItemTypeElm it, bool react, ref int n, ref string[] obj, ref string[] elm, ref string[] lc, ref string[] st, ref double[] sn, ref double[] a, ref double[] b, ref double[] c, ref double[] d, ref double[] e, ref double[] f)
        {
            var pts = it == eItemTypeElm.GroupElm ? T(Pt).Where(r => InGroup(r, name)).ToList() : T(Pt).Where(r => Same(r.Name, name)).ToList();
            if (!HasResults || (it == eItemTypeElm.GroupElm ? !IsGroup(name) : pts.Count == 0)) return 1;
            var rows = (from p in pts where !react || p.A<bool>("Restraint").Any(x => x) from k in OutCases() select new[] { p.Name, k }).ToList();
            int m = n = rows.Count;
            obj = rows.Select(x => x[0]).ToArray(); elm = obj.ToArray(); lc = rows.Select(x => x[1]).ToArray(); st = rows.Select(x => "").ToArray(); sn = new double[m];
            // Unlike the program, which fills these with the analysed joint values, the six result
            // arrays stay zero in this stub.
            a = new double[m]; b = new double[m]; c = new double[m]; d = new double[m]; e = new double[m]; f = new double[m];
            return 0;
        }
        int cAnalysisResults.JointAcc(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] U1, ref double[] U2, ref double[] U3, ref double[] R1, ref double[] R2, ref double[] R3) =>
            Joint(Name, ItemTypeElm, false, ref NumberResults, ref Obj, ref Elm, ref LoadCase, ref StepType, ref StepNum, ref U1, ref U2, ref U3, ref R1, ref R2, ref R3);
        int cAnalysisResults.JointDispl(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] U1, ref double[] U2, ref double[] U3, ref double[] R1, ref double[] R2, ref double[] R3) =>
            Joint(Name, ItemTypeElm, false, ref NumberResults, ref Obj, ref Elm, ref LoadCase, ref StepType, ref StepNum, ref U1, ref U2, ref U3, ref R1, ref R2, ref R3);
        int cAnalysisResults.JointVel(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] U1, ref double[] U2, ref double[] U3, ref double[] R1, ref double[] R2, ref double[] R3) =>
            Joint(Name, ItemTypeElm, false, ref NumberResults, ref Obj, ref Elm, ref LoadCase, ref StepType, ref StepNum, ref U1, ref U2, ref U3, ref R1, ref R2, ref R3);
        int cAnalysisResults.JointReact(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] F1, ref double[] F2, ref double[] F3, ref double[] M1, ref double[] M2, ref double[] M3) =>
            Joint(Name, ItemTypeElm, true, ref NumberResults, ref Obj, ref Elm, ref LoadCase, ref StepType, ref StepNum, ref F1, ref F2, ref F3, ref M1, ref M2, ref M3);
        // Base reactions: one row per output case, about the global origin.
        int cAnalysisResults.BaseReact(ref int NumberResults, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] Fx, ref double[] Fy, ref double[] Fz, ref double[] Mx, ref double[] ParamMy, ref double[] Mz, ref double gx, ref double gy, ref double gz)
        {
            if (!HasResults) return 1;
            LoadCase = OutCases().ToArray(); int n = NumberResults = LoadCase.Length;
            StepType = LoadCase.Select(x => "").ToArray(); StepNum = new double[n];
            // The reaction sums are all zero here. The program returns the totals from its
            // analysis for each output case.
            Fx = new double[n]; Fy = new double[n]; Fz = new double[n]; Mx = new double[n]; ParamMy = new double[n]; Mz = new double[n]; gx = gy = gz = 0;
            return 0;
        }

        // Design summaries: one row per requested frame once the design of that kind has run; ratios and areas zero,
        // the first strength combination selected for the design as the governing one.
        List<Rec> Designed(string kind, string name, eItemType it, out string combo)
        {
            combo = (Get("Design", kind)?.A<string>("ComboStrength") ?? new string[0]).FirstOrDefault() ?? "";
            return M.B("Designed." + kind) ? Items(Fr, name, it) : null;
        }
        int Summary(string kind, string Name, ref int NumberItems, ref string[] FrameName, ref double[] Ratio, ref int[] RatioType, ref double[] Location, ref string[] ComboName, ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType)
        {
            var l = Designed(kind, Name, ItemType, out string combo);
            if (l == null || l.Count == 0) return 1;
            int n = NumberItems = l.Count;
            // Ratios and locations stay zero and the combination is the same for every frame. The
            // program reports the ratio and the combination that actually governs each frame.
            FrameName = l.Select(r => r.Name).ToArray(); Ratio = new double[n]; RatioType = Enumerable.Repeat(1, n).ToArray(); Location = new double[n];
            ComboName = Enumerable.Repeat(combo, n).ToArray(); ErrorSummary = Enumerable.Repeat("", n).ToArray(); WarningSummary = ErrorSummary.ToArray();
            return 0;
        }
        int cDesignSteel.GetSummaryResults(string Name, ref int NumberItems, ref string[] FrameName, ref double[] Ratio, ref int[] RatioType, ref double[] Location, ref string[] ComboName, ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType) =>
            Summary("Steel", Name, ref NumberItems, ref FrameName, ref Ratio, ref RatioType, ref Location, ref ComboName, ref ErrorSummary, ref WarningSummary, ItemType);
        int cDesignColdFormed.GetSummaryResults(string Name, ref int NumberItems, ref string[] FrameName, ref double[] Ratio, ref int[] RatioType, ref double[] Location, ref string[] ComboName, ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType) =>
            Summary("ColdFormed", Name, ref NumberItems, ref FrameName, ref Ratio, ref RatioType, ref Location, ref ComboName, ref ErrorSummary, ref WarningSummary, ItemType);
        int cDesignConcrete.GetSummaryResultsBeam(string Name, ref int NumberItems, ref string[] FrameName, ref double[] Location, ref string[] TopCombo, ref double[] TopArea, ref string[] BotCombo, ref double[] BotArea, ref string[] VmajorCombo, ref double[] VmajorArea, ref string[] TLCombo, ref double[] TLArea, ref string[] TTCombo, ref double[] TTArea, ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType)
        {
            var l = Designed("Concrete", Name, ItemType, out string combo);
            if (l == null || l.Count == 0) return 1;
            int n = NumberItems = l.Count;
            FrameName = l.Select(r => r.Name).ToArray(); Location = new double[n];
            TopCombo = Enumerable.Repeat(combo, n).ToArray(); BotCombo = TopCombo.ToArray(); VmajorCombo = TopCombo.ToArray(); TLCombo = TopCombo.ToArray(); TTCombo = TopCombo.ToArray();
            // Required areas stay zero and every combination column repeats the first selected
            // strength combination. The program gives the governing combination and computed area
            // for each frame.
            TopArea = new double[n]; BotArea = new double[n]; VmajorArea = new double[n]; TLArea = new double[n]; TTArea = new double[n];
            ErrorSummary = Enumerable.Repeat("", n).ToArray(); WarningSummary = ErrorSummary.ToArray();
            return 0;
        }
        int cDesignConcrete.GetSummaryResultsColumn(string Name, ref int NumberItems, ref string[] FrameName, ref int[] MyOption, ref double[] Location, ref string[] PMMCombo, ref double[] PMMArea, ref double[] PMMRatio, ref string[] VmajorCombo, ref double[] AVmajor, ref string[] VminorCombo, ref double[] AVminor, ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType)
        {
            var l = Designed("Concrete", Name, ItemType, out string combo);
            if (l == null || l.Count == 0) return 1;
            int n = NumberItems = l.Count;
            FrameName = l.Select(r => r.Name).ToArray(); MyOption = Enumerable.Repeat(1, n).ToArray(); Location = new double[n];
            PMMCombo = Enumerable.Repeat(combo, n).ToArray(); VmajorCombo = PMMCombo.ToArray(); VminorCombo = PMMCombo.ToArray();
            // Areas and ratios stay zero and the option is fixed at 1 for every frame. The program
            // reports the computed column design values.
            PMMArea = new double[n]; PMMRatio = new double[n]; AVmajor = new double[n]; AVminor = new double[n];
            ErrorSummary = Enumerable.Repeat("", n).ToArray(); WarningSummary = ErrorSummary.ToArray();
            return 0;
        }

        // Tables for display: the model's tables (those applied after editing), with the fields asked for (all when none).
        int cDatabaseTables.GetTableForDisplayArray(string TableKey, ref string[] FieldKeyList, string GroupName, ref int TableVersion, ref string[] FieldsKeysIncluded, ref int NumberRecords, ref string[] TableData)
        {
            if (!(Get("Table", TableKey) is Rec r)) return 1;
            string[] f = r.A<string>("Fields"), d = r.A<string>("Data"), want = FieldKeyList ?? new string[0];
            int[] keep = Enumerable.Range(0, f.Length).Where(i => want.Length == 0 || want.Any(w => Same(w, f[i]))).ToArray();
            int n = NumberRecords = r.I("Records");
            TableVersion = r.I("Version"); FieldsKeysIncluded = keep.Select(i => f[i]).ToArray();
            TableData = Enumerable.Range(0, n).SelectMany(j => keep.Select(i => d[j * f.Length + i])).ToArray();
            return 0;
        }
        int DisplaySel(string kind, string key, string[] names)
        {
            if (names.Any(x => Get(kind, x) == null)) return 1;
            M.P[key] = names.Clone();
            return 0;
        }
        int cDatabaseTables.SetLoadCasesSelectedForDisplay(ref string[] LoadCaseList) => DisplaySel(Ca, "DisplayCases", LoadCaseList);
        int cDatabaseTables.SetLoadCombinationsSelectedForDisplay(ref string[] LoadCombinationList) => DisplaySel(Co, "DisplayCombos", LoadCombinationList);

        // A material of the given type from the library by region, standard and grade; named UserName, else by its grade.
        int cPropMaterial.AddMaterial(ref string Name, eMatType MatType, string Region, string Standard, string Grade, string UserName)
        {
            if (string.IsNullOrEmpty(Grade) || !Enum.IsDefined(typeof(eMatType), MatType)) return 1;
            // No library is consulted here: any region, standard and grade is accepted and only
            // those strings are recorded. The program copies the property values of the matching
            // library entry into the new material.
            var r = Add("Mat", string.IsNullOrEmpty(UserName) ? Grade : UserName);
            Put(r, new object[] { "Type", (int)MatType, "Region", Region, "Standard", Standard, "Grade", Grade, "Color", -1 });
            Name = r.Name;
            return 0;
        }

        int cAreaObj.SetLoadUniformToFrame(string Name, string LoadPat, double Value, int Dir, int DistType, bool Replace, string CSys, eItemType ItemType) =>
            DistType < 1 || DistType > 2 ? 1 : AddLoad("LoadAreaUniformToFrame", Ar, Name, LoadPat, Replace, ItemType, o => new object[] { "Value", Value, "Dir", Dir, "DistType", DistType, "CSys", CSys });
        int cAreaObj.SetLoadWindPressure(string Name, string LoadPat, int MyType, double Cp, eItemType ItemType) =>
            MyType < 1 || MyType > 2 ? 1 : AddLoad("LoadAreaWindPressure", Ar, Name, LoadPat, true, ItemType, o => new object[] { "MyType", MyType, "Cp", Cp });
        int cFrameObj.SetLoadTargetForce(string Name, string LoadPat, ref bool[] DOF, ref double[] f, ref double[] RD, eItemType ItemType)
        {
            bool[] dof = DOF.Concat(new bool[6]).Take(6).ToArray(); double[] v = f.Concat(new double[6]).Take(6).ToArray(), rd = RD.Concat(new double[6]).Take(6).ToArray();
            return rd.Any(x => x < 0 || x > 1) ? 1 : AddLoad("LoadFrameTargetForce", Fr, Name, LoadPat, true, ItemType, o => new object[] { "DOF", dof, "F", v, "RD", rd });
        }
        int cCableObj.SetLoadTargetForce(string Name, string LoadPat, double P, double RD, eItemType ItemType) =>
            RD < 0 || RD > 1 ? 1 : AddLoad("LoadCableTargetForce", "Cable", Name, LoadPat, true, ItemType, o => new object[] { "P", P, "RD", RD });

        // Cable and tendon properties ("PropCable", "PropTendon" records, referred to by the cable and tendon objects).
        public cPropCable PropCable => this;
        public cPropTendon PropTendon => this;
        int CTProp(string kind, string name, string mat, double area, int color, string notes, string guid, params object[] kv)
        {
            if (string.IsNullOrEmpty(name) || area < 0 || Get("Mat", mat) == null) return 1;
            var r = Get(kind, name) ?? Add(kind, name);
            Put(r, new object[] { "@Mat", Get("Mat", mat).Name, "Area", area, "Color", color, "Notes", notes, "GUID", guid });
            Put(r, kv);
            return 0;
        }
        int cPropCable.SetProp(string Name, string MatProp, double Area, int Color, string Notes, string GUID) => CTProp("PropCable", Name, MatProp, Area, Color, Notes, GUID);
        int cPropCable.SetModifiers(string Name, ref double[] Value) => Value.Length < 3 ? 1 : SetP("PropCable", Name, eItemType.Objects, "Modifiers", Value);
        int cPropTendon.SetProp(string Name, string MatProp, int ModelingOption, double Area, int Color, string Notes, string GUID) =>
            ModelingOption < 1 || ModelingOption > 2 ? 1 : CTProp("PropTendon", Name, MatProp, Area, Color, Notes, GUID, "ModelingOption", ModelingOption);
    }
}
