// Stand-in for Grasshopper (the host that loads this plug-in) components and their solving: written from this project's calls; not the real library.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GH_IO.Serialization;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace Grasshopper.Kernel
{
  public interface IGH_Component : IGH_ActiveObject
  {
    GH_ComponentParamServer Params { get; }
    string Message { get; set; }
  }

  public class GH_ComponentParamServer
  {
    internal GH_ComponentParamServer() { }
    public List<IGH_Param> Input { get; } = new List<IGH_Param>();
    public List<IGH_Param> Output { get; } = new List<IGH_Param>();
  }

  public interface IGH_DataAccess
  {
    bool GetData<T>(int index, ref T destination);
    bool GetDataList<T>(int index, List<T> list);
    bool SetData(int paramIndex, object data);
    bool SetDataList(int paramIndex, IEnumerable data);
    bool SetDataTree(int paramIndex, IGH_Structure tree);
    GH_Path ParameterTargetPath(int paramIndex);
    void AbortComponentSolution();
  }

  public abstract class GH_Component : GH_ActiveObject, IGH_Component
  {
    protected GH_Component(string name, string nickname, string description, string category, string subCategory)
      : base(name, nickname, description, category, subCategory)
    {
      RegisterInputParams(new GH_InputParamManager(this));
      RegisterOutputParams(new GH_OutputParamManager(this));
    }
    public GH_ComponentParamServer Params { get; } = new GH_ComponentParamServer();
    public string Message { get; set; }
    protected abstract void RegisterInputParams(GH_InputParamManager pManager);
    protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
    protected abstract void SolveInstance(IGH_DataAccess DA);
    protected virtual void BeforeSolveInstance() { }
    public override void CreateAttributes() => m_attributes = new GH_ComponentAttributes(this);
    public virtual bool IsBakeCapable => Params.Output.Any(p => typeof(IGH_GeometricGoo).IsAssignableFrom(p.Type) || typeof(IGH_BakeAwareData).IsAssignableFrom(p.Type));

    // Bakes every output item that can bake itself into the Rhino document.
    public virtual void BakeGeometry(Rhino.RhinoDoc doc, List<Guid> obj_ids)
    {
      foreach (var p in Params.Output)
        foreach (var path in p.VolatileData.Paths)
          foreach (var item in p.VolatileData.get_Branch(path))
            if (item is IGH_BakeAwareData b && b.BakeGeometry(doc, new Rhino.DocObjects.ObjectAttributes(), out Guid id)) obj_ids.Add(id);
    }

    public override void ClearData()
    {
      base.ClearData();
      foreach (var p in Params.Input.Concat(Params.Output)) p.ClearData();
    }

    public override bool Write(GH_IWriter writer)
    {
      for (int i = 0; i < Params.Input.Count; i++) Params.Input[i].Write(writer.CreateChunk("param_input", i));
      return base.Write(writer);
    }
    public override bool Read(GH_IReader reader)
    {
      for (int i = 0; i < Params.Input.Count; i++)
      {
        var c = reader.FindChunk("param_input", i);
        if (c != null) Params.Input[i].Read(c);
      }
      return base.Read(reader);
    }

    internal override IEnumerable<GH_ActiveObject> Downstream() => Params.Output.SelectMany(p => ((GH_ActiveObject)p).Downstream());
    internal override IEnumerable<GH_ActiveObject> Upstream() => Params.Input.SelectMany(p => ((GH_ActiveObject)p).Upstream());

    // Collects the inputs, then calls SolveInstance once per iteration (longest-list matching).
    internal override void Compute()
    {
      foreach (var p in Params.Output) p.ClearData();
      if (Locked) { Phase = GH_SolutionPhase.Computed; return; }
      Phase = GH_SolutionPhase.Collecting;
      foreach (var p in Params.Input) ((IParamCore)p).CollectData();
      foreach (var p in Params.Input)
        if (!p.Optional && p.VolatileData.DataCount == 0)
        {
          AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Input parameter " + p.NickName + " failed to collect data");
          Phase = GH_SolutionPhase.Computed;
          return;
        }
      Phase = GH_SolutionPhase.Computing;
      try
      {
        BeforeSolveInstance();
        var da = new GH_DataAccess(this);
        var lists = Params.Input.Where(p => p.Access != GH_ParamAccess.tree).ToList();
        int branches = Math.Max(1, lists.Select(p => p.VolatileData.Paths.Count).DefaultIfEmpty(0).Max());
        for (int b = 0; b < branches && !da.m_abort; b++)
        {
          da.m_branch = b;
          var items = lists.Where(p => p.Access == GH_ParamAccess.item).Select(p => da.Branch(p)?.Count ?? 0).DefaultIfEmpty(1).Max();
          da.m_items = Math.Max(1, items);
          var master = lists.OrderByDescending(p => p.VolatileData.Paths.Count).FirstOrDefault();
          da.m_path = master != null && master.VolatileData.Paths.Count > 0 ? master.VolatileData.Paths[Math.Min(b, master.VolatileData.Paths.Count - 1)] : new GH_Path(0);
          for (int i = 0; i < da.m_items && !da.m_abort; i++)
          {
            da.m_item = i;
            SolveInstance(da);
          }
        }
      }
      catch (Exception e)
      {
        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Solution exception:" + (e is System.Reflection.TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message);
      }
      Phase = RuntimeMessages(GH_RuntimeMessageLevel.Error).Count > 0 ? GH_SolutionPhase.Failed : GH_SolutionPhase.Computed;
    }

    public abstract class GH_ParamManager
    {
      internal readonly GH_Component m_owner;
      internal GH_ParamManager(GH_Component owner) { m_owner = owner; }
      internal abstract List<IGH_Param> List { get; }
      public IGH_Param this[int index] => List[index];
      public IGH_Param Param(int index) => List[index];

      public int AddParameter(IGH_Param param)
      {
        ((IParamCore)param).Owner = m_owner;
        List.Add(param);
        return List.Count - 1;
      }
      public int AddParameter(IGH_Param param, string name, string nickname, string description, GH_ParamAccess access)
      {
        param.Name = name; param.NickName = nickname; param.Description = description; param.Access = access;
        return AddParameter(param);
      }
      internal int Add<T>(string name, string nickname, string description, GH_ParamAccess access, params object[] defaults) where T : class, IGH_Goo
      {
        GH_PersistentParam<T> p = typeof(T) == typeof(GH_Number) ? (GH_PersistentParam<T>)(object)new Param_Number() : typeof(T) == typeof(GH_Integer) ? (GH_PersistentParam<T>)(object)new Param_Integer()
          : new Param_Of<T>(name, nickname, description, access, ParamId(typeof(T)));
        if (defaults.Length > 0) p.SetPersistentData(defaults);
        return AddParameter(p, name, nickname, description, access);
      }
      /// <summary>
      /// In this stub the id is an MD5 hash of the goo type's full name, so each goo type keeps the
      /// same id on every run. Grasshopper's own parameter classes each declare a fixed id instead.
      /// </summary>
      static Guid ParamId(Type t) => new Guid(System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes("Param " + t.FullName)));
    }

    public class GH_InputParamManager : GH_ParamManager
    {
      internal GH_InputParamManager(GH_Component owner) : base(owner) { }
      internal override List<IGH_Param> List => m_owner.Params.Input;
      /// <summary>
      /// In this stub an angle input becomes a plain number parameter. Grasshopper marks that
      /// number parameter as an angle so that it can take its value in degrees.
      /// </summary>
      public int AddAngleParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Number>(name, nickname, description, access);
      public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Boolean>(name, nickname, description, access);
      public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access, bool @default) => Add<GH_Boolean>(name, nickname, description, access, @default);
      public int AddBrepParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Brep>(name, nickname, description, access);
      public int AddColourParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Colour>(name, nickname, description, access);
      public int AddColourParameter(string name, string nickname, string description, GH_ParamAccess access, Color @default) => Add<GH_Colour>(name, nickname, description, access, @default);
      public int AddCurveParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Curve>(name, nickname, description, access);
      public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<IGH_Goo>(name, nickname, description, access);
      public int AddGeometryParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<IGH_GeometricGoo>(name, nickname, description, access);
      public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Integer>(name, nickname, description, access);
      public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access, int @default) => Add<GH_Integer>(name, nickname, description, access, @default);
      public int AddMeshParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Mesh>(name, nickname, description, access);
      public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Number>(name, nickname, description, access);
      public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double @default) => Add<GH_Number>(name, nickname, description, access, @default);
      public int AddPlaneParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Plane>(name, nickname, description, access);
      public int AddPlaneParameter(string name, string nickname, string description, GH_ParamAccess access, Plane @default) => Add<GH_Plane>(name, nickname, description, access, @default);
      public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Point>(name, nickname, description, access);
      public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access, Point3d @default) => Add<GH_Point>(name, nickname, description, access, @default);
      public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_String>(name, nickname, description, access);
      public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access, string @default) => Add<GH_String>(name, nickname, description, access, @default);
      public int AddTransformParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Transform>(name, nickname, description, access);
      public int AddVectorParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Vector>(name, nickname, description, access);
      public int AddVectorParameter(string name, string nickname, string description, GH_ParamAccess access, Vector3d @default) => Add<GH_Vector>(name, nickname, description, access, @default);
    }

    public class GH_OutputParamManager : GH_ParamManager
    {
      internal GH_OutputParamManager(GH_Component owner) : base(owner) { }
      internal override List<IGH_Param> List => m_owner.Params.Output;
      public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Boolean>(name, nickname, description, access);
      public int AddCurveParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Curve>(name, nickname, description, access);
      public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<IGH_Goo>(name, nickname, description, access);
      public int AddGeometryParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<IGH_GeometricGoo>(name, nickname, description, access);
      public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Integer>(name, nickname, description, access);
      public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Number>(name, nickname, description, access);
      public int AddPlaneParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Plane>(name, nickname, description, access);
      public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Point>(name, nickname, description, access);
      public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_String>(name, nickname, description, access);
      public int AddVectorParameter(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Vector>(name, nickname, description, access);
      public void Register_CurveParam(string name, string nickname, string description, GH_ParamAccess access) => Add<GH_Curve>(name, nickname, description, access);
      public void Register_MeshParam(string name, string nickname, string description) => Add<GH_Mesh>(name, nickname, description, GH_ParamAccess.item);
      public void Register_PlaneParam(string name, string nickname, string description) => Add<GH_Plane>(name, nickname, description, GH_ParamAccess.item);
      public void Register_PointParam(string name, string nickname, string description) => Add<GH_Point>(name, nickname, description, GH_ParamAccess.item);
    }
  }

  // What SolveInstance sees of the current iteration: one branch per list input, one item per item input.
  internal class GH_DataAccess : IGH_DataAccess
  {
    readonly GH_Component m_comp;
    internal int m_branch, m_item, m_items;
    internal GH_Path m_path;
    internal bool m_abort;
    internal GH_DataAccess(GH_Component comp) { m_comp = comp; }

    internal IList Branch(IGH_Param p)
    {
      var paths = p.VolatileData.Paths;
      return paths.Count == 0 ? null : p.VolatileData.get_Branch(paths[Math.Min(m_branch, paths.Count - 1)]);
    }

    bool Get<T>(object goo, ref T destination, IGH_Param p)
    {
      if (goo == null) return false;
      if (GH_Convert.Cast(goo, typeof(T), true, out object r)) { destination = (T)r; return true; }
      m_comp.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid cast: " + ((IGH_Goo)goo).TypeName + " » " + typeof(T).Name + " (input " + p.NickName + ")");
      return false;
    }

    public bool GetData<T>(int index, ref T destination)
    {
      var p = m_comp.Params.Input[index];
      var b = Branch(p);
      if (b == null || b.Count == 0) return false;
      return Get(b[p.Access == GH_ParamAccess.item ? Math.Min(m_item, b.Count - 1) : 0], ref destination, p);
    }

    public bool GetDataList<T>(int index, List<T> list)
    {
      var p = m_comp.Params.Input[index];
      var b = Branch(p);
      if (b == null || b.Count == 0) return false;
      foreach (var goo in b)
      {
        T v = default;
        if (Get(goo, ref v, p)) list.Add(v);
      }
      return true;
    }

    GH_Path Target(int paramIndex) => m_comp.Params.Output[paramIndex].Access != GH_ParamAccess.item && m_items > 1 ? m_path.AppendElement(m_item) : m_path;
    public GH_Path ParameterTargetPath(int paramIndex) => Target(paramIndex);

    bool Put(int paramIndex, IEnumerable data, GH_Path path)
    {
      var p = m_comp.Params.Output[paramIndex];
      var target = (IParamCore)p;
      target.Ensure(path);
      foreach (var d in data)
        if (!target.Put(path, d)) { m_comp.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Output " + p.NickName + " cannot hold " + d.GetType().Name); return false; }
      return true;
    }
    public bool SetData(int paramIndex, object data) => Put(paramIndex, new[] { data }, Target(paramIndex));
    public bool SetDataList(int paramIndex, IEnumerable data) => Put(paramIndex, data ?? new object[0], Target(paramIndex));
    public bool SetDataTree(int paramIndex, IGH_Structure tree)
    {
      foreach (var path in tree.Paths) if (!Put(paramIndex, tree.get_Branch(path), path)) return false;
      return true;
    }
    public void AbortComponentSolution() => m_abort = true;
  }
}
