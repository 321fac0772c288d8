// Stand-in for the analysis program's API (SAP2000v1): patterns, cases, combinations, groups, constraints, functions, section cuts,
// run flags, design and results, and database tables of the in-process program. It does not analyse or design: RunAnalysis and
// StartDesign only mark cases as run, and result getters give one row per requested object and selected case/combo, with zero values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SAP2000v1
{
    internal sealed partial class Sap : cLoadPatterns, cPatternDef, cLoadCases, cCaseStaticLinear, cCaseStaticNonlinear, cCaseStaticNonlinearStaged, cCaseBuckling,
        cCaseModalEigen, cCaseModalRitz, cCaseResponseSpectrum, cCaseMovingLoad, cCombo, cMassSource, cGroup, cConstraint, cFunction, cSectCut, cAnalyze,
        cDesignSteel, cDesignConcrete, cDesignColdFormed, cAnalysisResults, cAnalysisResultsSetup, cDatabaseTables
    {
        // The content of a new blank model: a dead load pattern and case, a modal case and a mass source.
        void Blank()
        {
            Put(Add("Pattern", "DEAD"), new object[] { "Type", 1, "SelfWT", 1.0 });
            NewCase("DEAD", eLoadCaseType.LinearStatic, 0, "LoadType", new[] { "Load" }, "LoadName", new[] { "DEAD" }, "SF", new[] { 1.0 });
            NewCase("MODAL", eLoadCaseType.Modal, 1, "MaxModes", 12, "MinModes", 1);
            Add("MassSource", "MSSSRC1");
        }

        Rec Case(string name, eLoadCaseType t, int sub = 0) { var r = Get(Ca, name); return r != null && r.I("Type") == (int)t && (sub == 0 || r.I("Sub") == sub) ? r : null; }
        int NewCase(string name, eLoadCaseType t, int sub, params object[] kv)
        {
            if (string.IsNullOrEmpty(name)) return 1;
            var r = Get(Ca, name) ?? Add(Ca, name);
            r.P.Clear();
            Put(r, new object[] { "Type", (int)t, "Sub", sub, "Run", true });
            Put(r, kv);
            return 0;
        }
        int CaseSet(Rec r, params object[] kv) { if (r == null) return 1; Put(r, kv); return 0; }
        static int Str(Rec r, string key, ref string v) { if (r == null) return 1; v = r.S(key); return 0; }
        static int Loads(Rec r, ref int n, ref string[] type, ref string[] name, ref double[] sf)
        {
            if (r == null) return 1;
            type = r.A<string>("LoadType"); name = r.A<string>("LoadName"); sf = r.A<double>("SF"); n = type.Length;
            return 0;
        }
        static int Modes(Rec r, ref int max, ref int min) { if (r == null) return 1; max = r.I("MaxModes"); min = r.I("MinModes"); return 0; }
        Rec Eigen(string n) => Case(n, eLoadCaseType.Modal, 1);
        Rec Ritz(string n) => Case(n, eLoadCaseType.Modal, 2);
        Rec Nonlinear(string n) => Case(n, eLoadCaseType.NonlinearStatic);
        Rec Spectrum(string n) => Case(n, eLoadCaseType.ResponseSpectrum);

        // cLoadPatterns / cPatternDef
        int cLoadPatterns.GetLoadType(string Name, ref eLoadPatternType MyType) { if (!(Get("Pattern", Name) is Rec r)) return 1; MyType = (eLoadPatternType)r.I("Type"); return 0; }
        int cLoadPatterns.GetNameList(ref int NumberNames, ref string[] MyName) => Names("Pattern", ref NumberNames, ref MyName);
        int cLoadPatterns.GetSelfWTMultiplier(string Name, ref double SelfWTMultiplier) { if (!(Get("Pattern", Name) is Rec r)) return 1; SelfWTMultiplier = r.D("SelfWT"); return 0; }
        int cLoadPatterns.SetSelfWTMultiplier(string Name, double SelfWTMultiplier) => SetP("Pattern", Name, eItemType.Objects, "SelfWT", SelfWTMultiplier);
        int cPatternDef.GetNameList(ref int NumberNames, ref string[] MyName) => Names("JointPattern", ref NumberNames, ref MyName);
        int cPatternDef.SetPattern(string Name) { if (string.IsNullOrEmpty(Name)) return 1; if (Get("JointPattern", Name) == null) Add("JointPattern", Name); return 0; }

        // cLoadCases and its kinds
        public cCaseBuckling Buckling => this; public cCaseModalEigen ModalEigen => this; public cCaseModalRitz ModalRitz => this; public cCaseMovingLoad Moving => this;
        public cCaseResponseSpectrum ResponseSpectrum => this; public cCaseStaticLinear StaticLinear => this; public cCaseStaticNonlinear StaticNonlinear => this;
        public cCaseStaticNonlinearStaged StaticNonlinearStaged => this;
        int cLoadCases.GetNameList(ref int NumberNames, ref string[] MyName) => Names(Ca, ref NumberNames, ref MyName);
        int cLoadCases.GetTypeOAPI(string Name, ref eLoadCaseType CaseType, ref int SubType) { if (!(Get(Ca, Name) is Rec r)) return 1; CaseType = (eLoadCaseType)r.I("Type"); SubType = r.I("Sub"); return 0; }

        int cCaseStaticLinear.GetLoads(string Name, ref int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] SF) => Loads(Case(Name, eLoadCaseType.LinearStatic), ref NumberLoads, ref LoadType, ref LoadName, ref SF);

        int cCaseStaticNonlinear.GetGeometricNonlinearity(string Name, ref int NLGeomType) { if (!(Nonlinear(Name) is Rec r)) return 1; NLGeomType = r.I("GeomNonlinearity"); return 0; }
        int cCaseStaticNonlinear.GetHingeUnloading(string Name, ref int UnloadType) { if (!(Nonlinear(Name) is Rec r)) return 1; UnloadType = r.G("HingeUnloading", 1); return 0; }
        int cCaseStaticNonlinear.GetInitialCase(string Name, ref string InitialCase) => Str(Nonlinear(Name), "@Case", ref InitialCase);
        int cCaseStaticNonlinear.GetLoadApplication(string Name, ref int LoadControl, ref int DispType, ref double Displ, ref int Monitor, ref int DOF, ref string PointName, ref string GDispl)
        {
            if (!(Nonlinear(Name) is Rec r)) return 1;
            LoadControl = r.G("LoadControl", 1); DispType = r.G("DispType", 1); Displ = r.D("Displ"); Monitor = r.G("Monitor", 1); DOF = r.G("DOF", 1);
            PointName = r.S("@Point"); GDispl = r.S("GDispl");
            return 0;
        }
        int cCaseStaticNonlinear.GetLoads(string Name, ref int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] SF) => Loads(Nonlinear(Name), ref NumberLoads, ref LoadType, ref LoadName, ref SF);
        int cCaseStaticNonlinear.GetSolControlParameters(string Name, ref int MaxTotalSteps, ref int MaxFailedSubSteps, ref int MaxIterCS, ref int MaxIterNR, ref double TolConvD, ref bool UseEventStepping, ref double TolEventD, ref int MaxLineSearchPerIter, ref double TolLineSearch, ref double LineSearchStepFact)
        {
            if (!(Nonlinear(Name) is Rec r)) return 1;
            MaxTotalSteps = r.G("MaxTotalSteps", 200); MaxFailedSubSteps = r.G("MaxFailedSubSteps", 50); MaxIterCS = r.G("MaxIterCS", 10); MaxIterNR = r.G("MaxIterNR", 40);
            TolConvD = r.G("TolConvD", 1e-4); UseEventStepping = r.G("UseEventStepping", true); TolEventD = r.G("TolEventD", 0.01); MaxLineSearchPerIter = r.G("MaxLineSearchPerIter", 20);
            TolLineSearch = r.G("TolLineSearch", 0.1); LineSearchStepFact = r.G("LineSearchStepFact", 1.618);
            return 0;
        }
        int cCaseStaticNonlinear.GetTargetForceParameters(string Name, ref double TolConvF, ref int MaxIter, ref double AccelFact, ref bool NoStop)
        {
            if (!(Nonlinear(Name) is Rec r)) return 1;
            TolConvF = r.G("TolConvF", 1e-5); MaxIter = r.G("TargetMaxIter", 10); AccelFact = r.G("AccelFact", 1.0); NoStop = r.B("NoStop");
            return 0;
        }
        int cCaseStaticNonlinearStaged.SetStageData_2(string Name, int Stage, int NumberOperations, ref int[] Operation, ref string[] ObjectType, ref string[] ObjectName, ref double[] Age, ref string[] MyType, ref string[] MyName, ref double[] SF)
        {
            var r = Nonlinear(Name);
            if (r == null || Stage < 1 || new Array[] { Operation, ObjectType, ObjectName, Age, MyType, MyName, SF }.Any(a => a.Length < NumberOperations)) return 1;
            string k = "Stage" + Stage + ".";
            return CaseSet(r, k + "Operation", Operation.Take(NumberOperations).ToArray(), k + "ObjectType", ObjectType.Take(NumberOperations).ToArray(), k + "ObjectName", ObjectName.Take(NumberOperations).ToArray(),
                k + "Age", Age.Take(NumberOperations).ToArray(), k + "MyType", MyType.Take(NumberOperations).ToArray(), k + "MyName", MyName.Take(NumberOperations).ToArray(), k + "SF", SF.Take(NumberOperations).ToArray());
        }

        int cCaseBuckling.GetInitialCase(string Name, ref string InitialCase) => Str(Case(Name, eLoadCaseType.Buckling), "@Case", ref InitialCase);
        int cCaseBuckling.GetLoads(string Name, ref int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] SF) => Loads(Case(Name, eLoadCaseType.Buckling), ref NumberLoads, ref LoadType, ref LoadName, ref SF);
        int cCaseBuckling.GetParameters(string Name, ref int NumBucklingModes, ref double EigenTol)
        {
            if (!(Case(Name, eLoadCaseType.Buckling) is Rec r)) return 1;
            NumBucklingModes = r.G("BucklingModes", 6); EigenTol = r.G("EigenTol", 1e-9);
            return 0;
        }

        int cCaseModalEigen.GetInitialCase(string Name, ref string InitialCase) => Str(Eigen(Name), "@Case", ref InitialCase);
        int cCaseModalEigen.GetLoads(string Name, ref int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] TargetPar, ref bool[] StaticCorrect)
        {
            if (!(Eigen(Name) is Rec r)) return 1;
            LoadType = r.A<string>("LoadType"); LoadName = r.A<string>("LoadName"); TargetPar = r.A<double>("TargetPar"); StaticCorrect = r.A<bool>("StaticCorrect"); NumberLoads = LoadType.Length;
            return 0;
        }
        int cCaseModalEigen.GetNumberModes(string Name, ref int MaxModes, ref int MinModes) => Modes(Eigen(Name), ref MaxModes, ref MinModes);
        int cCaseModalEigen.GetParameters(string Name, ref double EigenShiftFreq, ref double EigenCutOff, ref double EigenTol, ref int AllowAutoFreqShift)
        {
            if (!(Eigen(Name) is Rec r)) return 1;
            EigenShiftFreq = r.D("EigenShift"); EigenCutOff = r.D("EigenCutOff"); EigenTol = r.G("EigenTol", 1e-9); AllowAutoFreqShift = r.I("AutoShift");
            return 0;
        }
        int cCaseModalEigen.SetCase(string Name) => NewCase(Name, eLoadCaseType.Modal, 1, "MaxModes", 12, "MinModes", 1);
        int cCaseModalEigen.SetInitialCase(string Name, string InitialCase) => InitialCase != "" && Get(Ca, InitialCase) == null ? 1 : CaseSet(Eigen(Name), "@Case", InitialCase);
        int cCaseModalEigen.SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] TargetPar, ref bool[] StaticCorrect) =>
            new Array[] { LoadType, LoadName, TargetPar, StaticCorrect }.Any(a => a.Length < NumberLoads) ? 1
            : CaseSet(Eigen(Name), "LoadType", LoadType.Take(NumberLoads).ToArray(), "LoadName", LoadName.Take(NumberLoads).ToArray(), "TargetPar", TargetPar.Take(NumberLoads).ToArray(), "StaticCorrect", StaticCorrect.Take(NumberLoads).ToArray());
        int cCaseModalEigen.SetNumberModes(string Name, int MaxModes, int MinModes) => MaxModes < 1 || MinModes < 1 || MinModes > MaxModes ? 1 : CaseSet(Eigen(Name), "MaxModes", MaxModes, "MinModes", MinModes);
        int cCaseModalEigen.SetParameters(string Name, double EigenShiftFreq, double EigenCutOff, double EigenTol, int AllowAutoFreqShift) =>
            CaseSet(Eigen(Name), "EigenShift", EigenShiftFreq, "EigenCutOff", EigenCutOff, "EigenTol", EigenTol, "AutoShift", AllowAutoFreqShift);

        int cCaseModalRitz.GetInitialCase(string Name, ref string InitialCase) => Str(Ritz(Name), "@Case", ref InitialCase);
        int cCaseModalRitz.GetLoads(string Name, ref int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref int[] RitzMaxCyc, ref double[] TargetPar)
        {
            if (!(Ritz(Name) is Rec r)) return 1;
            LoadType = r.A<string>("LoadType"); LoadName = r.A<string>("LoadName"); RitzMaxCyc = r.A<int>("RitzMaxCyc"); TargetPar = r.A<double>("TargetPar"); NumberLoads = LoadType.Length;
            return 0;
        }
        int cCaseModalRitz.GetNumberModes(string Name, ref int MaxModes, ref int MinModes) => Modes(Ritz(Name), ref MaxModes, ref MinModes);
        int cCaseModalRitz.SetCase(string Name) => NewCase(Name, eLoadCaseType.Modal, 2, "MaxModes", 12, "MinModes", 1);
        int cCaseModalRitz.SetInitialCase(string Name, string InitialCase) => InitialCase != "" && Get(Ca, InitialCase) == null ? 1 : CaseSet(Ritz(Name), "@Case", InitialCase);
        int cCaseModalRitz.SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref int[] RitzMaxCyc, ref double[] TargetPar) =>
            new Array[] { LoadType, LoadName, RitzMaxCyc, TargetPar }.Any(a => a.Length < NumberLoads) ? 1
            : CaseSet(Ritz(Name), "LoadType", LoadType.Take(NumberLoads).ToArray(), "LoadName", LoadName.Take(NumberLoads).ToArray(), "RitzMaxCyc", RitzMaxCyc.Take(NumberLoads).ToArray(), "TargetPar", TargetPar.Take(NumberLoads).ToArray());
        int cCaseModalRitz.SetNumberModes(string Name, int MaxModes, int MinModes) => MaxModes < 1 || MinModes < 1 || MinModes > MaxModes ? 1 : CaseSet(Ritz(Name), "MaxModes", MaxModes, "MinModes", MinModes);

        int cCaseResponseSpectrum.GetDampConstant(string Name, ref double Damp) { if (!(Spectrum(Name) is Rec r)) return 1; Damp = r.G("Damp", 0.05); return 0; }
        int cCaseResponseSpectrum.GetDirComb(string Name, ref int MyType, ref double SF) { if (!(Spectrum(Name) is Rec r)) return 1; MyType = r.G("DirComb", 1); SF = r.D("DirCombSF"); return 0; }
        int cCaseResponseSpectrum.GetEccentricity(string Name, ref double Eccen) { if (!(Spectrum(Name) is Rec r)) return 1; Eccen = r.D("Eccen"); return 0; }
        int cCaseResponseSpectrum.GetLoads(string Name, ref int NumberLoads, ref string[] LoadName, ref string[] Func, ref double[] SF, ref string[] CSys, ref double[] Ang)
        {
            if (!(Spectrum(Name) is Rec r)) return 1;
            LoadName = r.A<string>("LoadName"); Func = r.A<string>("@Func"); SF = r.A<double>("SF"); CSys = r.A<string>("CSys"); Ang = r.A<double>("Ang"); NumberLoads = LoadName.Length;
            return 0;
        }
        int cCaseResponseSpectrum.GetModalCase(string Name, ref string ModalCase) => Str(Spectrum(Name), "@Case", ref ModalCase);
        int cCaseResponseSpectrum.GetModalComb(string Name, ref int MyType, ref double F1, ref double F2, ref double TD)
        {
            if (!(Spectrum(Name) is Rec r)) return 1;
            MyType = r.G("ModalComb", 1); F1 = r.G("ModalF1", 1.0); F2 = r.D("ModalF2"); TD = r.G("ModalTD", 60.0);
            return 0;
        }
        int cCaseResponseSpectrum.SetCase(string Name) => NewCase(Name, eLoadCaseType.ResponseSpectrum, 0, "@Case", T(Ca).FirstOrDefault(c => c.I("Type") == (int)eLoadCaseType.Modal)?.Name ?? "");
        int cCaseResponseSpectrum.SetDampConstant(string Name, double Damp) => Damp < 0 || Damp >= 1 ? 1 : CaseSet(Spectrum(Name), "Damp", Damp);
        int cCaseResponseSpectrum.SetDirComb(string Name, int MyType, double SF) => MyType < 1 || MyType > 3 ? 1 : CaseSet(Spectrum(Name), "DirComb", MyType, "DirCombSF", SF);
        int cCaseResponseSpectrum.SetEccentricity(string Name, double Eccen) => CaseSet(Spectrum(Name), "Eccen", Eccen);
        int cCaseResponseSpectrum.SetLoads(string Name, int NumberLoads, ref string[] LoadName, ref string[] Func, ref double[] SF, ref string[] CSys, ref double[] Ang) =>
            new Array[] { LoadName, Func, SF, CSys, Ang }.Any(a => a.Length < NumberLoads) ? 1
            : CaseSet(Spectrum(Name), "LoadName", LoadName.Take(NumberLoads).ToArray(), "@Func", Func.Take(NumberLoads).ToArray(), "SF", SF.Take(NumberLoads).ToArray(), "CSys", CSys.Take(NumberLoads).ToArray(), "Ang", Ang.Take(NumberLoads).ToArray());
        int cCaseResponseSpectrum.SetModalCase(string Name, string ModalCase) => Get(Ca, ModalCase)?.I("Type") != (int)eLoadCaseType.Modal ? 1 : CaseSet(Spectrum(Name), "@Case", Get(Ca, ModalCase).Name);
        int cCaseResponseSpectrum.SetModalComb(string Name, int MyType, double F1, double F2, double TD) => MyType < 1 || MyType > 6 ? 1 : CaseSet(Spectrum(Name), "ModalComb", MyType, "ModalF1", F1, "ModalF2", F2, "ModalTD", TD);

        Rec MovingCase(string n) => Case(n, eLoadCaseType.MovingLoad);
        int cCaseMovingLoad.SetCase(string Name) => NewCase(Name, eLoadCaseType.MovingLoad, 0);
        int cCaseMovingLoad.SetLanesLoaded(string Name, int LoadNumber, int NumberLanes, ref string[] LaneName)
        {
            var r = MovingCase(Name);
            return r == null || LoadNumber < 1 || LoadNumber > r.A<string>("LoadName").Length || LaneName.Length < NumberLanes ? 1 : CaseSet(r, "Lanes" + LoadNumber, LaneName.Take(NumberLanes).ToArray());
        }
        int cCaseMovingLoad.SetLoads(string Name, int NumberLoads, ref string[] LoadName, ref double[] SF, ref double[] Min, ref double[] Max) =>
            new Array[] { LoadName, SF, Min, Max }.Any(a => a.Length < NumberLoads) ? 1
            : CaseSet(MovingCase(Name), "LoadName", LoadName.Take(NumberLoads).ToArray(), "SF", SF.Take(NumberLoads).ToArray(), "Min", Min.Take(NumberLoads).ToArray(), "Max", Max.Take(NumberLoads).ToArray());
        int cCaseMovingLoad.SetMultiLaneSF(string Name, int NumberItems, ref double[] SF) => SF.Length < NumberItems ? 1 : CaseSet(MovingCase(Name), "MultiLaneSF", SF.Take(NumberItems).ToArray());

        // cCombo / cMassSource / cGroup
        int cCombo.GetCaseList(string Name, ref int NumberItems, ref eCNameType[] CType, ref string[] CName, ref double[] SF)
        {
            if (!(Get(Co, Name) is Rec r)) return 1;
            CType = r.A<int>("CType").Select(i => (eCNameType)i).ToArray(); CName = r.A<string>("CName"); SF = r.A<double>("SF"); NumberItems = CName.Length;
            return 0;
        }
        int cCombo.GetNameList(ref int NumberNames, ref string[] MyName) => Names(Co, ref NumberNames, ref MyName);
        int cCombo.GetNote(string Name, ref string Note) => Str(Get(Co, Name), "Note", ref Note);
        int cCombo.GetTypeOAPI(string Name, ref int ComboType) { if (!(Get(Co, Name) is Rec r)) return 1; ComboType = r.I("ComboType"); return 0; }
        int cMassSource.GetNameList(ref int NumberNames, ref string[] MyName) => Names("MassSource", ref NumberNames, ref MyName);
        int cGroup.GetAssignments(string Name, ref int NumberItems, ref int[] ObjectType, ref string[] ObjectName)
        {
            if (!IsGroup(Name)) return 1;
            var m = Enumerable.Range(1, ObjKinds.Length - 1).SelectMany(k => T(ObjKinds[k]).Where(r => InGroup(r, Name)).Select(r => new { k, r.Name })).ToList();
            ObjectType = m.Select(x => x.k).ToArray(); ObjectName = m.Select(x => x.Name).ToArray(); NumberItems = m.Count;
            return 0;
        }
        int cGroup.GetNameList(ref int NumberNames, ref string[] MyName) => Names(Gr, ref NumberNames, ref MyName);

        // cConstraint
        int Constraint(string name, string type, params object[] kv)
        {
            if (string.IsNullOrEmpty(name)) return 1;
            var r = Get("Constraint", name) ?? Add("Constraint", name);
            r.P.Clear();
            Put(r, new object[] { "Type", type });
            Put(r, kv);
            return 0;
        }
        int cConstraint.Delete(string Name)
        {
            if (!(Get("Constraint", Name) is Rec c)) return 1;
            T("Constraint").Remove(c.Name);
            foreach (var p in T(Pt)) if (p.P.ContainsKey("@Constraint")) p.P["@Constraint"] = p.A<string>("@Constraint").Where(x => !Same(x, c.Name)).ToArray();
            return 0;
        }
        int cConstraint.GetNameList(ref int NumberNames, ref string[] MyName) => Names("Constraint", ref NumberNames, ref MyName);
        int cConstraint.SetBeam(string Name, eConstraintAxis Axis, string CSys) => Constraint(Name, "Beam", "Axis", (int)Axis, "CSys", CSys);
        int cConstraint.SetBody(string Name, ref bool[] Value, string CSys) => Value.Length != 6 ? 1 : Constraint(Name, "Body", "DOF", Value, "CSys", CSys);
        int cConstraint.SetDiaphragm(string Name, eConstraintAxis Axis, string CSys) => Constraint(Name, "Diaphragm", "Axis", (int)Axis, "CSys", CSys);
        int cConstraint.SetEqual(string Name, ref bool[] Value, string CSys) => Value.Length != 6 ? 1 : Constraint(Name, "Equal", "DOF", Value, "CSys", CSys);
        int cConstraint.SetLine(string Name, ref bool[] Value, string CSys) => Value.Length != 6 ? 1 : Constraint(Name, "Line", "DOF", Value, "CSys", CSys);
        int cConstraint.SetLocal(string Name, ref bool[] Value) => Value.Length != 6 ? 1 : Constraint(Name, "Local", "DOF", Value);
        int cConstraint.SetPlate(string Name, eConstraintAxis Axis, string CSys) => Constraint(Name, "Plate", "Axis", (int)Axis, "CSys", CSys);
        int cConstraint.SetRod(string Name, eConstraintAxis Axis, string CSys) => Constraint(Name, "Rod", "Axis", (int)Axis, "CSys", CSys);
        int cConstraint.SetWeld(string Name, ref bool[] Value, double Tolerance, string CSys) => Value.Length != 6 || Tolerance < 0 ? 1 : Constraint(Name, "Weld", "DOF", Value, "Tolerance", Tolerance, "CSys", CSys);

        // cFunction
        int cFunction.GetNameList(ref int NumberNames, ref string[] MyName, int FuncType) => Names(T("Func").Where(r => FuncType == 0 || r.I("FuncType") == FuncType), ref NumberNames, ref MyName);
        int cFunction.GetTypeOAPI(string Name, ref int FuncType, ref int AddType) { if (!(Get("Func", Name) is Rec r)) return 1; FuncType = r.I("FuncType"); AddType = r.I("AddType"); return 0; }
        int cFunction.GetValues(string Name, ref int NumberItems, ref double[] MyTime, ref double[] Value)
        {
            if (!(Get("Func", Name) is Rec r)) return 1;
            MyTime = r.A<double>("Time"); Value = r.A<double>("Value"); NumberItems = MyTime.Length;
            return 0;
        }

        // cSectCut
        int Cut(string name, string group, int result, params object[] kv)
        {
            if (string.IsNullOrEmpty(name) || !IsGroup(group) || result < 1) return 1;
            var r = Get("SectCut", name) ?? Add("SectCut", name);
            r.P.Clear();
            Put(r, new object[] { "@Group", T(Gr).Find(group).Name, "Result", result });
            Put(r, kv);
            return 0;
        }
        int cSectCut.SetByGroup(string Name, string GroupName, int Result) => Cut(Name, GroupName, Result);
        int cSectCut.SetByQuad(string Name, string GroupName, int Result, ref double[] X, ref double[] Y, ref double[] Z) =>
            X.Length != 4 || Y.Length != 4 || Z.Length != 4 ? 1 : Cut(Name, GroupName, Result, "QuadX", X, "QuadY", Y, "QuadZ", Z);
        int cSectCut.SetLocalAxesAdvancedAnalysis(string Name, bool Active, int AxVectOpt, string AxCSys, ref int[] AxDir, ref string[] AxPt, ref double[] AxVect, int Plane2, int PlVectOpt, string PlCSys, ref int[] PlDir, ref string[] PlPt, ref double[] PlVect) =>
            LocalAdv("SectCut", Name, eItemType.Objects, Active, AxVectOpt, AxCSys, AxDir, AxPt, AxVect, Plane2, PlVectOpt, PlCSys, PlDir, PlPt, PlVect);
        int cSectCut.SetLocalAxesAngleDesign(string Name, double Angle) => SetP("SectCut", Name, eItemType.Objects, "AngleDesign", Angle);
        int cSectCut.SetResultLocation(string Name, bool IsDefault, double X, double Y, double Z) => SetP("SectCut", Name, eItemType.Objects, "DefaultLocation", IsDefault, "Location", new[] { X, Y, Z });
        int cSectCut.SetResultsSide(string Name, int Side) => Side < 1 || Side > 2 ? 1 : SetP("SectCut", Name, eItemType.Objects, "Side", Side);

        // cAnalyze: cases flagged to run are marked as run; no solution is computed.
        bool HasResults => T(Ca).Any(c => c.B("Done"));
        int cAnalyze.DeleteResults(string Name, bool All)
        {
            var l = All ? T(Ca).ToList() : T(Ca).Where(c => Same(c.Name, Name)).ToList();
            if (l.Count == 0 && !All) return 1;
            l.ForEach(c => c.P["Done"] = false);
            if (!HasResults) M.P["Locked"] = false;
            return 0;
        }
        int cAnalyze.GetRunCaseFlag(ref int NumberItems, ref string[] CaseName, ref bool[] Run)
        {
            CaseName = T(Ca).Select(c => c.Name).ToArray(); Run = T(Ca).Select(c => c.B("Run")).ToArray(); NumberItems = CaseName.Length;
            return 0;
        }
        int cAnalyze.RunAnalysis()
        {
            foreach (var c in T(Ca).Where(c => c.B("Run"))) c.P["Done"] = true;
            M.P["Locked"] = true;
            return 0;
        }
        int cAnalyze.SetActiveDOF(ref bool[] DOF) { if (DOF.Length != 6) return 1; M.P["DOF"] = DOF.Clone(); return 0; }
        int cAnalyze.SetRunCaseFlag(string Name, bool Run, bool All)
        {
            var l = All ? T(Ca).ToList() : T(Ca).Where(c => Same(c.Name, Name)).ToList();
            if (l.Count == 0 && !All) return 1;
            l.ForEach(c => c.P["Run"] = Run);
            return 0;
        }
        int cAnalyze.SetSolverOption_1(int SolverType, int SolverProcessType, bool Force32BitSolver, string StiffCase) =>
            SetP("Model", "Model", eItemType.Objects, "SolverType", SolverType, "SolverProcessType", SolverProcessType, "Force32BitSolver", Force32BitSolver, "StiffCase", StiffCase);
        int cAnalyze.SetSolverOption_3(int SolverType, int SolverProcessType, int NumberParallelRuns, int ResponseFileSizeMaxMB, int NumberAnalysisThreads, string StiffCase) =>
            SetP("Model", "Model", eItemType.Objects, "SolverType", SolverType, "SolverProcessType", SolverProcessType, "NumberParallelRuns", NumberParallelRuns,
                "ResponseFileSizeMaxMB", ResponseFileSizeMaxMB, "NumberAnalysisThreads", NumberAnalysisThreads, "StiffCase", StiffCase);

        // Design: needs analysis results; marks the design as run.
        int Design(string kind) { if (!HasResults) return 1; M.P["Designed." + kind] = true; return 0; }
        int DesignSection(string frame, string prop, bool last) => !last && Get(PF, prop) == null ? 1 : SetP(Fr, frame, eItemType.Objects, "DesignSection", last ? "" : Get(PF, prop).Name);
        int cDesignSteel.SetDesignSection(string Name, string PropName, bool LastAnalysis) => DesignSection(Name, PropName, LastAnalysis);
        int cDesignSteel.StartDesign() => Design("Steel");
        int cDesignConcrete.SetDesignSection(string Name, string PropName, bool LastAnalysis) => DesignSection(Name, PropName, LastAnalysis);
        int cDesignConcrete.StartDesign() => Design("Concrete");
        int cDesignColdFormed.StartDesign() => Design("ColdFormed");

        // cAnalysisResults: rows for the run cases and the combinations selected for output, all values zero.
        public cAnalysisResultsSetup Setup => this;
        List<string> OutCases() => T(Ca).Where(c => c.B("Out") && c.B("Done")).Concat(HasResults ? T(Co).Where(c => c.B("Out")) : new Rec[0]).Select(c => c.Name).ToList();
        int OutSel(string kind, string name, bool sel) { if (!(Get(kind, name) is Rec r)) return 1; r.P["Out"] = sel; return 0; }
        int cAnalysisResultsSetup.DeselectAllCasesAndCombosForOutput() { foreach (var c in T(Ca).Concat(T(Co))) c.P["Out"] = false; return 0; }
        int cAnalysisResultsSetup.SelectAllSectionCutsForOutput(bool Selected) { foreach (var c in T("SectCut")) c.P["Out"] = Selected; return 0; }
        int cAnalysisResultsSetup.SetCaseSelectedForOutput(string Name, bool Selected) => OutSel(Ca, Name, Selected);
        int cAnalysisResultsSetup.SetComboSelectedForOutput(string Name, bool Selected) => OutSel(Co, Name, Selected);
        int cAnalysisResultsSetup.SetSectionCutSelectedForOutput(string Name, bool Selected) => OutSel("SectCut", Name, Selected);

        // One row per joint of each requested area and per output case.
        int AreaRows(string name, eItemTypeElm it, ref int n, ref string[] obj, ref string[] elm, ref string[] pt, ref string[] lc, ref string[] st, ref double[] sn)
        {
            // Every item type other than GroupElm is treated here as the name of one area object,
            // so SelectionElm does not report the selected objects as the program does. Each
            // object also counts as a single element named after itself, with rows at its own
            // joints, whereas the program reports results for each analysis element that the
            // object is meshed into.
            var areas = it == eItemTypeElm.GroupElm ? T(Ar).Where(r => InGroup(r, name)).ToList() : T(Ar).Where(r => Same(r.Name, name)).ToList();
            if (!HasResults || (it == eItemTypeElm.GroupElm ? !IsGroup(name) : areas.Count == 0)) return 1;
            var rows = (from a in areas from c in OutCases() from p in a.A<string>("@" + Pt) select new[] { a.Name, p, c }).ToList();
            n = rows.Count; obj = rows.Select(x => x[0]).ToArray(); elm = obj.ToArray(); pt = rows.Select(x => x[1]).ToArray(); lc = rows.Select(x => x[2]).ToArray();
            st = rows.Select(x => "").ToArray(); sn = new double[n];
            return 0;
        }
        int cAnalysisResults.AreaForceShell(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] PointElm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] F11, ref double[] F22, ref double[] F12, ref double[] FMax, ref double[] FMin, ref double[] FAngle, ref double[] FVM, ref double[] M11, ref double[] M22, ref double[] M12, ref double[] MMax, ref double[] MMin, ref double[] MAngle, ref double[] V13, ref double[] V23, ref double[] VMax, ref double[] VAngle)
        {
            if (AreaRows(Name, ItemTypeElm, ref NumberResults, ref Obj, ref Elm, ref PointElm, ref LoadCase, ref StepType, ref StepNum) != 0) return 1;
            int n = NumberResults; Func<double[]> z = () => new double[n];
            F11 = z(); F22 = z(); F12 = z(); FMax = z(); FMin = z(); FAngle = z(); FVM = z(); M11 = z(); M22 = z(); M12 = z(); MMax = z(); MMin = z(); MAngle = z(); V13 = z(); V23 = z(); VMax = z(); VAngle = z();
            return 0;
        }
        int cAnalysisResults.AreaStrainShell(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] PointElm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] E11Top, ref double[] E22Top, ref double[] G12Top, ref double[] EMaxTop, ref double[] EMinTop, ref double[] EAngleTop, ref double[] EVMTop, ref double[] E11Bot, ref double[] E22Bot, ref double[] G12Bot, ref double[] EMaxBot, ref double[] EMinBot, ref double[] EAngleBot, ref double[] EVMBot, ref double[] G13Avg, ref double[] G23Avg, ref double[] GMaxAvg, ref double[] GAngleAvg)
        {
            if (AreaRows(Name, ItemTypeElm, ref NumberResults, ref Obj, ref Elm, ref PointElm, ref LoadCase, ref StepType, ref StepNum) != 0) return 1;
            int n = NumberResults; Func<double[]> z = () => new double[n];
            E11Top = z(); E22Top = z(); G12Top = z(); EMaxTop = z(); EMinTop = z(); EAngleTop = z(); EVMTop = z(); E11Bot = z(); E22Bot = z(); G12Bot = z(); EMaxBot = z(); EMinBot = z(); EAngleBot = z(); EVMBot = z();
            G13Avg = z(); G23Avg = z(); GMaxAvg = z(); GAngleAvg = z();
            return 0;
        }
        int cAnalysisResults.AreaStressShell(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] PointElm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] S11Top, ref double[] S22Top, ref double[] S12Top, ref double[] SMaxTop, ref double[] SMinTop, ref double[] SAngleTop, ref double[] SVMTop, ref double[] S11Bot, ref double[] S22Bot, ref double[] S12Bot, ref double[] SMaxBot, ref double[] SMinBot, ref double[] SAngleBot, ref double[] SVMBot, ref double[] S13Avg, ref double[] S23Avg, ref double[] SMaxAvg, ref double[] SAngleAvg)
        {
            if (AreaRows(Name, ItemTypeElm, ref NumberResults, ref Obj, ref Elm, ref PointElm, ref LoadCase, ref StepType, ref StepNum) != 0) return 1;
            int n = NumberResults; Func<double[]> z = () => new double[n];
            S11Top = z(); S22Top = z(); S12Top = z(); SMaxTop = z(); SMinTop = z(); SAngleTop = z(); SVMTop = z(); S11Bot = z(); S22Bot = z(); S12Bot = z(); SMaxBot = z(); SMinBot = z(); SAngleBot = z(); SVMBot = z();
            S13Avg = z(); S23Avg = z(); SMaxAvg = z(); SAngleAvg = z();
            return 0;
        }
        // One row per section cut selected for output (analysis cuts have result type 1, design cuts any other) and per output case.
        int CutRows(bool analysis, ref int n, ref string[] cut, ref string[] lc, ref string[] st, ref double[] sn, ref double[] f1, ref double[] f2, ref double[] f3, ref double[] m1, ref double[] m2, ref double[] m3)
        {
            if (!HasResults) return 1;
            var rows = (from s in T("SectCut") where s.B("Out") && (s.I("Result") == 1) == analysis from c in OutCases() select new[] { s.Name, c }).ToList();
            n = rows.Count; cut = rows.Select(x => x[0]).ToArray(); lc = rows.Select(x => x[1]).ToArray(); st = rows.Select(x => "").ToArray();
            sn = new double[n]; f1 = new double[n]; f2 = new double[n]; f3 = new double[n]; m1 = new double[n]; m2 = new double[n]; m3 = new double[n];
            return 0;
        }
        int cAnalysisResults.SectionCutAnalysis(ref int NumberResults, ref string[] SCut, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] F1, ref double[] F2, ref double[] F3, ref double[] M1, ref double[] M2, ref double[] M3) =>
            CutRows(true, ref NumberResults, ref SCut, ref LoadCase, ref StepType, ref StepNum, ref F1, ref F2, ref F3, ref M1, ref M2, ref M3);
        int cAnalysisResults.SectionCutDesign(ref int NumberResults, ref string[] SCut, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] F1, ref double[] F2, ref double[] F3, ref double[] M1, ref double[] M2, ref double[] M3) =>
            CutRows(false, ref NumberResults, ref SCut, ref LoadCase, ref StepType, ref StepNum, ref F1, ref F2, ref F3, ref M1, ref M2, ref M3);

        // cDatabaseTables: tables set for editing are kept aside until ApplyEditedTables makes them the model's tables.
        int cDatabaseTables.ApplyEditedTables(bool FillImportLog, ref int NumFatalErrors, ref int NumErrorMsgs, ref int NumWarnMsgs, ref int NumInfoMsgs, ref string ImportLog)
        {
            var edits = T("TableEdit").ToList();
            foreach (var e in edits)
            {
                T("TableEdit").Remove(e.Name);
                if (T("Table").Contains(e.Name)) T("Table").Remove(e.Name);
                T("Table").Add(e);
            }
            NumFatalErrors = NumErrorMsgs = NumWarnMsgs = 0; NumInfoMsgs = edits.Count;
            ImportLog = FillImportLog ? string.Join("\n", edits.Select(e => e.Name + ": " + e.I("Records") + " records")) : "";
            return 0;
        }
        int cDatabaseTables.GetTableForEditingArray(string TableKey, string GroupName, ref int TableVersion, ref string[] FieldsKeysIncluded, ref int NumberRecords, ref string[] TableData)
        {
            // GroupName is ignored in this stub, and the whole stored table is returned, whereas
            // the program returns only the records for objects in that group.
            if (!(Get("Table", TableKey) is Rec r)) return 1;
            TableVersion = r.I("Version"); FieldsKeysIncluded = r.A<string>("Fields"); NumberRecords = r.I("Records"); TableData = r.A<string>("Data");
            return 0;
        }
        int cDatabaseTables.SetTableForEditingArray(string TableKey, ref int TableVersion, ref string[] FieldsKeysIncluded, int NumberRecords, ref string[] TableData)
        {
            if (string.IsNullOrEmpty(TableKey) || FieldsKeysIncluded.Length == 0 || TableData.Length != NumberRecords * FieldsKeysIncluded.Length) return 1;
            T("TableEdit").Remove(TableKey);
            Put(Add("TableEdit", TableKey), new object[] { "Version", TableVersion, "Fields", FieldsKeysIncluded, "Records", NumberRecords, "Data", TableData });
            return 0;
        }
    }
}
