/*
 * Provides the Grasshopper side of a bake workflow: shared labels and icons, a canvas attribute
 * class that draws one or two push buttons under a component, two abstract component bases that
 * pass those button presses to their solve code, and a bake component plus a floating bake
 * parameter. A press starts in RespondToMouseDown, which sets an Activate flag. It ends in
 * RespondToMouseUp, which expires the owner's solution and then clears the flag, so solve code can
 * read the press through ButtonActivate or ButtonTwoActivate. The bake types forward their
 * context-menu commands to static members of pelnoVan, ggGHComp and ggGuidComp. They keep bake
 * options in the document's ggGHSettingsDocObject, and each keeps the last instance whose Read ran
 * in a static mBake field.
 */
using ZenviNia.Structure;
using Grasshopper.Kernel.Attributes;
using GS = ZenviNia.Structure;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.GUI.Canvas;
using Grasshopper.GUI;
using System.Drawing;
using Grasshopper.Kernel.Parameters;
using System.Runtime.InteropServices;

namespace ZenviNia.GH
{
    /// <summary>
    /// Static values shared by the components: category and subcategory names for the constructors,
    /// label texts, and icon bitmaps loaded from the project resources when the type is first used.
    /// </summary>
    class ggGH
    {
        /// <summary>
        /// mPref prefixes the bake types' names and their menu entries, and mGHCat with mGHSubCat
        /// places them on the Grasshopper tabs.
        /// </summary>
        internal static string mGHCat = "MelmeBexCsi", mGHCatShortName = "CSi", mApplication = "SAP2000", mPref = "fensaNo", mGHSubCat = "SAP", mLabelBeam = "Frame", mLabelNode = "Point", mLabelLoadCase = "Pattern", mLabelLoadCaseAbr = "P";
        internal static Bitmap mAddNode = ZenviNia.Properties.Resources.NodeCreate, mAddBeam = ZenviNia.Properties.Resources.BeamCreate, mAddFE = ZenviNia.Properties.Resources.FEpoints, mGenFE = ZenviNia.Properties.Resources.FEmesh, mNodeAtt = ZenviNia.Properties.Resources.NodeAttribute, mNodeRestraint = ZenviNia.Properties.Resources.NodeRestraint, mNodeSupport = ZenviNia.Properties.Resources.NodeSupport, mCreateList = ZenviNia.Properties.Resources.ListCreate, mBeamAtt = ZenviNia.Properties.Resources.BeamAttribute, mBeamRel = ZenviNia.Properties.Resources.BeamRelease, mBeamType = ZenviNia.Properties.Resources.BeamType, mBake = ZenviNia.Properties.Resources.BakeStructure, mTribLoad = ZenviNia.Properties.Resources.TributoryLoad;
    }

    /// <summary>
    /// Canvas attributes that extend the owner's box downward by one 22-pixel row per button and
    /// turn left clicks on those rows into button presses.
    /// </summary>
    public class ggGHButtonComponent_Attributes : GH_ComponentAttributes
    {
        /// <summary>
        /// Both rectangles are set by Layout. ButtonTwoBounds stays an empty rectangle when there
        /// is no second button, and an empty rectangle never contains a point, so the second button
        /// cannot be hit.
        /// </summary>
        private System.Drawing.Rectangle ButtonOneBounds { get; set; }
        private System.Drawing.Rectangle ButtonTwoBounds { get; set; }
        private string ButtonTextOne, ButtonTextTwo = "";
        private bool InitButtonTwo = false;
        /// <summary>
        /// Each flag is true from a left mouse-down on its button until the matching mouse-up.
        /// Render draws the pressed state from it, and the component bases read it during the
        /// solve.
        /// </summary>
        public bool Activate = false, Activate2 = false;
        public ggGHButtonComponent_Attributes(GH_Component owner, string buttonText1, string buttonText2)
           : base(owner)
        {
            ButtonTextOne = buttonText1;
            // A null or empty second text leaves InitButtonTwo false, so only one button row is
            // laid out and drawn.
            if (!string.IsNullOrEmpty(buttonText2))
            {
                InitButtonTwo = true;
                ButtonTextTwo = buttonText2;
            }
        }
        protected override void Layout()
        {
            base.Layout();

            System.Drawing.Rectangle rec = GH_Convert.ToRectangle(Bounds);
            // Example: base bounds at Y 0 with height 60 and two buttons give bShift 2 and a new
            // height of 104. Button one starts at 104 − 44 = 60 and button two at 104 − 22 = 82.
            // Inflate(-2, -2) then makes each 18 pixels high at Y 62 and Y 84, inset 2 pixels on
            // each side.
            int bShift = InitButtonTwo ? 2 : 1;
            rec.Height += 22 * bShift;

            System.Drawing.Rectangle rec0 = rec;
            rec0.Y = rec0.Bottom - 22 * bShift;
            rec0.Height = 22;
            rec0.Inflate(-2, -2);

            if (InitButtonTwo)
            {
                System.Drawing.Rectangle rec2 = rec;
                rec2.Y = rec2.Bottom - 22;
                rec2.Height = 22;
                rec2.Inflate(-2, -2);
                ButtonTwoBounds = rec2;
            }
            // Bounds must include the added rows, or the canvas would not send clicks on the
            // buttons to this object and would not draw the box around them.
            Bounds = rec;
            ButtonOneBounds = rec0;
        }
        protected override void Render(GH_Canvas canvas, System.Drawing.Graphics graphics, GH_CanvasChannel channel)
        {
            base.Render(canvas, graphics, channel);
            // Render runs once per canvas channel, so the buttons are drawn only in the Objects
            // pass, over the base drawing of the component.
            if (channel == GH_CanvasChannel.Objects)
            {
                // A pressed button is drawn grey and an idle one black. A new capsule is built on
                // each render and disposed right after drawing.
                GH_Capsule button = Activate ? GH_Capsule.CreateTextCapsule(ButtonOneBounds, ButtonOneBounds, GH_Palette.Grey, ButtonTextOne, 2, 0) : GH_Capsule.CreateTextCapsule(ButtonOneBounds, ButtonOneBounds, GH_Palette.Black, ButtonTextOne, 2, 0);
                button.Render(graphics, Selected, Owner.Locked, false);
                button.Dispose();
                if (InitButtonTwo)
                {
                    GH_Capsule button2 = Activate2 ? GH_Capsule.CreateTextCapsule(ButtonTwoBounds, ButtonTwoBounds, GH_Palette.Grey, ButtonTextTwo, 2, 0) : GH_Capsule.CreateTextCapsule(ButtonTwoBounds, ButtonTwoBounds, GH_Palette.Black, ButtonTextTwo, 2, 0);
                    button2.Render(graphics, Selected, Owner.Locked, false);
                    button2.Dispose();
                }
            }
        }

        /// <summary>
        /// A release inside the button that was pressed counts as a click. A release anywhere else
        /// while a button is pressed cancels the press without recomputing.
        /// </summary>
        public override GH_ObjectResponse RespondToMouseUp(GH_Canvas sender, GH_CanvasMouseEvent e)
        {
            if (e.Button == MouseButtons.Left)
            {
                System.Drawing.RectangleF rec0 = ButtonOneBounds;
                System.Drawing.RectangleF rec1 = ButtonTwoBounds;
                if (Activate && rec0.Contains(e.CanvasLocation))
                {
                    // ExpireSolution(true) asks for a recompute before Activate is cleared, so a
                    // solution run from within this call still reads the flag as true through
                    // ButtonActivate.
                    Owner.ExpireSolution(true);
                    Activate = false;
                    sender.Refresh();
                    return GH_ObjectResponse.Release;
                }
                else if (Activate2 && rec1.Contains(e.CanvasLocation))
                {
                    Owner.ExpireSolution(true);
                    Activate2 = false;
                    sender.Refresh();
                    return GH_ObjectResponse.Release;
                }
                // This covers dragging off a pressed button and releasing elsewhere: both flags
                // are cleared and redrawn without expiring the solution.
                if (Activate || Activate2)
                {
                    Activate = false;
                    Activate2 = false;
                    sender.Refresh();
                    return GH_ObjectResponse.Release;
                }
            }
            return base.RespondToMouseUp(sender, e);
        }
        /// <summary>
        /// Returning Capture sends the following mouse-up to this object even if the pointer leaves
        /// the component. Button one is tested first, though the two rows never overlap.
        /// </summary>
        public override GH_ObjectResponse RespondToMouseDown(GH_Canvas sender, GH_CanvasMouseEvent e)
        {
            if (e.Button == MouseButtons.Left)
            {
                System.Drawing.RectangleF rec0 = ButtonOneBounds;
                System.Drawing.RectangleF rec1 = ButtonTwoBounds;
                if (rec0.Contains(e.CanvasLocation))
                {
                    Activate = true;
                    sender.Refresh();
                    return GH_ObjectResponse.Capture;
                }
                else if (rec1.Contains(e.CanvasLocation))
                {
                    Activate2 = true;
                    sender.Refresh();
                    return GH_ObjectResponse.Capture;
                }
            }
            return base.RespondToMouseDown(sender, e);
        }
    }
    /// <summary>
    /// Base for solving components that show buttons. Subclasses supply the texts and poll the
    /// press state in their solve code.
    /// </summary>
    public abstract class ggGHButtonComponentSolveBase : ggGHSolveBase
    {
        /// <summary>
        /// The parameterless constructor only fills placeholder names. Real components use the
        /// five-argument constructor.
        /// </summary>
        public ggGHButtonComponentSolveBase() : base("ABlank", "Agg", "ANot to be used", "A", "A") { }
        public ggGHButtonComponentSolveBase(string sName, string sAbbreviation, string sDescription, string sCategory, string sSubCategory) : base(sName, sAbbreviation, sDescription, sCategory, sSubCategory) { }
        public override void CreateAttributes()
        {
            // The button texts are read once, when the attributes are created, so changing what
            // getButtonText returns later does not relabel an existing component.
            m_attributes = new ggGHButtonComponent_Attributes(this, getButtonText(), getButtonTextTwo());
        }
        protected bool ButtonActivate()
        {
            // Gives false when the attributes are not this button type, for example before
            // CreateAttributes has run.
            return (m_attributes as ggGHButtonComponent_Attributes)?.Activate ?? false;
        }
        protected bool ButtonTwoActivate()
        {
            return (m_attributes as ggGHButtonComponent_Attributes)?.Activate2 ?? false;
        }
        public abstract string getButtonText();
        /// <summary>
        /// The empty default gives a single button. Overriding it with non-empty text adds the
        /// second row.
        /// </summary>
        public virtual string getButtonTextTwo()
        {
            return "";
        }
    }
    /// <summary>
    /// The same button wiring as ggGHButtonComponentSolveBase, but built directly on GH_Component
    /// rather than on ggGHSolveBase.
    /// </summary>
    public abstract class ggGHButtonComponentNonSolve : GH_Component
    {
        public ggGHButtonComponentNonSolve() : base("ABlank", "Agg", "ANot to be used", "A", "A") { }
        public ggGHButtonComponentNonSolve(string sName, string sAbbreviation, string sDescription, string sCategory, string sSubCategory) : base(sName, sAbbreviation, sDescription, sCategory, sSubCategory) { }
        public override void CreateAttributes()
        {
            m_attributes = new ggGHButtonComponent_Attributes(this, getButtonText(), getButtonTextTwo());
        }
        protected bool ButtonActivate()
        {
            return (m_attributes as ggGHButtonComponent_Attributes)?.Activate ?? false;
        }
        protected bool ButtonTwoActivate()
        {
            return (m_attributes as ggGHButtonComponent_Attributes)?.Activate2 ?? false;
        }
        public abstract string getButtonText();
        public virtual string getButtonTextTwo()
        {
            return "";
        }
    }
    /// <summary>
    /// Hidden bake component whose context menu offers bake, IFC export, application and
    /// component-management commands. A menu bake runs through a solution rather than being called
    /// directly.
    /// </summary>
    public abstract class ggBakeAbstract : ggGHButtonComponentSolveBase, IGH_StateAwareObject
    {
        /// <summary>
        /// Set to the last instance whose Read ran. It is a single static slot shared by all
        /// instances.
        /// </summary>
        internal static ggBakeAbstract mBake = null;
        public ggBakeAbstract() : base(ggGH.mPref + "BakeModel", "ggBS", description, ggGH.mGHCat, ggGH.mGHSubCat) { }
        internal bool mActivateByMenu = false;
        /// <summary>
        /// One-shot read of the menu flag: the first call after Menu_Clicked returns true and
        /// resets it, and later calls return false until the menu is used again.
        /// </summary>
        protected bool MenuActivate()
        {
            if (mActivateByMenu)
            {
                mActivateByMenu = false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar panels.
        /// </summary>
        override public GH_Exposure Exposure => GH_Exposure.hidden;
        protected override Bitmap Icon => ZenviNia.Properties.Resources.BakeStructure;
        public override string getButtonText()
        {
            return "Bake Model";
        }
        /// <summary>
        /// The saved state is always "False". LoadState ignores its argument and only marks the
        /// solution expired without recomputing.
        /// </summary>
        public string SaveState()
        {
            return "False";
        }
        public void LoadState(string state)
        {
            ExpireSolution(false);
        }
        /// <summary>
        /// Passed to pelnoVan.comNew by the "New … Application" entry.
        /// </summary>
        internal GS.LicenseLevel mLicenseLevel;
        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            Menu_AppendSeparator(menu);
            ggGHSettingsDocObject options = ggGHSettingsDocObject.EnsureSettings(this);
            // This toggle changes a shared pelnoVan setting, not a value stored on this component.
            Menu_AppendItem(menu, "Suppress License Warnings", new EventHandler(LicenseToggle), true, pelnoVan.LicenseSuppression);
            Menu_AppendSeparator(menu);
            Menu_AppendItem(menu, "Bake Model", new EventHandler(Menu_Clicked));
            var b123 = Menu_AppendItem(menu, "Export Model to IFC");
            Menu_AppendItem(b123.DropDown, "Export Model to IFC4", new EventHandler(BakeToIFC4));
            Menu_AppendItem(b123.DropDown, "Export Model to IFC2x3", new EventHandler(BakeToIFC2x3));
            Menu_AppendItem(menu, "Open Model in " + ggGH.mApplication, new EventHandler(OpenMenu_Clicked));
            Menu_AppendItem(menu, "New" + ggGH.mApplication + "Application", new EventHandler(NewMenu_Clicked));
            var c123 = Menu_AppendItem(menu, ggGH.mPref + " Components");
            Menu_AppendItem(c123.DropDown, "Select all " + ggGH.mPref + " Components", new EventHandler(SelectSSI));
            Menu_AppendItem(c123.DropDown, "Enable all " + ggGH.mPref + " Components", new EventHandler(EnableSSI));
            Menu_AppendItem(c123.DropDown, "Disble all " + ggGH.mPref + " Components", new EventHandler(DisableSSI));
            Menu_AppendItem(c123.DropDown, "Enable Preview all " + ggGH.mPref + " Components", new EventHandler(EnablePreviewSSI));
            Menu_AppendItem(c123.DropDown, "Disble Preview all " + ggGH.mPref + " Components", new EventHandler(DisablePreviewSSI));
            Menu_AppendItem(menu, "Minimize Component Unique Identifiers", new EventHandler(MinimizeUniqueIDs));
        }
        protected void LicenseToggle(object sender, EventArgs e)
        {
            pelnoVan.LicenseSuppression = !pelnoVan.LicenseSuppression;
        }
        protected void Menu_Clicked(object sender, EventArgs e)
        {
            // The flag is set before the expire call so that the recompute it requests finds it
            // through MenuActivate.
            mActivateByMenu = true;
            ExpireSolution(true);
        }
        protected void SelectSSI(object sender, EventArgs e)
        {
            ggGHComp.SelectSSI(OnPingDocument());
        }
        protected void DisableSSI(object sender, EventArgs e)
        {
            ggGHComp.enableSSI(OnPingDocument(), false);
        }
        protected void EnableSSI(object sender, EventArgs e)
        {
            ggGHComp.enableSSI(OnPingDocument(), true);
        }
        protected void DisablePreviewSSI(object sender, EventArgs e)
        {
            // The boolean passed to previewStatusSSI is true for the Disable entry and false for
            // the Enable entry, the reverse of the enableSSI calls.
            ggGHComp.previewStatusSSI(OnPingDocument(), true);
        }
        protected void EnablePreviewSSI(object sender, EventArgs e)
        {
            ggGHComp.previewStatusSSI(OnPingDocument(), false);
        }
        protected void MinimizeUniqueIDs(object sender, EventArgs e)
        {
            ggGuidComp.MinimizeUniqueIds(OnPingDocument());
        }
        protected void BakeToIFC4(object sender, EventArgs e)
        {
            // Both IFC entries pass an empty string and default ConvertToIfcOptions, and differ
            // only in the model view.
            pelnoVan.ExportToIFC(ZenviNia.Ifc.ModelView.Ifc4, "", new StructureAnalysisModel.ConvertToIfcOptions());
        }
        protected void BakeToIFC2x3(object sender, EventArgs e)
        {
            pelnoVan.ExportToIFC(ZenviNia.Ifc.ModelView.Ifc2x3, "", new StructureAnalysisModel.ConvertToIfcOptions());
        }

        protected void OpenMenu_Clicked(object sender, EventArgs e)
        {
            pelnoVan.remoteOpen("", false);
        }
        protected void NewMenu_Clicked(object sender, EventArgs e)
        {
            pelnoVan.comNew(mLicenseLevel, false);
        }
        /// <summary>
        /// Static, so it already has its value when the constructor passes it to the base.
        /// </summary>
        private static string description = "Bake Structure. Note that this component does not require dependency or wire connectivity to other components";
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            // Registers this instance as mBake, then copies a stored ClipSummary flag into the
            // shared document settings. A missing key leaves the setting as it was.
            mBake = this;
            bool b = false;

            ggGHSettingsDocObject options = ggGHSettingsDocObject.EnsureSettings(this);
            if (reader.TryGetBoolean("ClipSummary", ref b))
                options.BakeOptions.PlaceInClipboard = b;
            return base.Read(reader);
        }
        /// <summary>
        /// Stores nothing beyond the base data.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
    }
    /// <summary>
    /// Floating parameter that holds the bake model string and runs the bake itself. Its menu also
    /// manages the unit system, the new-file option and the update tag.
    /// </summary>
    public class GH_GGBakeStructure : GH_Param<GH_String>, IGH_StateAwareObject
    {
        internal static GH_GGBakeStructure mBake = null;
        public GH_GGBakeStructure() : base(new GH_InstanceDescription(ggGH.mPref + "BakeModel", ggGH.mPref + "Bake", "Bake Model", ggGH.mGHCat, ggGH.mGHSubCat)) { }
        /// <summary>
        /// Constructor passing instance description to base
        /// </summary>
        /// <param name="description">Component description</param>
        public GH_GGBakeStructure(GH_InstanceDescription description) : base(description) { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        /// <summary>
        /// Becomes the parameter's only data item each time volatile data is collected.
        /// </summary>
        internal string mDataString = "";

        /// <summary>
        /// Bakes with the document's bake options. Any text pelnoVan.bakeVirtual returns through
        /// info is shown on the parameter as a Remark, and an empty result adds no message.
        /// </summary>
        internal void bake()
        {
            ggGHSettingsDocObject options = ggGHSettingsDocObject.EnsureSettings(this);
            string info = "";
            pelnoVan.bakeVirtual(options.BakeOptions, ref info);
            if (!string.IsNullOrEmpty(info))
                AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, info);
        }

        internal bool UpdateTag = true;
        /// <summary>
        /// Clearing first keeps the parameter at exactly one GH_String, mDataString, however often
        /// data is collected.
        /// </summary>
        protected override void CollectVolatileData_Custom()
        {
            m_data.Clear();
            m_data.Append(new Grasshopper.Kernel.Types.GH_String(mDataString));
        }
        public override void CreateAttributes()
        {
            m_attributes = new GH_GGBakeSwitchAttributes(this);
        }
        public void LoadState(string state)
        {
            ExpireSolution(false);
        }

        public override void AppendAdditionalMenuItems(System.Windows.Forms.ToolStripDropDown menu)
        {
            Menu_AppendSeparator(menu);
            ggGHSettingsDocObject options = ggGHSettingsDocObject.EnsureSettings(this);
            var b123 = Menu_AppendItem(menu, "SAP Units");
            // The submenu lists every UNITS name, and UpdateUnits parses the clicked entry's text
            // back into the enum.
            string[] names = Enum.GetNames(typeof(ZenviNia.Structure.StructureAnalysisModel.UNITS));
            EventHandler clicked = new EventHandler(UpdateUnits);
            // The menu checks entry i when Units equals i: the enum values start at 0 and follow
            // the order of names.
            int index = (int)pelnoVan.Units;
            for (int i = 0; i < names.Length; i++)
                Menu_AppendItem(b123.DropDown, names[i], clicked, true, index == i);
            // The check mark shows the current NewFile bake option, and NewModelToggle flips it.
            Menu_AppendItem(menu, "New Model Each Bake", new EventHandler(NewModelToggle), true, options.BakeOptions.NewFile);
            // The check mark and the toggle use pelnoVan.UpdateTag, not this parameter's UpdateTag
            // field.
            Menu_AppendItem(menu, "Tag for Update/Replace", new EventHandler(UpdateTagToggle), true, pelnoVan.UpdateTag);
            Menu_AppendItem(menu, "Suppress License Warnings", new EventHandler(LicenseToggle), true, pelnoVan.LicenseSuppression);
            Menu_AppendSeparator(menu);
            Menu_AppendItem(menu, "Bake Model", new EventHandler(Menu_Clicked));
            var b12 = Menu_AppendItem(menu, "Export Model to IFC");
            Menu_AppendItem(b12.DropDown, "Export Model to IFC4", new EventHandler(BakeToIFC4));
            Menu_AppendItem(b12.DropDown, "Export Model to IFC2x3", new EventHandler(BakeToIFC2x3));
            Menu_AppendItem(menu, "Open Model in SAP", new EventHandler(OpenMenu_Clicked));
            Menu_AppendItem(menu, "New SAP Application", new EventHandler(NewMenu_Clicked));
            System.Windows.Forms.ToolStripMenuItem menu2 = Menu_AppendItem(menu, ggGH.mPref + " Components");
            Menu_AppendItem(menu2.DropDown, "Select all " + ggGH.mPref + " Components", new EventHandler(SelectSSI));
            Menu_AppendItem(menu2.DropDown, "Enable all " + ggGH.mPref + " Components", new EventHandler(EnableSSI));
            Menu_AppendItem(menu2.DropDown, "Disble all " + ggGH.mPref + " Components", new EventHandler(DisableSSI));
            Menu_AppendItem(menu2.DropDown, "Enable Preview all " + ggGH.mPref + " Components", new EventHandler(EnablePreviewSSI));
            Menu_AppendItem(menu2.DropDown, "Disble Preview all " + ggGH.mPref + " Components", new EventHandler(DisablePreviewSSI));
            Menu_AppendItem(menu, "Minimize Component Unique Identifiers", new EventHandler(MinimizeUniqueIDs));
        }
        /// <summary>
        /// A text that does not parse, or a sender that is not a menu item, raises an exception
        /// that is caught and ignored, leaving the units unchanged.
        /// </summary>
        protected void UpdateUnits(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            try
            {
                pelnoVan.Units = (StructureAnalysisModel.UNITS)Enum.Parse(typeof(StructureAnalysisModel.UNITS), item.Text);
            }
            catch (Exception) { }
        }
        protected void ClipboardToggle(object sender, EventArgs e)
        {
            ggGHSettingsDocObject options = ggGHSettingsDocObject.EnsureSettings(this);
            options.BakeOptions.PlaceInClipboard = !options.BakeOptions.PlaceInClipboard;
        }
        protected void NewModelToggle(object sender, EventArgs e)
        {
            ggGHSettingsDocObject options = ggGHSettingsDocObject.EnsureSettings(this);
            options.BakeOptions.NewFile = !options.BakeOptions.NewFile;
        }
        protected void UpdateTagToggle(object sender, EventArgs e)
        {
            pelnoVan.UpdateTag = !pelnoVan.UpdateTag;
        }
        protected void LicenseToggle(object sender, EventArgs e)
        {
            pelnoVan.LicenseSuppression = !pelnoVan.LicenseSuppression;
        }
        /// <summary>
        /// Unlike ggBakeAbstract, this menu entry bakes at once instead of expiring a solution.
        /// </summary>
        protected void Menu_Clicked(object sender, EventArgs e)
        {
            bake();
        }
        protected void SelectSSI(object sender, EventArgs e)
        {
            ggGHComp.SelectSSI(OnPingDocument());
        }
        protected void DisableSSI(object sender, EventArgs e)
        {
            ggGHComp.enableSSI(OnPingDocument(), false);
        }
        protected void EnableSSI(object sender, EventArgs e)
        {
            ggGHComp.enableSSI(OnPingDocument(), true);
        }
        protected void DisablePreviewSSI(object sender, EventArgs e)
        {
            ggGHComp.previewStatusSSI(OnPingDocument(), true);
        }
        protected void EnablePreviewSSI(object sender, EventArgs e)
        {
            ggGHComp.previewStatusSSI(OnPingDocument(), false);
        }
        protected void MinimizeUniqueIDs(object sender, EventArgs e)
        {
            ggGuidComp.MinimizeUniqueIds(OnPingDocument());
        }
        protected void BakeToIFC4(object sender, EventArgs e)
        {
            pelnoVan.ExportToIFC(ZenviNia.Ifc.ModelView.Ifc4, "", new StructureAnalysisModel.ConvertToIfcOptions());
        }
        protected void BakeToIFC2x3(object sender, EventArgs e)
        {
            pelnoVan.ExportToIFC(ZenviNia.Ifc.ModelView.Ifc2x3, "", new StructureAnalysisModel.ConvertToIfcOptions());
        }
        protected void OpenMenu_Clicked(object sender, EventArgs e)
        {
            pelnoVan.remoteOpen("", false);
        }
        protected void NewMenu_Clicked(object sender, EventArgs e)
        {
            // Always starts the new application with the Basic license level.
            pelnoVan.comNew(GS.LicenseLevel.Basic, false);
        }
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            // Registers this instance as mBake. The local b is reused, and each setting is
            // assigned only when its key exists in the file.
            mBake = this;
            bool b = false;
            string s = "";
            ggGHSettingsDocObject options = ggGHSettingsDocObject.EnsureSettings(this);
            // The saved TagReplace value goes into this parameter's UpdateTag field, while Write
            // saves it from pelnoVan.UpdateTag.
            if (reader.TryGetBoolean("TagReplace", ref b))
                UpdateTag = b;
            if (reader.TryGetBoolean("ClipSummary", ref b))
                options.BakeOptions.PlaceInClipboard = b;
            if (reader.TryGetBoolean("NewFile", ref b))
                options.BakeOptions.NewFile = b;

            // A saved Units name is parsed back into the enum, and a name that no longer parses is
            // ignored.
            if (reader.TryGetString("Units", ref s))
            {
                try
                {
                    pelnoVan.Units = (StructureAnalysisModel.UNITS)Enum.Parse(typeof(StructureAnalysisModel.UNITS), s);
                }
                catch { }
            }
            else
            {
                // With no saved units, the active Rhino document's units are used: inches give
                // lb_in_F, feet give lb_ft_F and millimetres give N_mm_C. Any other unit system,
                // or no active document, leaves pelnoVan.Units unchanged.
                Rhino.RhinoDoc activeDoc = Rhino.RhinoDoc.ActiveDoc;
                if (activeDoc != null)
                {
                    Rhino.UnitSystem units = activeDoc.ModelUnitSystem;
                    if (units == Rhino.UnitSystem.Inches)
                        pelnoVan.Units = StructureAnalysisModel.UNITS.lb_in_F;
                    else if (units == Rhino.UnitSystem.Feet)
                        pelnoVan.Units = StructureAnalysisModel.UNITS.lb_ft_F;
                    else if (units == Rhino.UnitSystem.Millimeters)
                        pelnoVan.Units = StructureAnalysisModel.UNITS.N_mm_C;
                }
            }
            return base.Read(reader);
        }
        public string SaveState()
        {
            return "False";
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // The units are saved by enum name, which is the form Read parses back.
            writer.SetBoolean("TagReplace", pelnoVan.UpdateTag);

            writer.SetString("Units", pelnoVan.Units.ToString());
            return base.Write(writer);
        }
        public override GH_ParamData DataType => GH_ParamData.local;
        /// <summary>
        /// Floating means the parameter stands alone on the canvas and is not an input or output of
        /// a component.
        /// </summary>
        public override GH_ParamKind Kind => GH_ParamKind.floating;
        /// <summary>
        /// Grasshopper finds this parameter type in saved files by this GUID, so changing it would
        /// stop existing definitions from loading it.
        /// </summary>
        public override System.Guid ComponentGuid => new System.Guid("{72a9d02d-5d46-4876-a20d-91f470ff5a43}");
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.BakeStructure;
        public override bool IconCapableUI => false;
    }
}
