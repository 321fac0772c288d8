// The example host: does what Grasshopper and Rhino do with ZenviNia.dll, through the stand-ins' own loading members.
//
// Usage:  mono ZenviNia.Example.exe [--dll PATH] [--plugin NAME] [list | run FILE | rhino COMMAND [ANSWER...] | open FILE [ANSWER...]]
//   list           (default) load ZenviNia.dll as Grasshopper does (its GH_AssemblyPriority.PriorityLoad runs)
//                  and print its assembly info, components (with inputs/outputs), parameters, Rhino
//                  plug-in classes and Rhino commands; types that fail to construct are listed with the error.
//   run FILE       load as above, add a Grasshopper document (DocumentAdded fires), build the definition in
//                  FILE, solve it (NewSolution, then any scheduled solutions) and print every output.
//   rhino COMMAND  load the Rhino plug-in class of ZenviNia.dll as Rhino does (OnLoad), run the command by
//                  its English name (the further words answer its prompts) and print its result.
//   open FILE      load the Rhino plug-in as above and open FILE through it (its ReadFile), as Rhino's
//                  -Open command does (the further words answer its prompts); print the objects drawn.
//   --dll PATH     ZenviNia.dll to load (default: the one beside this program).
//   --plugin NAME  with rhino/open: the Rhino plug-in class to load (default ggPlugin, part 004's; part
//                  005 ships its own, ggPluginAssembly, with the commands).
//
// Definition file format (one statement per line; '#' starts a comment outside quotes and braces):
//   component ID NAME         add a component: ID is your label, NAME its class name, Name or NickName
//                             (in that order; a visible one before a hidden, obsolete one)
//   set ID.INPUT = VALUES     persistent data of an input (by Name, NickName or index); VALUES separated
//                             by ';' make a list. Values are text converted by the stand-in's rules:
//                             numbers "2.5", integers "3", booleans "true"/"false", points and vectors
//                             "{x,y,z}", colours "r,g,b", anything else is text; "quotes" keep ';' and '#'.
//   wire ID.INPUT = ID2.OUTPUT[; ID3.OUTPUT...]   take the input from outputs of earlier components
//   optional ID.INPUT         mark an input optional;  flatten ID.INPUT / graft ID.INPUT set its data mapping
// Example:
//   component A fensaNoCreateOrFindPoint
//   set A.Location = {0,0,0}; {5,0,0}
//   component B fensaNoCreateFrame
//   wire B.Node/CL = A.Point
//   (example/frame.def is a runnable definition.)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;

static class Program
{
  static string plugInName = "ggPlugin";

  static int Main(string[] args)
  {
    var a = args.ToList();
    string dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZenviNia.dll");
    int d = a.IndexOf("--dll");
    if (d >= 0 && d + 1 < a.Count) { dll = Path.GetFullPath(a[d + 1]); a.RemoveRange(d, 2); }
    int pi = a.IndexOf("--plugin");
    if (pi >= 0 && pi + 1 < a.Count) { plugInName = a[pi + 1]; a.RemoveRange(pi, 2); }
    string mode = a.Count > 0 ? a[0] : "list";
    try
    {
      switch (mode)
      {
        case "list": return List(dll);
        case "run" when a.Count > 1: return Run(dll, a[1]);
        case "rhino" when a.Count > 1: return Rhino(dll, string.Join(" ", a.Skip(1)));
        case "open" when a.Count > 1: return Open(dll, a[1], a.Skip(2));
        default: Console.WriteLine("usage: ZenviNia.Example.exe [--dll PATH] [--plugin NAME] [list | run FILE | rhino COMMAND [ANSWER...] | open FILE [ANSWER...]]"); return 2;
      }
    }
    catch (Exception e) { Console.WriteLine("error: " + Msg(e)); return 1; }
  }

  static Exception Inner(Exception e) => e is TargetInvocationException && e.InnerException != null ? Inner(e.InnerException) : e;
  static string Msg(Exception e)
  {
    e = Inner(e);
    string s = e.GetType().Name + ": " + e.Message;
    for (var i = e.InnerException; i != null; i = i.InnerException) s += " <- " + i.GetType().Name + ": " + i.Message;
    return s;
  }

  static GH_LoadedAssembly Load(string dll)
  {
    // Grasshopper loads the installed plug-ins: Karamba's stand-in lies beside this program.
    string karamba = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Karamba.dll");
    if (File.Exists(karamba)) Instances.ComponentServer.LoadAssembly(karamba);
    var r = Instances.ComponentServer.LoadAssembly(dll);
    foreach (var p in r.Priorities)
      Console.WriteLine("priority " + p.Key.FullName + ": " + (p.Value is Exception e ? Msg(e) : p.Value ?? "not constructed"));
    foreach (var e in r.Errors) Console.WriteLine("load error " + e.Key + ": " + Msg(e.Value));
    if (r.Instruction == GH_LoadingInstruction.Abort) Console.WriteLine("loading aborted by its priority: its components are not registered");
    return r;
  }

  static IEnumerable<Type> Types(Assembly asm)
  {
    try { return asm.GetTypes(); }
    catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
  }

  static string Params(IEnumerable<IGH_Param> ps) => string.Join(", ", ps.Select(p => p.Name + " (" + p.NickName + ") " + p.TypeName + " " + p.Access + (p.Optional ? " optional" : "")));

  static int List(string dll)
  {
    var r = Load(dll);
    var info = r.Info;
    if (info != null)
      Console.WriteLine("assembly info " + info.GetType().FullName + ": " + Safe(() => info.Name) + " " + Safe(() => info.Version) + " by " + Safe(() => info.AuthorName) + " <" + Safe(() => info.AuthorContact) + ">: " + Safe(() => info.Description));
    var comps = r.Objects.Where(o => !o.IsParameter).ToList();
    Console.WriteLine(comps.Count + " components:");
    foreach (var p in comps)
    {
      if (p.Error != null) { Console.WriteLine("  " + p.Type.FullName + ": cannot construct: " + Msg(p.Error)); continue; }
      Console.WriteLine("  " + p.Name + " (" + p.NickName + ") " + p.Category + "/" + p.SubCategory + " [" + (Instances.ComponentServer.GetCategoryShortName(p.Category) + " " + Instances.ComponentServer.GetCategorySymbol(p.Category)).Trim('\0', ' ') + "] " + p.Exposure + " " + p.Type.FullName);
      try
      {
        if (p.CreateInstance() is IGH_Component c)
          Console.WriteLine("    in: " + Params(c.Params.Input) + "\n    out: " + Params(c.Params.Output));
      }
      catch (Exception e) { Console.WriteLine("    " + Msg(e)); }
    }
    var pars = r.Objects.Where(o => o.IsParameter).ToList();
    Console.WriteLine(pars.Count + " parameters:");
    foreach (var p in pars)
      Console.WriteLine("  " + (p.Error != null ? p.Type.FullName + ": cannot construct: " + Msg(p.Error) : p.Name + " (" + p.NickName + ") " + p.Type.FullName));
    var types = Types(r.Assembly).ToList();
    Console.WriteLine("Rhino plug-in classes:");
    foreach (var t in types.Where(t => !t.IsAbstract && typeof(global::Rhino.PlugIns.PlugIn).IsAssignableFrom(t))) Console.WriteLine("  " + t.FullName);
    Console.WriteLine("Rhino commands:");
    foreach (var t in types.Where(t => !t.IsAbstract && typeof(global::Rhino.Commands.Command).IsAssignableFrom(t)))
      Console.WriteLine("  " + t.FullName + ": " + Safe(() => ((global::Rhino.Commands.Command)Activator.CreateInstance(t)).EnglishName));
    return 0;
  }

  static string Safe(Func<string> f) { try { return f(); } catch (Exception e) { return "<" + Msg(e) + ">"; } }

  // Splits on ';' outside quotes and braces and drops the quotes.
  static List<string> Values(string s)
  {
    var r = new List<string>();
    var cur = new System.Text.StringBuilder();
    bool q = false; int braces = 0;
    foreach (char ch in s)
    {
      if (ch == '"') { q = !q; continue; }
      if (!q && ch == '{') braces++;
      if (!q && ch == '}') braces--;
      if (!q && braces == 0 && ch == ';') { r.Add(cur.ToString().Trim()); cur.Clear(); continue; }
      cur.Append(ch);
    }
    r.Add(cur.ToString().Trim());
    return r;
  }

  static string StripComment(string line)
  {
    bool q = false; int braces = 0;
    for (int i = 0; i < line.Length; i++)
    {
      char ch = line[i];
      if (ch == '"') q = !q;
      else if (!q && ch == '{') braces++;
      else if (!q && ch == '}') braces--;
      else if (!q && braces == 0 && ch == '#') return line.Substring(0, i);
    }
    return line;
  }

  static IGH_Param Find(List<IGH_Param> list, string key, string what)
  {
    if (int.TryParse(key, out int i) && i >= 0 && i < list.Count) return list[i];
    return list.FirstOrDefault(p => string.Equals(p.Name, key, StringComparison.OrdinalIgnoreCase))
      ?? list.FirstOrDefault(p => string.Equals(p.NickName, key, StringComparison.OrdinalIgnoreCase))
      ?? throw new Exception("no " + what + " '" + key + "' (has: " + string.Join(", ", list.Select(p => p.Name + "/" + p.NickName)) + ")");
  }

  static int Run(string dll, string file)
  {
    var r = Load(dll);
    var doc = new GH_Document { FilePath = Path.GetFullPath(file) };
    Instances.DocumentServer.AddDocument(doc);
    var comps = new Dictionary<string, GH_Component>(StringComparer.OrdinalIgnoreCase);
    (GH_Component c, string key) Ref(string s)
    {
      int dot = s.IndexOf('.');
      if (dot < 0 || !comps.TryGetValue(s.Substring(0, dot).Trim(), out var c)) throw new Exception("unknown component in '" + s + "'");
      return (c, s.Substring(dot + 1).Trim());
    }
    int n = 0;
    foreach (var raw in File.ReadAllLines(file))
    {
      n++;
      string line = StripComment(raw).Trim();
      if (line.Length == 0) continue;
      try
      {
        var parts = line.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
        string rest = parts.Length > 1 ? parts[1].Trim() : "";
        int eq = rest.IndexOf('=');
        string lhs = eq >= 0 ? rest.Substring(0, eq).Trim() : rest, rhs = eq >= 0 ? rest.Substring(eq + 1).Trim() : "";
        switch (parts[0].ToLowerInvariant())
        {
          case "component":
            var w = rest.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length < 2) throw new Exception("expected: component ID NAME");
            var ok = Instances.ComponentServer.ObjectProxies.Where(o => o.Error == null && !o.IsParameter).ToList();
            bool Is(string x) => string.Equals(x, w[1], StringComparison.OrdinalIgnoreCase);
            var proxy = ok.Select(o => (o, rank: Is(o.Type.Name) ? 0 : Is(o.Name) ? 1 : Is(o.NickName) ? 2 : 3)).Where(t => t.rank < 3)
              .OrderBy(t => t.rank).ThenBy(t => t.o.Exposure == GH_Exposure.hidden).Select(t => t.o).FirstOrDefault()
              ?? throw new Exception("no component named '" + w[1] + "'" + (r.Objects.Any(o => o.Error != null && o.Type.Name == w[1]) ? " (it failed to construct)" : ""));
            var comp = (GH_Component)proxy.CreateInstance();
            doc.AddObject(comp, false, int.MaxValue);
            comps[w[0]] = comp;
            break;
          case "set":
            var (sc, sk) = Ref(lhs);
            var p = Find(sc.Params.Input, sk, "input");
            var pm = p.GetType().GetMethod("SetPersistentData", new[] { typeof(object[]) }) ?? throw new Exception("input " + p.Name + " keeps no values");
            pm.Invoke(p, new object[] { Values(rhs).Cast<object>().ToArray() });
            break;
          case "wire":
            var (wc, wk) = Ref(lhs);
            var target = Find(wc.Params.Input, wk, "input");
            foreach (var src in Values(rhs)) { var (oc, ok2) = Ref(src); target.AddSource(Find(oc.Params.Output, ok2, "output")); }
            break;
          case "optional": { var (c, k) = Ref(lhs); Find(c.Params.Input, k, "input").Optional = true; break; }
          case "flatten": { var (c, k) = Ref(lhs); Find(c.Params.Input, k, "input").DataMapping = GH_DataMapping.Flatten; break; }
          case "graft": { var (c, k) = Ref(lhs); Find(c.Params.Input, k, "input").DataMapping = GH_DataMapping.Graft; break; }
          default: throw new Exception("unknown statement '" + parts[0] + "'");
        }
      }
      catch (Exception e) { Console.WriteLine(file + "(" + n + "): " + Msg(e)); return 1; }
    }
    doc.NewSolution(false);
    foreach (var kv in comps)
    {
      var c = kv.Value;
      Console.WriteLine("== " + kv.Key + " " + c.Name + " (" + c.NickName + ") " + c.Phase + (string.IsNullOrEmpty(c.Message) ? "" : " message: " + c.Message));
      foreach (var level in new[] { GH_RuntimeMessageLevel.Error, GH_RuntimeMessageLevel.Warning, GH_RuntimeMessageLevel.Remark })
        foreach (var m in c.RuntimeMessages(level)) Console.WriteLine("  " + level.ToString().ToLowerInvariant() + ": " + m);
      foreach (var o in c.Params.Output)
      {
        var tree = o.VolatileData;
        if (tree.Paths.Count == 0) Console.WriteLine("  " + o.Name + ": (no data)");
        foreach (GH_Path path in tree.Paths)
          Console.WriteLine("  " + o.Name + " " + path + ": " + string.Join(" | ", tree.get_Branch(path).Cast<object>().Select(x => x?.ToString() ?? "<null>")));
      }
    }
    Instances.DocumentServer.RemoveDocument(doc);
    return comps.Values.Any(c => c.Phase == GH_SolutionPhase.Failed) ? 3 : 0;
  }

  static global::Rhino.PlugIns.PlugIn LoadRhino(string dll)
  {
    var asm = Assembly.LoadFrom(dll);
    var type = Types(asm).FirstOrDefault(t => !t.IsAbstract && typeof(global::Rhino.PlugIns.PlugIn).IsAssignableFrom(t) && t.Name == plugInName) ?? throw new Exception("no Rhino plug-in class " + plugInName + " in " + dll);
    var plugIn = global::Rhino.PlugIns.PlugIn.LoadPlugIn(type, out string error);
    Console.WriteLine("plug-in " + type.FullName + (plugIn != null ? " loaded" : " failed to load: " + (error ?? "").Split('\n')[0].Trim()));
    return plugIn;
  }

  static int Rhino(string dll, string script)
  {
    if (LoadRhino(dll) == null) return 1;
    bool ok = global::Rhino.RhinoApp.RunScript(script, true);
    Console.WriteLine("command " + script.Split(' ')[0] + ": " + (ok ? "Success" : "Failure"));
    return ok ? 0 : 1;
  }

  static int Open(string dll, string file, IEnumerable<string> answers)
  {
    if (LoadRhino(dll) == null) return 1;
    bool ok = global::Rhino.RhinoApp.RunScript("_-Open \"" + Path.GetFullPath(file) + "\" " + string.Join(" ", answers), true);
    Console.WriteLine("open " + file + ": " + (ok ? "opened, drew " + Drawn<global::Rhino.Geometry.Point>() + " points and " + Drawn<global::Rhino.Geometry.Curve>() + " curves" : "failed"));
    return ok ? 0 : 1;
  }
  static int Drawn<T>() => global::Rhino.RhinoDoc.ActiveDoc.Objects.Count(o => o.Geometry is T);
}
