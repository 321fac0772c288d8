/*
 * Grasshopper components that turn canvas inputs into structural model objects. One builds a shell
 * section property, two gather node and beam IDs into a named list or group, and four build a
 * constraint of a given kind over a point group. Each solve asks pelnoVan to allocate the object,
 * records the returned ID in mExistData and wraps the result in Grasshopper goo for the single
 * output. The ClearData overrides shown here hand the recorded IDs back to pelnoVan before
 * emptying the list, so allocations last only as long as the component's current solution.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using System.Collections.Generic;
using System;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Builds one shell (2D) section property per solve from name, thickness, material, shell type,
    /// material angle, drilling flag, bending thickness and colour, and registers it through
    /// pelnoVan.
    /// </summary>
    public class ggCreateProp2dSS_OBSOLETE : ggGHComp
    {
        public ggCreateProp2dSS_OBSOLETE() : base(ggGH.mPref + "Create Shell Prop", "ggAP", "Create Shell Prop", ggGH.mGHCat, ggGH.mGHSubCat) { }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, but instances already placed in a
        /// definition still load through ComponentGuid.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// Each recorded property ID is released through pelnoVan.release2dProp before the list is
        /// cleared; clearing first would lose the IDs and leave the allocations in place.
        /// </summary>
        public override void ClearData() { for (int i = 0; i < mExistData.Count; i++) pelnoVan.release2dProp(mExistData[i]); mExistData.Clear(); base.ClearData(); }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of 2D Property", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thickness", "t", "Thickness of 2D Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Material", GH_ParamAccess.item);
            // The shell type input is an integer parameter whose choices are the ShellType enum
            // names, so the user picks by name and the solver receives the enum's integer value.
            ggAreaType type = new ggAreaType();
            ggGHBasic.setIntParameterWithEnum(type, Enum.GetNames(typeof(ZenviNia.Structure.SAP.ShellType)));
            // Persistent value 0 makes the first ShellType member the default when nothing is
            // connected.
            type.SetPersistentData(0);
            pManager.AddParameter(type, "Shell Type", "T", "Shell Type", GH_ParamAccess.item);
            pManager.AddNumberParameter("Material Angle", "A", "Material Angle", GH_ParamAccess.item, 0.0);
            pManager.AddBooleanParameter("Drilling Degrees of Freedom", "D", "Drilling Degrees of Freedom included", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Bending Thickness", "B", "Bending Thickness", GH_ParamAccess.item);
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
            // Shell type (3), bending thickness (6) and colour (7) may be left empty; angle (4)
            // and drilling (5) carry defaults of 0.0 and true. Name, thickness and material have
            // no default, so missing any of them stops the solve with no output.
            pManager[3].Optional = pManager[6].Optional = pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Structure Shell Property", "P", "Structure Shell Property", GH_ParamAccess.item); }
        /// <summary>
        /// Reads inputs in registration order through nested guards. Name, thickness and material
        /// are required, and a failure on any of them returns without setting the output. The
        /// remaining inputs fall back to defaults before a SAPShell is built, registered and
        /// emitted.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // ghA walks through the first four input indices (0 to 3). sex receives the integer
            // shell type and stays 0 when input 3 is empty.
            GH_String sn = null; int sex = 0; int ghA = 0;
            if (DA.GetData(ghA++, ref sn))
            {
                // The property is always registered under ID 1; no input supplies this value.
                GH_Integer ghIntID = new GH_Integer(1);
                GH_Number ghThk = null;
                if (DA.GetData(ghA++, ref ghThk))
                {
                    IGH_Goo temp2 = null;
                    if (DA.GetData(ghA++, ref temp2))
                    {
                        string material = "";
                        // A GH_StructMaterial supplies a full material object. Otherwise the goo
                        // must cast to a string, which is then used as a material name only.
                        // Anything else raises an error and ends the solve.
                        GH_StructMaterial str = temp2 as GH_StructMaterial;
                        if (str != null)
                            material = str.Value.Name;
                        else if (temp2.CastTo<string>(out material)) { StructMaterial sMaterial = new StructMaterial(0, material); }
                        else { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Material"); return; }
                        ZenviNia.Structure.SAP.ShellType layout = ZenviNia.Structure.SAP.ShellType.Shell;
                        // GetData leaves sex unchanged when input 3 has no data, so layout falls
                        // back to ShellType value 0.
                        DA.GetData(ghA++, ref sex);
                        try { layout = (ZenviNia.Structure.SAP.ShellType)sex; } catch (Exception) { }
                        GH_Number ghAngle = null;
                        // By now ghA equals 4, so the fixed indices 4 to 7 used below continue the
                        // same order.
                        DA.GetData(4, ref ghAngle);
                        GH_Boolean ghDrill = null;
                        DA.GetData(5, ref ghDrill);
                        // The bending thickness starts as a copy of the membrane thickness and is
                        // replaced only when input 6 supplies a value. For example, t = 200 with B
                        // unconnected gives a bending thickness of 200.
                        GH_Number ghThkB = new GH_Number(ghThk.Value);
                        DA.GetData(6, ref ghThkB);
                        // Color.Empty is passed on when no colour is connected.
                        System.Drawing.Color ghCol = System.Drawing.Color.Empty;
                        GH_Colour ghc = null;
                        if (DA.GetData(7, ref ghc))
                            ghCol = ghc.Value;
                        // Both thicknesses are multiplied by mScaleFromCAD before construction, so
                        // a drawing-unit thickness t is stored as t × mScaleFromCAD. The
                        // constructor overload depends on how the material arrived: as an object,
                        // or as a name with a leading 0.
                        ZenviNia.Structure.SAP.SAPShell sap;
                        if (str != null)
                            sap = new ZenviNia.Structure.SAP.SAPShell(sn.Value, layout, ghDrill.Value, str.Value, ghAngle.Value, ghThk.Value * ZenviNia.GGRhino.GGRhino.mScaleFromCAD, ghThkB.Value * ZenviNia.GGRhino.GGRhino.mScaleFromCAD, ghCol, null);
                        else
                            sap = new ZenviNia.Structure.SAP.SAPShell(0, sn.Value, layout, ghDrill.Value, material, ghAngle.Value, ghThk.Value * ZenviNia.GGRhino.GGRhino.mScaleFromCAD, ghThkB.Value * ZenviNia.GGRhino.GGRhino.mScaleFromCAD, ghCol, null);

                        // The ID returned by allocate2dProp is recorded so that ClearData can
                        // release it on the next solution.
                        this.mExistData.Add(pelnoVan.allocate2dProp(sap, ghIntID.Value));
                        GH_Struct2dProp ag = new GH_Struct2dProp(sap);
                        DA.SetData(0, ag);
                    }
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{850742a4-f2dc-4fe7-a2a7-7ce7842cf965}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mAddFE; } }
    }

    /// <summary>
    /// Hidden component that sorts flattened structure objects into node and beam ID lists and
    /// allocates one named StructList with default SAP list options.
    /// </summary>
    public class ggCreateListSSSAP_OBSOLETE : ggCreateList
    {
        public ggCreateListSSSAP_OBSOLETE() : base(ggGH.mPref + "CreateList", "ggList", "Create Lists") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("StructObj", "S", "Structure Objects", GH_ParamAccess.list);//0
            // Flatten mapping collapses a tree on input 0 into one list, so a single solve sees
            // every object.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            // List ID is optional and falls back to 1 when unconnected.
            pManager.AddIntegerParameter("List ID", "LID", "List lowest acceptable ID", GH_ParamAccess.item);
            // With the default of -1 no suffix is added; any value of 0 or more turns on
            // numbering.
            pManager.AddIntegerParameter("Increment Suffix Start", "S", "Append list incremental number to list name, ignored if negative", GH_ParamAccess.item, -1);
            pManager[1].Optional = true;
            pManager[2].Optional = true;
        }

        /// <summary>
        /// Classifies each input object by type, collects the IDs and allocates one list. Nodes go
        /// to the node list, valid beams and any finite elements go to the beam list, and invalid
        /// beams and other types are skipped.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The name starts empty, so an unconnected Name input gives an empty list name unless
            // a suffix is appended.
            GH_String sn = new GH_String("");
            List<IGH_Goo> ghSELs = new List<IGH_Goo>();
            DA.GetDataList(0, ghSELs);
            DA.GetData(1, ref sn);

            List<int> nodes = new List<int>();
            List<int> beams = new List<int>();
            List<int> uniqueFaces = new List<int>();
            List<int> openFaces = new List<int>();
            List<int> func = new List<int>();
            for (int i = 0; i < ghSELs.Count; i++)
            {
                IGH_Goo sel = ghSELs[i];
                GH_Node node = sel as GH_Node;
                if (node != null)
                    nodes.Add(node.Value.ID);
                else
                {
                    GH_Beam gb = sel as GH_Beam;
                    if (gb != null)
                    {
                        // A beam that fails IsValid is dropped silently instead of being added
                        // with its ID.
                        if (gb.IsValid)
                            beams.Add(gb.Value.ID);
                    }
                    else
                    {
                        // Finite elements share the beam ID list; the allocator receives no
                        // separate list for them.
                        GH_FiniteElem fe = sel as GH_FiniteElem;
                        if (fe != null) beams.Add(fe.Value.ID);
                    }
                }
            }
            GH_Integer ghID = new GH_Integer(1);
            DA.GetData(2, ref ghID);
            List<GH_List> ans = new List<GH_List>();
            int iSuffix = -1;
            DA.GetData(3, ref iSuffix);
            // The suffix is the start value plus the number of IDs already recorded in mExistData,
            // so consecutive solves number upward. For example, name "Beams" with start 3 gives
            // "Beams3", then "Beams4" after one list is already recorded.
            if (iSuffix >= 0)
                sn.Value += (iSuffix + mExistData.Count).ToString();
            // The func list is always empty here, and colour is always Color.Empty.
            ZenviNia.Structure.StructLists.StructList list = pelnoVan.allocateList(ghID.Value, sn.Value, nodes, beams, func, new ZenviNia.Structure.StructLists.SAPListOptions(), System.Drawing.Color.Empty);
            mExistData.Add(list.ID);
            ans.Add(new GH_List(list));
            // ans has just received one element, so the output is set on every solve that reaches
            // this point.
            if (ans.Count > 0)
                DA.SetDataList(0, ans);
        }

        public override Guid ComponentGuid { get { return new Guid("{2d639ed4-d997-4819-a7c2-a2bf6b11ab33}"); } }
    }

    /// <summary>
    /// Hidden variant of the list component that takes a group options object instead of a list ID
    /// and allocates the StructList with those options.
    /// </summary>
    public class ggCreateListSSSAP2_OBSOLETE : ggCreateList
    {
        public ggCreateListSSSAP2_OBSOLETE() : base(ggGH.mPref + "CreateGroup", "ggGroup", "Create Group") { }
        public override GH_Exposure Exposure { get {return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("StructObj", "S", "Structure Objects", GH_ParamAccess.list);//0
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            // Options must arrive as GH_GroupOptions goo; when input 2 is empty, the
            // default-constructed GH_GroupOptions below is used.
            pManager.AddGenericParameter("Options", "O", "Group Options", GH_ParamAccess.item);
            pManager[2].Optional = true;
            pManager.AddIntegerParameter("Increment Suffix Start", "S", "Append list incremental number to list name, ignored if negative", GH_ParamAccess.item, -1);
            pManager[2].Optional = true;
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_String sn = new GH_String("");
            List<IGH_Goo> ghSELs = new List<IGH_Goo>();
            DA.GetDataList(0, ghSELs);
            DA.GetData(1, ref sn);

            List<int> nodes = new List<int>();
            List<int> beams = new List<int>();
            List<int> uniqueFaces = new List<int>();
            List<int> openFaces = new List<int>();
            List<int> func = new List<int>();
            for (int i = 0; i < ghSELs.Count; i++)
            {
                IGH_Goo sel = ghSELs[i];
                GH_Node node = sel as GH_Node;
                if (node != null)
                    nodes.Add(node.Value.ID);
                else
                {
                    GH_Beam gb = sel as GH_Beam;
                    if (gb != null)
                    {
                        if (gb.IsValid)
                            beams.Add(gb.Value.ID);
                    }
                    else
                    {
                        GH_FiniteElem fe = sel as GH_FiniteElem;
                        if (fe != null) beams.Add(fe.Value.ID);
                    }
                }
            }
            GH_Integer ghID = new GH_Integer(1);
            // ghID is never read from an input in this class, so every group is requested with ID
            // 1.
            GH_GroupOptions sub = new GH_GroupOptions();
            DA.GetData(2, ref sub);
            List<GH_List> ans = new List<GH_List>();
            int iSuffix = -1;
            DA.GetData(3, ref iSuffix);
            if (iSuffix >= 0)
                sn.Value += (iSuffix + mExistData.Count).ToString();
            // Same call as in the list component, but the options come from sub.Value, either from
            // input 2 or from the default GH_GroupOptions.
            ZenviNia.Structure.StructLists.StructList list = pelnoVan.allocateList(ghID.Value, sn.Value, nodes, beams, func, sub.Value, System.Drawing.Color.Empty);
            mExistData.Add(list.ID);
            ans.Add(new GH_List(list));
            if (ans.Count > 0)
                DA.SetDataList(0, ans);
        }
        public override Guid ComponentGuid { get { return new Guid("{F116E723-F831-41b8-B2C2-CD39571A3B83}"); } }
    }

    /// <summary>
    /// Creates a local constraint on a point group: a name suffix plus six on/off flags for the X,
    /// Y, Z translations and the XX, YY, ZZ rotations.
    /// </summary>
    public class ggCreateConstraintLocal : ggGHCompStructureElement
    {
        public ggCreateConstraintLocal() : base(ggGH.mPref + "ConstraintLocal", "ggCL", "Create Local Constraint") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The suffix defaults to an empty string and is passed to the allocator unchanged.
            pManager.AddTextParameter("Name", "N", "Suffix", GH_ParamAccess.item, "");//0
            pManager[0].Optional = true;
            // Input 1 must deliver a GH_List, whose value is cast with "as" to a StructList before
            // allocation.
            pManager.AddGenericParameter("Group of SAP Points", "P", "Group of SAP Point Objects", GH_ParamAccess.item);//1
            pManager.AddBooleanParameter("Constraint X", "X", "Constraint X Direction", GH_ParamAccess.item, false);//2
            pManager.AddBooleanParameter("Constraint Y", "Y", "Constraint Y Direction", GH_ParamAccess.item, false);//3
            pManager.AddBooleanParameter("Constraint Z", "Z", "Constraint Z Direction", GH_ParamAccess.item, false);//4
            pManager.AddBooleanParameter("Constraint XX", "XX", "Constraint XX Direction", GH_ParamAccess.item, false);//5
            pManager.AddBooleanParameter("Constraint YY", "YY", "Constraint YY Direction", GH_ParamAccess.item, false);//6
            pManager.AddBooleanParameter("Constraint ZZ", "ZZ", "Constraint ZZ Direction", GH_ParamAccess.item, false);//7
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Local Constraint", "C", "Local Constraint", GH_ParamAccess.item); }
        /// <summary>
        /// Only when input 1 yields a GH_List are the six flags read and a constraint allocated.
        /// Flags left unconnected stay false, so for example only X and ZZ set to true restrains
        /// just those two directions.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string suffix = "";
            bool ux1 = false;
            bool ux2 = false;
            bool ux3 = false;
            bool ur1 = false;
            bool ur2 = false;
            bool ur3 = false;

            DA.GetData(0, ref suffix);
            GH_List gl = null;
            if (DA.GetData(1, ref gl))
            {
                DA.GetData(2, ref ux1);
                DA.GetData(3, ref ux2);
                DA.GetData(4, ref ux3);
                DA.GetData(5, ref ur1);
                DA.GetData(6, ref ur2);
                DA.GetData(7, ref ur3);
                // The argument order is suffix, group, three translation flags (ux1 to ux3), then
                // three rotation flags (ur1 to ur3), matching inputs 2 to 7.
                ZenviNia.Structure.StructConstraint constraint = pelnoVan.allocateConstraintLocal(suffix, gl.Value as ZenviNia.Structure.StructLists.StructList, ux1, ux2, ux3, ur1, ur2, ur3);
                // Recording the ID lets ClearData hand it back on the next solution.
                mExistData.Add(constraint.ID);
                DA.SetData(0, new GH_StructObj(constraint));
            }   
        }
        /// <summary>
        /// Unlike the shell component, all recorded constraint IDs are released in one
        /// releaseConstraint call before the list is cleared.
        /// </summary>
        public override void ClearData() { pelnoVan.releaseConstraint(mExistData); mExistData.Clear(); base.ClearData(); }
        public override Guid ComponentGuid { get { return new Guid("{4C4B0D66-D2FE-4FA0-A839-7E86FC92A22C}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.Axis; } }
    }

    /// <summary>
    /// Same inputs and flow as the local constraint component, but the constraint is allocated as a
    /// body constraint.
    /// </summary>
    public class ggCreateConstraintBody : ggGHCompStructureElement
    {
        public ggCreateConstraintBody() : base(ggGH.mPref + "ConstraintBody", "ggCB", "Create Body Constraint") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Suffix", GH_ParamAccess.item, "");//0
            pManager[0].Optional = true;
            pManager.AddGenericParameter("Group of SAP Points", "P", "Group of SAP Point Objects", GH_ParamAccess.item);//1
            pManager.AddBooleanParameter("Constraint X", "X", "Constraint X Direction", GH_ParamAccess.item, false);//2
            pManager.AddBooleanParameter("Constraint Y", "Y", "Constraint Y Direction", GH_ParamAccess.item, false);//3
            pManager.AddBooleanParameter("Constraint Z", "Z", "Constraint Z Direction", GH_ParamAccess.item, false);//4
            pManager.AddBooleanParameter("Constraint XX", "XX", "Constraint XX Direction", GH_ParamAccess.item, false);//5
            pManager.AddBooleanParameter("Constraint YY", "YY", "Constraint YY Direction", GH_ParamAccess.item, false);//6
            pManager.AddBooleanParameter("Constraint ZZ", "ZZ", "Constraint ZZ Direction", GH_ParamAccess.item, false);//7
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Body Constraint", "C", "Body Constraint", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string suffix = "";
            bool ux1 = false;
            bool ux2 = false;
            bool ux3 = false;
            bool ur1 = false;
            bool ur2 = false;
            bool ur3 = false;

            DA.GetData(0, ref suffix);
            GH_List gl = null;
            if (DA.GetData(1, ref gl))
            {
                DA.GetData(2, ref ux1);
                DA.GetData(3, ref ux2);
                DA.GetData(4, ref ux3);
                DA.GetData(5, ref ur1);
                DA.GetData(6, ref ur2);
                DA.GetData(7, ref ur3);
                // allocateConstraintBody is the only call that differs from the local constraint's
                // solve.
                ZenviNia.Structure.StructConstraint constraint = pelnoVan.allocateConstraintBody(suffix, gl.Value as ZenviNia.Structure.StructLists.StructList, ux1, ux2, ux3, ur1, ur2, ur3);
                mExistData.Add(constraint.ID);
                DA.SetData(0, new GH_StructObj(constraint));
            }   
        }
        /// <summary>
        /// Releases the body constraints with the same releaseConstraint call the other constraint
        /// components use.
        /// </summary>
        public override void ClearData() { pelnoVan.releaseConstraint(mExistData); mExistData.Clear(); base.ClearData(); }
        public override Guid ComponentGuid { get { return new Guid("b3f8777a-723d-4ce5-aa92-4f8be9bdeadd"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.Axis; } }
    }

    /// <summary>
    /// Same inputs and flow as the local constraint component, but the constraint is allocated as
    /// an equal constraint.
    /// </summary>
    public class ggCreateConstraintEqual : ggGHCompStructureElement
    {
        public ggCreateConstraintEqual() : base(ggGH.mPref + "ConstraintEqual", "ggCE", "Create Equal Constraint") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Suffix", GH_ParamAccess.item, "");//0
            pManager[0].Optional = true;
            pManager.AddGenericParameter("Group of SAP Points", "P", "Group of SAP Point Objects", GH_ParamAccess.item);//1
            pManager.AddBooleanParameter("Constraint X", "X", "Constraint X Direction", GH_ParamAccess.item, false);//2
            pManager.AddBooleanParameter("Constraint Y", "Y", "Constraint Y Direction", GH_ParamAccess.item, false);//3
            pManager.AddBooleanParameter("Constraint Z", "Z", "Constraint Z Direction", GH_ParamAccess.item, false);//4
            pManager.AddBooleanParameter("Constraint XX", "XX", "Constraint XX Direction", GH_ParamAccess.item, false);//5
            pManager.AddBooleanParameter("Constraint YY", "YY", "Constraint YY Direction", GH_ParamAccess.item, false);//6
            pManager.AddBooleanParameter("Constraint ZZ", "ZZ", "Constraint ZZ Direction", GH_ParamAccess.item, false);//7
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Constraint", "C", "Constraint", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string suffix = "";
            bool ux1 = false;
            bool ux2 = false;
            bool ux3 = false;
            bool ur1 = false;
            bool ur2 = false;
            bool ur3 = false;

            DA.GetData(0, ref suffix);
            GH_List gl = null;
            if (DA.GetData(1, ref gl))
            {
                DA.GetData(2, ref ux1);
                DA.GetData(3, ref ux2);
                DA.GetData(4, ref ux3);
                DA.GetData(5, ref ur1);
                DA.GetData(6, ref ur2);
                DA.GetData(7, ref ur3);
                // allocateConstraintEqual takes the same suffix, group and six flags in the same
                // order.
                ZenviNia.Structure.StructConstraint constraint = pelnoVan.allocateConstraintEqual(suffix, gl.Value as ZenviNia.Structure.StructLists.StructList, ux1, ux2, ux3, ur1, ur2, ur3);
                mExistData.Add(constraint.ID);
                DA.SetData(0, new GH_StructObj(constraint));
            }   
        }
        public override void ClearData() { pelnoVan.releaseConstraint(mExistData); mExistData.Clear(); base.ClearData(); }
        public override Guid ComponentGuid { get { return new Guid("f16ce500-872c-4927-adbe-36f21cb1fa1d"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.Axis; } }
    }

    /// <summary>
    /// Same inputs and flow as the local constraint component, but the constraint is allocated as a
    /// line constraint.
    /// </summary>
    public class ggCreateConstraintLine : ggGHCompStructureElement
    {
        public ggCreateConstraintLine() : base(ggGH.mPref + "ConstraintLine", "ggCL", "Create Line Constraint") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Suffix", GH_ParamAccess.item, "");//0
            pManager[0].Optional = true;
            pManager.AddGenericParameter("Group of SAP Points", "P", "Group of SAP Point Objects", GH_ParamAccess.item);//1
            pManager.AddBooleanParameter("Constraint X", "X", "Constraint X Direction", GH_ParamAccess.item, false);//2
            pManager.AddBooleanParameter("Constraint Y", "Y", "Constraint Y Direction", GH_ParamAccess.item, false);//3
            pManager.AddBooleanParameter("Constraint Z", "Z", "Constraint Z Direction", GH_ParamAccess.item, false);//4
            pManager.AddBooleanParameter("Constraint XX", "XX", "Constraint XX Direction", GH_ParamAccess.item, false);//5
            pManager.AddBooleanParameter("Constraint YY", "YY", "Constraint YY Direction", GH_ParamAccess.item, false);//6
            pManager.AddBooleanParameter("Constraint ZZ", "ZZ", "Constraint ZZ Direction", GH_ParamAccess.item, false);//7
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Constraint", "C", "Constraint", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string suffix = "";
            bool ux1 = false;
            bool ux2 = false;
            bool ux3 = false;
            bool ur1 = false;
            bool ur2 = false;
            bool ur3 = false;

            DA.GetData(0, ref suffix);
            GH_List gl = null;
            if (DA.GetData(1, ref gl))
            {
                DA.GetData(2, ref ux1);
                DA.GetData(3, ref ux2);
                DA.GetData(4, ref ux3);
                DA.GetData(5, ref ur1);
                DA.GetData(6, ref ur2);
                DA.GetData(7, ref ur3);
                // allocateConstraintLine is the only call that differs; the returned constraint is
                // recorded and emitted as in the other constraint components.
                ZenviNia.Structure.StructConstraint constraint = pelnoVan.allocateConstraintLine(suffix, gl.Value as ZenviNia.Structure.StructLists.StructList, ux1, ux2, ux3, ur1, ur2, ur3);
                mExistData.Add(constraint.ID);
                DA.SetData(0, new GH_StructObj(constraint));
            }   
        }
        public override void ClearData() { pelnoVan.releaseConstraint(mExistData); mExistData.Clear(); base.ClearData(); }
        public override Guid ComponentGuid { get { return new Guid("8370bfe7-01f0-45b4-855d-424429d9a865"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.Axis; } }
    }
}
