/*
 * Provides Grasshopper components and a parameter that turn input values into beam end releases
 * and beam attribute objects. The two release components read six boolean direction flags, and one
 * of them also reads optional stiffness numbers that switch the matching flag on. Both then wrap a
 * StructElementRelease in a GH_ElemRelease output. The hidden attribute component reads two
 * releases, two end offsets and two starting IDs, and packs them into a StructCurveElemAtts. Its
 * release inputs use ggParamBeamRelease, which stores releases as persistent data and edits them
 * through a right-click menu control, keeping a snapshot of the earlier data so Escape can restore
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ggGHVector = Grasshopper.Kernel.Types.GH_Vector;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Hidden attribute component. Inputs are read by position, so the registration order in
    /// RegisterInputParams must match the iAdd sequence in SolveInstance.
    /// </summary>
    public class ggBeamAttsSS_OBSOLETE : ggGHCompStructureAttributeFrame
    {
        public ggBeamAttsSS_OBSOLETE() : base(ggGH.mPref + "BeamAtts", "ggBA", "Create Beam Attributes") { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Each release input is seeded with a new GH_ElemRelease as persistent data, so an
            // unconnected release input still delivers a default release.
            ggParamBeamRelease prBA = new ggParamBeamRelease();
            prBA.SetPersistentData(new GH_ElemRelease());
            ggParamBeamRelease prBB = new ggParamBeamRelease();
            prBB.SetPersistentData(new GH_ElemRelease());
            pManager.AddParameter(prBA, "ReleaseA", "RA", "Beam End Release end A", GH_ParamAccess.item);
            pManager.AddParameter(prBB, "ReleaseB", "RB", "Beam End Release end B", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetA", "OA", "Beam offset end A", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetB", "OB", "Beam offset end B", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Beam ID", "BID", "Generated beam id lowest number", GH_ParamAccess.item);
            // All six inputs are optional; SolveInstance supplies its own preset values for any
            // left empty.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("BeamAtts", "A", "Attributes of Beam", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Name and colour are not inputs of this component; the attribute is always built with
            // these fixed values.
            GH_String gName = new GH_String("");
            GH_Colour gColour = new GH_Colour(System.Drawing.Color.Empty);
            
            // iAdd steps through inputs 0 to 5 in registration order: releases A and B, offsets A
            // and B, then the node and beam base IDs.
            int iAdd = 0;
            GH_ElemRelease gHLocA = new GH_ElemRelease();
            GH_ElemRelease gHLocB = new GH_ElemRelease();
            DA.GetData(iAdd++, ref gHLocA);
            DA.GetData(iAdd++, ref gHLocB);

            // Zero offsets and base IDs of 1 are the values passed on when the optional inputs
            // supply nothing.
            ggGHVector gHVecA = new ggGHVector(new Vector3d(0.0,0.0,0.0));
            ggGHVector gHVecB = new ggGHVector(new Vector3d(0.0, 0.0, 0.0));
            DA.GetData(iAdd++, ref gHVecA);
            DA.GetData(iAdd++, ref gHVecB);

            GH_Integer ghBaseNode = new GH_Integer(1);
            GH_Integer ghBaseBeam = new GH_Integer(1);
            DA.GetData(iAdd++, ref ghBaseNode);
            DA.GetData(iAdd++, ref ghBaseBeam);

            // Argument order is beam base ID, name, colour, a false flag, node base ID, releases A
            // and B, offsets A and B, then 0.0. Swapping the two ID arguments would number nodes
            // from the beam ID and beams from the node ID without any error.
            GH_BeamAtts gAtts = new GH_BeamAtts(new StructElem.StructCurveElemAtts(ghBaseBeam.Value, gName.Value, gColour.Value, false, ghBaseNode.Value, gHLocA.Value, gHLocB.Value, gHVecA.Value, gHVecB.Value, 0.0));
            
            DA.SetData(0, gAtts);
        }
        /// <summary>
        /// Defers entirely to the base, so the component writes no state of its own.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }
        public override Guid ComponentGuid => new Guid("{340d77eb-0fb6-41d6-8646-da1bfd44510f}");
        protected override System.Drawing.Bitmap Icon => ggGH.mBeamAtt;
    }

    /// <summary>
    /// Release component with stiffness: a stiffness value given for a direction turns that
    /// direction's release on, even when its boolean is false.
    /// </summary>
    public class ggBeamReleaseStiffness : ggGHCompStructureAttributeFrame
    {
        public ggBeamReleaseStiffness() : base(ggGH.mPref + ggGH.mLabelBeam + "ReleaseStiffness", "RS", ggGH.mLabelBeam + " Release") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Booleans alternate with stiffness numbers, so flags sit at even indices 0–10 and
            // stiffnesses at odd indices 1–11. The booleans default to false, but the numbers have
            // no default, so GetData on a number succeeds only when a value is supplied.
            pManager.AddBooleanParameter("Release x", "x", "Release x Direction", GH_ParamAccess.item,false);
            pManager.AddNumberParameter("Stiffness x", "xS", "Stiffness x", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Release y", "y", "Release y Direction", GH_ParamAccess.item,false);
            pManager.AddNumberParameter("Stiffness y", "yS", "Stiffness y", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Release z", "z", "Release z Direction", GH_ParamAccess.item,false);
            pManager.AddNumberParameter("Stiffness z", "zS", "Stiffness z", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Release xx", "xx", "Release xx Direction", GH_ParamAccess.item,false);
            pManager.AddNumberParameter("Stiffness xx", "xxS", "Stiffness xx", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Release yy", "yy", "Release yy Direction", GH_ParamAccess.item,false);
            pManager.AddNumberParameter("Stiffness yy", "yyS", "Stiffness yy", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Release zz", "zz", "Release zz Direction", GH_ParamAccess.item,false);
            pManager.AddNumberParameter("Stiffness zz", "zzS", "Stiffness zz", GH_ParamAccess.item);
            pManager[0].Optional = pManager[1].Optional =pManager[2].Optional = pManager[3].Optional =pManager[4].Optional=pManager[5].Optional = pManager[6].Optional = pManager[7].Optional=pManager[8].Optional = pManager[9].Optional=pManager[10].Optional=pManager[11].Optional=true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Release", "R", ggGH.mLabelBeam + "Element Release", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool bx = false, by = false, bz = false, bxx = false, byy = false, bzz = false;
            double dx = 0, dy = 0, dz = 0, dxx = 0, dyy = 0, dzz = 0;
            DA.GetData(0, ref bx);
            DA.GetData(2, ref by);
            DA.GetData(4, ref bz);
            DA.GetData(6, ref bxx);
            DA.GetData(8, ref byy);
            DA.GetData(10, ref bzz);
            // The release is first built from the six flags alone; the stiffness checks below can
            // only switch a release on and never clear one.
            StructElementRelease sr = new StructElementRelease(bx, by, bz, bxx, byy, bzz);
            // For example, with x false and xS 5, the result is released in x with Sx 5. With y
            // true and no yS, y stays released and Sy keeps whatever value the constructor gave
            // it.
            if (DA.GetData(1, ref dx))
            {
                sr.Sx = dx;
                sr.x = true;
            }
            if (DA.GetData(3, ref dy))
            {
                sr.Sy = dy;
                sr.y = true;
            }
            if (DA.GetData(5, ref dz))
            {
                sr.Sz = dz;
                sr.z = true;
            }
            if (DA.GetData(7, ref dxx))
            {
                sr.Sxx = dxx;
                sr.xx = true;
            }
            if (DA.GetData(9, ref dyy))
            {
                sr.Syy = dyy;
                sr.yy = true;
            }
            if (DA.GetData(11, ref dzz))
            {
                sr.Szz = dzz;
                sr.zz = true;
            }
            GH_ElemRelease gr = new GH_ElemRelease(sr);
            DA.SetData(0, gr);
        }
        public override bool IsBakeCapable => false;
        public override Guid ComponentGuid => new Guid("{D107800C-2B7C-434A-96F4-53464BC328A8}");
        protected override System.Drawing.Bitmap Icon => ggGH.mBeamRel;
    }
    /// <summary>
    /// Plain release component: six boolean flags, each defaulting to false, go straight into a
    /// StructElementRelease with no stiffness values.
    /// </summary>
    public class ggBeamRelease : ggGHCompStructureAttributeFrame
    {
        public ggBeamRelease() : base(ggGH.mPref + ggGH.mLabelBeam + "Release", "R", ggGH.mLabelBeam + " Release") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Release x", "x", "Release x Direction", GH_ParamAccess.item,false);
            pManager.AddBooleanParameter("Release y", "y", "Release y Direction", GH_ParamAccess.item,false);
            pManager.AddBooleanParameter("Release z", "z", "Release z Direction", GH_ParamAccess.item,false);
            pManager.AddBooleanParameter("Release xx", "xx", "Release xx Direction", GH_ParamAccess.item,false);
            pManager.AddBooleanParameter("Release yy", "yy", "Release yy Direction", GH_ParamAccess.item,false);
            pManager.AddBooleanParameter("Release zz", "zz", "Release zz Direction", GH_ParamAccess.item,false);
            pManager[0].Optional = pManager[1].Optional =pManager[2].Optional = pManager[3].Optional =pManager[4].Optional=pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Release", "R", ggGH.mLabelBeam + "Element Release", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool bx = false, by = false, bz = false, bxx = false, byy = false, bzz = false;
            DA.GetData(0, ref bx);
            DA.GetData(1, ref by);
            DA.GetData(2, ref bz);
            DA.GetData(3, ref bxx);
            DA.GetData(4, ref byy);
            DA.GetData(5, ref bzz);
            GH_ElemRelease gr = new GH_ElemRelease();
            gr.Value = new StructElementRelease(bx, by, bz, bxx, byy, bzz);
            DA.SetData(0,gr);
        }
        public override bool IsBakeCapable => false;
        public override Guid ComponentGuid => new Guid("{55c5dca9-a9e5-411c-970f-23ea483a23f7}");
        protected override System.Drawing.Bitmap Icon => ggGH.mBeamRel;
    }

    /// <summary>
    /// Persistent parameter holding GH_ElemRelease items that are edited through a custom control
    /// in the right-click menu rather than through a prompt.
    /// </summary>
    public class ggParamBeamRelease : GH_PersistentParam<GH_ElemRelease>
    {
        /// <summary>
        /// Snapshot of the persistent data that Escape restores. It is taken when the menu is built
        /// and again on each drop-down opening, and it is cleared when the drop-down closes.
        /// </summary>
        protected List<GH_ElemRelease> m_old_options = new List<GH_ElemRelease>();
        public ggParamBeamRelease() : base(new GH_InstanceDescription("Beam Release", "BR", "End Release for Structural Beam", ggGH.mGHCat, ggGH.mGHSubCat)) { }
        public override Guid ComponentGuid => new Guid("{57389765-9484-409c-922b-bcc7fb109f77}");
        protected override System.Drawing.Bitmap Icon => ggGH.mBeamRel;
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override System.Windows.Forms.ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            System.Windows.Forms.ToolStripMenuItem menu = new System.Windows.Forms.ToolStripMenuItem(ggGH.mLabelBeam + " Release");
            BeamReleaseUI ui = new BeamReleaseUI();
            // The control shows the stored release only when exactly one item is stored; with zero
            // or several items it starts from a default release.
            if (PersistentData.DataCount == 1) ui.setArgs(PersistentData.get_FirstItem(true));
            else ui.setArgs(new GH_ElemRelease());
            m_old_options = new List<GH_ElemRelease>();
            foreach (GH_ElemRelease a in PersistentData)
                m_old_options.Add(a.DuplicateElemRelease());
            // Key presses inside the custom control go to Menu_LoftOptionsKeyDown, which either
            // commits the edit or reverts to the snapshot.
            GH_DocumentObject.Menu_AppendCustomItem(menu.DropDown, ui, new Grasshopper.GUI.GH_MenuCustomControl.KeyDownEventHandler(Menu_LoftOptionsKeyDown), true, 150, true);
            menu.DropDownClosed += Menu_LoftOptionsClosed;
            // Retaking the snapshot on every opening makes Escape revert to the data as it was
            // when this drop-down opened, not when the menu was first built.
            menu.DropDownOpening += (sd, ev) =>
            {
                m_old_options = new List<GH_ElemRelease>();
                foreach (GH_ElemRelease o in PersistentData)
                    m_old_options.Add(o.DuplicateElemRelease());
            };
            return menu;
        }
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        { m_old_options.Clear(); }
        /// <summary>
        /// Picking several values is not supported; this prompt always returns cancel.
        /// </summary>
        protected override GH_GetterResult Prompt_Plural(ref List<GH_ElemRelease> values)
        { return GH_GetterResult.cancel; }
        /// <summary>
        /// Setting one value through the prompt stores a default release without any interaction.
        /// </summary>
        protected override GH_GetterResult Prompt_Singular(ref GH_ElemRelease value)
        {
            value = new GH_ElemRelease();
            return GH_GetterResult.success;
        }
        protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Keys other than Enter, Escape and Cancel are ignored and leave the persistent data
            // untouched.
            switch (e.KeyCode)
            {
                // Enter replaces every stored item with the single release currently in the
                // control, then recomputes the solution.
                case System.Windows.Forms.Keys.Enter:
                    PersistentData.Clear();
                    PersistentData.Append(((BeamReleaseUI)sender.Control).getArgs());
                    ExpireSolution(true);
                    break;
                // Escape or Cancel discards the control's edits, puts the snapshot items back and
                // recomputes the solution.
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
