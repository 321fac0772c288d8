/*
 * Looks up a material from the SAP library by region and name and outputs it as a one-item list of
 * GH_StructMaterial. The region comes from a ParameterMaterialRegion input whose right-click menu
 * offers the regions from pelnoVan; the name input defaults to S355. Both parameters inherit from
 * ParameterFromSet, which replaces its persistent string with the text of a clicked menu item and
 * expires the solution. The region read is kept in mRegion across solves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Grasshopper object gets a material from the material library
    /// </summary>
    /// <seealso cref="Grasshopper.Kernel.GH_Component" />
    public class ggMaterialLibrary : ggCreateSAPMaterialBase
    {
        /// <summary>
        /// Keeps the region from the last solve; when input 0 is empty GetData does not assign, so
        /// the previous value, initially empty, is reused.
        /// </summary>
        internal string mRegion = "";

        /// <summary>
        /// Secondary exposure places the component in the lower toolbar section.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.secondary; }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ggMaterialLibrary" /> class.
        /// </summary>
        public ggMaterialLibrary()
                : base(ggGH.mPref + "MaterialLibrary", "ggML", "Use Sap Library Material, usually in C:\\Program Files\\Computers and Structures\\SAP2000 XX\\Property Libraries or equivalent for ETABS, CsiBridge etc")
        {
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // A menu-backed string parameter, so the region can be picked from a list as well as
            // wired in.
            ParameterMaterialRegion pm = new ParameterMaterialRegion();
            pManager.AddParameter(pm, "Region", "R", "Optional name of region, also set by component right click context menu", GH_ParamAccess.item);
            pManager[0].Optional = true;
            // Receives the component itself; the parameter is constructed with that reference.
            ParameterMaterialNames pmn = new ParameterMaterialNames(this);
            // Persistent default so the component yields a material with no name wired in.
            pmn.PersistentData.Append(new GH_String("S355"));
            pManager.AddParameter(pmn, "Name", "N", "Name of library material", GH_ParamAccess.item);
        }
        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Declared as a list, though SolveInstance always puts exactly one material in it.
            pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.list);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sName = "";
            // Reading into the field rather than a local is what keeps the region between solves.
            DA.GetData(0, ref mRegion);
            if (DA.GetData(1, ref sName))
            {
                try
                {
                    // Both region and name decide the lookup; a null result means no match.
                    StructMaterial m = pelnoVan.allocateLibraryMaterial(mRegion, sName);
                    // A failed lookup is reported as an error and leaves the output empty.
                    if (m == null)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Material, please check inputs or contact Sam!");
                        return;
                    }

                    DA.SetDataList(0, new List<GH_StructMaterial>() { new GH_StructMaterial(m) });
                }
                catch(Exception e)
                {
                    // The exception is written to the console and rethrown, so Grasshopper reports
                    // the failure on the component.
                    Console.WriteLine("XX " +e.Message + e.StackTrace);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{85E74E7A-8EB7-4FCB-9835-B07450B36179}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ZenviNia.Properties.Resources.rhMaterial;
            }
        }
    }
    
    /// <summary>
    /// Base for string parameters whose values come from a right-click menu: subclasses supply the
    /// items, and a click stores the item text as persistent data.
    /// </summary>
    public abstract class ParameterFromSet : GH_PersistentParam<GH_String>
    {
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }

       /// <summary>
       /// Each returned item should call the given handler on click so SubmenuItem_Click can store
       /// its text.
       /// </summary>
       public abstract System.Collections.Generic.List<System.Windows.Forms.ToolStripMenuItem> getMenu(EventHandler handler);
       public ParameterFromSet(GH_InstanceDescription desc) : base(desc)
        {
        }

        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{89C2DA73-1D1F-427E-824F-45ED494421C4}");
            }
        }
        /// <summary>
        /// The subclass items sit between two separators and come before the base menu items.
        /// </summary>
        public override void AppendAdditionalMenuItems(System.Windows.Forms.ToolStripDropDown menu)
        {
            System.EventHandler handler = new System.EventHandler(this.SubmenuItem_Click);
            menu.Items.Add(new System.Windows.Forms.ToolStripSeparator());
            foreach(System.Windows.Forms.ToolStripMenuItem w in getMenu(handler))
                menu.Items.Add(w);
            menu.Items.Add(new System.Windows.Forms.ToolStripSeparator());
            base.AppendAdditionalMenuItems(menu);
        }
        /// <summary>
        /// Uses the clicked item's caption as the new value; a caption of Clear in any letter case
        /// stores an empty string instead.
        /// </summary>
        internal void SubmenuItem_Click(Object sender, EventArgs e)
        {
            ToolStripDropDownItem item = sender as ToolStripDropDownItem;

            // Persistent and volatile data are both cleared so only the new single value remains.
            PersistentData.Clear();
            string s = item.Text;
            ClearData();
            if (string.Compare(s, "Clear", true) == 0)
                s = "";
            PersistentData.Append(new GH_String(s));
            // Expiring with recompute true makes the owning component solve again with the new
            // value.
            ExpireSolution(true);
        }
        /// <summary>
        /// Returning cancel turns off the standard set-value prompts, so values come only from the
        /// menu or from wires.
        /// </summary>
        protected override GH_GetterResult Prompt_Plural(ref List<GH_String> values)
        {
            return GH_GetterResult.cancel;
        }
        protected override GH_GetterResult Prompt_Singular(ref GH_String value)
        {
            return GH_GetterResult.cancel;
        }
    }

    /// <summary>
    /// Region parameter whose menu lists the material regions built by pelnoVan.
    /// </summary>
    public class ParameterMaterialRegion : ParameterFromSet
    {
        public ParameterMaterialRegion() : base(new GH_InstanceDescription("MaterialRegion", "M", "MaterialRegion", ggGH.mGHCat, ggGH.mGHSubCat))
        {
        }
        /// <summary>
        /// The menu is rebuilt each time it opens, from whatever GenerateMaterialRegions returns.
        /// </summary>
        public override List<System.Windows.Forms.ToolStripMenuItem> getMenu(EventHandler handler)
        {
            return pelnoVan.GenerateMaterialRegions(handler);
        }
        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{62E0C2A9-9A6C-4286-977A-A1FA39DF459D}");
            }
        }
    }
}
