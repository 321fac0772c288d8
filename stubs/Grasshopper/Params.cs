// Stand-in for Grasshopper (the host that loads this plug-in) parameters: written from this project's calls; not the real library.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GH_IO.Serialization;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel
{
  public interface IGH_Param : IGH_ActiveObject
  {
    GH_ParamAccess Access { get; set; }
    bool Optional { get; set; }
    GH_DataMapping DataMapping { get; set; }
    Type Type { get; }
    string TypeName { get; }
    void AddSource(IGH_Param source);
    IGH_Structure VolatileData { get; }
  }

  internal interface IParamCore
  {
    GH_Component Owner { get; set; }
    List<IGH_Param> Recipients { get; }
    void CollectData();
    void Ensure(GH_Path path);
    bool Put(GH_Path path, object data);
  }

  public abstract class GH_Param<T> : GH_ActiveObject, IGH_Param, IParamCore where T : class, IGH_Goo
  {
    protected GH_Param(GH_InstanceDescription tag) : base(tag.Name, tag.NickName, tag.Description, tag.Category, tag.SubCategory) { }
    protected GH_Structure<T> m_data = new GH_Structure<T>();
    internal GH_Component m_owner;
    readonly List<IGH_Param> m_sources = new List<IGH_Param>(), m_recipients = new List<IGH_Param>();
    public GH_ParamAccess Access { get; set; }
    public bool Optional { get; set; }
    public GH_DataMapping DataMapping { get; set; }
    public Type Type => typeof(T);
    public string TypeName
    {
      get
      {
        if (typeof(T) == typeof(IGH_Goo)) return "Generic Data";
        try { return ((T)Activator.CreateInstance(typeof(T))).TypeName; }
        catch (Exception) { return typeof(T) == typeof(IGH_GeometricGoo) ? "Geometry" : typeof(T).Name; }
      }
    }
    public virtual GH_ParamKind Kind => m_owner == null ? GH_ParamKind.floating : m_owner.Params.Input.Contains(this) ? GH_ParamKind.input : GH_ParamKind.output;
    public virtual GH_ParamData DataType => m_sources.Count > 0 ? GH_ParamData.remote : GH_ParamData.local;
    public virtual bool IconCapableUI => true;
    public IGH_Structure VolatileData => m_data;
    public override GH_Document OnPingDocument() => m_owner != null ? m_owner.OnPingDocument() : base.OnPingDocument();
    public override void CreateAttributes() => m_attributes = new GH_FloatingParamAttributes(this);

    public void AddSource(IGH_Param source)
    {
      if (source == null || source == this || m_sources.Contains(source)) return;
      m_sources.Add(source);
      (source as IParamCore)?.Recipients.Add(this);
      ExpireSolution(false);
    }
    GH_Component IParamCore.Owner { get => m_owner; set => m_owner = value; }
    List<IGH_Param> IParamCore.Recipients => m_recipients;

    public override void ClearData()
    {
      base.ClearData();
      m_data.Clear();
    }

    // Turns data into this parameter's type; null when it cannot.
    internal T Convert(object data, out bool failed)
    {
      failed = false;
      if (data == null) return null;
      if (data is T t) return t;
      // Otherwise cast as Grasshopper does for inputs and outputs alike: a goo first casts itself (its CastTo).
      if ((typeof(T).IsAssignableFrom(typeof(IGH_Goo)) || typeof(T) == typeof(IGH_GeometricGoo)) && GH_Convert.Wrap(data) is T wt) return wt;
      if (GH_Convert.Cast(data, typeof(T), true, out object r)) return (T)r;
      failed = true;
      return null;
    }

    protected virtual void CollectVolatileData_Custom() { }

    void IParamCore.CollectData() => CollectData();
    void IParamCore.Ensure(GH_Path path) => m_data.EnsurePath(path);
    bool IParamCore.Put(GH_Path path, object data)
    {
      T v = Convert(data, out bool failed);
      if (!failed) m_data.Append(v, path);
      return !failed;
    }
    // Gathers the data of the sources (or the parameter's own data), then applies the data mapping.
    internal void CollectData()
    {
      m_data.Clear();
      if (m_sources.Count == 0) CollectVolatileData_Custom();
      else
        foreach (var src in m_sources)
        {
          var tree = src.VolatileData;
          foreach (var path in tree.Paths)
          {
            var branch = m_data.EnsurePath(path);
            foreach (var item in tree.get_Branch(path))
            {
              T v = Convert(item, out bool failed);
              if (failed) (m_owner ?? (GH_ActiveObject)this).AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Data conversion failed from " + ((IGH_Goo)item).TypeName + " to " + TypeName);
              branch.Add(v);
            }
          }
        }
      if (DataMapping == GH_DataMapping.None) return;
      // Flatten puts every item in {0}; graft puts item i of branch {p} in its own branch {p;i}.
      var all = m_data.Paths.SelectMany(p => ((IGH_Structure)m_data).get_Branch(p).Cast<T>().Select((v, i) => (v, path: p.AppendElement(i)))).ToList();
      m_data.Clear();
      if (DataMapping == GH_DataMapping.Flatten) m_data.AppendRange(all.Select(x => x.v), new GH_Path(0));
      else foreach (var x in all) m_data.Append(x.v, x.path);
    }

    static GH_ActiveObject Holder(IGH_Param p) => (GH_ActiveObject)(p as IParamCore)?.Owner ?? p as GH_ActiveObject;
    internal override IEnumerable<GH_ActiveObject> Downstream() => m_owner != null && m_owner.Params.Input.Contains(this) ? new[] { m_owner } : m_recipients.Select(Holder);
    internal override IEnumerable<GH_ActiveObject> Upstream() => m_sources.Select(Holder);
    internal override void Compute()
    {
      if (Locked) m_data.Clear(); else CollectData();
      Phase = GH_SolutionPhase.Computed;
    }
  }

  public abstract class GH_PersistentParam<T> : GH_Param<T> where T : class, IGH_Goo
  {
    protected GH_PersistentParam(GH_InstanceDescription tag) : base(tag) { }
    public GH_Structure<T> PersistentData { get; } = new GH_Structure<T>();

    // Replaces the persistent data with the given values, each turned into this parameter's type.
    public void SetPersistentData(params object[] values)
    {
      PersistentData.Clear();
      foreach (var v in values)
      {
        T t = Convert(v, out bool failed);
        if (failed) throw new InvalidCastException("Cannot convert '" + v + "' to " + TypeName);
        PersistentData.Append(t, new GH_Path(0));
      }
    }

    protected override void CollectVolatileData_Custom()
    {
      foreach (var p in PersistentData.Paths) m_data.AppendRange(((IGH_Structure)PersistentData).get_Branch(p).Cast<T>(), p);
    }

    protected abstract GH_GetterResult Prompt_Singular(ref T value);
    protected abstract GH_GetterResult Prompt_Plural(ref List<T> values);
    protected virtual ToolStripMenuItem Menu_CustomSingleValueItem() => null;

    public override bool Write(GH_IWriter writer)
    {
      var pd = writer.CreateChunk("PersistentData");
      var paths = PersistentData.Paths;
      pd.SetInt32("Count", paths.Count);
      for (int i = 0; i < paths.Count; i++)
      {
        var branch = pd.CreateChunk("Branch", i);
        var items = ((IGH_Structure)PersistentData).get_Branch(paths[i]);
        branch.SetString("Path", paths[i].ToString());
        branch.SetInt32("Count", items.Count);
        for (int j = 0; j < items.Count; j++)
          if (items[j] is IGH_Goo g) g.Write(branch.CreateChunk("Item", j));
      }
      return base.Write(writer);
    }

    public override bool Read(GH_IReader reader)
    {
      var pd = reader.FindChunk("PersistentData");
      if (pd != null)
      {
        PersistentData.Clear();
        int count = pd.GetInt32("Count");
        for (int i = 0; i < count; i++)
        {
          var branch = pd.FindChunk("Branch", i);
          var path = new GH_Path();
          path.FromString(branch.GetString("Path"));
          var list = PersistentData.EnsurePath(path);
          for (int j = 0, n = branch.GetInt32("Count"); j < n; j++)
          {
            var item = branch.FindChunk("Item", j);
            T t = null;
            if (item != null && !typeof(T).IsAbstract && !typeof(T).IsInterface)
            {
              t = (T)Activator.CreateInstance(typeof(T), true);
              if (!t.Read(item)) t = null;
            }
            list.Add(t);
          }
        }
      }
      return base.Read(reader);
    }
  }

  // The parameter the Add…Parameter calls create for built-in types.
  internal class Param_Of<T> : GH_PersistentParam<T> where T : class, IGH_Goo
  {
    readonly Guid m_id;
    internal Param_Of(string name, string nick, string desc, GH_ParamAccess access, Guid id) : base(new GH_InstanceDescription(name, nick, desc, "Params", "Primitive")) { Access = access; m_id = id; }
    public override Guid ComponentGuid => m_id;
    protected override GH_GetterResult Prompt_Singular(ref T value) => GH_GetterResult.cancel;
    protected override GH_GetterResult Prompt_Plural(ref List<T> values) => GH_GetterResult.cancel;
  }
}

namespace Grasshopper.Kernel.Parameters
{
  public class Param_Integer : GH_PersistentParam<GH_Integer>
  {
    public Param_Integer() : base(new GH_InstanceDescription("Integer", "Int", "Contains a collection of integer numbers", "Params", "Primitive")) { }
    public override Guid ComponentGuid => new Guid("{b49e26bb-c622-4b0a-a17e-34dcdfd2b21d}");
    // Named values are the entries of the parameter's menu: picking one makes its value the persistent data.
    readonly List<KeyValuePair<string, int>> m_named = new List<KeyValuePair<string, int>>();
    public void AddNamedValue(string name, int value) => m_named.Add(new KeyValuePair<string, int>(name, value));
    public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
    {
      foreach (var n in m_named) Menu_AppendItem(menu, n.Key, (s, e) => SetPersistentData(n.Value));
    }
    /// <summary>
    /// The prompt always gives cancel in this stub, whereas Grasshopper's integer parameter asks
    /// the user for a value through Rhino before setting its persistent data.
    /// </summary>
    protected override GH_GetterResult Prompt_Singular(ref GH_Integer value) => GH_GetterResult.cancel;
    protected override GH_GetterResult Prompt_Plural(ref List<GH_Integer> values) => GH_GetterResult.cancel;
  }

  public class Param_Number : GH_PersistentParam<GH_Number>
  {
    public Param_Number() : base(new GH_InstanceDescription("Number", "Num", "Contains a collection of floating point numbers", "Params", "Primitive")) { }
    public override Guid ComponentGuid => new Guid("{bcd091be-a2f1-4335-a30b-5666b9023ab8}");
    public bool UseDegrees { get; set; }
    /// <summary>
    /// The prompt always gives cancel in this stub, whereas Grasshopper's number parameter asks the
    /// user for a number through Rhino.
    /// </summary>
    protected override GH_GetterResult Prompt_Singular(ref GH_Number value) => GH_GetterResult.cancel;
    protected override GH_GetterResult Prompt_Plural(ref List<GH_Number> values) => GH_GetterResult.cancel;
  }
}
