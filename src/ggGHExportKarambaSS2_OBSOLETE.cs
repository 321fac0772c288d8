/*
 * A hidden copy of the Karamba export component, kept under its own component Guid. It has the
 * same name, model field, log output and IFC menu entries as the primary export, but only the
 * enabled, model and independent inputs, with no material mapping.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Grasshopper;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

using ZenviNia.GH;
using ZenviNia.Structure;
using ZenviNia.Ifc;
namespace ZenviNia
{
    public partial class ggGHExportKarambaSS2_OBSOLETE : ggGHSolveBase
    {
        /// <summary>
        /// Holds the Karamba model as generic geometric goo, starting as null.
        /// </summary>
        internal IGH_GeometricGoo mKarambaModel = null;
        public ggGHExportKarambaSS2_OBSOLETE() : base("ggKarambaToSAP2000", "ggKarambaSAP", "Export Karamba model to SAP2000", ggGH.mGHCat, ggKarambaDetect.subcategory)
        {   Hidden = true; }
        /// <summary>
        /// The hidden exposure keeps it off the toolbar while its distinct Guid still lets it be
        /// placed.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// Input indices are 0 enabled (default false), 1 model and 2 independent (default true).
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Model", "M", "Karamaba Model", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Independent", "I", "Model independent from other ZenviNia components", GH_ParamAccess.item, true);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }
        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            base.AppendAdditionalMenuItems(menu);
            Menu_AppendSeparator(menu);
            Menu_AppendItem(menu, "Export to IFC4", ExportToIFC4);
            Menu_AppendItem(menu, "Export to IFC2x3", ExportToIFC);
        }

        /// <summary>
        /// The two menu entries differ only in the IFC release passed to the shared export
        /// overload.
        /// </summary>
        private void ExportToIFC4(object sender, EventArgs e) { ExportToIFC(ReleaseVersion.IFC4A2); }
        private void ExportToIFC(object sender, EventArgs e) { ExportToIFC(ReleaseVersion.IFC2x3); }
        public override Guid ComponentGuid { get { return new Guid("{49149173-3A21-42DD-91B0-2EA56096D059}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.sap_32x32; } }
    }
}
