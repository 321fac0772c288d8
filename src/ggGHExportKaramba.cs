/*
 * A Grasshopper component for exporting a Karamba structural model. It takes an enable switch, the
 * model, an independence flag and optional material-mapping lines, and outputs a text log. Its
 * context menu adds two IFC export entries, which call an ExportToIFC overload with the chosen IFC
 * release.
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
    public partial class ggGHExportKaramba : ggGHSolveBase
    {
        /// <summary>
        /// Holds the Karamba model as generic geometric goo, starting as null.
        /// </summary>
        internal IGH_GeometricGoo mKarambaModel = null;
        /// <summary>
        /// Sits in the plug-in's category under the Karamba subcategory from ggKarambaDetect.
        /// Hidden turns off the component's geometry preview.
        /// </summary>
        public ggGHExportKaramba() : base("ggKarambaToSAP2000", "ggKarambaSAP", "Export Karamba model to SAP2000", ggGH.mGHCat, ggKarambaDetect.subcategory)
        { Hidden = true; }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        /// <summary>
        /// Input order sets the indices used elsewhere: 0 enabled (false by default), 1 model, 2
        /// independent (true by default), 3 material mapping.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Model", "M", "Karamaba Model", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Independent", "I", "Model independent from other ZenviNia components", GH_ParamAccess.item, true);
            pManager.AddTextParameter("Material Mapping", "M", "Material Mapping with ; delimiter each line", GH_ParamAccess.list);
            // Index 3 is the material mapping list, so a solve can run with no mapping wired in.
            pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }
        /// <summary>
        /// The base menu items come first, then a separator, then the two IFC export choices.
        /// </summary>
        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            base.AppendAdditionalMenuItems(menu);
            Menu_AppendSeparator(menu);
            Menu_AppendItem(menu, "Export to IFC4", ExportToIFC4);
            Menu_AppendItem(menu, "Export to IFC2x3", ExportToIFC);
        }

        /// <summary>
        /// The menu handlers only pick the IFC release; the overload taking a ReleaseVersion does
        /// the export.
        /// </summary>
        private void ExportToIFC4(object sender, EventArgs e) { ExportToIFC(ReleaseVersion.IFC4A2); }
        private void ExportToIFC(object sender, EventArgs e) { ExportToIFC(ReleaseVersion.IFC2x3); }
        public override Guid ComponentGuid { get { return new Guid("{561A32B6-11B1-4944-93A4-9AFA779A8A0F}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.sap_32x32; } }
    }
}
