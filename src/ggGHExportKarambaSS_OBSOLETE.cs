/*
 * An older hidden Karamba export component built on GH_Component. It declares only an enable
 * switch, a model input and a log output, under literal "Karamba" and "Export" category strings.
 */
using System;
using System.Drawing;

using Grasshopper;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

namespace ZenviNia
{
  public partial class ggGHExportKarambaSS_OBSOLETE : GH_Component
  {
    /// <summary>
    /// The category and subcategory are literals here, unlike the later export components that take
    /// them from shared fields.
    /// </summary>
    public ggGHExportKarambaSS_OBSOLETE()
      : base("ggKarambaToSAP2000", "ggKarambaSAP", "Export Karamba model to SAP2000", "Karamba", "Export")
    { Hidden = true; }
    /// <summary>
    /// Hidden exposure keeps it off the toolbar.
    /// </summary>
    public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, false);
      pManager.AddGenericParameter("Model", "M", "Karamaba Model", GH_ParamAccess.item);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
    }
    public override Guid ComponentGuid { get { return new Guid("{492C3EDA-993B-406E-B31D-F9A95CEF102A}"); } }
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.sap_32x32; } }
  }
}
