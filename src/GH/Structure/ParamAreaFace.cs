using Grasshopper.GUI;
using Grasshopper.Kernel;
using System.Collections.Generic;
using System.Windows.Forms;
using System;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Provides a Param for the Area Face to be picked from a menu panel
    /// </summary>
    public class ParamAreaFace : GH_PersistentParam<GH_SAPAreaFace>
    {
        /// <summary>
        /// The Guid for Area Face Parameter (for UI)
        /// </summary>
        public override Guid ComponentGuid
        { get { return new Guid("{E30B5AD7-512D-4612-87B0-79B4B5500581}"); } }
        protected override System.Drawing.Bitmap Icon
        { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// Hidden from the toolbar
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        /// <summary>
        /// !!! LIST OF OLD OPTIONS
        /// </summary>
        protected List<GH_SAPAreaFace> m_old_options = new List<GH_SAPAreaFace>();
        /// <summary>
        /// Constructor
        /// </summary>
        public ParamAreaFace()
          : base(new GH_InstanceDescription(
            "Area Face", // NickName
            "F", // Abbrevation
            "Area Face", // Description
            ggGH.mGHCat, // FileCategory
            ggGH.mGHSubCat // FileSubCategory
          )
          )
        { }
        /// <summary>
        /// Create the Menu Item with the face selection panel
        /// </summary>
        /// <returns></returns>
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            // The panel starts from the stored face only when exactly one value is stored;
            // otherwise it shows Bottom.
            ToolStripMenuItem item = new ToolStripMenuItem("Area Face");
            var box = new ZenviNia.Forms.FaceAreaUI();
            if (this.PersistentData.DataCount == 1)
                box.setArgs(this.PersistentData.get_FirstItem(true).Value);
            else
                box.setArgs(ZenviNia.Structure.SAP.AreaFace.Bottom);

            // Snapshots the current values so Escape can restore them after the panel has been
            // edited.
            m_old_options = new List<GH_SAPAreaFace>();
            foreach (var option in this.PersistentData)
                m_old_options.Add(option);

            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, box, new GH_MenuCustomControl.KeyDownEventHandler(this.Menu_LoftOptionsKeyDown), true, 150, true);
            item.DropDownClosed += new EventHandler(this.Menu_LoftOptionsClosed);
            item.DropDownOpening += (sd, ev) =>
            {
                m_old_options = new List<GH_SAPAreaFace>();
                foreach (GH_SAPAreaFace o in PersistentData)
                    m_old_options.Add(o);
            };
            return item;
        }
        /// <summary>
        /// Clears the saved options when the menu closes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Menu_LoftOptionsClosed(object sender, System.EventArgs e)
        {
            m_old_options.Clear();
        }
        /// <summary>
        /// Picking several faces is refused; only one face is held.
        /// </summary>
        protected override GH_GetterResult Prompt_Plural(ref List<GH_SAPAreaFace> values)
        {
            return GH_GetterResult.cancel;
        }
        /// <summary>
        /// Sets a default value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected override GH_GetterResult Prompt_Singular(ref GH_SAPAreaFace value)
        {
            // The singular prompt sets a default face without asking the user.
            value = new GH_SAPAreaFace() ;
            return GH_GetterResult.success;
        }
        /// <summary>
        /// Event Control, check which input is done
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Enter replaces the stored values with the face chosen in the panel and
                // recomputes downstream.
                case System.Windows.Forms.Keys.Enter:
                    this.PersistentData.Clear();
                    ZenviNia.Structure.SAP.AreaFace item = ((ZenviNia.Forms.FaceAreaUI)sender.Control).getArgs();
                    this.PersistentData.Append(new GH_SAPAreaFace(item));

                    this.ExpireSolution(true);
                    break;

                // Escape or Cancel puts back the values captured when the menu opened; the list is
                // empty once the menu has closed.
                case System.Windows.Forms.Keys.Escape:
                case System.Windows.Forms.Keys.Cancel:
                    this.PersistentData.Clear();
                    if (m_old_options != null)
                        this.PersistentData.AppendRange(m_old_options);

                    this.ExpireSolution(true);
                    break;
            }
        }
    }
}
