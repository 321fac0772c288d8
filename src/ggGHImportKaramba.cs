/*
 * Two Grasshopper components that declare the same seven list outputs for bringing an analysis
 * model into Karamba: points, elements, supports, loads, sections, materials and joints, in that
 * order. ggGHImportKaramba derives from ggGHSolveBase and is driven by a single enable input.
 * ggGHImportKarambaFile derives directly from GH_Component and takes a file path instead. Both
 * turn off their preview and sit in the secondary toolbar group.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Linq;

using Grasshopper;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.GH;
using ZenviNia.GH.Structure;
using ZenviNia.Structure.Elements;
namespace ZenviNia
{
    public partial class ggGHImportKaramba : ggGHSolveBase
    {
        /// <summary>
        /// Registered under the plug-in's general subcategory, not the Karamba one used by the file
        /// variant.
        /// </summary>
        public ggGHImportKaramba() : base("fensaNo2000ToKaramba", "fensaNoToKaramba", "Import SAP2000 model into Karamba", ggGH.mGHCat, ggGH.mGHSubCat)
        {   Hidden = true; }
        /// <summary>
        /// Secondary exposure places it in the second group of the toolbar panel.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // No default is given, unlike the export components, so nothing counts as enabled
            // until a value is wired in.
            pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item);
        }
        /// <summary>
        /// The output order fixes the indices 0 to 6 used when setting results. Sections and
        /// Supports share the nickname "S", so they are told apart by full name or index.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddPointParameter("Points", "P", "Points", GH_ParamAccess.list);
            pManager.AddGenericParameter("Elements", "E", "Elements", GH_ParamAccess.list);
            pManager.AddGenericParameter("Supports", "S", "Supports", GH_ParamAccess.list);
            pManager.AddGenericParameter("Loads", "L", "Loads", GH_ParamAccess.list);
            pManager.AddGenericParameter("Sections", "S", "Sections", GH_ParamAccess.list);
            pManager.AddGenericParameter("Materials", "M", "Materials", GH_ParamAccess.list);
            pManager.AddGenericParameter("Joints", "J", "Joints", GH_ParamAccess.list);
        }
        public override Guid ComponentGuid { get { return new Guid("{DF59755F-19DE-470E-9168-067B48814239}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.sap_32x32; } }
    }
    public partial class ggGHImportKarambaFile : GH_Component
    {
        /// <summary>
        /// Placed in ggKarambaDetect.subcategoryImport so the import location can be set apart from
        /// the export one.
        /// </summary>
        public ggGHImportKarambaFile() : base("fensaNoFile2000ToKaramba", "fensaNoToKaramba", "Import SAP2000 model into Karamba from file", ggGH.mGHCat, ggKarambaDetect.subcategoryImport)
        { Hidden = true; }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        /// <summary>
        /// The only input is the path of the model file to read.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("FilePath", "P", "FilePath", GH_ParamAccess.item);
        }
        /// <summary>
        /// Mirrors ggGHImportKaramba's outputs exactly, so either component can feed the same
        /// downstream wiring.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddPointParameter("Points", "P", "Points", GH_ParamAccess.list);
            pManager.AddGenericParameter("Elements", "E", "Elements", GH_ParamAccess.list);
            pManager.AddGenericParameter("Supports", "S", "Supports", GH_ParamAccess.list);
            pManager.AddGenericParameter("Loads", "L", "Loads", GH_ParamAccess.list);
            pManager.AddGenericParameter("Sections", "S", "Sections", GH_ParamAccess.list);
            pManager.AddGenericParameter("Materials", "M", "Materials", GH_ParamAccess.list);
            pManager.AddGenericParameter("Joints", "J", "Joints", GH_ParamAccess.list);
        }
        /// <summary>
        /// Each component keeps its own Guid, which is what a saved definition uses to find it.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{10004C21-457E-41B8-9C70-32907F3A4EE4}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.sap_32x32; } }
    }
}
