// Stand-in for Grasshopper (the host that loads this plug-in) canvas, attributes and menus: written from this project's calls; not the real library. Nothing is drawn.
using System;
using System.Drawing;
using System.Windows.Forms;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;

namespace Grasshopper.Documentation { internal static class GH_DocumentationNamespace { } }
namespace Grasshopper.GUI.Gradient { internal static class GH_GradientNamespace { } }
namespace Grasshopper.Kernel.Geometry { internal static class GH_GeometryNamespace { } }
namespace Grasshopper.Kernel.Geometry.Delaunay { internal static class GH_DelaunayNamespace { } }
namespace Grasshopper.Kernel.Geometry.Voronoi { internal static class GH_VoronoiNamespace { } }
namespace Grasshopper.Kernel.Parameters.Hints { internal static class GH_HintsNamespace { } }
namespace Grasshopper.Kernel.Special { internal static class GH_SpecialNamespace { } }
namespace Grasshopper.Kernel.Undo { internal static class GH_UndoNamespace { } }

namespace Grasshopper.GUI
{
  public class GH_CanvasMouseEvent
  {
    internal GH_CanvasMouseEvent(MouseButtons button, PointF location) { Button = button; CanvasLocation = location; }
    public MouseButtons Button { get; }
    public PointF CanvasLocation { get; }
  }

  public class GH_MenuCustomControl
  {
    public delegate void KeyDownEventHandler(GH_MenuCustomControl sender, KeyEventArgs e);
    internal GH_MenuCustomControl(Control control, KeyDownEventHandler keyDown)
    {
      Control = control;
      if (keyDown != null) control.KeyDown += (s, e) => keyDown(this, e);
    }
    public Control Control { get; }
  }
}

namespace Grasshopper.GUI.Canvas
{
  public enum GH_CanvasChannel { Groups, Wires, Objects, Overlay, First = Groups, Last = Overlay }
  public enum GH_Palette { Normal, Hidden, Locked, Warning, Error, Black, White, Grey, Pink, Blue, Brown, Transparent }
  public enum GH_PickBox { Contain, Overlap }

  public class GH_CanvasDocumentChangedEventArgs : EventArgs
  {
    internal GH_CanvasDocumentChangedEventArgs(GH_Document newDocument) { NewDocument = newDocument; }
    public GH_Document NewDocument { get; }
  }

  public class GH_Viewport
  {
    public float Zoom { get; set; } = 1f;
    /// <summary>
    /// In this stub every rectangle counts as visible, whatever its position and padding.
    /// Grasshopper instead tests the rectangle, grown by the padding, against the visible part of
    /// the canvas.
    /// </summary>
    public bool IsVisible(ref RectangleF rec, float padding) => true;
  }

  // A canvas without a window: it holds a document and tells its listeners when that changes.
  public class GH_Canvas
  {
    GH_Document m_doc;
    public delegate void DocumentChangedEventHandler(GH_Canvas sender, GH_CanvasDocumentChangedEventArgs e);
    public event DocumentChangedEventHandler DocumentChanged;
    public GH_Document Document
    {
      get => m_doc;
      set
      {
        if (value == m_doc) return;
        m_doc = value;
        DocumentChanged?.Invoke(this, new GH_CanvasDocumentChangedEventArgs(value));
      }
    }
    public GH_Viewport Viewport { get; } = new GH_Viewport();
    public Graphics Graphics => null;
    /// <summary>
    /// In this stub Refresh does nothing. In Grasshopper the canvas is a Windows Forms control, and
    /// Refresh repaints it.
    /// </summary>
    public void Refresh() { }
  }

  public class GH_Capsule : IDisposable
  {
    GH_Capsule(RectangleF box) { Box = Rectangle.Round(box); }
    public Rectangle Box { get; }
    public static GH_Capsule CreateCapsule(RectangleF box, GH_Palette palette) => new GH_Capsule(box);
    public static GH_Capsule CreateTextCapsule(RectangleF box, RectangleF textbox, GH_Palette palette, string text, int highlight = 0, int radius = 3) => new GH_Capsule(box);
    public void AddOutputGrip(float y) { }
    public void Render(Graphics graphics, bool selected, bool locked, bool hidden) { }
    public void Dispose() { }
  }
}

namespace Grasshopper.Kernel
{
  public interface IGH_Attributes
  {
    bool Selected { get; set; }
  }

  public abstract class GH_Attributes<T> : IGH_Attributes where T : IGH_DocumentObject
  {
    protected GH_Attributes(T owner) { Owner = owner; }
    public T Owner { get; }
    public virtual RectangleF Bounds { get; set; }
    public virtual PointF Pivot { get; set; }
    public virtual bool Selected { get; set; }
    public virtual bool HasInputGrip => true;
    public virtual bool HasOutputGrip => true;
    public virtual bool TooltipEnabled => true;
    public virtual bool AllowMessageBalloon => true;
    public PointF OutputGrip => new PointF(Bounds.Right, Bounds.Top + Bounds.Height / 2);
    public virtual void ExpireLayout() { }
    public void PerformLayout() => Layout();
    protected virtual void Layout() => Bounds = new RectangleF(Pivot, Bounds.Size);
    protected virtual void PrepareForRender(GH_Canvas canvas) { }
    protected virtual void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel) { }
    public virtual bool IsMenuRegion(PointF point) => Bounds.Contains(point);
    public virtual bool IsPickRegion(PointF point) => Bounds.Contains(point);
    public virtual bool IsPickRegion(RectangleF box, GH_PickBox method) => method == GH_PickBox.Contain ? box.Contains(Bounds) : box.IntersectsWith(Bounds);
    public virtual bool IsTooltipRegion(PointF point) => Bounds.Contains(point);
    public virtual GH_ObjectResponse RespondToMouseDown(GH_Canvas sender, GH_CanvasMouseEvent e) => GH_ObjectResponse.Ignore;
    public virtual GH_ObjectResponse RespondToMouseUp(GH_Canvas sender, GH_CanvasMouseEvent e) => GH_ObjectResponse.Ignore;
    public virtual GH_ObjectResponse RespondToMouseDoubleClick(GH_Canvas sender, GH_CanvasMouseEvent e) => GH_ObjectResponse.Ignore;
  }
}

namespace Grasshopper.Kernel.Attributes
{
  public class GH_ComponentAttributes : GH_Attributes<IGH_Component>
  {
    public GH_ComponentAttributes(IGH_Component owner) : base(owner) { }
  }

  internal class GH_FloatingParamAttributes : GH_Attributes<IGH_Param>
  {
    internal GH_FloatingParamAttributes(IGH_Param owner) : base(owner) { }
  }
}
