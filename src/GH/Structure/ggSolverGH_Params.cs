/*
 * Five Grasshopper persistent parameters, each holding one solver-related enum value in its GH_
 * wrapper, all built on the same pattern. Menu_CustomSingleValueItem builds a menu entry that
 * hosts a picker control. The control starts from the stored value when there is exactly one, and
 * from a fixed default otherwise. A snapshot of the persistent data is taken into m_old_options
 * when the menu is built and again whenever the drop-down opens. Enter replaces the data with the
 * picked value, Escape or Cancel puts the snapshot back, and closing the drop-down clears the
 * snapshot. Either key then expires the solution so that downstream components recompute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Grasshopper.GUI;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Data;

using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    using Forms;

    /// <summary>
    /// Holds a SAPSolverOptions.Nature value edited through a SolverNatureUI control; it serves as
    /// the solver nature input of the solver options component.
    /// </summary>
    public class ParamSolveNatureType : GH_PersistentParam<GH_SolveNatureType>
    {
        /// <summary>
        /// Undo snapshot for a menu edit: refilled when the menu is built or opened and emptied
        /// when the drop-down closes.
        /// </summary>
        protected List<GH_SolveNatureType> m_old_options = new List<GH_SolveNatureType>();
        public ParamSolveNatureType() : base(new GH_InstanceDescription("Solver Nature", "N", "Solver Nature", ggGH.mGHCat, ggGH.mGHSubCat)) { }
        /// <summary>
        /// Saved definitions locate this parameter type by its GUID, so the value must not change.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{5315CD63-B957-400a-8634-BBBD3A576C6B}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// Grasshopper calls this to build the custom single-value menu entry. If zero or several
        /// values are stored, the control starts at StaticLinear instead of showing any stored
        /// value.
        /// </summary>
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem("Solver Nature");
            SolverNatureUI control = new SolverNatureUI();
            if (PersistentData.DataCount == 1)
                control.setArgs(this.PersistentData.get_FirstItem(true).Value);
            else
                control.setArgs(SAPSolverOptions.Nature.StaticLinear);
            // Taking the snapshot again on opening makes the undo state match the data at the
            // moment editing starts, not when the menu was first built.
            item.DropDownOpening += (s, a) =>
            {
                m_old_options = new List<GH_SolveNatureType>();
                foreach (GH_SolveNatureType t in this.PersistentData)
                    m_old_options.Add(t);
            };
            m_old_options = new List<GH_SolveNatureType>();
            foreach (GH_SolveNatureType t in this.PersistentData)
                m_old_options.Add(t);
            // The key handler registered here is what commits or rolls back an edit; the control's
            // selection reaches PersistentData only through it.
            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, control, new GH_MenuCustomControl.KeyDownEventHandler(Menu_LoftOptionsKeyDown), true, 150, true);
            // Clearing on close keeps the snapshot from outliving the menu session.
            item.DropDownClosed += new EventHandler(Menu_LoftOptionsClosed);
            return item;
        }
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            this.m_old_options.Clear();
        }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_SolveNatureType> values) { return GH_GetterResult.list; }
        /// <summary>
        /// Setting one value through the prompt asks the user nothing: it returns a
        /// default-constructed wrapper and reports success.
        /// </summary>
        protected override GH_GetterResult Prompt_Singular(ref GH_SolveNatureType value)
        {
            value = new GH_SolveNatureType();
            return GH_GetterResult.success;
        }
        /// <summary>
        /// Reacts only to Enter, Cancel and Escape; any other key falls through the switch and
        /// leaves the data unchanged.
        /// </summary>
        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    // Clearing first means exactly one value is stored after Enter, however many
                    // there were before.
                    this.PersistentData.Clear();
                    SAPSolverOptions.Nature mat = (sender.Control as SolverNatureUI).getArgs();
                    this.PersistentData.Append(new GH_SolveNatureType(mat));
                    // ExpireSolution(true) marks this parameter and its dependents stale and
                    // starts a new solution, so the picked value reaches downstream components.
                    this.ExpireSolution(true);
                    break;
                case Keys.Cancel:
                case Keys.Escape:
                    this.PersistentData.Clear();
                    // Puts back the values captured before editing, so the parameter returns to
                    // its state before the menu was used.
                    if (this.m_old_options != null)
                        this.PersistentData.AppendRange(this.m_old_options);
                    this.ExpireSolution(true);
                    break;
            }
        }
    }


    /// <summary>
    /// Same pattern as ParamSolveNatureType, holding a SAPSolverOptions.Process value edited
    /// through a SolverProcessUI control.
    /// </summary>
    public class ParamSolveProcessType : GH_PersistentParam<GH_SolveProcessType>
    {
        /// <summary>
        /// Snapshot of the stored process values, restored on Escape or Cancel.
        /// </summary>
        protected List<GH_SolveProcessType> m_old_options = new List<GH_SolveProcessType>();
        public ParamSolveProcessType() : base(new GH_InstanceDescription("Solver Process", "P", "Solver Process", ggGH.mGHCat, ggGH.mGHSubCat)) { }
        public override Guid ComponentGuid { get { return new Guid("{2ED10CA1-DE2E-4091-8E64-816145765439}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem("Solver Process");
            SolverProcessUI control = new SolverProcessUI();
            // With exactly one stored value the control shows it; otherwise the control shows
            // MultiThreaded, even if several values are stored.
            if (PersistentData.DataCount == 1)
                control.setArgs(this.PersistentData.get_FirstItem(true).Value);
            else
                control.setArgs(SAPSolverOptions.Process.MultiThreaded);
            // The snapshot is taken again each time the drop-down opens, so a cancel returns to
            // the values present at that moment.
            item.DropDownOpening += (s, a) =>
            {
                m_old_options = new List<GH_SolveProcessType>();
                foreach (GH_SolveProcessType t in this.PersistentData)
                    m_old_options.Add(t);
            };
            m_old_options = new List<GH_SolveProcessType>();
            foreach (GH_SolveProcessType t in this.PersistentData)
                m_old_options.Add(t);
            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, control, new GH_MenuCustomControl.KeyDownEventHandler(Menu_LoftOptionsKeyDown), true, 150, true);
            item.DropDownClosed += new EventHandler(Menu_LoftOptionsClosed);
            return item;
        }
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            this.m_old_options.Clear();
        }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_SolveProcessType> values) { return GH_GetterResult.list; }
        protected override GH_GetterResult Prompt_Singular(ref GH_SolveProcessType value)
        {
            value = new GH_SolveProcessType();
            return GH_GetterResult.success;
        }
        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Enter commits the control's current choice as the sole stored value and triggers
                // a recompute.
                case Keys.Enter:
                    this.PersistentData.Clear();
                    SAPSolverOptions.Process mat = (sender.Control as SolverProcessUI).getArgs();
                    this.PersistentData.Append(new GH_SolveProcessType(mat));
                    this.ExpireSolution(true);
                    break;
                case Keys.Cancel:
                case Keys.Escape:
                    // Escape and Cancel discard the control's choice and restore the snapshot
                    // before recomputing.
                    this.PersistentData.Clear();
                    if (this.m_old_options != null)
                        this.PersistentData.AppendRange(this.m_old_options);
                    this.ExpireSolution(true);
                    break;
            }
        }
    }

    /// <summary>
    /// Holds a SapSectNonPrismatic.Variation value edited through a NonPrismaticVariationUI
    /// control, following the same menu and undo pattern as the other parameters here.
    /// </summary>
    public class ParamNonPrismaticVariation : GH_PersistentParam<GH_NonPrismaticVariation>
    {
        protected List<GH_NonPrismaticVariation> m_old_options = new List<GH_NonPrismaticVariation>();
        public ParamNonPrismaticVariation() : base(new GH_InstanceDescription("NonPrismaticVariation", "N", "Non Prismatic Variation", ggGH.mGHCat, ggGH.mGHSubCat)) { }
        public override Guid ComponentGuid { get { return new Guid("{0F73C42E-26C2-42e1-81A7-8D0CB255DC27}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem("Non Prismatic Variation");
            NonPrismaticVariationUI control = new NonPrismaticVariationUI();
            // Parabolic is the starting choice whenever the parameter does not hold exactly one
            // value.
            if (PersistentData.DataCount == 1)
                control.setArgs(this.PersistentData.get_FirstItem(true).Value);
            else
                control.setArgs(SapSectNonPrismatic.Variation.Parabolic);
            // Refreshing the snapshot on opening means edits made since the menu was built are
            // what a cancel returns to.
            item.DropDownOpening += (s, a) =>
            {
                m_old_options = new List<GH_NonPrismaticVariation>();
                foreach (GH_NonPrismaticVariation t in this.PersistentData)
                    m_old_options.Add(t);
            };
            m_old_options = new List<GH_NonPrismaticVariation>();
            foreach (GH_NonPrismaticVariation t in this.PersistentData)
                m_old_options.Add(t);
            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, control, new GH_MenuCustomControl.KeyDownEventHandler(Menu_LoftOptionsKeyDown), true, 150, true);
            item.DropDownClosed += new EventHandler(Menu_LoftOptionsClosed);
            return item;
        }
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            this.m_old_options.Clear();
        }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_NonPrismaticVariation> values) { return GH_GetterResult.list; }
        /// <summary>
        /// A default-constructed GH_NonPrismaticVariation is the value supplied when the user sets
        /// one value through the prompt.
        /// </summary>
        protected override GH_GetterResult Prompt_Singular(ref GH_NonPrismaticVariation value)
        {
            value = new GH_NonPrismaticVariation();
            return GH_GetterResult.success;
        }
        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    this.PersistentData.Clear();
                    // The control's selection is read only when Enter is pressed; changes in the
                    // control have no effect until then.
                    SapSectNonPrismatic.Variation mat = (sender.Control as NonPrismaticVariationUI).getArgs();
                    this.PersistentData.Append(new GH_NonPrismaticVariation(mat));
                    this.ExpireSolution(true);
                    break;
                case Keys.Cancel:
                case Keys.Escape:
                    this.PersistentData.Clear();
                    if (this.m_old_options != null)
                        this.PersistentData.AppendRange(this.m_old_options);
                    this.ExpireSolution(true);
                    break;
            }
        }
    }

    /// <summary>
    /// Holds a SAPHingeUnloading value edited through a HingeUnloadingUI control, using the same
    /// commit-on-Enter and restore-on-Escape pattern.
    /// </summary>
    public class ParamHingeUnloading : GH_PersistentParam<GH_HingeUnloading>
    {
        protected List<GH_HingeUnloading> m_old_options = new List<GH_HingeUnloading>();
        public ParamHingeUnloading() : base(new GH_InstanceDescription("Hinge Unloading", "H", "Hinge Unloading", ggGH.mGHCat, ggGH.mGHSubCat)) { }
        public override Guid ComponentGuid { get { return new Guid("{640CE1E8-C336-4ac1-8790-EF05311642D9}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.NodeRestraint; } }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem("HingeUnloading");
            HingeUnloadingUI control = new HingeUnloadingUI();
            // SAPHingeUnloading.Static is the control's starting value unless exactly one value is
            // stored.
            if (PersistentData.DataCount == 1)
                control.setArgs(this.PersistentData.get_FirstItem(true).Value);
            else
                control.setArgs(SAPHingeUnloading.Static);
            // Each opening replaces the snapshot with a fresh copy of the current persistent data.
            item.DropDownOpening += (s, a) =>
            {
                m_old_options = new List<GH_HingeUnloading>();
                foreach (GH_HingeUnloading t in this.PersistentData)
                    m_old_options.Add(t);
            };
            m_old_options = new List<GH_HingeUnloading>();
            foreach (GH_HingeUnloading t in this.PersistentData)
                m_old_options.Add(t);
            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, control, new GH_MenuCustomControl.KeyDownEventHandler(Menu_LoftOptionsKeyDown), true, 150, true);
            item.DropDownClosed += new EventHandler(Menu_LoftOptionsClosed);
            return item;
        }
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            this.m_old_options.Clear();
        }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_HingeUnloading> values) { return GH_GetterResult.list; }
        protected override GH_GetterResult Prompt_Singular(ref GH_HingeUnloading value)
        {
            value = new GH_HingeUnloading();
            return GH_GetterResult.success;
        }
        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    this.PersistentData.Clear();
                    // The picked value replaces everything stored, leaving a single-item
                    // parameter.
                    SAPHingeUnloading mat = (sender.Control as HingeUnloadingUI).getArgs();
                    this.PersistentData.Append(new GH_HingeUnloading(mat));
                    this.ExpireSolution(true);
                    break;
                case Keys.Cancel:
                case Keys.Escape:
                    // On cancel the stored data is emptied and refilled from the snapshot, so the
                    // parameter ends up holding exactly the snapshot's values.
                    this.PersistentData.Clear();
                    if (this.m_old_options != null)
                        this.PersistentData.AppendRange(this.m_old_options);
                    this.ExpireSolution(true);
                    break;
            }
        }
    }

    /// <summary>
    /// Holds a SAPGeometricNonLinearity value edited through a GeometricNonLinearityUI control,
    /// built like the other four parameters in this group.
    /// </summary>
    public class ParamGeometricNonLinearity : GH_PersistentParam<GH_GeometricNonLinearity>
    {
        protected List<GH_GeometricNonLinearity> m_old_options = new List<GH_GeometricNonLinearity>();
        public ParamGeometricNonLinearity() : base(new GH_InstanceDescription("Geometric Non Linearity", "N", "Geometric NoncLinearity", ggGH.mGHCat, ggGH.mGHSubCat)) { }
        public override Guid ComponentGuid { get { return new Guid("{95FD6E40-653B-4a70-84DD-2A192444210B}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.NodeRestraint; } }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem("GeometricNonLinearity");
            GeometricNonLinearityUI control = new GeometricNonLinearityUI();
            // PDelta is the control's starting value when the parameter does not hold exactly one
            // value.
            if (PersistentData.DataCount == 1)
                control.setArgs(this.PersistentData.get_FirstItem(true).Value);
            else
                control.setArgs(SAPGeometricNonLinearity.PDelta);
            // Taking a new snapshot when the drop-down opens ties the undo state to the data
            // present when editing begins.
            item.DropDownOpening += (s, a) =>
            {
                m_old_options = new List<GH_GeometricNonLinearity>();
                foreach (GH_GeometricNonLinearity t in this.PersistentData)
                    m_old_options.Add(t);
            };
            m_old_options = new List<GH_GeometricNonLinearity>();
            foreach (GH_GeometricNonLinearity t in this.PersistentData)
                m_old_options.Add(t);
            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, control, new GH_MenuCustomControl.KeyDownEventHandler(Menu_LoftOptionsKeyDown), true, 150, true);
            item.DropDownClosed += new EventHandler(Menu_LoftOptionsClosed);
            return item;
        }
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            this.m_old_options.Clear();
        }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_GeometricNonLinearity> values) { return GH_GetterResult.list; }
        /// <summary>
        /// The prompt for a single value needs no input and returns a default-constructed wrapper
        /// with success.
        /// </summary>
        protected override GH_GetterResult Prompt_Singular(ref GH_GeometricNonLinearity value)
        {
            value = new GH_GeometricNonLinearity();
            return GH_GetterResult.success;
        }
        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    this.PersistentData.Clear();
                    // The value read from the control becomes the only stored item, and
                    // ExpireSolution then pushes it downstream.
                    SAPGeometricNonLinearity mat = (sender.Control as GeometricNonLinearityUI).getArgs();
                    this.PersistentData.Append(new GH_GeometricNonLinearity(mat));
                    this.ExpireSolution(true);
                    break;
                case Keys.Cancel:
                case Keys.Escape:
                    // Restoring the snapshot and expiring the solution rolls the parameter and its
                    // dependents back to their values before the edit.
                    this.PersistentData.Clear();
                    if (this.m_old_options != null)
                        this.PersistentData.AppendRange(this.m_old_options);
                    this.ExpireSolution(true);
                    break;
            }
        }
    }
}
