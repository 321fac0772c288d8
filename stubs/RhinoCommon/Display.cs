// Stand-in for RhinoCommon (Rhino, a CAD system) display, UI and settings: written from this project's calls; not the real library.
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Rhino.Geometry;

namespace Rhino.Display
{
  public enum PointStyle { X }
  public class DisplayMaterial { }

  // No viewport exists headless: drawing requests are accepted and nothing is drawn.
  public class DisplayPipeline
  {
    public void DrawBrepShaded(Brep brep, DisplayMaterial material) { }
    public void DrawBrepWires(Brep brep, Color color) { }
    public void DrawBrepWires(Brep brep, Color color, int wireDensity) { }
    public void DrawCurve(Curve curve, Color color) { }
    public void DrawCurve(Curve curve, Color color, int thickness) { }
    public void DrawMeshFalseColors(Mesh mesh) { }
    public void DrawMeshShaded(Mesh mesh, DisplayMaterial material) { }
    public void DrawMeshWires(Mesh mesh, Color color, int thickness) { }
    public void DrawPoint(Point3d point, PointStyle style, int radius, Color color) { }
    public void DrawPolyline(IEnumerable<Point3d> polyline, Color color, int thickness) { }
  }
}

namespace Rhino.UI
{
  public static class RhinoEtoApp
  {
    // Headless: there is no main window.
    public static Eto.Forms.Window MainWindow => null;
  }
}

namespace Rhino.ApplicationSettings
{
  public static class FileSettings
  {
    // Headless there is no Rhino installation: the folder this library was loaded from.
    public static DirectoryInfo InstallFolder => new DirectoryInfo(Path.GetDirectoryName(typeof(FileSettings).Assembly.Location));
  }
}

// Namespaces the code imports without using anything from them.
namespace Rhino.UI.Gumball { internal static class Namespace { } }
namespace Rhino.NodeInCode { internal static class Namespace { } }
namespace Rhino.Render { internal static class Namespace { } }
namespace Rhino.Runtime.InteropServices { internal static class Namespace { } }
