/*
 * Grasshopper components that turn input values into SAP2000 structural data and back: hinge
 * acceptance criteria, deformation scale factors, frame hinge assignments, notional sizes,
 * auto-selection sets and section modifiers, plus two components that split frame and area
 * properties into outputs. Each component registers its inputs with defaults, reads them by index
 * in SolveInstance, fills a data object and wraps it in a Grasshopper goo type for its single
 * output, so input indices must stay in step with the registration order. Lengths move between CAD
 * and analysis units through GGRhino.mScaleFromCAD on the way in and mScaleToCAD on the way out.
 * Components that allocate objects through pelnoVan keep their IDs in mExistData and release them
 * in ClearData, so each recompute frees what the previous one created. The persistent parameter
 * fensaNoAutoSelectType supplies the auto-select type through a custom context menu whose Escape
 * key restores the values held before editing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenviNia.GGRhino;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;

using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Represents a Grasshopper component for setting the acceptance criteria of a user defined hinge property.
    /// </summary>
    public class fensaNoPropHingeUserAcceptanceCriteria : ggGHCompStructureAttributeFrameAdvanced
    {
        /// <summary>
        /// Initializes a new instance of the fensaNoPropHingeUserAcceptanceCriteria class.
        /// </summary>
        public fensaNoPropHingeUserAcceptanceCriteria()
          : base(ggGH.mPref + "HingeAcceptanceCriteria", "ggHAC", "Non-Interacting User Defined Deformation Hinge Property")
        { }
        /// <summary>
        /// Places the component in the septenary exposure group.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        /// <summary>
        /// The defaults come in mirrored pairs (0.5/-0.5, 0.8/-0.8, 1/-1), so an unwired component
        /// yields negative limits that mirror the positive ones. Input indices 0 to 5 here are the
        /// indices SolveInstance reads.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Immediate Occ Pos", "IP", "Immediate Occupancy Positive", GH_ParamAccess.item, 0.5);
            pManager.AddNumberParameter("Immediate Occ Neg", "IN", "Immediate Occupancy Negative. XXX Ignored if the Hinge Control is Symetrical", GH_ParamAccess.item, -0.5);
            pManager.AddNumberParameter("Life Safety Pos", "SP", "Life Safety Pos", GH_ParamAccess.item, 0.8);
            pManager.AddNumberParameter("Life Safety Neg", "SN", "Life Safety Neg. XXX Ignored if the Hinge Control is Symetrical", GH_ParamAccess.item, -0.8);
            pManager.AddNumberParameter("Collapse Prevention Pos", "CP", "Collapse Prevention Positive", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Collapse Prevention Neg", "CN", "Collapse Prevention Negative. XXX Ignored if the Hinge Control is Symetrical", GH_ParamAccess.item, -1);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Acceptance Criteria", "A", "User Hinge Property Acceptance Criteria", GH_ParamAccess.item);
        }
        /// <summary>
        /// Each GetData writes by ref straight into a field of the criteria struct and its return
        /// value is ignored, so an input that yields nothing leaves that field as the
        /// SAPHingeAcceptanceCriteria constructor set it. A new criteria object and wrapper are
        /// made on every solve.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            SAPNonInteractingHingeControl.SAPHingeAcceptanceCriteria criteria = new SAPNonInteractingHingeControl.SAPHingeAcceptanceCriteria();
            DA.GetData(0, ref criteria.mImmediateOccupancyPos);
            DA.GetData(1, ref criteria.mImmediateOccupancyNeg);
            DA.GetData(2, ref criteria.mLifeSafetyPos);
            DA.GetData(3, ref criteria.mLifeSafetyNeg);
            DA.GetData(4, ref criteria.mCollapsePreventionPos);
            DA.GetData(5, ref criteria.mCollapsePreventionNeg);
            DA.SetData(0, new GH_HingeAcceptanceCriteria(criteria));
        }
        /// <summary>
        /// Adds nothing to serialization; all saved state comes from the base class.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{88E92F85-30C8-4E93-990A-3D6FA428A4AB}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
    /// <summary>
    /// Represents a Grasshopper component for setting the scaling factor parameters for non-interacting deformation hinges.
    /// </summary>
    public class fensaNoPropHingeUserNonInteractingDeformScalingParams : ggGHCompStructureAttributeFrameAdvanced
    {
        /// <summary>
        /// Initializes a new instance of the fensaNoPropHingeUserNonInteractingDeformScalingParams class.
        /// </summary>
        public fensaNoPropHingeUserNonInteractingDeformScalingParams()
          : base(ggGH.mPref + "HingeNonInteractingDeformScaleFacParams", "ggHNIS", "Scaling Factor Parameters for Non-Interacting User Defined Deformation Hinge Property")
        { }
        /// <summary>
        /// Places the component in the septenary exposure group.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        /// <summary>
        /// Both yield flags default to false and all four scale factors to 1, so an unwired
        /// component produces unit force and displacement scaling.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Use Yield Force", "YF", "Use Yield Force", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Use Yield Disp", "YD", "Use Yield Displacement", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Force SF Pos", "FP", "Force Scale Factor Positive", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Force SF Neg", "FN", "Force Scale Factor Negative. XXX Ignored if the Hinge Control is Symetrical", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Disp SF Pos", "DP", "Disp Scale Factor Positive", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Disp SF Neg", "DN", "Disp Scale Factor Negative. XXX Ignored if the Hinge Control is Symetrical", GH_ParamAccess.item, 1);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Deform SF Parms", "P", "Non Interacting Deform Hinge Property Force/Displacement Scaling Params", GH_ParamAccess.item);
        }
        /// <summary>
        /// Same pattern as the acceptance criteria component: six ref reads into one
        /// SAPForceDispScaleParams with ignored return values, then one wrapped output.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            SAPNonInteractingHingeDeformationControl.SAPForceDispScaleParams param = new SAPNonInteractingHingeDeformationControl.SAPForceDispScaleParams();
            DA.GetData(0, ref param.mUseYieldForce);
            DA.GetData(1, ref param.mUseYieldDisplacement);
            DA.GetData(2, ref param.mFDPosForSF);
            DA.GetData(3, ref param.mFDNegForSF);
            DA.GetData(4, ref param.mFDPosDisSF);
            DA.GetData(5, ref param.mFDNegDisSF);
            DA.SetData(0, new GH_HingeNonInteractDeformScaleParams(param));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{E3F10560-38BD-4024-9DA2-659020544F1E}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
    /// <summary>
    /// Represents a Grasshopper component for assigning Frame Hinge attributes to SAP2000 frames.
    /// </summary>
    public class fensaNoFrameHingeAssign : ggGHCompStructureAttributeFrameAdvanced
    {
        /// <summary>
        /// Initializes a new instance of the fensaNoFrameHingeAssign class.
        /// </summary>
        public fensaNoFrameHingeAssign() : base(ggGH.mPref + "FrameHingeAssign", "ggFHA", "Create Frame Hinge Assignment") { }
        /// <summary>
        /// Places the component in the septenary exposure group.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        /// <summary>
        /// The Dist Type input is an integer tied to the DISTTYPE enum names: its description lists
        /// them and setIntParameterWithEnum receives pManager[1], the parameter just added. Adding
        /// an input ahead of it would bind the enum names to the wrong parameter and shift every
        /// index read in SolveInstance.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Hinge", "H", "Hinge Property", GH_ParamAccess.item);
            var names = Enum.GetNames(typeof(SAPHingeAssign.DISTTYPE));
            pManager.AddIntegerParameter("Dist Type", "T", "Dist Type" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, names);
            pManager.AddNumberParameter("Distance", "D", "Distance to be assigned based on Dist Type", GH_ParamAccess.item, 0.1);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Hinge Assign", "A", "Frame Hinge Assign", GH_ParamAccess.item);
        }
        /// <summary>
        /// Nothing is output when the hinge input is empty. When a value arrives but is not a
        /// SAPHinge, an error naming that value is raised instead of an output.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructPropSec hinge = null;
            if (DA.GetData(0, ref hinge))
            {
                SAPHinge h = hinge.Value as SAPHinge;
                if (h != null)
                {
                    SAPHingeAssign data = new SAPHingeAssign(h);
                    int i = 0;
                    DA.GetData(1, ref i);
                    // The integer is cast directly to the enum's underlying value, so the number
                    // chosen on the input is the DISTTYPE value stored.
                    data.mDistType = (SAPHingeAssign.DISTTYPE)i;
                    double scale = GGRhino.GGRhino.mScaleFromCAD;
                    double d = 0.1;
                    DA.GetData(2, ref d);
                    // A relative distance is a ratio and stays unitless, while every other type is
                    // an absolute length converted from CAD units. With a scale of 0.001, an input
                    // of 2500 is stored as 2.5, but under RELATIVEDISTANCE an input of 0.1 stays
                    // 0.1.
                    if (data.mDistType == SAPHingeAssign.DISTTYPE.RELATIVEDISTANCE)
                        data.mDistance = d;
                    else
                        data.mDistance = d * scale;
                    DA.SetData(0, new GH_HingeAssign(data));
                }
                else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX Provide Hinge Property " + hinge.Value.ToString());
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{8065BABC-A89C-41B6-B5F8-0D51C13A21B7}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
    }

    /// <summary>
    /// Represents a Grasshopper component for creating user-defined time-dependent notional sizes in SAP2000.
    /// </summary>
    public class fensaNoTimeDependentNotionalSizeUser : ggGHCompStructureAttributeFrame
    {
        public fensaNoTimeDependentNotionalSizeUser() : base(ggGH.mPref + "NotionalSizeUser", "ggPNSU", "Create Time Dependent Notional User Size") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        /// <summary>
        /// The size has no default and is passed on without scaling, so it must already be in
        /// analysis units, unlike the hinge distance.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager) { pManager.AddNumberParameter("Size", "S", "Notional Size in analysis application units", GH_ParamAccess.item); }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("NotionalSize", "N", "NotionalSize", GH_ParamAccess.item); }
        /// <summary>
        /// The initial 1 only satisfies the ref argument; an output is set only when the input
        /// actually delivers a value.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double s = 1;
            if (DA.GetData(0, ref s))
                DA.SetData(0, new GH_TimeDependentNotionalSize(new TimeDependentNotionalSizeUser(s)));
        }
        public override Guid ComponentGuid { get { return new Guid("f4651299-f000-45dd-9c48-bb847a9365d4"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
    }
    /// <summary>
    /// Represents a Grasshopper component for creating time-dependent notional auto-scale Size in SAP2000.
    /// </summary>
    public class fensaNoTimeDependentNotionalSizeScale : ggGHCompStructureAttributeFrame
    {
        public fensaNoTimeDependentNotionalSizeScale() : base(ggGH.mPref + "NotionalSizeScale", "ggPNSS", "Create Time Dependent Notional Size auto scale") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        /// <summary>
        /// The value is a scale for the automatic notional size rather than a length, so it is not
        /// converted between unit systems.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager) { pManager.AddNumberParameter("Scale", "S", "Scale Notional Size", GH_ParamAccess.item); }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("NotionalSize", "N", "NotionalSize", GH_ParamAccess.item); }
        /// <summary>
        /// Mirrors the user-size component, wrapping the value in
        /// TimeDependentNotionalSizeAutoScale instead of TimeDependentNotionalSizeUser.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double s = 1;
            if (DA.GetData(0, ref s))
                DA.SetData(0, new GH_TimeDependentNotionalSize(new TimeDependentNotionalSizeAutoScale(s)));
        }
        public override Guid ComponentGuid { get { return new Guid("2b95696f-eed3-4acd-ae0f-85689872d7d7"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
    }
    /// <summary>
    /// Represents a Grasshopper component for creating frame auto-select sets in SAP2000.
    /// </summary>
    public class fensaNoAutoSelect : ggGHCompStructureAttributeFrame
    {
        public fensaNoAutoSelect() : base(ggGH.mPref + "FramePropAutoSelectionSet", "ggFPAS",
          "Create Frame Property Auto Selection Set. Set a list of section properties to that can applied to a SAP Frame Element in design")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        /// <summary>
        /// The type input at index 4 is a fensaNoAutoSelectType given a default
        /// GH_SAPAutoSelectType as persistent data, so it holds a value even with no wire.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Autoselect Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Frame Props", "P", "List of Frame Section Properties (minimum of 2)", GH_ParamAccess.list);
            pManager.AddIntegerParameter("Index of Initial Property", "I", "Index of initial property, negative for median, zero to count -1", GH_ParamAccess.item, -1);
            pManager.AddTextParameter("Notes", "N", "Notes", GH_ParamAccess.item, "");
            fensaNoAutoSelectType types = new fensaNoAutoSelectType();
            types.SetPersistentData(new GH_SAPAutoSelectType());
            pManager.AddParameter(types);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Auto Selection Set", "S", "Auto Selection Set", GH_ParamAccess.item); }
        /// <summary>
        /// The type is read and shown in Message before anything else, so the label updates even
        /// when the later checks stop the solve. Each later step runs only if the previous one
        /// succeeded.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            string notes = "";
            GH_SAPAutoSelectType type = new GH_SAPAutoSelectType();
            DA.GetData(4, ref type);
            Message = type.Value.ToString();
            if (DA.GetData(0, ref name))
            {
                List<GH_StructPropSec> sections = new List<GH_StructPropSec>();
                if (DA.GetDataList(1, sections))
                {
                    // With fewer than two sections an error is raised and no set is allocated.
                    if (sections.Count < 2)
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Minimum of 2 section properties required!");
                    else
                    {
                        // Only the upper bound is checked: with 3 sections an index of 3 raises an
                        // error, while 2, 0 or -1 all pass through to allocateAutoSelect. The
                        // local 0 is replaced by the input's own default of -1 when nothing is
                        // wired.
                        int index = 0;
                        DA.GetData(2, ref index);
                        if (index > sections.Count - 1)
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Initial index must be within range 0 to count minus 1");
                        else
                        {
                            DA.GetData(3, ref notes);
                            List<StructPropSec> l = new List<StructPropSec>();
                            // The explicit cast requires every item's Value to be a StructPropSec;
                            // any other type throws an InvalidCastException.
                            for (int i = 0; i < sections.Count; i++)
                                l.Add((StructPropSec)sections[i].Value);
                            // Every successful solve allocates a new set, and its ID goes into
                            // mExistData so that ClearData can release it before the next
                            // solution.
                            StructObj data = pelnoVan.allocateAutoSelect(name, l, index, notes, type.Value);
                            mExistData.Add(data.ID);
                            DA.SetData(0, new GH_StructObj(data));
                        }
                    }
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{CA4F49B5-8039-4793-879D-66E85882854A}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
        /// <summary>
        /// Runs before recomputation. It releases all section IDs recorded by earlier solves in one
        /// call, empties the list so none is released twice, and then lets the base clear its
        /// outputs.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.releaseSectionProperty(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
    }

    /// <summary>
    /// Represents a persistent parameter in Grasshopper for the SAP auto select type.
    /// </summary>
    public class fensaNoAutoSelectType : GH_PersistentParam<GH_SAPAutoSelectType>
    {
        /// <summary>
        /// Snapshot of the persistent values taken when the menu is built or opened; Escape or
        /// Cancel puts these back, and closing the drop-down empties the list.
        /// </summary>
        protected List<GH_SAPAutoSelectType> m_old_options = new List<GH_SAPAutoSelectType>();
        /// <summary>
        /// Initializes a new instance of the fensaNoAutoSelectType class.
        /// </summary>
        public fensaNoAutoSelectType()
          : base(new GH_InstanceDescription("SAP AutoSelect Type", "T", "SAP AutoSelect Type", ggGH.mGHCat, ggGH.mGHSubCat))
        { }
        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{0908F33E-E49F-4e43-97D2-4A951C8A7FEC}"); }
        }
        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.NodeRestraint; }
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// The editor starts from the stored type when exactly one value is held; with none or
        /// several it falls back to ALLOWSLENDERNESSOVERRIDES. A snapshot of the current values is
        /// taken before the control is attached, so it can be restored later.
        /// </summary>
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem("SAPAutoSelectType");
            ZenviNia.Forms.SAPAutoSelectTypeUI ui = new ZenviNia.Forms.SAPAutoSelectTypeUI();
            if (PersistentData.DataCount == 1)
                ui.setArgs(PersistentData.get_FirstItem(true).Value);
            else ui.setArgs(SAPAutoSelect.Type.ALLOWSLENDERNESSOVERRIDES);
            m_old_options = new List<GH_SAPAutoSelectType>();
            foreach (GH_SAPAutoSelectType opt in PersistentData)
                m_old_options.Add(opt);
            // Attaches the editor control to the drop-down and routes its key presses to
            // Menu_LoftOptionsKeyDown, which commits or reverts the change.
            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150, true);
            item.DropDownClosed += Menu_LoftOptionsClosed;
            // The closed handler empties the snapshot, so it is retaken on every opening. Without
            // this, pressing Escape after reopening the menu would restore an empty list and leave
            // no type.
            item.DropDownOpening += (sd, ev) =>
            {
                m_old_options = new List<GH_SAPAutoSelectType>();
                foreach (GH_SAPAutoSelectType o in PersistentData)
                    m_old_options.Add(o);
            };
            return item;
        }
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e) { m_old_options.Clear(); }
        /// <summary>
        /// Plural entry from the standard prompt is always cancelled, while singular entry always
        /// succeeds with a default GH_SAPAutoSelectType and never asks the user.
        /// </summary>
        protected override GH_GetterResult Prompt_Plural(ref List<GH_SAPAutoSelectType> values) { return GH_GetterResult.cancel; }
        protected override GH_GetterResult Prompt_Singular(ref GH_SAPAutoSelectType value)
        {
            value = new GH_SAPAutoSelectType();
            return GH_GetterResult.success;
        }
        /// <summary>
        /// Return replaces all persistent data with the single type read from the editor and
        /// recomputes. Escape or Cancel replaces it with the snapshot and recomputes. Any other key
        /// changes nothing.
        /// </summary>
        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Return:
                    PersistentData.Clear();
                    PersistentData.Append(new GH_SAPAutoSelectType(((ZenviNia.Forms.SAPAutoSelectTypeUI)sender.Control).getArgs()));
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

    /// <summary>
    /// Represents a Grasshopper component for deconstructing a frame property in SAP2000.
    /// </summary>
    public class ggDeconstructFrameProp : ggGHCompStructureAttributeFrame
    {
        /// <summary>
        /// Sets Hidden so the component's preview is off from the start.
        /// </summary>
        public ggDeconstructFrameProp() : base(ggGH.mPref + "DeconstructFrameProp", "ggDFP", "Deconstruct Frame Property") { Hidden = true; }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddIntegerParameter("ID", "ID", "ID of Property in Database", GH_ParamAccess.item);
            pManager.AddGenericParameter("Profile", "P", "String or profile for property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Property Material", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager) { pManager.AddGenericParameter("Frame Prop", "P", "Frame Element Property to Decompose", GH_ParamAccess.item); }
        /// <summary>
        /// Outputs are set only when the input holds a StructPropSec. The profile output wraps
        /// prop.StructProperty, and the material output is whatever pelnoVan.findMaterial returns
        /// for prop.Material, wrapped.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructPropSec p = null;
            if (DA.GetData(0, ref p))
            {
                StructPropSec prop = p.Value as StructPropSec;
                if (prop != null)
                {
                    DA.SetData(0, prop.Name);
                    DA.SetData(1, prop.ID);
                    DA.SetData(2, new GH_StructProfileShape(prop.StructProperty));
                    DA.SetData(3, new GH_StructMaterial(pelnoVan.findMaterial(prop.Material)));
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{D244E835-597C-49B8-B26B-9E208142EA13}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
    /// <summary>
    /// Represents a Grasshopper component for deconstructing a area property in SAP2000.
    /// </summary>
    public class ggDeconstructAreaProp : ggGHCompStructureAttributes
    {
        public ggDeconstructAreaProp() : base(ggGH.mPref + "DeconstructAreaProp", "ggDFP", "Deconstruct Area Property") { Hidden = true; }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddIntegerParameter("ID", "ID", "ID of Property in Database", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Property Material", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thickness", "T", "Property Thickness", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager) { pManager.AddGenericParameter("Area Prop", "P", "Area Element Property to Decompose", GH_ParamAccess.item); }
        /// <summary>
        /// Same flow as the frame property component, but reading a Struct2DProp and replacing the
        /// profile with a thickness output.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Struct2dProp p = null;
            if (DA.GetData(0, ref p))
            {
                Struct2DProp prop = p.Value as Struct2DProp;
                if (prop != null)
                {
                    DA.SetData(0, prop.Name);
                    DA.SetData(1, prop.ID);
                    DA.SetData(2, new GH_StructMaterial(pelnoVan.findMaterial(prop.Material)));
                    // The stored thickness is in analysis units and is converted back to CAD units
                    // for output, the reverse of the conversion on hinge distances. With a scale
                    // of 1000, a thickness of 0.2 is output as 200.
                    DA.SetData(3, prop.mThickness * GGRhino.GGRhino.mScaleToCAD);
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("7247a753-77b4-4a4b-afe5-68acb2c46df7"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
    /// <summary>
    /// Represents a Grasshopper component for creating a section property modifier in SAP2000.
    /// </summary>
    public class fensaNoPropSecMod : ggGHCompStructureAttributeFrame
    {
        public fensaNoPropSecMod() : base(ggGH.mPref + ggGH.mLabelBeam + "PropModifier", "ggSPM", "Create " + ggGH.mLabelBeam + " Section Property Modifier") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Area Modifier", "A", "Area Modifier", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Shear Area Modifier Local 2", "S2", "Shear Area Modifier Local 2", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Shear Area Modifier Local 3", "S3", "Shear Area Modifier Local 3", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Torsional Modifier", "J", "Torsional Modifier", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Inertia Modifier about Local Axis 2", "I2", "Inertia Modifier about local axis 2", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Inertia Modifier about Local axis 3", "I3", "Inertia Modifier about local axis 3", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Mass Modifier", "M", "Mass Modifier", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Weight Modifier", "W", "Weight Modifier", GH_ParamAccess.item, 1);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Property Section Modifier", "M", "Property Section Modifier", GH_ParamAccess.item); }
        /// <summary>
        /// Every modifier starts at 1 and each input also defaults to 1, so any input left out
        /// contributes a neutral factor. The variables are declared in a different order from the
        /// inputs, but each is read by its explicit index.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Number area = new GH_Number(1);
            GH_Number I2 = new GH_Number(1);
            GH_Number S2 = new GH_Number(1);
            GH_Number I3 = new GH_Number(1);
            GH_Number S3 = new GH_Number(1);
            GH_Number T = new GH_Number(1);
            GH_Number M = new GH_Number(1);
            GH_Number W = new GH_Number(1);

            DA.GetData(0, ref area);
            DA.GetData(1, ref S2);
            DA.GetData(2, ref S3);
            DA.GetData(3, ref T);
            DA.GetData(4, ref I2);
            DA.GetData(5, ref I3);
            DA.GetData(6, ref M);
            DA.GetData(7, ref W);
            // Arguments are passed in input order (area, shear 2, shear 3, torsion, inertia 2,
            // inertia 3, mass, weight). Reordering them would swap modifiers silently, since all
            // are plain doubles.
            StructPropSec.Section_Analysis analysis = new StructPropSec.Section_Analysis(area.Value, S2.Value, S3.Value, T.Value, I2.Value, I3.Value, M.Value, W.Value);
            DA.SetData(0, new GH_PropSecMod(analysis));
        }
        public override Guid ComponentGuid { get { return new Guid("{1234A9B4-BD07-4b07-92F8-CBC49BDD4C30}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
    /// <summary>
    /// Abstract base class for creating Grasshopper components that deal with shell properties in SAP2000.
    /// </summary>
    public abstract class ggCreateProp2dAbstract : ggGHCompStructureAttributes
    {
        /// <summary>
        /// Supplies the shared constructor, exposure, the single Shell Property output, icon and
        /// cleanup; subclasses add their own inputs and SolveInstance.
        /// </summary>
        public ggCreateProp2dAbstract(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription) { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Shell Property", "P", "Shell Property", GH_ParamAccess.item); }
        /// <summary>
        /// Releases every 2D property ID in mExistData one at a time through release2dProp, empties
        /// the list so no ID is released twice, and then calls the base.
        /// </summary>
        public override void ClearData()
        {
            foreach (int id in mExistData)
                pelnoVan.release2dProp(id);
            mExistData.Clear();
            base.ClearData();
        }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mAddFE; } }
    }
}
