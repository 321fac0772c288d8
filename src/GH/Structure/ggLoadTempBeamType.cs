/*
 * Defines a persistent Grasshopper parameter that holds beam temperature load gradient values,
 * edited through a custom control embedded in its context menu. Opening the menu snapshots the
 * stored values. Return replaces them with the control's current choice, while Escape or Cancel
 * restores the snapshot; both then expire the solution. Closing the menu drops the snapshot.
 */
using Grasshopper.GUI;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.GH.Structure
{
	public class ggLoadTempBeamType : GH_PersistentParam<GH_LoadTempBeamType>
	{
		public ggLoadTempBeamType() : base(new GH_InstanceDescription("Beam Temp Load Gradient", "T", "Beam Temp Load Gradient", ggGH.mGHCat, ggGH.mGHSubCat))
		{ }
		public override Guid ComponentGuid { get { return new Guid("{A20C993D-9E15-4c57-9453-8EEF493A87A8}"); } }
		protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
		public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
		protected override System.Windows.Forms.ToolStripMenuItem Menu_CustomSingleValueItem()
		{
			System.Windows.Forms.ToolStripMenuItem item = new System.Windows.Forms.ToolStripMenuItem("Beam Temp Load Gradient");
			Forms.LoadTempBeamTypeUI ui = new Forms.LoadTempBeamTypeUI();
			// The control shows the stored value only when exactly one is stored; with none or
			// several it starts at the bar type.
			if (PersistentData.DataCount == 1)
				ui.setArgs(PersistentData.FirstItem.Value);
			else
				ui.setArgs(ZenviNia.Structure.StructLoads.StructLoadBeamTemp.TYPE.bar);
			m_old_options = new List<GH_LoadTempBeamType>();
			foreach (GH_LoadTempBeamType value in PersistentData)
				m_old_options.Add(value);
			// Key presses in the embedded control are routed to Menu_LoftOptionsKeyDown, which is
			// where the stored data actually changes.
			Menu_AppendCustomItem(item.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150);
			item.DropDownClosed += Menu_LoftOptionsClosed;
			// Re-snapshot on every opening so Escape restores the values present when this
			// particular dropdown was shown, not when the menu item was built.
			item.DropDownOpening += (sd, ev) =>
			{
				m_old_options = new List<GH_LoadTempBeamType>();
				foreach (GH_LoadTempBeamType o in PersistentData)
					m_old_options.Add(o);
			};
			return item;
		}
		protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
		{
			m_old_options.Clear();
		}
		protected override GH_GetterResult Prompt_Plural(ref List<GH_LoadTempBeamType> values)
		{
			// Picking several values is refused; only a single value can be set.
			return GH_GetterResult.cancel;
		}
		protected override GH_GetterResult Prompt_Singular(ref GH_LoadTempBeamType value)
		{
			// The singular prompt always succeeds with a default-constructed value and shows no
			// dialog.
			value = new GH_LoadTempBeamType();
			return GH_GetterResult.success;
		}
		protected List<GH_LoadTempBeamType> m_old_options = new List<GH_LoadTempBeamType>();
		protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case System.Windows.Forms.Keys.Return:
					PersistentData.Clear();
					// Replaces all stored values with exactly one, read from the control when
					// Return is pressed.
					PersistentData.Append(new GH_LoadTempBeamType(((Forms.LoadTempBeamTypeUI)sender.Control).getArgs()));
					ExpireSolution(true);
					break;
				case System.Windows.Forms.Keys.Escape:
				case System.Windows.Forms.Keys.Cancel:
					PersistentData.Clear();
					if (m_old_options != null)
						PersistentData.AppendRange(m_old_options);
					ExpireSolution(true);
					break;
			}
		}
	}
}
