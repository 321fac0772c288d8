/*
 * A Grasshopper persistent parameter holds GH_DOF values and is edited through a DOFUI control
 * placed in the parameter's right-click menu. Building the menu and opening its drop-down both
 * snapshot the current persistent data into m_old_options. Pressing Return replaces the data with
 * the control's value, Escape or Cancel restores the snapshot, and closing the drop-down clears
 * it. Each key that changes the data expires the solution so that downstream components recompute.
 */
using Rhino.Geometry;

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ZenviNia.Ifc;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.GUI;
using ZenviNia.Forms;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ssiDOF : GH_PersistentParam<GH_DOF>
    {
        /// <summary>
        /// Holds the snapshot of persistent data taken before editing, which Escape and Cancel put
        /// back.
        /// </summary>
        protected List<GH_DOF> m_old_options = new List<GH_DOF>();

        public ssiDOF() : base(new GH_InstanceDescription("Degree of Freedom", "F", "Degree of Freedom", ggGH.mGHCat, ggGH.mGHSubCat + "Solver")) { }

        public override Guid ComponentGuid { get { return new Guid("{BDB3CCE5-EEE4-4416-96F7-38FBF1794577}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.NodeRestraint; } }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            ToolStripMenuItem layout_menu = new ToolStripMenuItem("Degree of Freedom");
            DOFUI uii = new DOFUI();
            // The control starts from the stored value only when exactly one item exists; with
            // none or several items it shows DOF.FREEDOM.
            if (PersistentData.DataCount == 1)
                uii.setArgs(PersistentData.get_FirstItem(true).Value);
            else
                uii.setArgs(SAPFullLoadApplicationControl.DOF.FREEDOM);
            
            m_old_options = new List<GH_DOF>();
            foreach (GH_DOF item in PersistentData)
                m_old_options.Add(item);
            // Registers Menu_LoftOptionsKeyDown as the key handler for the hosted DOFUI control.
            GH_DocumentObject.Menu_AppendCustomItem(layout_menu.DropDown, uii, Menu_LoftOptionsKeyDown, true, 150);
            layout_menu.DropDownClosed += new EventHandler(Menu_LoftOptionsClosed);
            // The snapshot is retaken each time the drop-down opens, because closing it empties
            // the list.
            layout_menu.DropDownOpening += (sd, ev) =>
            {
                m_old_options = new List<GH_DOF>();
                foreach (GH_DOF o in PersistentData)
                    m_old_options.Add(o);
            };
            return layout_menu;
        }

        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            m_old_options.Clear();
        }

        protected override GH_GetterResult Prompt_Plural(ref List<GH_DOF> values)
        {
            // Returning cancel turns off prompting for several values.
            return GH_GetterResult.cancel;
        }

        protected override GH_GetterResult Prompt_Singular(ref GH_DOF value)
        {
            // Setting a single value yields a default GH_DOF without showing any prompt.
            value = new GH_DOF();
            return GH_GetterResult.success;
        }

        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    PersistentData.Clear();
                    // Any earlier items are dropped, and the parameter then holds exactly one
                    // value read from the control.
                    PersistentData.Append(new GH_DOF(((DOFUI)sender.Control).getArgs()));
                    ExpireSolution(true);
                    return;
                case Keys.Escape:
                case Keys.Cancel:
                    PersistentData.Clear();
                    if (m_old_options != null) {
                        PersistentData.AppendRange(m_old_options);
                    }
                    ExpireSolution(true);
                    return;
                default:
                    return;
            }
        }
    }



}
