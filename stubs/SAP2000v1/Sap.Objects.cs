// Stand-in for the analysis program's API (SAP2000v1): points, frames, cables, tendons, areas, solids and links kept by the in-process program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SAP2000v1
{
    internal sealed partial class Sap : cPointObj, cFrameObj, cCableObj, cTendonObj, cAreaObj, cSolidObj, cLinkObj, cEditPoint, cEditFrame, cEditArea, cSelect, cView, cCoordSys, cFile
    {
        static void Put(Rec r, object[] kv) { for (int i = 0; i < kv.Length; i += 2) r.P[(string)kv[i]] = kv[i + 1] is Array a ? a.Clone() : kv[i + 1] ?? ""; }
        int SetP(string kind, string name, eItemType it, params object[] kv) => Set(kind, name, it, r => Put(r, kv));

        // Adds an object between existing points; 1 when a point is missing.
        int AddObj(string kind, string[] pts, ref string name, string prop, string userName, params object[] kv)
        {
            if (pts.Any(p => Get(Pt, p) == null)) return 1;
            var r = Add(kind, userName);
            Put(r, new object[] { "@" + Pt, pts.Select(p => Get(Pt, p).Name).ToArray(), "@Prop" + kind, prop });
            Put(r, kv);
            name = r.Name;
            return 0;
        }
        int Points(string kind, string name, ref string p1, ref string p2)
        {
            if (!(Get(kind, name) is Rec r)) return 1;
            var p = r.A<string>("@" + Pt);
            p1 = p.ElementAtOrDefault(0) ?? ""; p2 = p.ElementAtOrDefault(1) ?? "";
            return 0;
        }
        int Str(string kind, string name, string key, ref string v) { if (!(Get(kind, name) is Rec r)) return 1; v = r.S(key); return 0; }
        int GroupAssign(string kind, string name, string group, bool remove, eItemType it)
        {
            if (string.IsNullOrEmpty(group)) return 1;
            if (!remove && !IsGroup(group)) Add(Gr, group);
            return Set(kind, name, it, r =>
            {
                var g = r.A<string>("Groups").Where(x => !Same(x, group));
                r.P["Groups"] = (remove ? g : g.Concat(new[] { T(Gr).Find(group).Name })).ToArray();
            });
        }
        int LocalAxes(string kind, string name, ref double ang, ref bool adv)
        {
            if (!(Get(kind, name) is Rec r)) return 1;
            ang = r.D("Ang"); adv = r.B("AdvActive");
            return 0;
        }
        int LocalAdv(string kind, string name, eItemType it, bool active, int axOpt, string axCSys, int[] axDir, string[] axPt, double[] axVect, int plane2, int plOpt, string plCSys, int[] plDir, string[] plPt, double[] plVect) =>
            SetP(kind, name, it, "AdvActive", active, "AdvAxVectOpt", axOpt, "AdvAxCSys", axCSys, "AdvAxDir", axDir, "AdvAxPt", axPt, "AdvAxVect", axVect,
                "AdvPlane2", plane2, "AdvPlVectOpt", plOpt, "AdvPlCSys", plCSys, "AdvPlDir", plDir, "AdvPlPt", plPt, "AdvPlVect", plVect);
        int Spring(string kind, string name, eItemType it, bool replace, object[] kv) =>
            Set(kind, name, it, r => { var l = replace ? new List<string>() : r.A<string>("Springs").ToList(); l.Add(string.Join("|", kv.Select(Fmt))); r.P["Springs"] = l.ToArray(); });

        // cPointObj
        int cPointObj.AddCartesian(double X, double Y, double Z, ref string Name, string UserName, string CSys, bool MergeOff, int MergeNumber)
        {
            // X, Y and Z are stored as given and CSys is ignored in this stub, unlike SAP2000,
            // which reads the coordinates in the named coordinate system.
            var m = MergeOff ? null : T(Pt).FirstOrDefault(p => p.I("Merge") == MergeNumber && Math.Abs(p.D("X") - X) < 1e-6 && Math.Abs(p.D("Y") - Y) < 1e-6 && Math.Abs(p.D("Z") - Z) < 1e-6);
            if (m == null) Put(m = Add(Pt, UserName), new object[] { "X", X, "Y", Y, "Z", Z, "Merge", MergeNumber });
            Name = m.Name;
            return 0;
        }
        int cPointObj.ChangeName(string Name, string NewName) => Rename(Pt, Name, NewName);
        int cPointObj.DeleteLoadForce(string Name, string LoadPat, eItemType ItemType) => DeleteLoads("LoadPointForce", Pt, Name, LoadPat, ItemType);
        int cPointObj.DeleteRestraint(string Name, eItemType ItemType) => Set(Pt, Name, ItemType, r => r.P.Remove("Restraint"));
        int cPointObj.DeleteSpecialPoint(string Name, eItemType ItemType)
        {
            var l = Items(Pt, Name, ItemType);
            if (ItemType == eItemType.Objects && l.Count == 0) return 1;
            foreach (var p in l) if (CommonTo(p.Name) == 0) T(Pt).Remove(p.Name);
            return 0;
        }
        int CommonTo(string p) => ObjKinds.Skip(2).SelectMany(k => T(k)).Count(o => o.A<string>("@" + Pt).Any(x => Same(x, p)));
        int cPointObj.GetCommonTo(string Name, ref int CommonTo) { if (Get(Pt, Name) == null) return 1; CommonTo = this.CommonTo(Name); return 0; }
        int cPointObj.GetCoordCartesian(string Name, ref double X, ref double Y, ref double Z, string CSys)
        {
            if (!(Get(Pt, Name) is Rec r)) return 1;
            // CSys is ignored here, so the stored values come back unchanged whatever system is
            // asked for; SAP2000 reports the coordinates in the named coordinate system.
            X = r.D("X"); Y = r.D("Y"); Z = r.D("Z");
            return 0;
        }
        int cPointObj.GetLoadForce(string Name, ref int NumberItems, ref string[] PointName, ref string[] LoadPat, ref int[] LCStep, ref string[] CSys, ref double[] F1, ref double[] F2, ref double[] F3, ref double[] M1, ref double[] M2, ref double[] M3, eItemType ItemType)
        {
            if (ItemType == eItemType.Group && !IsGroup(Name)) return 1;
            var l = Loads("LoadPointForce", Pt, Name, ItemType);
            NumberItems = l.Count; PointName = l.Select(x => x.S("@" + Pt)).ToArray(); LoadPat = l.Select(x => x.S("@Pattern")).ToArray();
            LCStep = l.Select(x => x.I("LCStep")).ToArray(); CSys = l.Select(x => x.S("CSys")).ToArray();
            F1 = l.Select(x => x.D("F1")).ToArray(); F2 = l.Select(x => x.D("F2")).ToArray(); F3 = l.Select(x => x.D("F3")).ToArray();
            M1 = l.Select(x => x.D("M1")).ToArray(); M2 = l.Select(x => x.D("M2")).ToArray(); M3 = l.Select(x => x.D("M3")).ToArray();
            return 0;
        }
        int cPointObj.GetMergeNumber(string Name, ref int MergeNumber) { if (!(Get(Pt, Name) is Rec r)) return 1; MergeNumber = r.I("Merge"); return 0; }
        int cPointObj.GetNameList(ref int NumberNames, ref string[] MyName) => Names(Pt, ref NumberNames, ref MyName);
        int cPointObj.GetRestraint(string Name, ref bool[] Value) { if (!(Get(Pt, Name) is Rec r)) return 1; Value = r.G("Restraint", new bool[6]); return 0; }
        int cPointObj.GetSpecialPoint(string Name, ref bool SpecialPoint) { if (!(Get(Pt, Name) is Rec r)) return 1; SpecialPoint = r.B("Special"); return 0; }
        int cPointObj.GetSpring(string Name, ref double[] K) { if (!(Get(Pt, Name) is Rec r)) return 1; K = r.G("Spring", new double[6]); return 0; }
        int cPointObj.SetConstraint(string Name, ref string ConstraintName, eItemType ItemType, bool Replace)
        {
            var c = T("Constraint").Find(ConstraintName);
            if (c == null) return 1;
            return Set(Pt, Name, ItemType, r => r.P["@Constraint"] = (Replace ? new string[0] : r.A<string>("@Constraint").Where(x => !Same(x, c.Name))).Concat(new[] { c.Name }).ToArray());
        }
        /// <summary>
        /// A blank GUID is stored as blank in this stub, as it is by the frame and tendon SetGUID
        /// calls below, unlike SAP2000, which creates a new GUID for the object when the argument
        /// is blank.
        /// </summary>
        int cPointObj.SetGUID(string Name, string GUID) => SetP(Pt, Name, eItemType.Objects, "GUID", GUID);
        int cPointObj.SetLocalAxesAdvanced(string Name, bool Active, int AxVectOpt, string AxCSys, ref int[] AxDir, ref string[] AxPt, ref double[] AxVect, int Plane2, int PlVectOpt, string PlCSys, ref int[] PlDir, ref string[] PlPt, ref double[] PlVect, eItemType ItemType) =>
            LocalAdv(Pt, Name, ItemType, Active, AxVectOpt, AxCSys, AxDir, AxPt, AxVect, Plane2, PlVectOpt, PlCSys, PlDir, PlPt, PlVect);
        int cPointObj.SetMass(string Name, ref double[] M, eItemType ItemType, bool IsLocalCSys, bool Replace)
        {
            var m = M;
            // IsLocalCSys is ignored, so the masses are kept exactly as given; SAP2000 takes them
            // in the point's local axes when it is true and in global axes otherwise.
            return Set(Pt, Name, ItemType, r => r.P["Mass"] = Replace ? (double[])m.Clone() : r.G("Mass", new double[m.Length]).Zip(m, (a, b) => a + b).ToArray());
        }
        int cPointObj.SetMergeNumber(string Name, int MergeNumber, eItemType ItemType) => SetP(Pt, Name, ItemType, "Merge", MergeNumber);
        int cPointObj.SetPatternByXYZ(string Name, string PatternName, double A, double B, double C, double D, eItemType ItemType, int Restriction, bool Replace)
        {
            var p = T("JointPattern").Find(PatternName);
            if (p == null) return 1;
            return Set(Pt, Name, ItemType, r =>
            {
                double v = A * r.D("X") + B * r.D("Y") + C * r.D("Z") + D;
                if (Restriction == 1 && v < 0 || Restriction == 2 && v > 0) v = 0;
                r.P["Pattern." + p.Name] = Replace ? v : r.D("Pattern." + p.Name) + v;
            });
        }
        int cPointObj.SetRestraint(string Name, ref bool[] Value, eItemType ItemType) => SetP(Pt, Name, ItemType, "Restraint", Value);
        int cPointObj.SetSpecialPoint(string Name, bool SpecialPoint, eItemType ItemType) => SetP(Pt, Name, ItemType, "Special", SpecialPoint);
        int cPointObj.SetSpring(string Name, ref double[] K, eItemType ItemType, bool IsLocalCSys, bool Replace)
        {
            var k = K;
            return Set(Pt, Name, ItemType, r => { r.P["Spring"] = Replace ? (double[])k.Clone() : r.G("Spring", new double[k.Length]).Zip(k, (a, b) => a + b).ToArray(); r.P["SpringLocal"] = IsLocalCSys; });
        }

        // cFrameObj
        int cFrameObj.AddByPoint(string Point1, string Point2, ref string Name, string PropName, string UserName) => AddObj(Fr, new[] { Point1, Point2 }, ref Name, PropName, UserName);
        int cFrameObj.ChangeName(string Name, string NewName) => Rename(Fr, Name, NewName);
        int cFrameObj.Delete(string Name, eItemType ItemType) => Delete(Fr, Name, ItemType);
        int cFrameObj.DeleteLoadDistributed(string Name, string LoadPat, eItemType ItemType) => DeleteLoads("LoadFrameDistributed", Fr, Name, LoadPat, ItemType);
        int cFrameObj.DeleteLoadPoint(string Name, string LoadPat, eItemType ItemType) => DeleteLoads("LoadFramePoint", Fr, Name, LoadPat, ItemType);
        int cFrameObj.GetGUID(string Name, ref string GUID) => Str(Fr, Name, "GUID", ref GUID);
        int cFrameObj.GetInsertionPoint(string Name, ref int CardinalPoint, ref bool Mirror2, ref bool StiffTransform, ref double[] Offset1, ref double[] Offset2, ref string CSys)
        {
            if (!(Get(Fr, Name) is Rec r)) return 1;
            CardinalPoint = r.G("Cardinal", 10); Mirror2 = r.B("Mirror2"); StiffTransform = r.B("StiffTransform");
            Offset1 = r.G("Offset1", new double[3]); Offset2 = r.G("Offset2", new double[3]); CSys = r.G("InsCSys", "Local");
            return 0;
        }
        int cFrameObj.GetLoadDistributed(string Name, ref int NumberItems, ref string[] FrameName, ref string[] LoadPat, ref int[] MyType, ref string[] CSys, ref int[] Dir, ref double[] RD1, ref double[] RD2, ref double[] Dist1, ref double[] Dist2, ref double[] Val1, ref double[] Val2, eItemType ItemType)
        {
            if (ItemType == eItemType.Group && !IsGroup(Name)) return 1;
            var l = Loads("LoadFrameDistributed", Fr, Name, ItemType);
            NumberItems = l.Count; FrameName = l.Select(x => x.S("@" + Fr)).ToArray(); LoadPat = l.Select(x => x.S("@Pattern")).ToArray();
            MyType = l.Select(x => x.I("MyType")).ToArray(); CSys = l.Select(x => x.S("CSys")).ToArray(); Dir = l.Select(x => x.I("Dir")).ToArray();
            RD1 = l.Select(x => x.D("RD1")).ToArray(); RD2 = l.Select(x => x.D("RD2")).ToArray(); Dist1 = l.Select(x => x.D("Dist1")).ToArray();
            Dist2 = l.Select(x => x.D("Dist2")).ToArray(); Val1 = l.Select(x => x.D("Val1")).ToArray(); Val2 = l.Select(x => x.D("Val2")).ToArray();
            return 0;
        }
        int cFrameObj.GetLoadPoint(string Name, ref int NumberItems, ref string[] FrameName, ref string[] LoadPat, ref int[] MyType, ref string[] CSys, ref int[] Dir, ref double[] RelDist, ref double[] Dist, ref double[] Val, eItemType ItemType)
        {
            if (ItemType == eItemType.Group && !IsGroup(Name)) return 1;
            var l = Loads("LoadFramePoint", Fr, Name, ItemType);
            NumberItems = l.Count; FrameName = l.Select(x => x.S("@" + Fr)).ToArray(); LoadPat = l.Select(x => x.S("@Pattern")).ToArray();
            MyType = l.Select(x => x.I("MyType")).ToArray(); CSys = l.Select(x => x.S("CSys")).ToArray(); Dir = l.Select(x => x.I("Dir")).ToArray();
            RelDist = l.Select(x => x.D("RelDist")).ToArray(); Dist = l.Select(x => x.D("Dist")).ToArray(); Val = l.Select(x => x.D("Val")).ToArray();
            return 0;
        }
        int cFrameObj.GetLoadTemperature(string Name, ref int NumberItems, ref string[] FrameName, ref string[] LoadPat, ref int[] MyType, ref double[] Val, ref string[] PatternName, eItemType ItemType)
        {
            if (ItemType == eItemType.Group && !IsGroup(Name)) return 1;
            var l = Loads("LoadFrameTemperature", Fr, Name, ItemType);
            NumberItems = l.Count; FrameName = l.Select(x => x.S("@" + Fr)).ToArray(); LoadPat = l.Select(x => x.S("@Pattern")).ToArray();
            MyType = l.Select(x => x.I("MyType")).ToArray(); Val = l.Select(x => x.D("Val")).ToArray(); PatternName = l.Select(x => x.S("@JointPattern")).ToArray();
            return 0;
        }
        int cFrameObj.GetLocalAxes(string Name, ref double Ang, ref bool Advanced) => LocalAxes(Fr, Name, ref Ang, ref Advanced);
        int cFrameObj.GetLocalAxesAdvanced(string Name, ref bool Active, ref int Plane2, ref int PlVectOpt, ref string PlCSys, ref int[] PlDir, ref string[] PlPt, ref double[] PlVect)
        {
            if (!(Get(Fr, Name) is Rec r)) return 1;
            Active = r.B("AdvActive"); Plane2 = r.I("AdvPlane2"); PlVectOpt = r.I("AdvPlVectOpt"); PlCSys = r.S("AdvPlCSys");
            PlDir = r.G("AdvPlDir", new int[2]); PlPt = r.G("AdvPlPt", new[] { "", "" }); PlVect = r.G("AdvPlVect", new double[3]);
            return 0;
        }
        int cFrameObj.GetModifiers(string Name, ref double[] Value) { if (!(Get(Fr, Name) is Rec r)) return 1; Value = r.G("Modifiers", Enumerable.Repeat(1.0, 8).ToArray()); return 0; }
        int cFrameObj.GetNameList(ref int NumberNames, ref string[] MyName) => Names(Fr, ref NumberNames, ref MyName);
        int cFrameObj.GetPoints(string Name, ref string Point1, ref string Point2) => Points(Fr, Name, ref Point1, ref Point2);
        int cFrameObj.GetReleases(string Name, ref bool[] II, ref bool[] JJ, ref double[] StartValue, ref double[] EndValue)
        {
            if (!(Get(Fr, Name) is Rec r)) return 1;
            II = r.G("RelI", new bool[6]); JJ = r.G("RelJ", new bool[6]); StartValue = r.G("StiffI", new double[6]); EndValue = r.G("StiffJ", new double[6]);
            return 0;
        }
        int cFrameObj.GetSection(string Name, ref string PropName, ref string SAuto)
        {
            if (!(Get(Fr, Name) is Rec r)) return 1;
            PropName = r.S("@PropFrame"); SAuto = Get("PropFrame", PropName)?.I("Type") == (int)eFramePropType.Auto ? PropName : "";
            return 0;
        }
        int cFrameObj.SetAutoMesh(string Name, bool AutoMesh, bool AutoMeshAtPoints, bool AutoMeshAtLines, int NumSegs, double AutoMeshMaxLength, eItemType ItemType) =>
            SetP(Fr, Name, ItemType, "AutoMesh", AutoMesh, "AutoMeshAtPoints", AutoMeshAtPoints, "AutoMeshAtLines", AutoMeshAtLines, "AutoMeshSegs", NumSegs, "AutoMeshMaxLength", AutoMeshMaxLength);
        int cFrameObj.SetCurved(string Name, int CurveType, double X, double Y, double Z, string Point, double Tension, int NumSegs, string CSys) =>
            SetP(Fr, Name, eItemType.Objects, "CurveType", CurveType, "CurveXYZ", new[] { X, Y, Z }, "CurvePoint", Point, "CurveTension", Tension, "CurveSegs", NumSegs, "CurveCSys", CSys);
        int cFrameObj.SetDesignProcedure(string Name, int MyType, eItemType ItemType) => SetP(Fr, Name, ItemType, "DesignProcedure", MyType);
        int cFrameObj.SetEndLengthOffset(string Name, bool AutoOffset, double Length1, double Length2, double RZ, eItemType ItemType) =>
            SetP(Fr, Name, ItemType, "AutoOffset", AutoOffset, "EndOffsets", new[] { Length1, Length2, RZ });
        int cFrameObj.SetGroupAssign(string Name, string GroupName, bool Remove, eItemType ItemType) => GroupAssign(Fr, Name, GroupName, Remove, ItemType);
        int cFrameObj.SetGUID(string Name, string GUID) => SetP(Fr, Name, eItemType.Objects, "GUID", GUID);
        int cFrameObj.SetInsertionPoint(string Name, int CardinalPoint, bool Mirror2, bool StiffTransform, ref double[] Offset1, ref double[] Offset2, string CSys, eItemType ItemType) =>
            CardinalPoint < 1 || CardinalPoint > 11 ? 1 : SetP(Fr, Name, ItemType, "Cardinal", CardinalPoint, "Mirror2", Mirror2, "StiffTransform", StiffTransform, "Offset1", Offset1, "Offset2", Offset2, "InsCSys", CSys);
        int cFrameObj.SetLateralBracing(string Name, int MyType, int Loc, double RD1, double RD2, bool RelDist, eItemType ItemType) =>
            Set(Fr, Name, ItemType, r => r.P["Bracing"] = r.A<string>("Bracing").Concat(new[] { string.Join("|", new object[] { MyType, Loc, RD1, RD2, RelDist }.Select(Fmt)) }).ToArray());
        int cFrameObj.SetLoadTransfer(string Name, bool Value, eItemType ItemType) => SetP(Fr, Name, ItemType, "LoadTransfer", Value);
        int cFrameObj.SetLocalAxes(string Name, double Ang, eItemType ItemType) => SetP(Fr, Name, ItemType, "Ang", Ang);
        int cFrameObj.SetLocalAxesAdvanced(string Name, bool Active, int Plane2, int PlVectOpt, string PlCSys, ref int[] PlDir, ref string[] PlPt, ref double[] PlVect, eItemType ItemType) =>
            SetP(Fr, Name, ItemType, "AdvActive", Active, "AdvPlane2", Plane2, "AdvPlVectOpt", PlVectOpt, "AdvPlCSys", PlCSys, "AdvPlDir", PlDir, "AdvPlPt", PlPt, "AdvPlVect", PlVect);
        int cFrameObj.SetModifiers(string Name, ref double[] Value, eItemType ItemType) => SetP(Fr, Name, ItemType, "Modifiers", Value);
        int cFrameObj.SetOutputStations(string Name, int MyType, double MaxSegSize, int MinSections, bool NoOutputAndDesignAtElementEnds, bool NoOutputAndDesignAtPointLoads, eItemType ItemType) =>
            SetP(Fr, Name, ItemType, "StationType", MyType, "StationMaxSeg", MaxSegSize, "StationMinSections", MinSections, "StationNoEnds", NoOutputAndDesignAtElementEnds, "StationNoPointLoads", NoOutputAndDesignAtPointLoads);
        int cFrameObj.SetReleases(string Name, ref bool[] II, ref bool[] JJ, ref double[] StartValue, ref double[] EndValue, eItemType ItemType)
        {
            // Axial or torsional release at both ends leaves the frame unstable, which the program refuses.
            if (II.ElementAtOrDefault(0) && JJ.ElementAtOrDefault(0) || II.ElementAtOrDefault(3) && JJ.ElementAtOrDefault(3)) return 1;
            return SetP(Fr, Name, ItemType, "RelI", II, "RelJ", JJ, "StiffI", StartValue, "StiffJ", EndValue);
        }
        int cFrameObj.SetSection(string Name, string PropName, eItemType ItemType)
        {
            string p = Same(PropName, "None") ? "None" : Get("PropFrame", PropName)?.Name;
            return p == null ? 1 : SetP(Fr, Name, ItemType, "@PropFrame", p);
        }
        int cFrameObj.SetSpring(string Name, int MyType, double S, int SimpleSpringType, string LinkProp, int SpringLocalOneType, int Dir, double Plane23Angle, ref double[] Vec, double Ang, bool Replace, string CSys, eItemType ItemType) =>
            Spring(Fr, Name, ItemType, Replace, new object[] { MyType, S, SimpleSpringType, LinkProp, SpringLocalOneType, Dir, Plane23Angle, string.Join(",", Vec.Select(v => Fmt(v))), Ang, CSys });
        int cFrameObj.SetTCLimits(string Name, bool LimitCompressionExists, double LimitCompression, bool LimitTensionExists, double LimitTension, eItemType ItemType) =>
            SetP(Fr, Name, ItemType, "TCLimits", new[] { LimitCompressionExists, LimitTensionExists }, "TCValues", new[] { LimitCompression, LimitTension });

        // cCableObj
        int cCableObj.AddByPoint(string Point1, string Point2, ref string Name, string PropName, string UserName) => AddObj("Cable", new[] { Point1, Point2 }, ref Name, PropName, UserName);
        int cCableObj.Delete(string Name, eItemType ItemType) => Delete("Cable", Name, ItemType);
        int cCableObj.GetNameList(ref int NumberNames, ref string[] MyName) => Names("Cable", ref NumberNames, ref MyName);
        int cCableObj.SetCableData(string Name, int CableType, int NumSegs, double Weight, double ProjectedLoad, double Value, bool UseDeformedGeom, bool ModelUsingFrames) =>
            CableType < 1 || CableType > 7 ? 1 : SetP("Cable", Name, eItemType.Objects, "CableType", CableType, "NumSegs", NumSegs, "Weight", Weight, "ProjectedLoad", ProjectedLoad, "Value", Value, "UseDeformedGeom", UseDeformedGeom, "ModelUsingFrames", ModelUsingFrames);
        int cCableObj.SetGroupAssign(string Name, string GroupName, bool Remove, eItemType ItemType) => GroupAssign("Cable", Name, GroupName, Remove, ItemType);

        // cTendonObj
        int cTendonObj.AddByPoint(string Point1, string Point2, ref string Name, string PropName, string UserName) => AddObj("Tendon", new[] { Point1, Point2 }, ref Name, PropName, UserName);
        int cTendonObj.SetDiscretization(string Name, double Value, eItemType ItemType) => SetP("Tendon", Name, ItemType, "Discretization", Value);
        int cTendonObj.SetGUID(string Name, string GUID) => SetP("Tendon", Name, eItemType.Objects, "GUID", GUID);
        int cTendonObj.SetLoadedGroup(string Name, string GroupName, eItemType ItemType) => IsGroup(GroupName) ? SetP("Tendon", Name, ItemType, "@Group", T(Gr).Find(GroupName).Name) : 1;
        int cTendonObj.SetLocalAxes(string Name, double Ang, eItemType ItemType) => SetP("Tendon", Name, ItemType, "Ang", Ang);
        int cTendonObj.SetTendonData(string Name, int NumberPoints, ref int[] MyType, ref double[] X, ref double[] Y, ref double[] Z, string CSys) =>
            NumberPoints < 2 || X.Length < NumberPoints || Y.Length < NumberPoints || Z.Length < NumberPoints ? 1
            : SetP("Tendon", Name, eItemType.Objects, "LayoutType", MyType.Take(NumberPoints).ToArray(), "LayoutX", X.Take(NumberPoints).ToArray(), "LayoutY", Y.Take(NumberPoints).ToArray(), "LayoutZ", Z.Take(NumberPoints).ToArray(), "LayoutCSys", CSys);

        // cAreaObj
        int cAreaObj.AddByPoint(int NumberPoints, ref string[] Point, ref string Name, string PropName, string UserName) =>
            NumberPoints < 3 || Point.Length < NumberPoints ? 1 : AddObj(Ar, Point.Take(NumberPoints).ToArray(), ref Name, PropName, UserName);
        int cAreaObj.Delete(string Name, eItemType ItemType) => Delete(Ar, Name, ItemType);
        int cAreaObj.DeleteLoadSurfacePressure(string Name, string LoadPat, eItemType ItemType) => DeleteLoads("LoadAreaSurfacePressure", Ar, Name, LoadPat, ItemType);
        int cAreaObj.GetAutoMesh(string Name, ref int MeshType, ref int N1, ref int N2, ref double MaxSize1, ref double MaxSize2, ref bool PointOnEdgeFromLine, ref bool PointOnEdgeFromPoint, ref bool ExtendCookieCutLines, ref double Rotation, ref double MaxSizeGeneral, ref bool LocalAxesOnEdge, ref bool LocalAxesOnFace, ref bool RestraintsOnEdge, ref bool RestraintsOnFace, ref string Group, ref bool SubMesh, ref double SubMeshSize)
        {
            if (!(Get(Ar, Name) is Rec r)) return 1;
            MeshType = r.I("MeshType"); N1 = r.I("MeshN1"); N2 = r.I("MeshN2"); MaxSize1 = r.D("MeshMax1"); MaxSize2 = r.D("MeshMax2");
            PointOnEdgeFromLine = r.B("MeshEdgeLine"); PointOnEdgeFromPoint = r.B("MeshEdgePoint"); ExtendCookieCutLines = r.B("MeshCookie"); Rotation = r.D("MeshRotation");
            MaxSizeGeneral = r.D("MeshMaxGeneral"); LocalAxesOnEdge = r.B("MeshAxesEdge"); LocalAxesOnFace = r.B("MeshAxesFace"); RestraintsOnEdge = r.B("MeshRestrEdge");
            RestraintsOnFace = r.B("MeshRestrFace"); Group = r.G("MeshGroup", "ALL"); SubMesh = r.B("SubMesh"); SubMeshSize = r.D("SubMeshSize");
            return 0;
        }
        int cAreaObj.GetGUID(string Name, ref string GUID) => Str(Ar, Name, "GUID", ref GUID);
        int cAreaObj.GetLoadUniform(string Name, ref int NumberItems, ref string[] AreaName, ref string[] LoadPat, ref string[] CSys, ref int[] Dir, ref double[] Value, eItemType ItemType)
        {
            if (ItemType == eItemType.Group && !IsGroup(Name)) return 1;
            var l = Loads("LoadAreaUniform", Ar, Name, ItemType);
            NumberItems = l.Count; AreaName = l.Select(x => x.S("@" + Ar)).ToArray(); LoadPat = l.Select(x => x.S("@Pattern")).ToArray();
            CSys = l.Select(x => x.S("CSys")).ToArray(); Dir = l.Select(x => x.I("Dir")).ToArray(); Value = l.Select(x => x.D("Value")).ToArray();
            return 0;
        }
        int cAreaObj.GetNameList(ref int NumberNames, ref string[] MyName) => Names(Ar, ref NumberNames, ref MyName);
        int cAreaObj.GetPoints(string Name, ref int NumberPoints, ref string[] Point)
        {
            if (!(Get(Ar, Name) is Rec r)) return 1;
            Point = r.A<string>("@" + Pt); NumberPoints = Point.Length;
            return 0;
        }
        int cAreaObj.GetProperty(string Name, ref string PropName) => Str(Ar, Name, "@PropArea", ref PropName);
        int cAreaObj.SetAutoMesh(string Name, int MeshType, int N1, int N2, double MaxSize1, double MaxSize2, bool PointOnEdgeFromLine, bool PointOnEdgeFromPoint, bool ExtendCookieCutLines, double Rotation, double MaxSizeGeneral, bool LocalAxesOnEdge, bool LocalAxesOnFace, bool RestraintsOnEdge, bool RestraintsOnFace, string Group, bool SubMesh, double SubMeshSize, eItemType ItemType) =>
            SetP(Ar, Name, ItemType, "MeshType", MeshType, "MeshN1", N1, "MeshN2", N2, "MeshMax1", MaxSize1, "MeshMax2", MaxSize2, "MeshEdgeLine", PointOnEdgeFromLine, "MeshEdgePoint", PointOnEdgeFromPoint,
                "MeshCookie", ExtendCookieCutLines, "MeshRotation", Rotation, "MeshMaxGeneral", MaxSizeGeneral, "MeshAxesEdge", LocalAxesOnEdge, "MeshAxesFace", LocalAxesOnFace,
                "MeshRestrEdge", RestraintsOnEdge, "MeshRestrFace", RestraintsOnFace, "MeshGroup", Group, "SubMesh", SubMesh, "SubMeshSize", SubMeshSize);
        int cAreaObj.SetEdgeConstraint(string Name, bool ConstraintExists, eItemType ItemType) => SetP(Ar, Name, ItemType, "EdgeConstraint", ConstraintExists);
        int cAreaObj.SetGroupAssign(string Name, string GroupName, bool Remove, eItemType ItemType) => GroupAssign(Ar, Name, GroupName, Remove, ItemType);
        int cAreaObj.SetLocalAxesAdvanced(string Name, bool Active, int Plane2, int PlVectOpt, string PlCSys, ref int[] PlDir, ref string[] PlPt, ref double[] PlVect, eItemType ItemType) =>
            SetP(Ar, Name, ItemType, "AdvActive", Active, "AdvPlane2", Plane2, "AdvPlVectOpt", PlVectOpt, "AdvPlCSys", PlCSys, "AdvPlDir", PlDir, "AdvPlPt", PlPt, "AdvPlVect", PlVect);
        int cAreaObj.SetModifiers(string Name, ref double[] Value, eItemType ItemType) => SetP(Ar, Name, ItemType, "Modifiers", Value);
        int cAreaObj.SetOffsets(string Name, int OffsetType, string OffsetPattern, double OffsetPatternSF, ref double[] Offset, eItemType ItemType) =>
            SetP(Ar, Name, ItemType, "OffsetType", OffsetType, "OffsetPattern", OffsetPattern, "OffsetSF", OffsetPatternSF, "Offsets", Offset);
        int cAreaObj.SetOpening(string Name, bool IsOpening, eItemType ItemType) => SetP(Ar, Name, ItemType, "Opening", IsOpening);
        int cAreaObj.SetProperty(string Name, string PropName, eItemType ItemType) => Get("PropArea", PropName) != null || Same(PropName, "Default") || Same(PropName, "None") ? SetP(Ar, Name, ItemType, "@PropArea", PropName) : 1;
        int cAreaObj.SetSpring(string Name, int MyType, double S, int SimpleSpringType, string LinkProp, int Face, int SpringLocalOneType, int Dir, bool Outward, ref double[] Vec, double Ang, bool Replace, string CSys, eItemType ItemType) =>
            Spring(Ar, Name, ItemType, Replace, new object[] { MyType, S, SimpleSpringType, LinkProp, Face, SpringLocalOneType, Dir, Outward, string.Join(",", Vec.Select(v => Fmt(v))), Ang, CSys });

        // cSolidObj
        int cSolidObj.AddByPoint(ref string[] Point, ref string Name, string PropName, string UserName) => Point.Length != 8 ? 1 : AddObj("Solid", Point, ref Name, PropName, UserName);
        int cSolidObj.Delete(string Name, eItemType ItemType) => Delete("Solid", Name, ItemType);
        int cSolidObj.GetNameList(ref int NumberNames, ref string[] MyName) => Names("Solid", ref NumberNames, ref MyName);
        int cSolidObj.SetSpring(string Name, int MyType, double S, int SimpleSpringType, string LinkProp, int Face, int SpringLocalOneType, int Dir, bool Outward, ref double[] Vec, double Ang, bool Replace, string CSys, eItemType ItemType) =>
            Spring("Solid", Name, ItemType, Replace, new object[] { MyType, S, SimpleSpringType, LinkProp, Face, SpringLocalOneType, Dir, Outward, string.Join(",", Vec.Select(v => Fmt(v))), Ang, CSys });

        // cLinkObj
        int cLinkObj.AddByPoint(string Point1, string Point2, ref string Name, bool IsSingleJoint, string PropName, string UserName) =>
            AddObj("Link", IsSingleJoint ? new[] { Point1 } : new[] { Point1, Point2 }, ref Name, PropName, UserName);
        int cLinkObj.Delete(string Name, eItemType ItemType) => Delete("Link", Name, ItemType);
        int cLinkObj.GetGUID(string Name, ref string GUID) => Str("Link", Name, "GUID", ref GUID);
        int cLinkObj.GetLocalAxes(string Name, ref double Ang, ref bool Advanced) => LocalAxes("Link", Name, ref Ang, ref Advanced);
        int cLinkObj.GetNameList(ref int NumberNames, ref string[] MyName) => Names("Link", ref NumberNames, ref MyName);
        int cLinkObj.GetPoints(string Name, ref string Point1, ref string Point2) => Points("Link", Name, ref Point1, ref Point2);
        int cLinkObj.GetProperty(string Name, ref string PropName) => Str("Link", Name, "@PropLink", ref PropName);
        int cLinkObj.SetGroupAssign(string Name, string GroupName, bool Remove, eItemType ItemType) => GroupAssign("Link", Name, GroupName, Remove, ItemType);
        int cLinkObj.SetLocalAxes(string Name, double Ang, eItemType ItemType) => SetP("Link", Name, ItemType, "Ang", Ang);
        int cLinkObj.SetLocalAxesAdvanced(string Name, bool Active, int AxVectOpt, string AxCSys, ref int[] AxDir, ref string[] AxPt, ref double[] AxVect, int Plane2, int PlVectOpt, string PlCSys, ref int[] PlDir, ref string[] PlPt, ref double[] PlVect, eItemType ItemType) =>
            LocalAdv("Link", Name, ItemType, Active, AxVectOpt, AxCSys, AxDir, AxPt, AxVect, Plane2, PlVectOpt, PlCSys, PlDir, PlPt, PlVect);

        // Editing, selection, view, coordinate systems
        int cEditPoint.ChangeCoordinates_1(string Name, double X, double Y, double Z, bool NoRefresh) => SetP(Pt, Name, eItemType.Objects, "X", X, "Y", Y, "Z", Z);
        int cEditFrame.ChangeConnectivity(string Name, string Point1, string Point2) => Get(Pt, Point1) == null || Get(Pt, Point2) == null || Same(Point1, Point2) ? 1
            : SetP(Fr, Name, eItemType.Objects, "@" + Pt, new[] { Get(Pt, Point1).Name, Get(Pt, Point2).Name });
        int cEditArea.ChangeConnectivity(string Name, int NumberPoints, ref string[] Point) => NumberPoints < 3 || Point.Take(NumberPoints).Any(p => Get(Pt, p) == null) ? 1
            : SetP(Ar, Name, eItemType.Objects, "@" + Pt, Point.Take(NumberPoints).Select(p => Get(Pt, p).Name).ToArray());
        int cSelect.All() { foreach (var k in ObjKinds.Skip(1)) foreach (var r in T(k)) r.Sel = true; return 0; }
        int cSelect.ClearSelection() { foreach (var k in ObjKinds.Skip(1)) foreach (var r in T(k)) r.Sel = false; return 0; }
        /// <summary>
        /// Both view calls return 0 and do nothing in this stub, while SAP2000 redraws its display
        /// windows.
        /// </summary>
        int cView.RefreshView(int Window, bool Zoom) => 0;
        int cView.RefreshWindow() => 0;
        int cCoordSys.Delete(string Name) => Same(Name, "GLOBAL") || !T("CoordSys").Remove(Name ?? "") ? 1 : 0;
        int cCoordSys.GetNameList(ref int NumberNames, ref string[] MyName) => Names("CoordSys", ref NumberNames, ref MyName);

        // cFile: the store is saved in, and opened from, its own text form.
        int cFile.GetFilePath(ref string FilePath) { FilePath = GetModelFilepath(); if (FilePath != "" && !FilePath.EndsWith(Path.DirectorySeparatorChar.ToString())) FilePath += Path.DirectorySeparatorChar; return 0; }
        int cFile.NewBlank() { Reset(GetPresentUnits()); Blank(); return 0; }
        int cFile.OpenFile(string FileName)
        {
            // Only this store's own text form can be read here, unlike SAP2000, which opens its
            // own model files.
            try { if (!System.IO.File.Exists(FileName) || !(Read(System.IO.File.ReadAllLines(FileName)) is Dictionary<string, Table> d)) return 1; db = d; next.Clear(); }
            catch (Exception) { return 1; }
            if (M == null) Add("Model", "Model");
            M.P["File"] = Path.GetFullPath(FileName);
            return 0;
        }
        int cFile.Save(string FileName)
        {
            if (string.IsNullOrEmpty(FileName)) FileName = M.S("File");
            if (string.IsNullOrEmpty(FileName)) return 1;
            try
            {
                M.P["File"] = Path.GetFullPath(FileName);
                // Writes this store's own text form rather than a model file that SAP2000 itself
                // could open.
                System.IO.File.WriteAllText(FileName, Serialize());
                return 0;
            }
            catch (Exception) { return 1; }
        }
    }
}
