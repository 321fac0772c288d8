/*
 * Grasshopper components and one parameter type that build, pass on and read structural points for
 * a structural model. Attribute components pack a name, restraint, spring support, local axis,
 * mass, lowest node ID and merge number into a GH_NodeAtts value. The restraint component builds
 * the restraint from six booleans. That attribute value feeds ggCreateOrFindPoint, which asks
 * pelnoVan.allocateNode for a node at the given location and records the returned ID in
 * mExistData. ClearData hands every recorded ID back through pelnoVan.releaseNode before the next
 * solution, so each solve's allocations are paired with releases. ggDeconstructPoint reads a node
 * back into its location and restraint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.GUI;
using Rhino.Geometry;
using ZenviNia.Structure;
using Grasshopper.Kernel.Types;
using ZenviNia.Forms;
using System.Windows.Forms;
using System.Drawing;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Persistent restraint parameter whose right-click menu embeds a NodeRestraintUI editor.
    /// Before editing it takes a snapshot of its persistent data, so that Escape can put the
    /// earlier values back. Enter replaces the data with what the editor holds.
    /// </summary>
    public class ggParamNodeRestraint : GH_PersistentParam<GH_NodeRestraint>
    {
        /// <summary>
        /// Snapshot of the persistent restraints, filled from DuplicateNodeRestraint results when
        /// the menu is built and again each time the drop-down opens. It is cleared when the
        /// drop-down closes. Escape or Cancel restores from it.
        /// </summary>
        protected List<GH_NodeRestraint> m_old_options = new List<GH_NodeRestraint>();
        public ggParamNodeRestraint() : base(new GH_InstanceDescription("Node Restraint", "R", "Restraint description for Structural Node", ggGH.mGHCat, ggGH.mGHSubCat + "Attributes")) { }
        public override Guid ComponentGuid => new Guid("{cb99ac6e-d288-4a72-a626-be7322228180}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.NodeRestraint;
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem("Node Restraint");
            NodeRestraintUI ui = new NodeRestraintUI();
            // The editor starts from the stored restraint only when exactly one item is stored.
            // With zero or several items it starts from a default GH_NodeRestraint.
            if (this.PersistentData.DataCount == 1)
                ui.setArgs(this.PersistentData.get_FirstItem(true));
            else
                ui.setArgs(new GH_NodeRestraint());
            this.m_old_options = new List<GH_NodeRestraint>();
            foreach (GH_NodeRestraint val in this.PersistentData)
                this.m_old_options.Add(val.DuplicateNodeRestraint());
            // Each key press in the embedded editor goes to Menu_LoftOptionsKeyDown, which decides
            // whether to commit or restore.
            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, ui, new GH_MenuCustomControl.KeyDownEventHandler(this.Menu_LoftOptionsKeyDown), true, 150, true);
            item.DropDownClosed += Menu_LoftOptionsClosed;
            // The snapshot is taken again on opening because the menu item may be built once and
            // opened several times. Without this, Escape would restore data from an earlier state,
            // or from a list the close handler has already cleared.
            item.DropDownOpening += (sd, ev) =>
            {
                m_old_options = new List<GH_NodeRestraint>();
                foreach (GH_NodeRestraint o in PersistentData)
                    m_old_options.Add(o.DuplicateNodeRestraint());
            };
            return item;
        }
        /// <summary>
        /// Dropping the snapshot on close means a restore only ever applies while the menu is open.
        /// </summary>
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            this.m_old_options.Clear();
        }
        /// <summary>
        /// The plural prompt returns a fixed result and gives no values.
        /// </summary>
        protected override GH_GetterResult Prompt_Plural(ref List<GH_NodeRestraint> values)
        {
            return ((GH_GetterResult)2);
        }
        /// <summary>
        /// The singular prompt does not ask the user for anything; it hands back a new default
        /// restraint.
        /// </summary>
        protected override GH_GetterResult Prompt_Singular(ref GH_NodeRestraint value)
        {
            value = new GH_NodeRestraint();
            return ((GH_GetterResult)1);
        }
        /// <summary>
        /// Enter, Escape and Cancel are the only keys handled here; any other key leaves the
        /// persistent data unchanged. Both handled paths call ExpireSolution(true), so the new or
        /// restored value flows downstream at once.
        /// </summary>
        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    this.PersistentData.Clear();
                    // Enter keeps a single item only, the editor's current arguments, whatever
                    // count was stored before.
                    this.PersistentData.Append(((NodeRestraintUI)sender.Control).getArgs());
                    this.ExpireSolution(true);
                    break;
                case Keys.Escape:
                case Keys.Cancel:
                    this.PersistentData.Clear();
                    // The null check covers a list that was never set; a cleared but non-null
                    // snapshot restores nothing and leaves the parameter empty.
                    if (this.m_old_options != null)
                        this.PersistentData.AppendRange((IEnumerable<GH_NodeRestraint>)this.m_old_options);
                    this.ExpireSolution(true);
                    break;
            }
        }
    }

    /// <summary>
    /// Component that turns six optional boolean inputs into a GH_NodeRestraint: three translations
    /// (X, Y, Z) and three rotations (XX, YY, ZZ).
    /// </summary>
    public class ggNodeRestraint : ggGHCompStructureAttributePoint
    {
        public ggNodeRestraint()
          : base(ggGH.mPref + ggCreateOrFindPoint.mType + "Restraint", "ggPR", "Create " + ggCreateOrFindPoint.mType + "Restraint")
        { }
        public override bool IsBakeCapable => false;
        public override Guid ComponentGuid => new Guid("{a0d4bfd3-8c99-458d-b774-e44543f4eab3}");
        protected override Bitmap Icon => ggGH.mNodeRestraint;
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Restraint X", "X", "Restraint X Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Restraint Y", "Y", "Restraint Y Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Restraint Z", "Z", "Restraint Z Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Restraint XX", "XX", "Restraint XX Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Restraint YY", "YY", "Restraint YY Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Restraint ZZ", "ZZ", "Restraint ZZ Direction", GH_ParamAccess.item, false);
            // All six inputs are optional and default to false, so an unwired component outputs a
            // restraint that is free in every direction.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Restraint", "R", ggGH.mLabelNode + " Restraint", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Each wrapper starts at false, so if GetData fails the value passed on is false. For
            // example, wiring only Z to true gives StructNodeRestraint(false, false, true, false,
            // false, false).
            GH_Boolean bX = new GH_Boolean(false), bY = new GH_Boolean(false), bZ = new GH_Boolean(false);
            GH_Boolean bXX = new GH_Boolean(false), bYY = new GH_Boolean(false), bZZ = new GH_Boolean(false);
            DA.GetData(0, ref bX);
            DA.GetData(1, ref bY);
            DA.GetData(2, ref bZ);
            DA.GetData(3, ref bXX);
            DA.GetData(4, ref bYY);
            DA.GetData(5, ref bZZ);
            // The argument order X, Y, Z, XX, YY, ZZ must match the input indices 0 to 5.
            ZenviNia.Structure.StructNodeRestraint value = new ZenviNia.Structure.StructNodeRestraint(bX.Value, bY.Value,bZ.Value,bXX.Value,bYY.Value,bZZ.Value);
            DA.SetData(0, new GH_NodeRestraint(value));
        }
    }
    /// <summary>
    /// Component that finds an existing structural node or creates one through
    /// pelnoVan.allocateNode. It keeps the IDs it was given in mExistData until ClearData releases
    /// them.
    /// </summary>
    public class ggCreateOrFindPoint : ggGHCompStructureElement, ggGHFirstSolve
    {
        /// <summary>
        /// Shared type label. Other components in this file build their names and descriptions from
        /// it, so changing it renames all of them.
        /// </summary>
        internal static string mType = "Point";
        public ggCreateOrFindPoint()
          : base((ggGH.mPref + "CreateOrFind" + mType), ("gg" + mType), ("Locate Existing or Create Structural" + mType))
        {
        }

        /// <summary>
        /// Lets subclasses give their own name, abbreviation and description.
        /// </summary>
        public ggCreateOrFindPoint(string sName, string sAbbreviation, string sDescription)
            : base(sName, sAbbreviation, sDescription)
        { }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            try
            {
                pManager.AddPointParameter("Location", "P", "Location of Structural " + mType, GH_ParamAccess.item);
                pManager.AddGenericParameter(mType + " Atts", "A", "Attributes of " + mType, GH_ParamAccess.item);
                pManager[1].Optional = true;
                // The default detection tolerance scales with GGRhino.mScaleToCAD. With a scale of
                // 1000, for example, the default is 0.001 × 1000 = 1.0 model units.
                double tol = 0.001 * GGRhino.GGRhino.mScaleToCAD;
                pManager.AddNumberParameter("Detect Tol", "T", "Tolerance for detection of existing nodes, negative to force Creation", GH_ParamAccess.item, tol);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + " " + e.StackTrace);
            }
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Point", "P", "Structural Model Point", GH_ParamAccess.item);
        }
        /// <summary>
        /// Hands every node ID recorded in the last solution back to pelnoVan before the base
        /// clears the outputs. The list is emptied so that no ID is released twice.
        /// </summary>
        public override void ClearData()
        {
            foreach (int j in mExistData)
                pelnoVan.releaseNode(j);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Grasshopper.Kernel.Types.GH_Point gP = null;
            try
            {
                // Nothing is output when the location is missing or invalid, and nothing is
                // allocated in that case.
                if (DA.GetData(0, ref gP) && gP.IsValid)
                {
                    GH_NodeAtts gAtts = null; ZenviNia.Structure.StructNodeAttributes atts = null;
                    // Without an attributes input, allocation uses a lowest ID of 1, merge number
                    // 0, null attributes and an unset plane.
                    int lowid = 1, mergeNumber = 0;
                    if (DA.GetData(1, ref gAtts))
                    {
                        atts = gAtts.Value;
                        lowid = atts.mLowID;
                    }
                    double tol = 0;
                    DA.GetData(2, ref tol);
                    // A tolerance at or near zero (below 1e-7 in magnitude) is replaced with
                    // 0.0005 × mScaleToCAD, which is 0.5 at a scale of 1000. Negative values pass
                    // through unchanged.
                    if (Math.Abs(tol) < 1e-7)
                        tol = 0.0005 * GGRhino.GGRhino.mScaleToCAD;
                    Plane localAxis = Plane.Unset;
                    if (atts != null)
                    {
                        mergeNumber = atts.mMerge;
                        localAxis = atts.mPlane;
                    }
                    // Location, attributes, local axis, lowest ID, merge number and tolerance are
                    // all handed to allocateNode, together with a fixed true flag. The result is
                    // wrapped as the output node.
                    GH_Node node = new GH_Node(pelnoVan.allocateNode(gP.Value, atts, localAxis, lowid, mergeNumber, tol, true));
                    // Each ID returned here must be recorded, because ClearData releases only the
                    // IDs held in mExistData.
                    mExistData.Add(node.Value.ID); //doesnt matter if new node or existing node is returned
                    DA.SetData(0, node);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public override Guid ComponentGuid => new Guid("{D308A1B4-5273-4db3-AD56-577E03135E53}");
        protected override System.Drawing.Bitmap Icon => ggGH.mAddNode;
    }

    /// <summary>
    /// Component that packs a node's optional settings into GH_NodeAtts for ggCreateOrFindPoint.
    /// The local axis is input 1, and the mass input sits between the support flag and the ID
    /// inputs.
    /// </summary>
    public class ggPointAtts : ggGHCompStructureAttributePoint
    {
        public ggPointAtts()
          : base(ggGH.mPref + ggCreateOrFindPoint.mType + "Atts", "ggPA", "Create Structural " + ggCreateOrFindPoint.mType + " Attributes")
        { }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {            pManager.AddTextParameter("Name", "N", "Name of Node", GH_ParamAccess.item, "");
            pManager.AddPlaneParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, Plane.Unset);
            ggParamNodeRestraint param = new ggParamNodeRestraint();
            // The restraint input is seeded with a default GH_NodeRestraint, so it has a value
            // even when nothing is wired in.
            param.SetPersistentData(new GH_NodeRestraint()); // sets your default value
            pManager.AddParameter(param, "Restraint", "R", "Restraint", GH_ParamAccess.item);
            pManager.AddGenericParameter("Support", "S", "Spring Support", GH_ParamAccess.item);
            pManager.AddBooleanParameter("LocalSupport", "L", "Local axis for spring support", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Mass", "M", "Point Mass", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Lowest Acceptable identifaction for Node", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Merge Number", "M", "Merge Number", GH_ParamAccess.item, 0);
            // All eight inputs are optional, so any subset can be supplied.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(ggCreateOrFindPoint.mType + " Atts", "A", "Attributes of " + ggCreateOrFindPoint.mType, GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_String gN = new GH_String("");
            ZenviNia.Structure.StructNodeAttributes atts = new ZenviNia.Structure.StructNodeAttributes();
            bool changed = false;
            if (DA.GetData(0, ref gN))
            {
                changed = true;
                atts.Name = gN.Value;
            }
            GH_NodeRestraint gR = null;
            // Inputs are read by index and not in registration order: restraint is index 2,
            // support 3, support flag 4 and plane 1. Each index must match the order used in
            // RegisterInputParams.
            if (DA.GetData(2, ref gR))
            {
                changed = true;
                atts.Restraint = gR.Value;
            }
            GH_NodeSupport gS = null;
            if (DA.GetData(3, ref gS))
            {
                changed = true;
                atts.SupportStiffness = gS.Value;
            }
            bool temp = false;
            if(DA.GetData(4, ref temp)) 
            {
                atts.mLocalAxisSupport = temp;
                changed = true;
            }
            Plane localAxis = Plane.Unset;
            if (DA.GetData(1, ref localAxis))
            {
                atts.mPlane = localAxis;
                changed = true;
            }
            GH_PointMass gM = null;
            // Unlike the other inputs, a supplied mass does not set changed.
            if (DA.GetData(5, ref gM))
            {
                atts.PointMass = gM.Value;
            }
            // Lowest ID and merge number are always copied into the attributes, falling back to 1
            // and 0 when not read.
            GH_Integer lid = new GH_Integer(1), mer = new GH_Integer(0);
            DA.GetData(6, ref lid);
            atts.mLowID = lid.Value;
            DA.GetData(7, ref mer);
            atts.mMerge = mer.Value;
            // Output is produced only if some tracked input was read or the ID settings differ
            // from their defaults. For example, lowest ID 5 with no other inputs still outputs
            // attributes; with no inputs read and defaults 1 and 0, the output stays empty.
            if (changed || atts.mLowID != 1 || atts.mMerge != 0)
                DA.SetData(0, new GH_NodeAtts(atts));
        }

        /// <summary>
        /// Serialization is left entirely to the base class.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid => new Guid("b1624d12-7fe0-40ae-ad25-f25cf7a4e87f");
        protected override System.Drawing.Bitmap Icon => ggGH.mNodeAtt;
    }

    /// <summary>
    /// Hidden attribute component with seven inputs. The local axis is at index 3, after the
    /// support, and the mass is at index 4.
    /// </summary>
    public class ggPointAtts_OBSOLETE : ggGHCompStructureAttributePoint
    {
        public ggPointAtts_OBSOLETE()
          : base(ggGH.mPref + ggCreateOrFindPoint.mType + "Atts", "ggPA", "Create Structural " + ggCreateOrFindPoint.mType + " Attributes")
        { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {            pManager.AddTextParameter("Name", "N", "Name of Node", GH_ParamAccess.item, "");
            ggParamNodeRestraint param = new ggParamNodeRestraint();
            param.SetPersistentData(new GH_NodeRestraint()); // sets your default value
            pManager.AddParameter(param, "Restraint", "R", "Restraint", GH_ParamAccess.item);
            pManager.AddGenericParameter("Support", "S", "Spring Support", GH_ParamAccess.item);
            pManager.AddPlaneParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, Plane.Unset);
            pManager.AddGenericParameter("Mass", "M", "Point Mass", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Lowest Acceptable identifaction for Node", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Merge Number", "M", "Merge Number", GH_ParamAccess.item, 0);
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(ggCreateOrFindPoint.mType + " Atts", "A", "Attributes of " + ggCreateOrFindPoint.mType, GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_String gN = new GH_String("");
            ZenviNia.Structure.StructNodeAttributes atts = new ZenviNia.Structure.StructNodeAttributes();
            bool changed = false;
            if (DA.GetData(0, ref gN))
            {
                changed = true;
                atts.Name = gN.Value;
            }
            GH_NodeRestraint gR = null;
            if (DA.GetData(1, ref gR))
            {
                changed = true;
                atts.Restraint = gR.Value;
            }
            GH_NodeSupport gS = null;
            if (DA.GetData(2, ref gS))
            {
                changed = true;
                atts.SupportStiffness = gS.Value;
            }
            // The plane is read through a GH_Plane wrapper here, so the wrapper's Value is what
            // gets stored in mPlane.
            GH_Plane localAxis = null;
            if (DA.GetData(3, ref localAxis))
            {
                atts.mPlane = localAxis.Value;
                changed = true;
            }
            GH_PointMass gM = null;
            if (DA.GetData(4, ref gM))
            {
                atts.PointMass = gM.Value;
            }
            GH_Integer lid = new GH_Integer(1), mer = new GH_Integer(0);
            DA.GetData(5, ref lid);
            atts.mLowID = lid.Value;
            DA.GetData(6, ref mer);
            atts.mMerge = mer.Value;
            // Same output rule as ggPointAtts: output when a tracked input was read or the lowest
            // ID or merge number is not 1 or 0.
            if (changed || atts.mLowID != 1 || atts.mMerge != 0)
                DA.SetData(0, new GH_NodeAtts(atts));
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid => new Guid("{A7508BD9-33CF-46ED-B0CF-ED61EBE4A4DE}");
        protected override System.Drawing.Bitmap Icon => ggGH.mNodeAtt;
    }
    /// <summary>
    /// Hidden attribute component with six inputs and no mass or support-axis input. It derives
    /// from ggGHCompStructureAttributes and not from the point attribute base.
    /// </summary>
    public class ggNodeAtts3_OBSOLETE : ggGHCompStructureAttributes
    {
        public ggNodeAtts3_OBSOLETE()
          : base(ggGH.mPref + ggCreateOrFindPoint.mType + "Atts", "ggPA", "Create Structural " + ggCreateOrFindPoint.mType + " Attributes")
        { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of Node", GH_ParamAccess.item, "");
            ggParamNodeRestraint param = new ggParamNodeRestraint();
            param.SetPersistentData(new GH_NodeRestraint()); // sets your default value
            pManager.AddParameter(param, "Restraint", "R", "Restraint", GH_ParamAccess.item);
            pManager.AddGenericParameter("Support", "S", "Spring Support", GH_ParamAccess.item);
            pManager.AddPlaneParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, Plane.Unset);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Lowest Acceptable identifaction for Node", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Merge Number", "M", "Merge Number", GH_ParamAccess.item, 0);
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(ggCreateOrFindPoint.mType + " Atts", "A", "Attributes of " + ggCreateOrFindPoint.mType, GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_String gN = new GH_String("");
            ZenviNia.Structure.StructNodeAttributes atts = new ZenviNia.Structure.StructNodeAttributes();
            bool changed = false;
            if (DA.GetData(0, ref gN))
            {
                changed = true;
                atts.Name = gN.Value;
            }
            GH_NodeRestraint gR = null;
            if (DA.GetData(1, ref gR))
            {
                changed = true;
                atts.Restraint = gR.Value;
            }
            GH_NodeSupport gS = null;
            if (DA.GetData(2, ref gS))
            {
                changed = true;
                atts.SupportStiffness = gS.Value;
            }
            GH_Plane localAxis = null;
            if (DA.GetData(3, ref localAxis))
            {
                atts.mPlane = localAxis.Value;
                changed = true;
            }
            // With no mass input, the lowest ID and merge number sit at indices 4 and 5.
            GH_Integer lid = new GH_Integer(1), mer = new GH_Integer(0);
            DA.GetData(4, ref lid);
            atts.mLowID = lid.Value;
            DA.GetData(5, ref mer);
            atts.mMerge = mer.Value;
            if (changed || atts.mLowID != 1 || atts.mMerge != 0)
                DA.SetData(0, new GH_NodeAtts(atts));
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid => new Guid("{f68250cc-6222-40f6-968f-71d3d1aad990}");
        protected override System.Drawing.Bitmap Icon => ggGH.mNodeAtt;
    }
    /// <summary>
    /// Component that reads a structural node back into its location and its restraint.
    /// </summary>
    public class ggDeconstructPoint : ggGHCompStructureElement
    {
        public ggDeconstructPoint()
          : base(ggGH.mPref + "DeconstructPoint", "ggDP", "Deconstruct Structural Point")
        { }
        /// <summary>
        /// Exposure combines primary with obscure, so the component is placed in the primary group
        /// but flagged as obscure.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.primary | GH_Exposure.obscure;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Point", "P", "Structural Point", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Point", "P", "Location of structural point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Restraint", "R", "Restraint applied to structural point", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Node gN = null;
            try
            {
                if (DA.GetData(0, ref gN))
                {
                    // The location output is the node wrapper's mPoint, set as soon as a node is
                    // read.
                    DA.SetData(0, gN.mPoint);
                    ZenviNia.Structure.StructNodeRestraint temp = gN.Value.Restraint;
                    // The restraint output is left empty when the node has no restraint, while the
                    // location output is still set.
                    if (temp != null)
                        DA.SetData(1, new GH_NodeRestraint(temp));
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public override Guid ComponentGuid => new Guid("d62abb05-406e-49e4-8bc7-f8e810d3e9f4");
        protected override System.Drawing.Bitmap Icon => ggGH.mAddNode;
    }
}
