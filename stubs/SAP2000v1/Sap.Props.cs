// Stand-in for the analysis program's API (SAP2000v1): materials and frame, area and link properties kept by the in-process program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SAP2000v1
{
    internal sealed partial class Sap : cPropMaterial, cPropFrame, cPropFrameSDShape, cPropArea, cPropLink
    {
        const string PF = "PropFrame";

        // Gravity in the length unit of the present units (weight = mass * g).
        double Gravity()
        {
            string u = GetPresentUnits().ToString();
            return u.Contains("_in_") ? 386.08858 : u.Contains("_ft_") ? 32.17405 : u.Contains("_mm_") ? 9806.65 : u.Contains("_cm_") ? 980.665 : 9.80665;
        }
        Rec Mat(string name, eMatType t) { var r = Get("Mat", name); return r != null && (t == 0 || r.I("Type") == (int)t) ? r : null; }

        // cPropMaterial
        int cPropMaterial.Count(eMatType MatType) => T("Mat").Count(r => MatType == 0 || r.I("Type") == (int)MatType);
        /// <summary>
        /// The Temp argument is ignored here and in every other material call of this stub, which
        /// keeps one set of values per material. SAP2000 keeps material data for each temperature
        /// defined for the material and reads or sets the values at the requested temperature.
        /// </summary>
        int cPropMaterial.GetMPIsotropic(string Name, ref double E, ref double U, ref double A, ref double G, double Temp)
        {
            if (!(Mat(Name, 0) is Rec r) || !r.P.ContainsKey("E")) return 1;
            E = r.D("E"); U = r.D("U"); A = r.D("A"); G = r.D("G");
            return 0;
        }
        int cPropMaterial.GetNameList(ref int NumberNames, ref string[] MyName, eMatType MatType) => Names(T("Mat").Where(r => MatType == 0 || r.I("Type") == (int)MatType), ref NumberNames, ref MyName);
        int cPropMaterial.GetOAluminum(string Name, ref int MyType, ref string Alloy, ref double Fcy, ref double Fty, ref double Ftu, ref double Fsu, ref int SSHysType, double Temp)
        {
            if (!(Mat(Name, eMatType.Aluminum) is Rec r)) return 1;
            MyType = r.I("AlType"); Alloy = r.S("Alloy"); Fcy = r.D("Fcy"); Fty = r.D("Fty"); Ftu = r.D("Ftu"); Fsu = r.D("Fsu"); SSHysType = r.I("SSHysType");
            return 0;
        }
        int cPropMaterial.GetOSteel_1(string Name, ref double Fy, ref double Fu, ref double EFy, ref double EFu, ref int SSType, ref int SSHysType, ref double StrainAtHardening, ref double StrainAtMaxStress, ref double StrainAtRupture, ref double FinalSlope, double Temp)
        {
            if (!(Mat(Name, eMatType.Steel) is Rec r)) return 1;
            Fy = r.D("Fy"); Fu = r.D("Fu"); EFy = r.D("EFy"); EFu = r.D("EFu"); SSType = r.I("SSType"); SSHysType = r.I("SSHysType");
            StrainAtHardening = r.D("StrainAtHardening"); StrainAtMaxStress = r.D("StrainAtMaxStress"); StrainAtRupture = r.D("StrainAtRupture"); FinalSlope = r.D("FinalSlope");
            return 0;
        }
        int cPropMaterial.GetWeightAndMass(string Name, ref double W, ref double M, double Temp)
        {
            if (!(Mat(Name, 0) is Rec r)) return 1;
            W = r.D("W"); M = r.D("Mass");
            return 0;
        }
        int cPropMaterial.SetMaterial(string Name, eMatType MatType, int Color, string Notes, string GUID)
        {
            if (string.IsNullOrEmpty(Name) || !Enum.IsDefined(typeof(eMatType), MatType)) return 1;
            var r = Get("Mat", Name) ?? Add("Mat", Name);
            Put(r, new object[] { "Type", (int)MatType, "Color", Color, "Notes", Notes, "GUID", GUID });
            return 0;
        }
        int cPropMaterial.SetMPIsotropic(string Name, double E, double U, double A, double Temp) =>
            E <= 0 || U <= -1 || U >= 0.5 ? 1 : SetP("Mat", Name, eItemType.Objects, "E", E, "U", U, "A", A, "G", E / (2 * (1 + U)));
        int cPropMaterial.SetWeightAndMass(string Name, int MyOption, double Value, double Temp)
        {
            double g = Gravity();
            return MyOption == 1 ? SetP("Mat", Name, eItemType.Objects, "W", Value, "Mass", Value / g)
                : MyOption == 2 ? SetP("Mat", Name, eItemType.Objects, "W", Value * g, "Mass", Value) : 1;
        }

        // cPropFrame: "Dims" holds the dimensions in the order of the matching Get call.
        Rec FP(string name, params eFramePropType[] t) { var r = Get(PF, name); return r != null && t.Contains((eFramePropType)r.I("Type")) ? r : null; }
        static double[] Dm(Rec r) => r.A<double>("Dims").Concat(new double[16]).ToArray();
        static int Common(Rec r, ref string file, ref string mat, ref int color, ref string notes, ref string guid)
        {
            file = r.S("File"); mat = r.S("@Mat"); color = r.I("Color"); notes = r.S("Notes"); guid = r.S("GUID");
            return 0;
        }
        int NewProp(eFramePropType t, string name, string mat, int color, string notes, string guid, double[] dims, params object[] kv)
        {
            if (string.IsNullOrEmpty(name) || dims.Any(d => d < 0)) return 1;
            var r = Get(PF, name) ?? Add(PF, name);
            r.P.Clear();
            Put(r, new object[] { "Type", (int)t, "@Mat", mat, "Color", color, "Notes", notes, "GUID", guid, "Dims", dims });
            Put(r, kv);
            return 0;
        }
        int Four(eFramePropType t, string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref int Color, ref string Notes, ref string GUID, eFramePropType t2 = 0)
        {
            if (!(FP(Name, t, t2) is Rec r)) return 1;
            var d = Dm(r); T3 = d[0]; T2 = d[1]; Tf = d[2]; Tw = d[3];
            return Common(r, ref FileName, ref MatProp, ref Color, ref Notes, ref GUID);
        }
        int Auto(eMatType m, string Name, ref int NumberItems, ref string[] SectName, ref string AutoStartSection, ref string Notes, ref string GUID)
        {
            if (!(FP(Name, eFramePropType.Auto) is Rec r) || r.I("AutoMat") != (int)m) return 1;
            SectName = r.A<string>("Sections"); NumberItems = SectName.Length; AutoStartSection = r.S("AutoStart"); Notes = r.S("Notes"); GUID = r.S("GUID");
            return 0;
        }

        public cPropFrameSDShape SDShape => this;
        int cPropFrame.ChangeName(string Name, string NewName) => Rename(PF, Name, NewName);
        int cPropFrame.GetAngle(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref int Color, ref string Notes, ref string GUID) =>
            Four(eFramePropType.Angle, Name, ref FileName, ref MatProp, ref T3, ref T2, ref Tf, ref Tw, ref Color, ref Notes, ref GUID, eFramePropType.Cold_L);
        int cPropFrame.GetAutoSelectAluminum(string Name, ref int NumberItems, ref string[] SectName, ref string AutoStartSection, ref string Notes, ref string GUID) => Auto(eMatType.Aluminum, Name, ref NumberItems, ref SectName, ref AutoStartSection, ref Notes, ref GUID);
        int cPropFrame.GetAutoSelectColdFormed(string Name, ref int NumberItems, ref string[] SectName, ref string AutoStartSection, ref string Notes, ref string GUID) => Auto(eMatType.ColdFormed, Name, ref NumberItems, ref SectName, ref AutoStartSection, ref Notes, ref GUID);
        int cPropFrame.GetAutoSelectSteel(string Name, ref int NumberItems, ref string[] SectName, ref string AutoStartSection, ref string Notes, ref string GUID) => Auto(eMatType.Steel, Name, ref NumberItems, ref SectName, ref AutoStartSection, ref Notes, ref GUID);
        int cPropFrame.GetChannel(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref int Color, ref string Notes, ref string GUID) =>
            Four(eFramePropType.Channel, Name, ref FileName, ref MatProp, ref T3, ref T2, ref Tf, ref Tw, ref Color, ref Notes, ref GUID);
        int cPropFrame.GetCircle(string Name, ref string FileName, ref string MatProp, ref double T3, ref int Color, ref string Notes, ref string GUID)
        {
            if (!(FP(Name, eFramePropType.Circle) is Rec r)) return 1;
            T3 = Dm(r)[0];
            return Common(r, ref FileName, ref MatProp, ref Color, ref Notes, ref GUID);
        }
        int cPropFrame.GetColdC(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Thickness, ref double Radius, ref double LipDepth, ref int Color, ref string Notes, ref string GUID)
        {
            if (!(FP(Name, eFramePropType.Cold_C) is Rec r)) return 1;
            var d = Dm(r); T3 = d[0]; T2 = d[1]; Thickness = d[2]; Radius = d[3]; LipDepth = d[4];
            return Common(r, ref FileName, ref MatProp, ref Color, ref Notes, ref GUID);
        }
        int cPropFrame.GetColdZ(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Thickness, ref double Radius, ref double LipDepth, ref double LipAngle, ref int Color, ref string Notes, ref string GUID)
        {
            if (!(FP(Name, eFramePropType.Cold_Z) is Rec r)) return 1;
            var d = Dm(r); T3 = d[0]; T2 = d[1]; Thickness = d[2]; Radius = d[3]; LipDepth = d[4]; LipAngle = d[5];
            return Common(r, ref FileName, ref MatProp, ref Color, ref Notes, ref GUID);
        }
        int cPropFrame.GetDblAngle(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref double Dis, ref int Color, ref string Notes, ref string GUID)
        {
            int e = Four(eFramePropType.DblAngle, Name, ref FileName, ref MatProp, ref T3, ref T2, ref Tf, ref Tw, ref Color, ref Notes, ref GUID);
            if (e == 0) Dis = Dm(Get(PF, Name))[4];
            return e;
        }
        int cPropFrame.GetDblChannel(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref double Dis, ref int Color, ref string Notes, ref string GUID)
        {
            int e = Four(eFramePropType.DbChannel, Name, ref FileName, ref MatProp, ref T3, ref T2, ref Tf, ref Tw, ref Color, ref Notes, ref GUID);
            if (e == 0) Dis = Dm(Get(PF, Name))[4];
            return e;
        }
        int cPropFrame.GetGeneral(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Area, ref double As2, ref double As3, ref double Torsion, ref double I22, ref double I33, ref double S22, ref double S33, ref double Z22, ref double Z33, ref double R22, ref double R33, ref int Color, ref string Notes, ref string GUID)
        {
            if (!(FP(Name, eFramePropType.General) is Rec r)) return 1;
            var d = Dm(r);
            T3 = d[0]; T2 = d[1]; Area = d[2]; As2 = d[3]; As3 = d[4]; Torsion = d[5]; I22 = d[6]; I33 = d[7]; S22 = d[8]; S33 = d[9]; Z22 = d[10]; Z33 = d[11]; R22 = d[12]; R33 = d[13];
            return Common(r, ref FileName, ref MatProp, ref Color, ref Notes, ref GUID);
        }
        int cPropFrame.GetISection(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref double T2b, ref double Tfb, ref int Color, ref string Notes, ref string GUID)
        {
            int e = Four(eFramePropType.I, Name, ref FileName, ref MatProp, ref T3, ref T2, ref Tf, ref Tw, ref Color, ref Notes, ref GUID);
            if (e == 0) { var d = Dm(Get(PF, Name)); T2b = d[4]; Tfb = d[5]; }
            return e;
        }
        int cPropFrame.GetNameList(ref int NumberNames, ref string[] MyName, eFramePropType PropType) => Names(T(PF).Where(r => PropType == 0 || r.I("Type") == (int)PropType), ref NumberNames, ref MyName);
        int cPropFrame.GetNonPrismatic(string Name, ref int NumberItems, ref string[] StartSec, ref string[] EndSec, ref double[] MyLength, ref int[] MyType, ref int[] EI33, ref int[] EI22, ref int Color, ref string Notes, ref string GUID)
        {
            if (!(FP(Name, eFramePropType.Variable) is Rec r)) return 1;
            StartSec = r.A<string>("StartSec"); EndSec = r.A<string>("EndSec"); MyLength = r.A<double>("Length"); MyType = r.A<int>("VarType");
            EI33 = r.A<int>("EI33"); EI22 = r.A<int>("EI22"); NumberItems = StartSec.Length; Color = r.I("Color"); Notes = r.S("Notes"); GUID = r.S("GUID");
            return 0;
        }
        int cPropFrame.GetPipe(string Name, ref string FileName, ref string MatProp, ref double T3, ref double Tw, ref int Color, ref string Notes, ref string GUID)
        {
            if (!(FP(Name, eFramePropType.Pipe) is Rec r)) return 1;
            var d = Dm(r); T3 = d[0]; Tw = d[1];
            return Common(r, ref FileName, ref MatProp, ref Color, ref Notes, ref GUID);
        }
        int cPropFrame.GetRectangle(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref int Color, ref string Notes, ref string GUID)
        {
            if (!(FP(Name, eFramePropType.Rectangular) is Rec r)) return 1;
            var d = Dm(r); T3 = d[0]; T2 = d[1];
            return Common(r, ref FileName, ref MatProp, ref Color, ref Notes, ref GUID);
        }
        int cPropFrame.GetSDSection(string Name, ref string MatProp, ref int NumberItems, ref string[] ShapeName, ref int[] MyType, ref int DesignType, ref int Color, ref string Notes, ref string GUID)
        {
            if (!(FP(Name, eFramePropType.SD) is Rec r)) return 1;
            MatProp = r.S("@Mat"); ShapeName = r.A<string>("Shapes"); MyType = r.A<int>("ShapeTypes"); NumberItems = ShapeName.Length;
            DesignType = r.I("DesignType"); Color = r.I("Color"); Notes = r.S("Notes"); GUID = r.S("GUID");
            return 0;
        }
        /// <summary>
        /// SAP2000 computes section properties for every frame property type. This stub builds them
        /// from rectangles and circles in Section, and it returns all zeros for the types Section
        /// does not list, such as section designer, nonprismatic, auto select, Cold_Z and hybrid U
        /// sections.
        /// </summary>
        int cPropFrame.GetSectProps(string Name, ref double Area, ref double As2, ref double As3, ref double Torsion, ref double I22, ref double I33, ref double S22, ref double S33, ref double Z22, ref double Z33, ref double R22, ref double R33)
        {
            if (!(Get(PF, Name) is Rec r)) return 1;
            var p = Section(r);
            Area = p[0]; As2 = p[1]; As3 = p[2]; Torsion = p[3]; I22 = p[4]; I33 = p[5]; S22 = p[6]; S33 = p[7]; Z22 = p[8]; Z33 = p[9]; R22 = p[10]; R33 = p[11];
            return 0;
        }
        int cPropFrame.GetTee(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref int Color, ref string Notes, ref string GUID) =>
            Four(eFramePropType.T, Name, ref FileName, ref MatProp, ref T3, ref T2, ref Tf, ref Tw, ref Color, ref Notes, ref GUID);
        int cPropFrame.GetTube(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref int Color, ref string Notes, ref string GUID) =>
            Four(eFramePropType.Box, Name, ref FileName, ref MatProp, ref T3, ref T2, ref Tf, ref Tw, ref Color, ref Notes, ref GUID);

        // Imports the named frame property from a file in this program's own text form (see cFile.Save).
        int cPropFrame.ImportProp(string Name, string MatProp, string FileName, string PropName, int Color, string Notes, string GUID)
        {
            Dictionary<string, Table> d;
            // SAP2000 looks PropName up in a section property file of the kind supplied with the
            // program. This stub only accepts a file in the program's own saved text form and
            // returns 1 when the file is missing or cannot be read.
            try { d = System.IO.File.Exists(FileName) ? Read(System.IO.File.ReadAllLines(FileName)) : null; } catch (Exception) { d = null; }
            if (d == null || !d.TryGetValue(PF, out var t) || !(t.Find(PropName) is Rec src) || string.IsNullOrEmpty(Name)) return 1;
            var r = Get(PF, Name) ?? Add(PF, Name);
            r.P.Clear();
            foreach (var kv in src.P) r.P[kv.Key] = kv.Value;
            Put(r, new object[] { "@Mat", MatProp, "File", FileName, "Color", Color, "Notes", Notes, "GUID", GUID });
            return 0;
        }
        int cPropFrame.SetColdC(string Name, string MatProp, double T3, double T2, double Thickness, double Radius, double LipDepth, int Color, string Notes, string GUID) =>
            NewProp(eFramePropType.Cold_C, Name, MatProp, Color, Notes, GUID, new[] { T3, T2, Thickness, Radius, LipDepth });
        int cPropFrame.SetDblChannel(string Name, string MatProp, double T3, double T2, double Tf, double Tw, double Dis, int Color, string Notes, string GUID) =>
            NewProp(eFramePropType.DbChannel, Name, MatProp, Color, Notes, GUID, new[] { T3, T2, Tf, Tw, Dis });
        int cPropFrame.SetHybridISection(string Name, string MatPropTopFlange, string MatPropWeb, string MatPropBotFlange, double T3, double T2, double Tf, double Tw, double T2b, double Tfb, int Color, string Notes, string GUID) =>
            NewProp(eFramePropType.HybridI, Name, MatPropTopFlange, Color, Notes, GUID, new[] { T3, T2, Tf, Tw, T2b, Tfb }, "MatWeb", MatPropWeb, "MatBot", MatPropBotFlange);
        int cPropFrame.SetHybridUSection(string Name, string MatPropWeb, string MatPropTopFlange, string MatPropBotFlange, ref double[] T, int Color, string Notes, string GUID) =>
            T.Length != 8 ? 1 : NewProp(eFramePropType.HybridU, Name, MatPropWeb, Color, Notes, GUID, T, "MatTop", MatPropTopFlange, "MatBot", MatPropBotFlange);
        int cPropFrame.SetModifiers(string Name, ref double[] Value) => Value.Length != 8 ? 1 : SetP(PF, Name, eItemType.Objects, "Modifiers", Value);
        int cPropFrame.SetNotionalSize(string Name, string SizeType, double Value) => SetP(PF, Name, eItemType.Objects, "NotionalType", SizeType, "NotionalValue", Value);
        int cPropFrame.SetRebarBeam(string Name, string MatPropLong, string MatPropConfine, double CoverTop, double CoverBot, double TopLeftArea, double TopRightArea, double BotLeftArea, double BotRightArea) =>
            Mat(MatPropLong, 0) == null || Mat(MatPropConfine, 0) == null ? 1
            : SetP(PF, Name, eItemType.Objects, "RebarKind", "Beam", "RebarMats", new[] { MatPropLong, MatPropConfine }, "RebarBeam", new[] { CoverTop, CoverBot, TopLeftArea, TopRightArea, BotLeftArea, BotRightArea });
        int cPropFrame.SetRebarColumn(string Name, string MatPropLong, string MatPropConfine, int Pattern, int ConfineType, double Cover, int NumberCBars, int NumberR3Bars, int NumberR2Bars, string RebarSize, string TieSize, double TieSpacingLongit, int Number2DirTieBars, int Number3DirTieBars, bool ToBeDesigned) =>
            Mat(MatPropLong, 0) == null || Mat(MatPropConfine, 0) == null || Pattern < 1 || Pattern > 2 || ConfineType < 1 || ConfineType > 2 ? 1
            : SetP(PF, Name, eItemType.Objects, "RebarKind", "Column", "RebarMats", new[] { MatPropLong, MatPropConfine }, "RebarSizes", new[] { RebarSize, TieSize },
                "RebarColumn", new[] { Pattern, ConfineType, NumberCBars, NumberR3Bars, NumberR2Bars, Number2DirTieBars, Number3DirTieBars }, "RebarCover", new[] { Cover, TieSpacingLongit }, "RebarDesigned", ToBeDesigned);

        // cPropFrameSDShape: shapes of a section designer section are kept as "Shape.<name>.<key>".
        Rec Shape(string name, string shape, eSDShapeType t) => FP(name, eFramePropType.SD) is Rec r && r.I("Shape." + shape + ".Type") == (int)t ? r : null;
        int cPropFrameSDShape.GetPlate(string Name, string ShapeName, ref string MatProp, ref int Color, ref double XCenter, ref double YCenter, ref double Thickness, ref double W, ref double Rotation)
        {
            if (!(Shape(Name, ShapeName, eSDShapeType.Plate) is Rec r)) return 1;
            string k = "Shape." + ShapeName + "."; var d = r.A<double>(k + "Dims").Concat(new double[5]).ToArray();
            MatProp = r.S(k + "Mat"); Color = r.I(k + "Color"); XCenter = d[0]; YCenter = d[1]; Thickness = d[2]; W = d[3]; Rotation = d[4];
            return 0;
        }
        int cPropFrameSDShape.GetSolidRect(string Name, string ShapeName, ref string MatProp, ref string PSSOverwrite, ref int Color, ref double XCenter, ref double YCenter, ref double H, ref double W, ref double Rotation, ref bool Reinf, ref string MatRebar)
        {
            if (!(Shape(Name, ShapeName, eSDShapeType.SolidRect) is Rec r)) return 1;
            string k = "Shape." + ShapeName + "."; var d = r.A<double>(k + "Dims").Concat(new double[5]).ToArray();
            MatProp = r.S(k + "Mat"); PSSOverwrite = r.S(k + "SSOverwrite"); Color = r.I(k + "Color"); XCenter = d[0]; YCenter = d[1]; H = d[2]; W = d[3]; Rotation = d[4];
            Reinf = r.B(k + "Reinf"); MatRebar = r.S(k + "MatRebar");
            return 0;
        }

        // cPropArea / cPropLink
        int cPropArea.GetNameList(ref int NumberNames, ref string[] MyName, int PropType) => Names(T("PropArea").Where(r => PropType == 0 || r.I("Type") == PropType), ref NumberNames, ref MyName);
        int cPropArea.GetPlane(string Name, ref int MyType, ref string MatProp, ref double MatAng, ref double Thickness, ref bool Incompatible, ref int Color, ref string Notes, ref string GUID)
        {
            if (!(Get("PropArea", Name) is Rec r) || r.I("Type") != 2) return 1;
            MyType = r.I("PlaneType"); MatProp = r.S("@Mat"); MatAng = r.D("MatAng"); Thickness = r.D("Thickness"); Incompatible = r.B("Incompatible");
            Color = r.I("Color"); Notes = r.S("Notes"); GUID = r.S("GUID");
            return 0;
        }
        int cPropArea.GetShell_1(string Name, ref int ShellType, ref bool IncludeDrillingDOF, ref string MatProp, ref double MatAng, ref double Thickness, ref double Bending, ref int Color, ref string Notes, ref string GUID)
        {
            if (!(Get("PropArea", Name) is Rec r) || r.I("Type") != 1) return 1;
            ShellType = r.I("ShellType"); IncludeDrillingDOF = r.B("Drilling"); MatProp = r.S("@Mat"); MatAng = r.D("MatAng"); Thickness = r.D("Thickness");
            Bending = r.D("Bending"); Color = r.I("Color"); Notes = r.S("Notes"); GUID = r.S("GUID");
            return 0;
        }
        int cPropLink.GetNameList(ref int NumberNames, ref string[] MyName, eLinkPropType PropType) => Names(T("PropLink").Where(r => PropType == 0 || r.I("Type") == (int)PropType), ref NumberNames, ref MyName);

        // Section properties {A, As2, As3, J, I22, I33, S22, S33, Z22, Z33, r22, r33} from the stored shape.
        // Local 2 runs along the depth t3 and local 3 along the width t2.
        static double[] Section(Rec r)
        {
            var d = Dm(r);
            double t3 = d[0], t2 = d[1], tf = d[2], tw = d[3];
            switch ((eFramePropType)r.I("Type"))
            {
                case eFramePropType.General: return d.Skip(2).Take(12).ToArray();
                case eFramePropType.Circle: return Round(t3, 0);
                case eFramePropType.Pipe: return Round(t3, t2);
                case eFramePropType.Rectangular:
                    double a = Math.Max(t3, t2), b = Math.Min(t3, t2);
                    return Rects(a * b * b * b * (1 / 3.0 - 0.21 * b / a * (1 - Math.Pow(b / a, 4) / 12)), 5 / 6.0, new[] { -t2 / 2, t2 / 2, -t3 / 2, t3 / 2 });
                case eFramePropType.Box:
                    double bm = t2 - tw, hm = t3 - tf;
                    return Rects(2 * tf * tw * bm * bm * hm * hm / (bm * tw + hm * tf), 1, new[] { -t2 / 2, t2 / 2, t3 / 2 - tf, t3 / 2 }, new[] { -t2 / 2, t2 / 2, -t3 / 2, tf - t3 / 2 },
                        new[] { -t2 / 2, tw - t2 / 2, tf - t3 / 2, t3 / 2 - tf }, new[] { t2 / 2 - tw, t2 / 2, tf - t3 / 2, t3 / 2 - tf });
                case eFramePropType.I: case eFramePropType.HybridI:
                    return Rects(-1, 1, new[] { -t2 / 2, t2 / 2, t3 - tf, t3 }, new[] { -d[4] / 2, d[4] / 2, 0, d[5] }, new[] { -tw / 2, tw / 2, d[5], t3 - tf });
                case eFramePropType.Channel:
                    return Rects(-1, 1, new[] { 0, t2, t3 - tf, t3 }, new[] { 0, t2, 0, tf }, new[] { 0, tw, tf, t3 - tf });
                case eFramePropType.DbChannel:
                    double s = d[4] / 2;
                    return Rects(-1, 1, new[] { s, s + t2, t3 - tf, t3 }, new[] { s, s + t2, 0, tf }, new[] { s, s + tw, tf, t3 - tf },
                        new[] { -s - t2, -s, t3 - tf, t3 }, new[] { -s - t2, -s, 0, tf }, new[] { -s - tw, -s, tf, t3 - tf });
                case eFramePropType.T: return Rects(-1, 1, new[] { -t2 / 2, t2 / 2, t3 - tf, t3 }, new[] { -tw / 2, tw / 2, 0, t3 - tf });
                case eFramePropType.Angle: case eFramePropType.Cold_L: return Rects(-1, 1, new[] { 0, t2, 0, tf }, new[] { 0, tw, tf, t3 });
                case eFramePropType.Cold_C:
                    double t = tf, lip = d[4];
                    return Rects(-1, 1, new[] { 0, t, 0, t3 }, new[] { t, t2, 0, t }, new[] { t, t2, t3 - t, t3 }, new[] { t2 - t, t2, t, lip }, new[] { t2 - t, t2, t3 - lip, t3 - t });
                default: return new double[12];
            }
        }
        static double[] Round(double d, double t)
        {
            double di = t > 0 ? d - 2 * t : 0, a = Math.PI * (d * d - di * di) / 4, i = Math.PI * (Math.Pow(d, 4) - Math.Pow(di, 4)) / 64;
            double s = d > 0 ? 2 * i / d : 0, z = (d * d * d - di * di * di) / 6, rg = a > 0 ? Math.Sqrt(i / a) : 0, sh = t > 0 ? a / 2 : 0.9 * a;
            return new[] { a, sh, sh, 2 * i, i, i, s, s, z, z, rg, rg };
        }
        // Rectangles {x0, x1, y0, y1} (x along local 3, y along local 2); j < 0 takes the open-section torsion sum; shear areas take
        // the upright parts for As2 and the flat parts for As3 (or factor * A each when factor < 1).
        static double[] Rects(double j, double factor, params double[][] rs)
        {
            rs = rs.Where(q => q[1] > q[0] && q[3] > q[2]).ToArray();
            Func<double[], double> ar = q => (q[1] - q[0]) * (q[3] - q[2]);
            double a = rs.Sum(ar);
            if (a <= 0) return new double[12];
            double xc = rs.Sum(q => ar(q) * (q[0] + q[1]) / 2) / a, yc = rs.Sum(q => ar(q) * (q[2] + q[3]) / 2) / a;
            double i33 = rs.Sum(q => ar(q) * (Math.Pow(q[3] - q[2], 2) / 12 + Math.Pow((q[2] + q[3]) / 2 - yc, 2)));
            double i22 = rs.Sum(q => ar(q) * (Math.Pow(q[1] - q[0], 2) / 12 + Math.Pow((q[0] + q[1]) / 2 - xc, 2)));
            double s33 = i33 / rs.Max(q => Math.Max(Math.Abs(q[3] - yc), Math.Abs(q[2] - yc)));
            double s22 = i22 / rs.Max(q => Math.Max(Math.Abs(q[1] - xc), Math.Abs(q[0] - xc)));
            if (j < 0) j = rs.Sum(q => { double l = Math.Max(q[1] - q[0], q[3] - q[2]), t = Math.Min(q[1] - q[0], q[3] - q[2]); return l * t * t * t / 3; });
            double as2 = factor < 1 ? factor * a : rs.Where(q => q[3] - q[2] >= q[1] - q[0]).Sum(ar), as3 = factor < 1 ? factor * a : rs.Where(q => q[3] - q[2] < q[1] - q[0]).Sum(ar);
            return new[] { a, as2, as3, j, i22, i33, s22, s33, Plastic(rs, 0, 1), Plastic(rs, 2, 3), Math.Sqrt(i22 / a), Math.Sqrt(i33 / a) };
        }
        // Plastic modulus about the axis that halves the area, along coordinate pair (lo, hi) of each rectangle.
        static double Plastic(double[][] rs, int lo, int hi)
        {
            Func<double, double> below = c => rs.Sum(q => Width(q, lo) * Math.Max(0, Math.Min(q[hi], c) - q[lo]));
            double a = rs.Sum(q => Width(q, lo) * (q[hi] - q[lo])), min = rs.Min(q => q[lo]), max = rs.Max(q => q[hi]);
            for (int k = 0; k < 60; k++) { double m = (min + max) / 2; if (below(m) < a / 2) min = m; else max = m; }
            double p = (min + max) / 2;
            return rs.Sum(q =>
            {
                double b0 = Math.Min(q[lo], p), b1 = Math.Min(q[hi], p), a0 = Math.Max(q[lo], p), a1 = Math.Max(q[hi], p);
                return Width(q, lo) * ((p - b0) * (p - b0) - (p - b1) * (p - b1) + (a1 - p) * (a1 - p) - (a0 - p) * (a0 - p)) / 2;
            });
        }
        static double Width(double[] q, int lo) => lo == 0 ? q[3] - q[2] : q[1] - q[0];
    }
}
