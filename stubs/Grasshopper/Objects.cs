// Stand-in for Grasshopper (the host that loads this plug-in) document objects: written from this project's calls; not the real library.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GH_IO.Serialization;
using Grasshopper.GUI;

namespace Grasshopper.Kernel
{
  [Flags]
  public enum GH_Exposure { hidden = -1, primary = 2, secondary = 4, tertiary = 8, quarternary = 16, quinary = 32, senary = 64, septenary = 128, octonary = 256, obscure = 65536 }
  public enum GH_RuntimeMessageLevel { Blank = 0, Remark = 1, Warning = 10, Error = 20 }
  public enum GH_SolutionPhase { Blank, Collecting, Collected, Computing, Computed, Failed }
  public enum GH_ObjectResponse { Ignore, Capture, Release, Handled }
  public enum GH_GetterResult { success, cancel, accept, list }
  public enum GH_ParamAccess { item, list, tree }
  public enum GH_ParamData { @void, local, remote }
  public enum GH_ParamKind { unknown, floating, input, output }
  public enum GH_DataMapping { None, Flatten, Graft, flatten = Flatten }
  public enum GH_ProcessStep { PreProcess, Process, PostProcess }
  public enum GH_LoadingInstruction { Proceed, Abort }

  public class GH_InstanceDescription
  {
    public GH_InstanceDescription(string name, string nickname, string description, string category, string subcategory)
    {
      Name = name; NickName = nickname; Description = description; Category = category; SubCategory = subcategory;
    }
    public string Name { get; set; }
    public string NickName { get; set; }
    public string Description { get; set; }
    public string Category { get; set; }
    public string SubCategory { get; set; }
  }

  public interface IGH_DocumentObject
  {
    string Name { get; set; }
    string NickName { get; set; }
    string Description { get; set; }
    string Category { get; set; }
    string SubCategory { get; set; }
    Guid ComponentGuid { get; }
    Guid InstanceGuid { get; }
    GH_Exposure Exposure { get; }
    IGH_Attributes Attributes { get; }
    GH_Document OnPingDocument();
    bool Write(GH_IWriter writer);
    bool Read(GH_IReader reader);
  }

  public interface IGH_ActiveObject : IGH_DocumentObject
  {
    bool Locked { get; set; }
    GH_SolutionPhase Phase { get; }
    void ExpireSolution(bool recompute);
    void ClearData();
    void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text);
    IList<string> RuntimeMessages(GH_RuntimeMessageLevel level);
  }

  public abstract class GH_DocumentObject : IGH_DocumentObject
  {
    protected GH_DocumentObject(string name, string nickname, string description, string category, string subCategory)
    {
      Name = name; NickName = nickname; Description = description; Category = category; SubCategory = subCategory;
    }
    public string Name { get; set; }
    public string NickName { get; set; }
    public string Description { get; set; }
    public string Category { get; set; }
    public string SubCategory { get; set; }
    public Guid InstanceGuid { get; internal set; } = Guid.NewGuid();
    public abstract Guid ComponentGuid { get; }
    public virtual GH_Exposure Exposure => GH_Exposure.primary;
    public virtual bool Obsolete => false;
    protected virtual Bitmap Icon => null;
    protected IGH_Attributes m_attributes;
    public IGH_Attributes Attributes { get { if (m_attributes == null) CreateAttributes(); return m_attributes; } }
    public abstract void CreateAttributes();
    internal GH_Document m_document;
    public virtual GH_Document OnPingDocument() => m_document;
    public virtual void ExpireSolution(bool recompute) { if (recompute) OnPingDocument()?.NewSolution(false); }
    /// <summary>
    /// The body is empty in this stub, so expiring the preview never redraws anything, unlike
    /// Grasshopper, where passing true asks for the Rhino viewports to be redrawn.
    /// </summary>
    public virtual void ExpirePreview(bool redraw) { }
    public virtual void AppendAdditionalMenuItems(ToolStripDropDown menu) { }

    public virtual bool Write(GH_IWriter writer)
    {
      writer.SetString("Name", Name);
      writer.SetString("NickName", NickName);
      writer.SetString("InstanceGuid", InstanceGuid.ToString());
      return true;
    }
    public virtual bool Read(GH_IReader reader)
    {
      string s = null;
      if (reader.TryGetString("Name", ref s)) Name = s;
      if (reader.TryGetString("NickName", ref s)) NickName = s;
      if (reader.TryGetString("InstanceGuid", ref s) && Guid.TryParse(s, out Guid g)) InstanceGuid = g;
      return true;
    }

    public static ToolStripMenuItem Menu_AppendItem(ToolStrip menu, string text, EventHandler click = null, bool enabled = true, bool @checked = false)
    {
      var item = new ToolStripMenuItem(text) { Enabled = enabled, Checked = @checked };
      if (click != null) item.Click += click;
      menu.Items.Add(item);
      return item;
    }
    public static void Menu_AppendSeparator(ToolStrip menu) => menu.Items.Add(new ToolStripSeparator());
    public static GH_MenuCustomControl Menu_AppendCustomItem(ToolStrip menu, Control control, GH_MenuCustomControl.KeyDownEventHandler keydown = null, bool enabled = true, int width = -1, bool lockWidth = false)
    {
      var c = new GH_MenuCustomControl(control, keydown);
      if (width > 0) control.Width = width;
      control.Enabled = enabled;
      menu.Items.Add(new ToolStripControlHost(control));
      return c;
    }
    public override string ToString() => Name;
  }

  // Keeps runtime messages, lock state and the solution phase.
  public abstract class GH_ActiveObject : GH_DocumentObject, IGH_ActiveObject
  {
    protected GH_ActiveObject(string name, string nickname, string description, string category, string subCategory) : base(name, nickname, description, category, subCategory) { }
    readonly List<KeyValuePair<GH_RuntimeMessageLevel, string>> m_messages = new List<KeyValuePair<GH_RuntimeMessageLevel, string>>();
    public bool Locked { get; set; }
    public bool Hidden { get; set; }
    public GH_SolutionPhase Phase { get; internal set; } = GH_SolutionPhase.Blank;
    public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text) => m_messages.Add(new KeyValuePair<GH_RuntimeMessageLevel, string>(level, text));
    public IList<string> RuntimeMessages(GH_RuntimeMessageLevel level) => m_messages.Where(m => m.Key == level).Select(m => m.Value).ToList();
    public virtual void ClearData() => m_messages.Clear();
    // Clears this object and everything downstream of it; with recompute a new solution starts.
    public override void ExpireSolution(bool recompute)
    {
      Expire(new HashSet<IGH_ActiveObject>());
      base.ExpireSolution(recompute);
    }
    internal void Expire(HashSet<IGH_ActiveObject> done)
    {
      if (!done.Add(this)) return;
      ClearData();
      Phase = GH_SolutionPhase.Blank;
      foreach (var r in Downstream()) r.Expire(done);
    }
    internal abstract IEnumerable<GH_ActiveObject> Downstream();
    internal abstract IEnumerable<GH_ActiveObject> Upstream();
    internal abstract void Compute();
  }

  public class GH_SolutionEventArgs : EventArgs
  {
    internal GH_SolutionEventArgs(GH_Document document) { Document = document; }
    public GH_Document Document { get; }
  }

  public interface IGH_BakeAwareData
  {
    bool BakeGeometry(Rhino.RhinoDoc doc, Rhino.DocObjects.ObjectAttributes att, out Guid obj_guid);
  }

  public interface IGH_PreviewData
  {
    Rhino.Geometry.BoundingBox ClippingBox { get; }
    void DrawViewportWires(GH_PreviewWireArgs args);
    void DrawViewportMeshes(GH_PreviewMeshArgs args);
  }

  public interface IGH_StateAwareObject
  {
    string SaveState();
    void LoadState(string state);
  }

  public class GH_PreviewWireArgs
  {
    internal GH_PreviewWireArgs(Rhino.Display.DisplayPipeline pipeline, Color color, int thickness) { Pipeline = pipeline; Color = color; Thickness = thickness; }
    public Rhino.Display.DisplayPipeline Pipeline { get; }
    public Color Color { get; }
    public int Thickness { get; }
  }

  public class GH_PreviewMeshArgs
  {
    internal GH_PreviewMeshArgs(Rhino.Display.DisplayPipeline pipeline, Rhino.Display.DisplayMaterial material) { Pipeline = pipeline; Material = material; }
    public Rhino.Display.DisplayPipeline Pipeline { get; }
    public Rhino.Display.DisplayMaterial Material { get; }
  }

  public static class GH_FontServer
  {
    static Font s_standard;
    public static Font Standard => s_standard ?? (s_standard = new Font(FontFamily.GenericSansSerif, 8f));
    public static SizeF MeasureString(string text, Font font)
    {
      using (var bmp = new Bitmap(1, 1))
      using (var g = Graphics.FromImage(bmp)) return g.MeasureString(text ?? "", font);
    }
  }
}
