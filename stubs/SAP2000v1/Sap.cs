// Stand-in for the analysis program's API (SAP2000v1): written from this project's calls; not the real library.
// One in-process "program" keeps what it is given in a store of named records per kind and answers from it.
// It does not analyse or design: RunAnalysis and StartDesign only mark the model as run, and every result
// getter gives one row per requested object and selected case/combo with zero values.
// Values are kept as given (no unit conversion); coordinate systems other than GLOBAL are not applied.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace SAP2000v1
{
    public class Helper : cHelper
    {
        static Sap running;
        internal static void Exit(Sap s) { if (running == s) running = null; }
        /// <summary>
        /// FullPath is ignored; the stub starts no program and just returns a new in-process model,
        /// while the real helper starts the program found at that path.
        /// </summary>
        public cOAPI CreateObject(string FullPath) => running = new Sap();
        public cOAPI CreateObjectProgID(string ProgID) => string.IsNullOrEmpty(ProgID) ? null : running = new Sap();
        /// <summary>
        /// TypeName is ignored; the model last made by this helper is returned, or null after its
        /// ApplicationExit, whereas the real call attaches to a running program instance.
        /// </summary>
        public cOAPI GetObject(string TypeName) => running;
    }

    internal class Rec
    {
        public string Name;
        public bool Sel;
        public readonly Dictionary<string, object> P = new Dictionary<string, object>();
        public T G<T>(string k, T d = default(T)) => P.TryGetValue(k, out var v) && v is T t ? t : d;
        public string S(string k) => G(k, "");
        public double D(string k) => G(k, 0.0);
        public int I(string k) => G(k, 0);
        public bool B(string k) => G(k, false);
        public T[] A<T>(string k) => G(k, new T[0]);
    }

    internal class Table : KeyedCollection<string, Rec>
    {
        public Table() : base(StringComparer.OrdinalIgnoreCase) { }
        protected override string GetKeyForItem(Rec r) => r.Name;
        public Rec Find(string n) => n != null && Contains(n) ? this[n] : null;
        public void Rename(Rec r, string n) { ChangeItemKey(r, n); r.Name = n; }
    }

    internal sealed partial class Sap : cOAPI, cSapModel
    {
        const string Pt = "Point", Fr = "Frame", Ar = "Area", Ca = "Case", Co = "Combo", Gr = "Group";
        static readonly string[] ObjKinds = { "", Pt, Fr, "Cable", "Tendon", Ar, "Solid", "Link" };
        Dictionary<string, Table> db = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, int> next = new Dictionary<string, int>();

        internal Sap() { Reset(eUnits.kip_in_F); }

        Rec M => T("Model").Find("Model");
        Table T(string kind) { if (!db.TryGetValue(kind, out var t)) db[kind] = t = new Table(); return t; }
        Rec Get(string kind, string name) => T(kind).Find(name);
        static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        void Reset(eUnits u)
        {
            db.Clear(); next.Clear();
            var m = Add("Model", "Model");
            m.P["Units"] = (int)u; m.P["DbUnits"] = (int)u; m.P["File"] = "";
            Add(Gr, "ALL"); Add("CoordSys", "GLOBAL");
        }

        // Adds a record under the given name, or under the next free number "1", "2", ... when the name is empty or taken.
        Rec Add(string kind, string name)
        {
            var t = T(kind);
            if (string.IsNullOrEmpty(name) || t.Contains(name))
            {
                next.TryGetValue(kind, out int i);
                do name = (++i).ToString(); while (t.Contains(name));
                next[kind] = i;
            }
            var r = new Rec { Name = name };
            t.Add(r);
            return r;
        }

        static int Names(IEnumerable<Rec> recs, ref int n, ref string[] names)
        {
            names = recs.Select(r => r.Name).ToArray();
            n = names.Length;
            return 0;
        }
        int Names(string kind, ref int n, ref string[] names) => Names(T(kind), ref n, ref names);

        bool IsGroup(string g) => T(Gr).Contains(g ?? "");
        static bool InGroup(Rec r, string g) => Same(g, "ALL") || r.A<string>("Groups").Any(x => Same(x, g));

        List<Rec> Items(string kind, string name, eItemType it) =>
            it == eItemType.Group ? T(kind).Where(r => InGroup(r, name)).ToList()
            : it == eItemType.SelectedObjects ? T(kind).Where(r => r.Sel).ToList()
            : T(kind).Find(name) is Rec r ? new List<Rec> { r } : new List<Rec>();

        // Applies an assignment to the named object, the members of a group or the selection; 1 when the name is unknown.
        int Set(string kind, string name, eItemType it, Action<Rec> a)
        {
            if (it == eItemType.Group && !IsGroup(name)) return 1;
            var l = Items(kind, name, it);
            if (it == eItemType.Objects && l.Count == 0) return 1;
            l.ForEach(a);
            return 0;
        }
        int Set(string kind, string name, eItemType it, string key, object v) => Set(kind, name, it, r => r.P[key] = v);

        int Rename(string kind, string name, string newName)
        {
            var t = T(kind); var r = t.Find(name);
            if (r == null || string.IsNullOrEmpty(newName) || (t.Contains(newName) && !Same(name, newName))) return 1;
            t.Rename(r, newName);
            string key = "@" + kind;
            foreach (var x in db.Values.SelectMany(v => v))
                if (x.P.TryGetValue(key, out var v))
                    x.P[key] = v is string[] a ? a.Select(s => Same(s, name) ? newName : s).ToArray() : Same(v as string, name) ? newName : v;
            return 0;
        }

        // Deletes objects and the loads that refer to them.
        int Delete(string kind, string name, eItemType it)
        {
            var l = Items(kind, name, it);
            if (it == eItemType.Objects && l.Count == 0) return 1;
            foreach (var r in l)
            {
                T(kind).Remove(r.Name);
                foreach (var lt in db.Where(d => d.Key.StartsWith("Load")).Select(d => d.Value))
                    foreach (var x in lt.Where(x => Same(x.S("@" + kind), r.Name)).ToList()) lt.Remove(x.Name);
            }
            return 0;
        }

        // Load records of a kind on the requested objects (and, when given, of one load pattern).
        List<Rec> Loads(string loadKind, string objKind, string name, eItemType it, string pattern = null)
        {
            var on = new HashSet<string>(Items(objKind, name, it).Select(r => r.Name), StringComparer.OrdinalIgnoreCase);
            return T(loadKind).Where(l => on.Contains(l.S("@" + objKind)) && (pattern == null || Same(l.S("@Pattern"), pattern))).ToList();
        }
        int DeleteLoads(string loadKind, string objKind, string name, string pattern, eItemType it)
        {
            foreach (var l in Loads(loadKind, objKind, name, it, pattern)) T(loadKind).Remove(l.Name);
            return 0;
        }

        // cOAPI
        public cSapModel SapModel => this;
        /// <summary>
        /// Visible is ignored and no program window opens here, unlike the real call, which starts
        /// the program and shows it when Visible is true.
        /// </summary>
        public int ApplicationStart(eUnits Units, bool Visible, string FileName)
        {
            M.P["Units"] = (int)Units;
            return string.IsNullOrEmpty(FileName) ? 0 : ((cFile)this).OpenFile(FileName);
        }
        public int ApplicationExit(bool FileSave)
        {
            if (FileSave && M.S("File") != "") ((cFile)this).Save(M.S("File"));
            Helper.Exit(this);
            return 0;
        }
        /// <summary>
        /// Hide and Unhide do nothing in this stub and return 0; the real calls hide or show the
        /// program window.
        /// </summary>
        public int Hide() { return 0; }
        public int Unhide() { return 0; }

        // cSapModel
        public cAnalyze Analyze => this; public cAreaObj AreaObj => this; public cCableObj CableObj => this; public cConstraint ConstraintDef => this;
        public cCoordSys CoordSys => this; public cDatabaseTables DatabaseTables => this; public cDesignColdFormed DesignColdFormed => this;
        public cDesignConcrete DesignConcrete => this; public cDesignSteel DesignSteel => this; public cEditArea EditArea => this; public cEditFrame EditFrame => this;
        public cEditPoint EditPoint => this; public cFile File => this; public cFrameObj FrameObj => this; public cFunction Func => this; public cGroup GroupDef => this;
        public cLinkObj LinkObj => this; public cLoadCases LoadCases => this; public cLoadPatterns LoadPatterns => this; public cPatternDef PatternDef => this;
        public cPointObj PointObj => this; public cPropArea PropArea => this; public cPropFrame PropFrame => this; public cPropLink PropLink => this;
        public cPropMaterial PropMaterial => this; public cCombo RespCombo => this; public cAnalysisResults Results => this; public cSectCut SectCut => this;
        public cSelect SelectObj => this; public cSolidObj SolidObj => this; public cMassSource SourceMass => this; public cTendonObj TendonObj => this; public cView View => this;

        public eUnits GetDatabaseUnits() => (eUnits)M.I("DbUnits");
        public eUnits GetPresentUnits() => (eUnits)M.I("Units");
        public int SetPresentUnits(eUnits Units) { M.P["Units"] = (int)Units; return 0; }
        public string GetModelFilename(bool IncludePath = true) => IncludePath ? M.S("File") : Path.GetFileName(M.S("File"));
        public string GetModelFilepath() => M.S("File") == "" ? "" : Path.GetDirectoryName(M.S("File"));
        public bool GetModelIsLocked() => M.B("Locked");
        public int SetModelIsLocked(bool LockIt)
        {
            M.P["Locked"] = LockIt;
            if (!LockIt) ((cAnalyze)this).DeleteResults("", true);
            return 0;
        }
        public string GetPresentCoordSystem() => "GLOBAL";
        /// <summary>
        /// Fixed values are returned whatever program is installed, while the real call reports the
        /// running program's version.
        /// </summary>
        public int GetVersion(ref string Version, ref double MyVersionNumber) { Version = "23.0.0"; MyVersionNumber = 23.0; return 0; }
        public int InitializeNewModel(eUnits Units) { Reset(Units); return 0; }

        // Own text form of the store: "kind<TAB>name" lines, each followed by "<TAB>key<TAB>type<TAB>value(s)" lines.
        static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unesc(string s)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
                if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
                else b.Append(s[i]);
            return b.ToString();
        }
        static string Fmt(object v) => v is string s ? Esc(s) : v is double d ? d.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
        static object Parse(char t, string s)
        {
            switch (char.ToLower(t))
            {
                case 'd': return double.Parse(s, CultureInfo.InvariantCulture);
                case 'i': return int.Parse(s, CultureInfo.InvariantCulture);
                case 'b': return bool.Parse(s);
                default: return Unesc(s);
            }
        }
        static readonly Dictionary<Type, char> Tags = new Dictionary<Type, char> {
            { typeof(string), 's' }, { typeof(double), 'd' }, { typeof(int), 'i' }, { typeof(bool), 'b' },
            { typeof(string[]), 'S' }, { typeof(double[]), 'D' }, { typeof(int[]), 'I' }, { typeof(bool[]), 'B' } };

        string Serialize()
        {
            var b = new StringBuilder("SAP2000v1 stand-in model\n");
            foreach (var kv in db)
                foreach (var r in kv.Value)
                {
                    b.Append(Esc(kv.Key)).Append('\t').Append(Esc(r.Name)).Append(r.Sel ? "\t*" : "").Append('\n');
                    foreach (var p in r.P)
                    {
                        char t = Tags[p.Value.GetType()];
                        b.Append('\t').Append(Esc(p.Key)).Append('\t').Append(t);
                        if (p.Value is Array a) { b.Append('\t').Append(a.Length); foreach (var e in a) b.Append('\t').Append(Fmt(e)); }
                        else b.Append('\t').Append(Fmt(p.Value));
                        b.Append('\n');
                    }
                }
            return b.ToString();
        }

        static Dictionary<string, Table> Read(string[] lines)
        {
            if (lines.Length == 0 || lines[0] != "SAP2000v1 stand-in model") return null;
            var d = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);
            Rec r = null;
            foreach (var line in lines.Skip(1).Where(l => l.Length > 0))
            {
                var f = line.Split('\t');
                if (line[0] != '\t')
                {
                    if (!d.TryGetValue(Unesc(f[0]), out var t)) d[Unesc(f[0])] = t = new Table();
                    t.Add(r = new Rec { Name = Unesc(f[1]), Sel = f.Length > 2 });
                    continue;
                }
                char c = f[2][0];
                if (char.IsUpper(c))
                {
                    var vals = f.Skip(4).Take(int.Parse(f[3])).Select(s => Parse(c, s)).ToArray();
                    var a = Array.CreateInstance(Tags.First(x => x.Value == c).Key.GetElementType(), vals.Length);
                    Array.Copy(vals, a, vals.Length);
                    r.P[Unesc(f[1])] = a;
                }
                else r.P[Unesc(f[1])] = Parse(c, f[3]);
            }
            return d;
        }
    }
}
