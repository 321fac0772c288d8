// Stand-in for Grasshopper (the host that loads this plug-in) documents, servers and assembly loading: written from this project's calls; not the real library.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;

namespace Grasshopper
{
  public static class Instances
  {
    public static GH_ComponentServer ComponentServer { get; } = new GH_ComponentServer();
    public static GH_DocumentServer DocumentServer { get; } = new GH_DocumentServer();
    public static GH_Canvas ActiveCanvas { get; set; }
  }
}

namespace Grasshopper.Kernel
{
  public class GH_Document
  {
    static ulong s_nextId = 1;
    readonly List<IGH_DocumentObject> m_objects = new List<IGH_DocumentObject>();
    readonly List<GH_ScheduleDelegate> m_scheduled = new List<GH_ScheduleDelegate>();
    bool m_modified, m_scheduleRequested;
    public delegate void GH_ScheduleDelegate(GH_Document doc);

    public GH_Document() { RuntimeID = s_nextId++; }
    public ulong RuntimeID { get; }
    public string FilePath { get; set; }
    public IList<IGH_DocumentObject> Objects => m_objects.AsReadOnly();
    public GH_ProcessStep SolutionState { get; private set; } = GH_ProcessStep.PostProcess;
    public event EventHandler<GH_SolutionEventArgs> SolutionStart;
    public event EventHandler<GH_SolutionEventArgs> SolutionEnd;
    public void Modified() => m_modified = true;

    public bool AddObject(IGH_DocumentObject obj, bool update, int index = int.MaxValue)
    {
      if (obj == null || m_objects.Contains(obj)) return false;
      m_objects.Insert(Math.Max(0, Math.Min(index, m_objects.Count)), obj);
      if (obj is GH_DocumentObject d) d.m_document = this;
      Modified();
      if (update) NewSolution(false);
      return true;
    }

    public bool RemoveObject(IGH_DocumentObject obj, bool update)
    {
      if (!m_objects.Remove(obj)) return false;
      if (obj is GH_ActiveObject a) a.ExpireSolution(false);
      if (obj is GH_DocumentObject d) d.m_document = null;
      Modified();
      if (update) NewSolution(false);
      return true;
    }

    // Runs a solution: SolutionStart, every expired object in wire order (sources first), SolutionEnd;
    // then each scheduled solution in turn.
    public void NewSolution(bool expireAllObjects)
    {
      if (SolutionState == GH_ProcessStep.Process) { m_scheduleRequested = true; return; }
      if (expireAllObjects) foreach (var a in m_objects.OfType<GH_ActiveObject>().ToList()) a.Expire(new HashSet<IGH_ActiveObject>());
      for (int pass = 0; pass < 1000; pass++)
      {
        SolutionState = GH_ProcessStep.Process;
        m_scheduleRequested = false;
        try
        {
          SolutionStart?.Invoke(this, new GH_SolutionEventArgs(this));
          var busy = new HashSet<GH_ActiveObject>();
          foreach (var a in m_objects.OfType<GH_ActiveObject>().ToList()) Solve(a, busy);
          SolutionEnd?.Invoke(this, new GH_SolutionEventArgs(this));
        }
        finally { SolutionState = GH_ProcessStep.PostProcess; }
        var callbacks = m_scheduled.ToList();
        m_scheduled.Clear();
        if (callbacks.Count == 0 && !m_scheduleRequested) return;
        foreach (var c in callbacks) c(this);
      }
    }

    void Solve(GH_ActiveObject obj, HashSet<GH_ActiveObject> busy)
    {
      if (obj.Phase != GH_SolutionPhase.Blank || !busy.Add(obj)) return;
      foreach (var up in obj.Upstream()) if (up != null) Solve(up, busy);
      obj.Compute();
    }

    // Runs the callback and a new solution when the current one ends (at once when none is running).
    public void ScheduleSolution(int delay, GH_ScheduleDelegate callback)
    {
      if (callback != null) m_scheduled.Add(callback);
      if (SolutionState != GH_ProcessStep.Process)
      {
        var callbacks = m_scheduled.ToList();
        m_scheduled.Clear();
        foreach (var c in callbacks) c(this);
        NewSolution(false);
      }
    }
  }

  public class GH_DocumentServer
  {
    readonly List<GH_Document> m_docs = new List<GH_Document>();
    public delegate void DocumentAddedEventHandler(GH_DocumentServer sender, GH_Document doc);
    public delegate void DocumentRemovedEventHandler(GH_DocumentServer sender, GH_Document doc);
    public event DocumentAddedEventHandler DocumentAdded;
    public event DocumentRemovedEventHandler DocumentRemoved;
    public void AddDocument(GH_Document doc)
    {
      if (doc == null || m_docs.Contains(doc)) return;
      m_docs.Add(doc);
      DocumentAdded?.Invoke(this, doc);
    }
    public void RemoveDocument(GH_Document doc)
    {
      if (m_docs.Remove(doc)) DocumentRemoved?.Invoke(this, doc);
    }
  }

  public abstract class GH_AssemblyInfo
  {
    public virtual string Name => GetType().Assembly.GetName().Name;
    public virtual string Version => GetType().Assembly.GetName().Version.ToString();
    public virtual string AssemblyVersion => Version;
    public virtual string Description => "";
    public virtual Bitmap Icon => null;
    public virtual string AuthorName => "";
    public virtual string AuthorContact => "";
  }

  public abstract class GH_AssemblyPriority
  {
    protected GH_AssemblyPriority() { }
    public abstract GH_LoadingInstruction PriorityLoad();
  }

  // One object type the server found in a loaded assembly: its description, or the error its construction raised.
  public class GH_ObjectProxy
  {
    internal GH_ObjectProxy(Type type) { Type = type; }
    public Type Type { get; }
    public Guid Guid { get; internal set; }
    public string Name { get; internal set; }
    public string NickName { get; internal set; }
    public string Category { get; internal set; }
    public string SubCategory { get; internal set; }
    public GH_Exposure Exposure { get; internal set; }
    public bool IsParameter { get; internal set; }
    public Exception Error { get; internal set; }
    public IGH_DocumentObject CreateInstance() => (IGH_DocumentObject)Activator.CreateInstance(Type);
  }

  // What loading an assembly gave: its info, the priorities' answers, the objects it holds and the types that failed.
  public class GH_LoadedAssembly
  {
    internal GH_LoadedAssembly(Assembly a) { Assembly = a; }
    public Assembly Assembly { get; }
    public GH_AssemblyInfo Info { get; internal set; }
    public GH_LoadingInstruction Instruction { get; internal set; }
    public List<KeyValuePair<Type, object>> Priorities { get; } = new List<KeyValuePair<Type, object>>();
    public List<GH_ObjectProxy> Objects { get; } = new List<GH_ObjectProxy>();
    public List<KeyValuePair<string, Exception>> Errors { get; } = new List<KeyValuePair<string, Exception>>();
  }

  public class GH_ComponentServer
  {
    readonly Dictionary<string, string> m_short = new Dictionary<string, string>();
    readonly Dictionary<string, char> m_symbol = new Dictionary<string, char>();
    internal GH_ComponentServer() { }
    public List<GH_ObjectProxy> ObjectProxies { get; } = new List<GH_ObjectProxy>();
    public void AddCategoryShortName(string name, string shortName) => m_short[name] = shortName;
    public void AddCategorySymbolName(string name, char symbol) => m_symbol[name] = symbol;
    public string GetCategoryShortName(string name) => m_short.TryGetValue(name, out var s) ? s : name;
    public char GetCategorySymbol(string name) => m_symbol.TryGetValue(name, out var c) ? c : '\0';

    // Loads a plug-in assembly as Grasshopper does: its priorities' PriorityLoad, its assembly info,
    // then one instance of every public document object type; they are registered unless a priority aborted.
    public GH_LoadedAssembly LoadAssembly(string path)
    {
      var asm = Assembly.LoadFrom(path);
      var r = new GH_LoadedAssembly(asm);
      Type[] types;
      try { types = asm.GetTypes(); }
      catch (ReflectionTypeLoadException e)
      {
        types = e.Types.Where(t => t != null).ToArray();
        foreach (var le in e.LoaderExceptions.Where(x => x != null).Distinct()) r.Errors.Add(new KeyValuePair<string, Exception>("type load", le));
      }
      T Make<T>(Type t) where T : class
      {
        try { return (T)Activator.CreateInstance(t); }
        catch (Exception e) { r.Errors.Add(new KeyValuePair<string, Exception>(t.FullName, e is TargetInvocationException && e.InnerException != null ? e.InnerException : e)); return null; }
      }
      bool Concrete(Type t, Type b) { try { return !t.IsAbstract && b.IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null; } catch (Exception) { return false; } }
      r.Instruction = GH_LoadingInstruction.Proceed;
      foreach (var t in types.Where(t => Concrete(t, typeof(GH_AssemblyPriority))))
      {
        var p = Make<GH_AssemblyPriority>(t);
        object answer = null;
        if (p != null)
          try { answer = p.PriorityLoad(); }
          catch (Exception e) { answer = e; }
        r.Priorities.Add(new KeyValuePair<Type, object>(t, answer));
        if (!(answer is GH_LoadingInstruction li) || li == GH_LoadingInstruction.Abort) r.Instruction = GH_LoadingInstruction.Abort;
      }
      foreach (var t in types.Where(t => Concrete(t, typeof(GH_AssemblyInfo))))
        r.Info = r.Info ?? Make<GH_AssemblyInfo>(t);
      foreach (var t in types.Where(t => t.IsPublic && Concrete(t, typeof(IGH_DocumentObject))))
      {
        var proxy = new GH_ObjectProxy(t) { IsParameter = typeof(IGH_Param).IsAssignableFrom(t) };
        try
        {
          var o = proxy.CreateInstance();
          proxy.Guid = o.ComponentGuid; proxy.Name = o.Name; proxy.NickName = o.NickName;
          proxy.Category = o.Category; proxy.SubCategory = o.SubCategory; proxy.Exposure = o.Exposure;
        }
        catch (Exception e) { proxy.Error = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e; }
        r.Objects.Add(proxy);
        if (r.Instruction == GH_LoadingInstruction.Proceed) ObjectProxies.Add(proxy);
      }
      return r;
    }
  }
}
