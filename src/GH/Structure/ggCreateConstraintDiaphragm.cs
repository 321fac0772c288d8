/*
 * Builds Grasshopper components that turn a group of SAP point objects and a few options into a
 * constraint object, plus ParamDiaphragmConstraintAxis, an input parameter whose axis value is
 * picked in a menu panel. Each component's SolveInstance reads its inputs, asks pelnoVan to
 * allocate the constraint, records the returned ID in the inherited mExistData list and outputs
 * the wrapped constraint. ClearData on each component passes every ID recorded since the last
 * clear to pelnoVan.releaseConstraint before emptying the list and calling the base class, so
 * allocation and release stay paired across recomputes. The diaphragm component takes its axis
 * from ParamDiaphragmConstraintAxis, while the plate, beam and rod components take the axis as an
 * integer enum input.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Grasshopper.GUI;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Creates a weld constraint from a point group, six per-direction boolean flags and a numeric
    /// tolerance.
    /// </summary>
    public class ggCreateConstraintWeld : ggGHCompStructureElement
    {
        public ggCreateConstraintWeld( ) : base(ggGH.mPref + "ConstraintWeld", "ggCW", "Create Weld Constraint") { }

        public override GH_Exposure Exposure
        { get { return GH_Exposure.tertiary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The name defaults to an empty string and is optional, so SolveInstance always has a
            // string to pass on.
            pManager.AddTextParameter("Name", "N", "Suffix", GH_ParamAccess.item, "");
            pManager[0].Optional = true;
            // The point group has no default and is not optional; when it is missing SolveInstance
            // returns before allocating, so no constraint is created and no ID is recorded.
            pManager.AddGenericParameter("Group of SAP Points", "P", "Group of SAP Point Objects", GH_ParamAccess.item);
            // The six direction flags sit at inputs 2 to 7 in the order X, Y, Z, XX, YY, ZZ, and
            // the GetData calls in SolveInstance rely on that order; reordering them here would
            // silently swap directions.
            pManager.AddBooleanParameter("Constraint X", "X", "Constraint X Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Constraint Y", "Y", "Constraint Y Direction", GH_ParamAccess.item,false);
            pManager.AddBooleanParameter("Constraint Z", "Z", "Constraint Z Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Constraint XX", "XX", "Constraint XX Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Constraint YY", "YY", "Constraint YY Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Constraint ZZ", "ZZ", "Constraint ZZ Direction", GH_ParamAccess.item, false);
            // Tolerance is input 8 with a default of 0.01.
            pManager.AddNumberParameter("Tolerance", "T", "Tolerance", GH_ParamAccess.item, 0.01);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Constraint", "C", "Constraint", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            // Locals start at the same values as the parameter defaults, so a failed GetData
            // leaves the value a default input would have given.
            bool x = false, y = false, z = false, xx = false, yy = false, zz = false;
            DA.GetData(0, ref name);
            GH_List points = null;
            if (!DA.GetData(1, ref points))
                return;
            DA.GetData(2, ref x);
            DA.GetData(3, ref y);
            DA.GetData(4, ref z);
            DA.GetData(5, ref xx);
            DA.GetData(6, ref yy);
            DA.GetData(7, ref zz);
            // The fallback of 0.01 matches the registered default of the tolerance input.
            double tolerance = 0.01;
            DA.GetData(8, ref tolerance);
            // The as cast yields null when the group's value is not a StructList, and that null is
            // passed on to allocateConstraintWeld unchanged.
            StructConstraint c = pelnoVan.allocateConstraintWeld(name, points.Value as StructList, x,y,z,xx,yy,zz, tolerance);
            // Each solve appends a new ID, so several solves between clears leave several IDs for
            // ClearData to release.
            mExistData.Add(c.ID);
            DA.SetData(0, new GH_StructObj(c));

        }

        /// <summary>
        /// Releases all recorded constraints first, then empties the list so the same IDs are not
        /// released again on the next clear, then lets the base class drop its output data.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.releaseConstraint(mExistData);
            mExistData.Clear();
            base.ClearData();
            return;
        }
        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        { get { return ZenviNia.Properties.Resources.Axis; } }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        { get { return new Guid("912cb137-cbfc-4131-b088-5a353342d2b5"); } }
    }
    /// <summary>
    /// Creates a diaphragm constraint whose axis comes from ParamDiaphragmConstraintAxis,
    /// optionally about a given coordinate system.
    /// </summary>
    public class ggCreateConstraintDiaphragm : ggGHCompStructureElement
    {
        public ggCreateConstraintDiaphragm() : base(ggGH.mPref + "ConstraintDiaphragm", "ggCD", "Create a diaphragm constraint about an axis") { }

        public override GH_Exposure Exposure
        { get { return GH_Exposure.tertiary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager[0].Optional = true;
            pManager.AddGenericParameter("Group of SAP Point", "P", "Group of SAP Point Objects", GH_ParamAccess.item);
            // The axis input is a ParamDiaphragmConstraintAxis seeded with a default
            // GH_SAPDiaphragmConstraintAxis, so it carries a value even with no wire connected.
            ParamDiaphragmConstraintAxis pcsys = new ParamDiaphragmConstraintAxis();
            pcsys.SetPersistentData(new GH_SAPDiaphragmConstraintAxis());
            pManager.AddParameter(pcsys, "Constraint Axis", "A", "Constraint Axis", GH_ParamAccess.item);
            // The coordinate system is optional; when it is absent SolveInstance passes a null
            // axis to the allocator.
            pManager.AddGenericParameter("Coordinate System", "C", "SAP Coordinate System", GH_ParamAccess.item);
            pManager[3].Optional = true;
            // This boolean at input 4 is read into the local rigid and passed as the last argument
            // to allocateConstraint.
            pManager.AddBooleanParameter("Replace Existing Constraint", "R", "Replace any existing constraints", GH_ParamAccess.item, true);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Diaphragm Constraint", "C", "Diaphragm Constraint", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            String name = "";
            // Starts as a default axis object so that a failed GetData on input 2 still leaves a
            // usable value.
            GH_SAPDiaphragmConstraintAxis at = new GH_SAPDiaphragmConstraintAxis();
            Boolean rigid = true;
            GH_StructAxis a = null;
            DA.GetData(0, ref name);
            GH_List points = null;
            if (!DA.GetData(1, ref points))
                return;
            DA.GetData(2, ref at);
            IStructAxis axis = null;
            // a.Value is taken only when a coordinate system was supplied; otherwise axis stays
            // null.
            if (DA.GetData(3, ref a))
                axis = a.Value;
            DA.GetData(4, ref rigid);

            // Passes false as the fifth argument, where the semi-rigid component passes true; the
            // last argument is the value read from input 4.
            SAPConstraintDiaphragm c = pelnoVan.allocateConstraint(name, points.Value as StructList, at.Value, axis, false, rigid);
            mExistData.Add(c.ID);
            // The result is wrapped in GH_Diaphragm, not GH_StructObj as in the weld, plate, beam
            // and rod components.
            DA.SetData(0, new GH_Diaphragm(c));
        }

        public override void ClearData()
        {
            pelnoVan.releaseConstraint(mExistData);
            mExistData.Clear();
            base.ClearData();
            return;
        }
        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        { get { return ZenviNia.Properties.Resources.Axis; } }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        { get { return new Guid("{4443e6a0-376d-4281-ad6d-175d9523cf42}"); } }
    }
    /// <summary>
    /// Creates a plate constraint about an axis chosen by integer, optionally about a given
    /// coordinate system.
    /// </summary>
    public class ggCreateConstraintPlate : ggGHCompStructureElement
    {
        public ggCreateConstraintPlate( ) : base(ggGH.mPref + "ConstraintPlate", "ggCP", "Create a plate constraint about an axis") { }

        public override GH_Exposure Exposure
        { get { return GH_Exposure.tertiary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager[0].Optional = true;
            pManager.AddGenericParameter("Group of SAP Point", "P", "Group of SAP Point Objects", GH_ParamAccess.item);
            // The enum's member names feed both the input description and the
            // setIntParameterWithEnum call, so adding an AXIS member updates this input
            // automatically.
            string[] names = Enum.GetNames(typeof(SAPConstraintAxis.AXIS));
            // The default is the integer value of AXIS.Z, so an unconnected axis input selects Z.
            pManager.AddIntegerParameter("Axis", "A", "Constraint Axis " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, (int)SAPConstraintAxis.AXIS.Z);
            ggGHBasic.setIntParameterWithEnum(pManager[2] as Grasshopper.Kernel.Parameters.Param_Integer, names);
            // Optional coordinate system; when it is missing the allocator receives a null axis.
            pManager.AddGenericParameter("Coordinate System", "C", "SAP Coordinate System", GH_ParamAccess.item);
            pManager[3].Optional = true;
            // Read into rigid at input 4 and passed as the last argument to
            // allocateConstraintPlate.
            pManager.AddBooleanParameter("Replace Existing Constraint", "R", "Replace any existing constraints", GH_ParamAccess.item, true);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Constraint", "C", "Constraint", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            String name = "";
            GH_SAPDiaphragmConstraintAxis at = new GH_SAPDiaphragmConstraintAxis();
            Boolean rigid = true;
            GH_StructAxis a = null;
            DA.GetData(0, ref name);
            GH_List points = null;
            if (!DA.GetData(1, ref points))
                return;
            // t stays Z unless input 2 yields an integer.
            SAPConstraintAxis.AXIS t = SAPConstraintAxis.AXIS.Z;
            int test = (int)SAPConstraintAxis.AXIS.Z;
            if (DA.GetData(2, ref test))
            {
                try {
                    // The integer is cast straight to SAPConstraintAxis.AXIS, so it picks the
                    // member whose underlying value equals it; for example, the default
                    // (int)AXIS.Z maps back to AXIS.Z.
                    t = (SAPConstraintAxis.AXIS)test;
                }catch { }
            }
            IStructAxis axis = null;
            if (DA.GetData(3, ref a))
                axis = a.Value;
            DA.GetData(4, ref rigid);

            // Uses the axis t, the optional coordinate system (null when none) and the boolean
            // from input 4.
            SAPConstraintPlate c = pelnoVan.allocateConstraintPlate(name, points.Value as StructList, t, axis, rigid);
            // Recorded so that ClearData can release this plate constraint later.
            mExistData.Add(c.ID);
            DA.SetData(0, new GH_StructObj(c));
        }

        public override void ClearData()
        {
            pelnoVan.releaseConstraint(mExistData);
            mExistData.Clear();
            base.ClearData();
            return;
        }
        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        { get { return ZenviNia.Properties.Resources.Axis; } }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        { get { return new Guid("c247cae2-f391-46ce-8154-e13f5611995f"); } }
    }
    /// <summary>
    /// Creates a beam constraint; inputs and axis handling match the plate component, only the
    /// allocator call differs.
    /// </summary>
    public class ggCreateConstraintBeam : ggGHCompStructureElement
    {
        public ggCreateConstraintBeam( ) : base(ggGH.mPref + "ConstraintBeam", "ggCB", "Create a beam constraint about an axis") { }

        public override GH_Exposure Exposure
        { get { return GH_Exposure.tertiary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager[0].Optional = true;
            pManager.AddGenericParameter("Group of SAP Point", "P", "Group of SAP Point Objects", GH_ParamAccess.item);
            // Same enum-driven integer axis input as the plate component, defaulting to Z.
            string[] names = Enum.GetNames(typeof(SAPConstraintAxis.AXIS));
            pManager.AddIntegerParameter("Axis", "A", "Constraint Axis " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, (int)SAPConstraintAxis.AXIS.Z);
            ggGHBasic.setIntParameterWithEnum(pManager[2] as Grasshopper.Kernel.Parameters.Param_Integer, names);
            pManager.AddGenericParameter("Coordinate System", "C", "SAP Coordinate System", GH_ParamAccess.item);
            pManager[3].Optional = true;
            // Read into rigid at input 4 and passed as the last argument to
            // allocateConstraintBeam.
            pManager.AddBooleanParameter("Replace Existing Constraint", "R", "Replace any existing constraints", GH_ParamAccess.item, true);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Constraint", "C", "Constraint", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            String name = "";
            GH_SAPDiaphragmConstraintAxis at = new GH_SAPDiaphragmConstraintAxis();
            Boolean rigid = true;
            GH_StructAxis a = null;
            DA.GetData(0, ref name);
            GH_List points = null;
            if (!DA.GetData(1, ref points))
                return;
            // The axis falls back to Z when input 2 gives no integer; otherwise the integer is
            // cast to the matching AXIS member.
            SAPConstraintAxis.AXIS t = SAPConstraintAxis.AXIS.Z;
            int test = (int)SAPConstraintAxis.AXIS.Z;
            if (DA.GetData(2, ref test))
            {
                try {
                    t = (SAPConstraintAxis.AXIS)test;
                }catch { }
            }
            IStructAxis axis = null;
            if (DA.GetData(3, ref a))
                axis = a.Value;
            DA.GetData(4, ref rigid);

            // Passes the resolved axis, the coordinate system (null when not connected) and the
            // boolean from input 4.
            StructConstraint c = pelnoVan.allocateConstraintBeam(name, points.Value as StructList, t, axis, rigid);
            mExistData.Add(c.ID);
            DA.SetData(0, new GH_StructObj(c));
        }

        public override void ClearData()
        {
            pelnoVan.releaseConstraint(mExistData);
            mExistData.Clear();
            base.ClearData();
            return;
        }
        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        { get { return ZenviNia.Properties.Resources.Axis; } }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        { get { return new Guid("4747142a-7fd8-422a-b5be-b108c955f1ea"); } }
    }
    /// <summary>
    /// Creates a rod constraint; inputs and axis handling match the plate and beam components, with
    /// allocateConstraintRod as the allocator.
    /// </summary>
    public class ggCreateConstraintRod : ggGHCompStructureElement
    {
        public ggCreateConstraintRod( ) : base(ggGH.mPref + "ConstraintRod", "ggCR", "Create a rod constraint about an axis") { }

        public override GH_Exposure Exposure
        { get { return GH_Exposure.tertiary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager[0].Optional = true;
            pManager.AddGenericParameter("Group of SAP Point", "P", "Group of SAP Point Objects", GH_ParamAccess.item);
            // Same enum-driven integer axis input as the plate and beam components, defaulting to
            // Z.
            string[] names = Enum.GetNames(typeof(SAPConstraintAxis.AXIS));
            pManager.AddIntegerParameter("Axis", "A", "Constraint Axis " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, (int)SAPConstraintAxis.AXIS.Z);
            ggGHBasic.setIntParameterWithEnum(pManager[2] as Grasshopper.Kernel.Parameters.Param_Integer, names);
            pManager.AddGenericParameter("Coordinate System", "C", "SAP Coordinate System", GH_ParamAccess.item);
            pManager[3].Optional = true;
            // Read into rigid at input 4 and passed as the last argument to allocateConstraintRod.
            pManager.AddBooleanParameter("Replace Existing Constraint", "R", "Replace any existing constraints", GH_ParamAccess.item, true);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Constraint", "C", "Constraint", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            String name = "";
            GH_SAPDiaphragmConstraintAxis at = new GH_SAPDiaphragmConstraintAxis();
            Boolean rigid = true;
            GH_StructAxis a = null;
            DA.GetData(0, ref name);
            GH_List points = null;
            if (!DA.GetData(1, ref points))
                return;
            // Z is kept unless input 2 yields an integer, which is then cast to the matching AXIS
            // member.
            SAPConstraintAxis.AXIS t = SAPConstraintAxis.AXIS.Z;
            int test = (int)SAPConstraintAxis.AXIS.Z;
            if (DA.GetData(2, ref test))
            {
                try {
                    t = (SAPConstraintAxis.AXIS)test;
                }catch { }
            }
            IStructAxis axis = null;
            if (DA.GetData(3, ref a))
                axis = a.Value;
            DA.GetData(4, ref rigid);

            // Passes the resolved axis, the coordinate system (null when not connected) and the
            // boolean from input 4.
            StructConstraint c = pelnoVan.allocateConstraintRod(name, points.Value as StructList, t, axis, rigid);
            mExistData.Add(c.ID);
            DA.SetData(0, new GH_StructObj(c));
        }

        public override void ClearData()
        {
            pelnoVan.releaseConstraint(mExistData);
            mExistData.Clear();
            base.ClearData();
            return;
        }
        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        { get { return ZenviNia.Properties.Resources.Axis; } }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        { get { return new Guid("abf099ef-3b65-4241-a31c-8ae39b51f6c1"); } }
    }
    /// <summary>
    /// Creates a semi-rigid diaphragm constraint with only a name and a point group as inputs.
    /// </summary>
    public class ggCreateConstraintDiaphragmSemiRigid : ggGHCompStructureElement
    {
        public ggCreateConstraintDiaphragmSemiRigid( ) : base(ggGH.mPref + "ConstraintDiaphragmSemiRigid", "ggCDSR", "Create a semi rigid diaphragm constraint about Z axis") { }

        public override GH_Exposure Exposure
        { get { return GH_Exposure.tertiary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager[0].Optional = true;
            // The point group is required; without it SolveInstance returns and nothing is
            // allocated.
            pManager.AddGenericParameter("PointGroup", "P", "Group of SAP Point Objects", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Diaphragm Constraint", "C", "Diaphragm Constraint", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            String name = "";
            GH_SAPDiaphragmConstraintAxis at = new GH_SAPDiaphragmConstraintAxis();
            DA.GetData(0, ref name);
            GH_List points = null;
            if (!DA.GetData(1, ref points))
                return;
           
            // The axis is fixed at Z, no coordinate system is passed, and both trailing arguments
            // are true, whereas the diaphragm component passes false for the fifth one.
            SAPConstraintDiaphragm c = pelnoVan.allocateConstraint(name, points.Value as StructList, SAPConstraintAxis.AXIS.Z, null, true, true);
            mExistData.Add(c.ID);
            // Wrapped in GH_Diaphragm like the output of ggCreateConstraintDiaphragm.
            DA.SetData(0, new GH_Diaphragm(c));

        }

        public override void ClearData()
        {
            pelnoVan.releaseConstraint(mExistData);
            mExistData.Clear();
            base.ClearData();
            return;
        }
        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        { get { return ZenviNia.Properties.Resources.Axis; } }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        { get { return new Guid("f7999a18-4a0b-4c65-8c4d-40ecd98505d8"); } }
    }
    /// <summary>
    /// Persistent parameter holding one diaphragm constraint axis, set through a custom menu panel
    /// and hidden from the toolbar.
    /// </summary>
    public class ParamDiaphragmConstraintAxis : GH_PersistentParam<GH_SAPDiaphragmConstraintAxis>
    {
        /// <summary>
        /// The Guid for Diaphragm Constraint Axis Parameter (for UI)
        /// </summary>
        public override Guid ComponentGuid
        { get { return new Guid("{189DD5A5-0887-4399-8BCF-EBE69CD3224C}"); } }
        protected override System.Drawing.Bitmap Icon
        { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// Hidden from the toolbar
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        /// <summary>
        /// !!! LIST OF OLD OPTIONS
        /// </summary>
        protected List<GH_SAPDiaphragmConstraintAxis> m_old_options = new List<GH_SAPDiaphragmConstraintAxis>();
        /// <summary>
        /// Constructor
        /// </summary>
        public ParamDiaphragmConstraintAxis()
          : base(new GH_InstanceDescription(
            "Diaphragm Constraint Axis", // NickName
            "A", // Abbrevation
            "Diaphragm Constraint Axis", // Description
            ggGH.mGHCat, // FileCategory
            ggGH.mGHSubCat // FileSubCategory
          )
          )
        { }
        /// <summary>
        /// Create the Menu Item with the axis selection panel
        /// </summary>
        /// <returns></returns>
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            // The menu entry hosts a SAPDiaphragmConstraintAxisUI panel instead of a text box.
            ToolStripMenuItem item = new ToolStripMenuItem("Diaphragm Constraint Axis");
            var box = new ZenviNia.Forms.SAPDiaphragmConstraintAxisUI();
            // The panel shows the stored axis only when exactly one value is stored; with zero or
            // several values it starts at Z.
            if (this.PersistentData.DataCount == 1)
                box.setArgs(this.PersistentData.get_FirstItem(true).Value);
            else
                box.setArgs(SAPConstraintAxis.AXIS.Z);

            // Snapshot of the current persistent data, which the Escape handler restores when
            // editing is abandoned.
            m_old_options = new List<GH_SAPDiaphragmConstraintAxis>();
            foreach (var option in this.PersistentData)
                m_old_options.Add(option);

            // Key presses in the panel are routed to Menu_LoftOptionsKeyDown, which commits or
            // restores the value.
            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, box, new GH_MenuCustomControl.KeyDownEventHandler(this.Menu_LoftOptionsKeyDown), true, 150, true);
            item.DropDownClosed += new EventHandler(this.Menu_LoftOptionsClosed);
            // The snapshot is retaken each time the dropdown opens, so Escape restores the data as
            // it was when this opening began, not when the menu was first built.
            item.DropDownOpening += (sd, ev) =>
            {
                m_old_options = new List<GH_SAPDiaphragmConstraintAxis>();
                foreach (GH_SAPDiaphragmConstraintAxis o in PersistentData)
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
            // Empties the snapshot when the dropdown closes; it is refilled on the next opening.
            m_old_options.Clear();
        }
        /// <summary>
        /// Cancelling the plural prompt means this parameter offers no way to set several values at
        /// once.
        /// </summary>
        protected override GH_GetterResult Prompt_Plural(ref List<GH_SAPDiaphragmConstraintAxis> values)
        {
            return GH_GetterResult.cancel;
        }
        /// <summary>
        /// Sets a default value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected override GH_GetterResult Prompt_Singular(ref GH_SAPDiaphragmConstraintAxis value)
        {
            // Returns a fresh default axis without showing any prompt.
            value = new GH_SAPDiaphragmConstraintAxis();
            return GH_GetterResult.success;
        }
        /// <summary>
        /// Event Control, check which input is done
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only Enter, Escape and Cancel are handled; any other key leaves the persistent data
            // unchanged.
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Enter:
                    // Enter replaces all stored values with exactly one, read from the panel
                    // through getArgs.
                    this.PersistentData.Clear();
                    var item = ((ZenviNia.Forms.SAPDiaphragmConstraintAxisUI)sender.Control).getArgs();
                    this.PersistentData.Append(new GH_SAPDiaphragmConstraintAxis(item));

                    // Expiring the solution makes the owning component recompute with the new
                    // axis.
                    this.ExpireSolution(true);
                    break;

                case System.Windows.Forms.Keys.Escape:
                case System.Windows.Forms.Keys.Cancel:
                    // Escape or Cancel discards the panel value and puts back the snapshot taken
                    // when the dropdown opened.
                    this.PersistentData.Clear();
                    // When the snapshot is null the data is left empty after the clear.
                    if (m_old_options != null)
                        this.PersistentData.AppendRange(m_old_options);

                    this.ExpireSolution(true);
                    break;
            }
        }
    }
}
