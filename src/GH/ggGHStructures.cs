/*
 * Provides Grasshopper canvas pieces for structural IFC work: an attribute class that draws a
 * bake-structure object as a name capsule plus a clickable switch capsule with an output grip, two
 * components that export the structural model to an IFC file, and a component that gathers
 * tolerances, projection and restraint planes, IFC class filters and mapping file paths into one
 * ConvertFromIfcOptions value. The attribute class splits its work across three steps: Layout
 * sizes the whole box, PrepareForRender carves that box into the two capsules, and Render draws
 * them. ExpireLayout drops both capsules so the next render rebuilds them. The export components
 * read their inputs in order, resolve a .ifc path and emit that path only when the export call
 * reports success.
 */
using System.Drawing;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using Grasshopper;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Types;
using Rhino.Display;
using Rhino.FileIO;
using Rhino.Geometry;
using Rhino.Runtime;
using Rhino.UI;
using Rhino.UI.Gumball;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Rhino.Display;
using ZenviNia.Structure;
using ZenviNia.Ifc;
using System.Runtime.InteropServices;
using ZenviNia.GH.Structure;
using GH_IO.Serialization;

namespace ZenviNia.GH
{

    /// <summary>
    /// Draws the owning GH_GGBakeStructure as a blue name capsule followed by a fixed-width black
    /// switch capsule. The object has only an output grip, and a left double-click bakes it.
    /// </summary>
    public class GH_GGBakeSwitchAttributes: GH_Attributes<GH_GGBakeStructure>
    {
        /// <summary>
        /// Both capsules are cached between renders. A null value means the capsule must be rebuilt
        /// from the current Bounds in PrepareForRender.
        /// </summary>
        protected GH_Capsule mNameCapsule;
        protected GH_Capsule mSwitchCapsule;

        public override bool HasOutputGrip => true;
        public override bool HasInputGrip => false;
        public override bool TooltipEnabled => false;

        /// <summary>
        /// Width reserved at the right for the switch capsule. The 24-wide icon drawn inside it
        /// leaves (40 - 24) / 2 = 8 units on each side.
        /// </summary>
        const int mSwitchWidth = 40;
        public GH_GGBakeSwitchAttributes(GH_GGBakeStructure owner): base(owner)
        {
            // Runs layout at once so Bounds holds a size before the first render.
            PerformLayout();
        }

        /// <summary>
        /// Disposes and clears both capsules together. They must be rebuilt as a pair, because
        /// PrepareForRender places the switch capsule from the Bounds that the name-capsule step
        /// has just shrunk.
        /// </summary>
        public override void ExpireLayout()
        {
            base.ExpireLayout();

            if (mNameCapsule != null)
            {
                mNameCapsule.Dispose();
                mNameCapsule = null;
            }
            if (mSwitchCapsule != null)
            {
                mSwitchCapsule.Dispose();
                mSwitchCapsule = null;
            }
        }

        /// <summary>
        /// Width is the nickname's measured width plus 10, with a floor of 20, plus the switch
        /// width. For example, a nickname measuring 50 gives 60 + 40 = 100. PrepareForRender later
        /// replaces the height of 20 with 26.
        /// </summary>
        protected override void Layout()
        {
            var s = GH_FontServer.MeasureString(Owner.NickName, GH_FontServer.Standard);

            Bounds = new RectangleF(Pivot.X, Pivot.Y, Math.Max(20, s.Width + 10f) +mSwitchWidth, 20f);
        }
        /// <summary>
        /// A left double-click asks the owner to bake, then expires the layout and the solution so
        /// the object is redrawn and recomputed. Any other button returns Ignore, leaving the event
        /// to default handling.
        /// </summary>
        public override GH_ObjectResponse RespondToMouseDoubleClick(GH_Canvas sender,GH_CanvasMouseEvent e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Owner.bake();
                ExpireLayout();
                Owner.ExpireSolution(true);
                return GH_ObjectResponse.Handled;
            }
            return GH_ObjectResponse.Ignore;
        }

        protected override void PrepareForRender(GH_Canvas iCanvas)
        {
            // Removes the switch width from Bounds and sets the height to 26, so that in the
            // 100-wide example the name capsule spans the first 60 units.
            if (mNameCapsule == null)
            {
                var r = Bounds;
                r.Width -= mSwitchWidth;
                r.Height = 26;
                Bounds = r;

                mNameCapsule = GH_Capsule.CreateTextCapsule(r,r,GH_Palette.Blue,Owner.NickName);
            }
            if (mSwitchCapsule == null)
            {
                // The switch capsule starts at the right edge of the shrunk Bounds, covering 60 to
                // 100 in the example. Bounds is then widened back so selection and hit tests cover
                // both capsules. The grip is added after that widening, so its height comes from
                // the full box.
                var r = new RectangleF(Bounds.X, Bounds.Y, mSwitchWidth, 26);
                r.X = Bounds.Right;
                mSwitchCapsule = GH_Capsule.CreateCapsule(r,GH_Palette.Black);
                r = Bounds;
                r.Width += mSwitchWidth;
                Bounds = r;
                mSwitchCapsule.AddOutputGrip(OutputGrip.Y);
            }
        }

        /// <summary>
        /// Draws only on the Objects channel and returns early when the box, grown by 10, is off
        /// screen. It uses the capsules that PrepareForRender created.
        /// </summary>
        protected override void Render(GH_Canvas canvas, System.Drawing.Graphics graphics, GH_CanvasChannel channel)
        {
          if(channel == GH_CanvasChannel.Objects)
          {
            RectangleF r = Bounds;
            if (!canvas.Viewport.IsVisible(ref r, 10f))
            {
              return;
            }
            mNameCapsule.Render(canvas.Graphics,Selected,Owner.Locked, true);
            mSwitchCapsule.Render(canvas.Graphics,Selected,Owner.Locked, false);

            // The icon is drawn only above 0.4 zoom. It is centred horizontally in the switch box
            // using integer arithmetic (X + 8 for a 40-wide box) and sits 1 unit below its top.
            if (canvas.Viewport.Zoom > 0.4)
            {
              Rectangle plug = new Rectangle();
              plug.Width = 24;
              plug.Height = 24;
              plug.X = mSwitchCapsule.Box.X + (mSwitchCapsule.Box.Width  - 24) / 2;
              plug.Y = mSwitchCapsule.Box.Y + 1;
              canvas.Graphics.DrawImage(ZenviNia.Properties.Resources.BakeStructure, plug);
            }
          }
        }
    }

    /// <summary>
    /// Exports the structural model to an IFC file when Enabled is true. Its preview is switched
    /// off from construction.
    /// </summary>
    public class ggStreamBakeIfc : ggGHSolveBase
    {
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.logo_ifc24x24;

        public ggStreamBakeIfc() : base(ggGH.mPref  + "StreamBakeToIfc", "ggSBI", "Stream Bake Ifc", ggGH.mGHCat, ggGH.mGHSubCat)
        {
            Hidden = true;
        }

        public override GH_Exposure Exposure => GH_Exposure.tertiary | GH_Exposure.obscure;

        /// <summary>
        /// Takes five inputs. Enabled and Path are optional; the IFC4, Analysis and Merge switches
        /// default to true.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("IFC4", "R", "IFC4 schema", GH_ParamAccess.item,true);
            pManager.AddTextParameter("Path", "P", "FilePath", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Analysis", "A", "Include Structural Analysis definition", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Merge", "M", "Merge adjacent linear elements into a common physical if element is not influenced by releases at same end or adjacent end (influence can extend over 2 elements).  Elements will recieve LinearReleases for partial moment transfer", GH_ParamAccess.item, true);
            pManager[0].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Path", "P", "Path file to generated IFC file", GH_ParamAccess.item);
        }
        /// <summary>
        /// The export runs only when input 0 can be read and is true. Otherwise nothing is written
        /// and the output stays empty.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            try
            {
                bool export = false;
                bool version4 = true;
                bool analysis = true;
                bool merge = true;
                if (DA.GetData(0, ref export))
                {
                    if (export)
                    {
                        // Sets the inherited mEnabled flag before any export work is done.
                        mEnabled = true;
                        DA.GetData(1, ref version4);
                        string path = "";
                        string doc = OnPingDocument().FilePath;
                        DA.GetData(2, ref path);
                        // Passes the raw Path input (possibly empty) and the current document to
                        // ggGHBasic.filePathWithGhDefault with a .ifc extension. Its result is the
                        // path written to and reported.
                        path = ggGHBasic.filePathWithGhDefault(path, OnPingDocument(), ".ifc",false);
                        DA.GetData(3, ref analysis);
                        DA.GetData(4, ref merge);
                        // IFC4 true selects the Ifc4 model view and false selects Ifc2x3.
                        ModelView modelView = version4 ? ModelView.Ifc4 : ModelView.Ifc2x3;
                        ZenviNia.Structure.StructureAnalysisModel.ConvertToIfcOptions options = new ZenviNia.Structure.StructureAnalysisModel.ConvertToIfcOptions();
                        // The Merge and Analysis inputs map directly onto the export options. All
                        // other option values keep their ConvertToIfcOptions defaults.
                        options.MergeAdjacentCurveElements = merge;
                        options.GenerateStructureAnalysis = analysis;
                        // The output is set only when ExportToIFC returns true. A false return
                        // leaves the output empty and adds no message.
                        if (pelnoVan.ExportToIFC(modelView, path, options))
                        {
                            DA.SetData(0, path);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception becomes an error message that joins "ggIFC" with the exception
                // message and stack trace. No output is set in that case.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "ggIFC" + ex.Message + ex.StackTrace);
            }
        }
        public override Guid ComponentGuid => new Guid("515e9429-5896-48dc-b557-25a79c395d90");
    }
    /// <summary>
    /// Has the same name and nickname as ggStreamBakeIfc but its own GUID and hidden exposure. It
    /// offers only the Enabled, IFC4 and Path inputs.
    /// </summary>
    public class ggStreamBakeIfc_OBSOLETE : ggGHSolveBase
    {
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.logo_ifc24x24;

        public ggStreamBakeIfc_OBSOLETE() : base(ggGH.mPref  + "StreamBakeToIfc", "ggSBI", "Stream Bake Ifc", ggGH.mGHCat, ggGH.mGHSubCat)
        {
            Hidden = true;
        }

        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("IFC4", "R", "IFC4 schema", GH_ParamAccess.item,true);
            pManager.AddTextParameter("Path", "P", "FilePath", GH_ParamAccess.item);
            pManager[0].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Path", "P", "Path file to written file", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            try
            {
                bool export = false;
                bool version4 = true;
                if (DA.GetData(0, ref export))
                {
                    if (export)
                    {
                        mEnabled = true;
                        DA.GetData(1, ref version4);
                        string path = "";
                        string doc = OnPingDocument().FilePath;
                        DA.GetData(2, ref path);
                        path = ggGHBasic.filePathWithGhDefault(path, OnPingDocument(), ".ifc",false);
                        // Options are default-constructed, so merge and analysis behaviour follow
                        // ConvertToIfcOptions defaults with no input to change them.
                        ZenviNia.Structure.StructureAnalysisModel.ConvertToIfcOptions options = new ZenviNia.Structure.StructureAnalysisModel.ConvertToIfcOptions();
                        if (pelnoVan.ExportToIFC(version4 ? ModelView.Ifc4 : ModelView.Ifc2x3, path, options))
                        {
                            // As in ggStreamBakeIfc, the path is emitted only after a successful
                            // export.
                            DA.SetData(0, path);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "ggIFC" + ex.Message + ex.StackTrace);
            }
        }
        public override Guid ComponentGuid => new Guid("{2721546C-1B30-4295-B461-07EE8211906C}");
    }
    /// <summary>
    /// Collects detection tolerances, projection and restraint geometry, IFC class filters and
    /// mapping files into a GH_ConvertFromIfcOptions value for other components. It produces no
    /// geometry itself.
    /// </summary>
    public class ggConvertIfcOptions : ggGHComp
    {
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.logo_ifc24x24;
        public ggConvertIfcOptions() : base(ggGH.mPref  + "ConvertIfcOptions", "O", "Options for converting from IFC", ggGH.mGHCat, ggGH.mGHSubCat) { }
        public override GH_Exposure Exposure => GH_Exposure.primary | GH_Exposure.obscure;

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // The length defaults are multiplied by GGRhino.mScaleToCAD. With a scalar of 1000,
            // the plan, vertical, brace, flex and opening defaults become 200, 500, 1200, 50 and
            // 1000.
            double scalar = ZenviNia.GGRhino.GGRhino.mScaleToCAD;
            pManager.AddNumberParameter("Plan Node Seek", "P", "Radius search zone for existing node within horizontal plane", GH_ParamAccess.item, 0.2 * scalar);
            pManager.AddNumberParameter("Vertical Node Seek", "V", "Vertical range to search for nodes", GH_ParamAccess.item, 0.5 * scalar);
            pManager.AddNumberParameter("Brace Node Seek", "B", "Vertical range to search for nodes", GH_ParamAccess.item, 1.2 * scalar);
            pManager.AddNumberParameter("Flex Tolerance", "F", "Acceptable deviation distance for resulting member axis", GH_ParamAccess.item, 0.05 * scalar);
            pManager.AddNumberParameter("Opening Size", "O", "Minimum size of opening to be included", GH_ParamAccess.item, 1 * scalar);
            pManager.AddBooleanParameter("Split", "Split", "Split members into elements at junctions", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Project", "P", "Project nodes to stories", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Grids", "P", "Project nodes to Ifc Grids", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("HorizPlanes", "H", "Horizontal Planes or Planar Curves to project nodes onto. If a Planar Curve is provided nodes or members within that bounding of the curve will be snapped or split", GH_ParamAccess.list);
            pManager.AddGenericParameter("ProjectionPlanes", "P", "Other Planes or Planar Curves to project nodes onto. If a Planar Curve is provided nodes or members within that bounding of the curve will be snapped or split", GH_ParamAccess.list);
            pManager.AddGenericParameter("RestraintPlanes", "R", "Planes or Planar Curves to test and create pin restraints at for column and walls.", GH_ParamAccess.list);
            pManager.AddGenericParameter("Include Ifc Class Filter", "I", "Ifc Classes filter to include in analysis element identification. Alternatively you can provide direct string input of classes, comma delimited. An IfcBuilding Element filter is applied automatically.", GH_ParamAccess.list);
            pManager.AddGenericParameter("Exclude Ifc Class Filter", "E", "Ifc Classes filter to exclude in analysis element identification. Alternatively you can provide direct string input of classes, comma delimited", GH_ParamAccess.list);
            pManager.AddTextParameter("MatMapPath", "M", "Path to Material Mapping File", GH_ParamAccess.item, "");
            pManager.AddTextParameter("ProfMapPath", "P", "Path to Profile Mapping File", GH_ParamAccess.item, "");
            // Inputs 8 to 14 (the plane lists, the class filters and the mapping paths) are
            // optional. Both filter lists are flattened, so nested trees arrive as a single list.
            pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = pManager[11].Optional = pManager[12].Optional = pManager[13].Optional = pManager[14].Optional = true;
            pManager[11].DataMapping = pManager[12].DataMapping = GH_DataMapping.Flatten;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Options", "O", "Convert From Ifc Options", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Tolerances and switches are read first, into fields of detectOptions. The plane
            // entries built afterwards copy NodeSeekTolerance and VerticalTolerance at
            // construction, so this order matters.
            IfcStructuralAnalysisModel.DetectOptions detectOptions = new IfcStructuralAnalysisModel.DetectOptions(1);
            DA.GetData(0, ref detectOptions.NodeSeekTolerance);
            DA.GetData(1, ref detectOptions.VerticalTolerance);
            DA.GetData(2, ref detectOptions.BraceNodeSeekTolerance);
            DA.GetData(3, ref detectOptions.FlexTolerance);
            DA.GetData(4, ref detectOptions.OpeningThresholdTolerance);
            DA.GetData(5, ref detectOptions.SplitMembersToElements);
            DA.GetData(6, ref detectOptions.ProjectNodesToStories);
            DA.GetData(7, ref detectOptions.ProjectNodesToGrids);
            List<IfcStructuralAnalysisModel.ProjectionPlaneCurve> hList = new List<IfcStructuralAnalysisModel.ProjectionPlaneCurve>();
            List<IfcStructuralAnalysisModel.ProjectionPlaneCurve> pList = new List<IfcStructuralAnalysisModel.ProjectionPlaneCurve>();
            List<IfcStructuralAnalysisModel.ProjectionPlaneCurve> rList = new List<IfcStructuralAnalysisModel.ProjectionPlaneCurve>();
            var hDatum = new List<IGH_Goo>();
            var pDatum = new List<IGH_Goo>();
            var rDatum = new List<IGH_Goo>();
            // Horizontal entries that are curves must be closed and planar, and they carry both
            // the node-seek and vertical tolerances. Plane entries carry only the vertical
            // tolerance. A bad item adds an error but the loop continues, so valid items are still
            // collected.
            if (DA.GetDataList(8, hDatum))
            {
                foreach (var h in hDatum)
                {
                    Plane p = new Plane();
                    Curve c = null;
                    // Any goo whose TypeName is not Plane is tried as a curve. Items that convert
                    // to neither a plane nor a curve are reported and skipped.
                    if (h.TypeName != "Plane")
                    {
                        if (GH_Convert.ToCurve(h, ref c, GH_Conversion.Both))
                        {
                            if (c.TryGetPlane(out p) && c.IsClosed)
                                hList.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(p, c, detectOptions.NodeSeekTolerance, detectOptions.VerticalTolerance));
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input Curves need to be Closed planar curves");
                        }
                        else
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Need to provide plane or planar CLOSED curve");
                    }
                    else
                    {
                        // The success flag of the plane conversion is not checked. If conversion
                        // fails, the entry is built from the freshly constructed Plane value.
                        GH_Convert.ToPlane(h, ref p, GH_Conversion.Both);
                        hList.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(p, detectOptions.VerticalTolerance));
                    }
                }
                // Entries are appended only when input 8 supplied data. An absent input leaves
                // HorizontalPlanes as constructed.
                detectOptions.HorizontalPlanes.AddRange(hList);
            }
            // Projection entries use only NodeSeekTolerance, both for closed planar curves and for
            // planes. The same per-item error reporting applies.
            if (DA.GetDataList(9, pDatum))
            {
                foreach (var p in pDatum)
                {
                    Plane plane = new Plane();
                    Curve c = null;
                    if (p.TypeName != "Plane")
                    {
                        if (GH_Convert.ToCurve(p, ref c, GH_Conversion.Both))
                        {
                            if (c.TryGetPlane(out plane) && c.IsClosed)
                                pList.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(plane, c, detectOptions.NodeSeekTolerance));
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input Curves need to be Closed planar curves");
                        }
                        else
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Need to provide plane or planar CLOSED curve");
                    }
                    else
                    {
                        GH_Convert.ToPlane(p, ref plane, GH_Conversion.Both);
                        pList.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(plane, detectOptions.NodeSeekTolerance));
                    }
                }
                detectOptions.ProjectionPlanes.AddRange(pList);
            }
            // Restraint entries follow the horizontal rules: curves carry both tolerances, and
            // planes carry only the vertical tolerance.
            if (DA.GetDataList(10, rDatum))
            {
                foreach (var r in rDatum)
                {
                    Plane plane = new Plane();
                    Curve c = null;
                    if (r.TypeName != "Plane")
                    {
                        if (GH_Convert.ToCurve(r, ref c, GH_Conversion.Both))
                        {
                            if (c.TryGetPlane(out plane) && c.IsClosed)
                                rList.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(plane, c, detectOptions.NodeSeekTolerance, detectOptions.VerticalTolerance));
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input Curves need to be Closed planar curves");
                        }
                        else
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Need to provide plane or planar CLOSED curve");
                    }
                    else
                    {
                        GH_Convert.ToPlane(r, ref plane, GH_Conversion.Both);
                        rList.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(plane, detectOptions.VerticalTolerance));
                    }
                }
                detectOptions.RestraintPlanes.AddRange(rList);
            }
            // The detection settings are attached to the conversion options, and
            // AnalysisMembersOnly is explicitly turned off.
            IfcStructuralAnalysisModel.ConvertFromIfcOptions options = new IfcStructuralAnalysisModel.ConvertFromIfcOptions(1);
            options.mDetect = detectOptions;
            options.AnalysisMembersOnly = false;
            var incList = new List<IGH_Goo>();
            string type = "IfcBuildingElement";
            var exList = new List<IGH_Goo>();
            if (DA.GetDataList(11, incList))
            {
                // A class-filter goo is copied field by field into a ClassFilter. Any other goo is
                // converted to a string, and that whole string becomes one ApplicableFilter.
                foreach (var goo in incList)
                {
                    if (goo is GH_ConvertFromIfcClassFilter)
                    {
                        var gh = goo as GH_ConvertFromIfcClassFilter;
                        options.includedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(gh.Value.filterClass, gh.Value.typeContains, gh.Value.nameContains, gh.Value.tagContains, gh.Value.descContains));
                    }
                    else
                    {
                        // When string conversion fails, a default IfcBuildingElement filter is
                        // still added alongside the error. A bad item therefore widens, rather
                        // than drops, the include set.
                        if (!GH_Convert.ToString(goo, out type, GH_Conversion.Both))
                        {
                            type = "IfcBuildingElement";
                            options.includedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(new ApplicableFilter(type)));
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide string or class a IfcClassfilter");
                        }
                        else
                            options.includedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(new ApplicableFilter(type)));
                    }
                }
            }
            else
            {
                // With no include input, the options get exactly one filter, for IfcBuiltElement.
                type = "IfcBuiltElement";
                ApplicableFilter af = new ApplicableFilter(type);
                options.includedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(af));
            }
            // Exclude items mirror the include handling, except that a failed string conversion
            // adds no filter, only the error.
            if (DA.GetDataList(12, exList))
            {
                foreach (var goo in exList)
                {
                    if (goo is GH_ConvertFromIfcClassFilter)
                    {
                        var gh = goo as GH_ConvertFromIfcClassFilter;
                        options.excludedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(gh.Value.filterClass, gh.Value.typeContains, gh.Value.nameContains, gh.Value.tagContains, gh.Value.descContains));
                    }
                    else
                    {
                        if (!GH_Convert.ToString(goo, out type, GH_Conversion.Both))
                        {
                            type = "";
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide string or class a IfcClassfilter");
                        }
                        else
                            options.excludedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(new ApplicableFilter(type)));
                    }
                }
            }
            string MatMapPath = "", ProfMapPath = "";
            DA.GetData(13, ref MatMapPath);
            DA.GetData(14, ref ProfMapPath);
            // An empty mapping path means no mapping file. A non-empty path that does not exist
            // stops the solve with an error and no output; the material path is checked before the
            // profile path.
            if(!string.IsNullOrEmpty(MatMapPath) && !File.Exists(MatMapPath))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Material Mapping file not found : " + MatMapPath);
                return;
            }
            if(!string.IsNullOrEmpty(ProfMapPath) && !File.Exists(ProfMapPath))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Profile Mapping file not found : " + ProfMapPath);
                return;
            }
            // Both paths are stored as given, including empty ones, once they have passed the
            // existence checks.
            options.MappingMaterialsFilename = MatMapPath;
            options.MappingProfilesFilename = ProfMapPath;
            // The options are wrapped in GH_ConvertFromIfcOptions so they can flow to other
            // components as a single item.
            DA.SetData(0, new GH_ConvertFromIfcOptions(options));
        }

        public override Guid ComponentGuid => new Guid("943376df-ca75-4242-bd38-34cb93c1df04");

        /// <summary>
        /// The output holds only settings, so the component reports itself as not bakeable.
        /// </summary>
        public override bool IsBakeCapable => false;
    }

}
