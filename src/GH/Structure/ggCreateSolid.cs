using System;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Types;
using System.Drawing;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Grasshopper component that turns a property name and a material into a numbered solid
    /// property handle, which the solid components below take on their Prop input. Every handle it
    /// allocates is kept in mExistData so that it can be released when the component's data is
    /// cleared.
    /// </summary>
    public class ggCreateProp3d : ggGHCompStructureElement
    {
        public ggCreateProp3d() : base(ggGH.mPref + "Create Solid Prop", "ggSP", "Create Solid Prop") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        /// <summary>
        /// Releases every property id this component allocated since the last clear. The ids are
        /// released before the list is emptied because Clear drops the only record of them.
        /// base.ClearData runs last.
        /// </summary>
        public override void ClearData()
        {
            // Walks by index so that each stored id is passed to release3dProp exactly once, in
            // allocation order.
            for (int i = 0; i < mExistData.Count; ++i)
                pelnoVan.release3dProp(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Registers inputs by position, and SolveInstance reads them by those same indices. Index
        /// 0 is the name, 1 the material, 2 to 4 the three angles, 5 the flag and 6 the colour, so
        /// reordering these calls would shift every DA.GetData index.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Prop", "N", "Name of 2D Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Material", GH_ParamAccess.item);
            // The angle inputs default to 0 and the Incompatible flag defaults to true. With these
            // defaults the GetData calls below succeed even when nothing is wired in.
            pManager.AddNumberParameter("Material Angle A", "A", "Material Angle A", GH_ParamAccess.item, 0.0);
            pManager.AddNumberParameter("Material Angle B", "B", "Material Angle B", GH_ParamAccess.item, 0.0);
            pManager.AddNumberParameter("Material Angle C", "C", "Material Angle C", GH_ParamAccess.item, 0.0);
            pManager.AddBooleanParameter("Incompatible", "I", "Incompatible", GH_ParamAccess.item, true);
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
            // Only the colour input may be left unconnected. Without this line Grasshopper would
            // refuse to solve until a colour was supplied.
            pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Solid Property", "P", "Structure Solid Property", GH_ParamAccess.item);
        }
        /// <summary>
        /// Produces output only when both the name and the material can be read. If either fails,
        /// the method returns without allocating anything, so no id is added and the output stays
        /// empty.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (DA.GetData<string>(0, ref name))
            {
                IGH_Goo goo = null;
                if (DA.GetData<IGH_Goo>(1, ref goo))
                {
                    string matName = "";
                    // The material input is generic, so it can arrive as a material object or as
                    // something that casts to text. A material object is used as is, and its name
                    // is copied only to keep matName filled.
                    GH_StructMaterial gm = goo as GH_StructMaterial;
                    if (gm != null)
                        matName = gm.Value.Name;
                    else
                    {
                        GH_String s = new GH_String();
                        // A value that neither is a material nor casts to GH_String aborts the
                        // solve here, before any allocation.
                        if (goo.CastTo(out s))
                            matName = s.Value;
                        else
                            return;
                    }
                    // Zero and true are only fallbacks. The registered defaults already supply the
                    // same values when the inputs are unwired.
                    double a = 0, b = 0, c = 0;
                    DA.GetData<double>(2, ref a);
                    DA.GetData<double>(3, ref b);
                    DA.GetData<double>(4, ref c);
                    bool incompatible = true;
                    DA.GetData<bool>(5, ref incompatible);
                    GH_Colour gcol = null;
                    // Color.Empty marks "no colour given" when the optional input 6 is
                    // unconnected.
                    Color col = Color.Empty;
                    if (DA.GetData<GH_Colour>(6, ref gcol))
                        col = gcol.Value;
                    int id = -1;
                    // The material object is passed when one was wired in, so allocate3dProp
                    // receives it directly. Otherwise the overload taking the material name is
                    // used.
                    if (gm != null)
                        id = pelnoVan.allocate3dProp(name, gm.Value, a, b, c, incompatible, col);
                    else
                        id = pelnoVan.allocate3dProp(name, matName, a, b, c, incompatible, col);
                    // Each solve allocates a fresh id, and recording it here is what lets
                    // ClearData release it later.
                    mExistData.Add(id);
                    GH_Struct3dProp gsp = new GH_Struct3dProp(id);
                    DA.SetData(0, gsp);
                }
            }
        }
        /// <summary>
        /// Saved definitions identify this component by its Guid, so it must stay unchanged.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{02A67AE2-89E0-4d29-AC78-3A0C65FD0BE6}"); } }
        protected override Bitmap Icon { get { return ggGH.mAddFE; } }
    } //end class
    /// <summary>
    /// Builds an eight-node structural solid from a solid property handle and eight corners, each
    /// of which may be a node id, a node object or a point. An optional spring input can also be
    /// attached. Allocated solid ids are tracked in mExistData for release in ClearData.
    /// </summary>
    public class ggCreateSolid : ggGHCompStructureElement
    {
        public ggCreateSolid() : base(ggGH.mPref + "CreateSolid", "ggS", "Create Structural Solid from 8 points") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        /// <summary>
        /// Same release pattern as the property component, but each tracked id is handed to
        /// releaseSolid.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; ++i)
                pelnoVan.releaseSolid(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Input 0 is the property, 1 to 8 are the corners in order and 9 is the spring.
        /// SolveInstance reads them by stepping the counter iC through these indices.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 3D Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node", "N1", "First Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 3", "N3", "Third Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 4", "N4", "Fourth Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 5", "N5", "Fifth Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 6", "N6", "Sixth Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 7", "N7", "Seventh Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 8", "N8", "Eighth Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Spring", "S", "Optional Solid Spring", GH_ParamAccess.item);
            // Only the spring may be left unconnected. All eight corners and the property are
            // required.
            pManager[9].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Solid", "S", "Structural Solid", GH_ParamAccess.item);
        }
        /// <summary>
        /// The eight corners are read through nested ifs. If any corner input cannot be read, or
        /// holds a value that is neither an integer, a node nor convertible to a point, the method
        /// returns before allocateSolid is called, and no solid, output or tracked id is produced.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Struct3dProp gs = null;
            // The property must already be a GH_Struct3dProp handle. Its integer Value is what
            // gets passed to allocateSolid.
            if (DA.GetData<GH_Struct3dProp>(0, ref gs))
            {
                int iProp = gs.Value;
                // iC starts at 1 and is post-incremented at every read, so the reads hit inputs 1
                // through 8 in turn and leave iC at 9 for the spring.
                int iC = 1;
                IGH_Goo goo1 = null, goo2 = null, goo3 = null, goo4 = null, goo5 = null, goo6 = null, goo7 = null, goo8 = null;
                // A corner given by id keeps its point as Point3d.Unset. A corner given as a point
                // keeps its id at the slot's own negative default.
                Point3d node1 = Point3d.Unset, node2 = Point3d.Unset, node3 = Point3d.Unset, node4 = Point3d.Unset,
                    node5 = Point3d.Unset, node6 = Point3d.Unset, node7 = Point3d.Unset, node8 = Point3d.Unset;
                // The distinct negative defaults give every slot its own placeholder id. For
                // example, if N1 is the integer 12 and N2 is the point (1,2,3), then iNode1 = 12
                // with node1 Unset, and iNode2 = -2 with node2 = (1,2,3).
                int iNode1 = -1, iNode2 = -2, iNode3 = -3, iNode4 = -4, iNode5 = -5, iNode6 = -6, iNode7 = -7, iNode8 = -8;
                // One scratch point is shared by all eight conversions. This is safe because each
                // successful conversion is copied into its nodeN at once.
                Point3d p = new Point3d();
                if (DA.GetData<IGH_Goo>(iC++, ref goo1))
                {
                    // The integer test comes before point conversion, so a whole number is always
                    // taken as a node id and never as coordinates.
                    if (goo1 is GH_Integer)
                        iNode1 = ((GH_Integer)goo1).Value;
                    else if (goo1 is GH_Node)
                        iNode1 = ((GH_Node)goo1).Value.ID;
                    else if (GH_Convert.ToPoint3d(goo1, ref p, GH_Conversion.Both))
                        node1 = p;
                    else
                        return;
                    if (DA.GetData<IGH_Goo>(iC++, ref goo2))
                    {
                        if (goo2 is GH_Integer)
                            iNode2 = ((GH_Integer)goo2).Value;
                        else if (goo2 is GH_Node)
                            iNode2 = ((GH_Node)goo2).Value.ID;
                        else if (GH_Convert.ToPoint3d_Primary(goo2, ref p) || GH_Convert.ToPoint3d_Secondary(goo2, ref p))
                            node2 = p;
                        else
                            return;
                        if (DA.GetData<IGH_Goo>(iC++, ref goo3))
                        {
                            if (goo3 is GH_Integer)
                                iNode3 = ((GH_Integer)goo3).Value;
                            else if (goo3 is GH_Node)
                                iNode3 = ((GH_Node)goo3).Value.ID;
                            else if (GH_Convert.ToPoint3d_Primary(goo3, ref p) || GH_Convert.ToPoint3d_Secondary(goo3, ref p))
                                node3 = p;
                            else
                                return;
                            if (DA.GetData<IGH_Goo>(iC++, ref goo4))
                            {
                                if (goo4 is GH_Integer)
                                    iNode4 = ((GH_Integer)goo4).Value;
                                else if (goo4 is GH_Node)
                                    iNode4 = ((GH_Node)goo4).Value.ID;
                                else if (GH_Convert.ToPoint3d_Primary(goo4, ref p) || GH_Convert.ToPoint3d_Secondary(goo4, ref p))
                                    node4 = p;
                                else
                                    return;
                                if (DA.GetData<IGH_Goo>(iC++, ref goo5))
                                {
                                    if (goo5 is GH_Integer)
                                        iNode5 = ((GH_Integer)goo5).Value;
                                    else if (goo5 is GH_Node)
                                        iNode5 = ((GH_Node)goo5).Value.ID;
                                    else if (GH_Convert.ToPoint3d(goo5, ref p, GH_Conversion.Both))
                                        node5 = p;
                                    else
                                        return;
                                    if (DA.GetData<IGH_Goo>(iC++, ref goo6))
                                    {
                                        if (goo6 is GH_Integer)
                                            iNode6 = ((GH_Integer)goo6).Value;
                                        else if (goo6 is GH_Node)
                                            iNode6 = ((GH_Node)goo6).Value.ID;
                                        else if (GH_Convert.ToPoint3d(goo6, ref p, GH_Conversion.Both))
                                            node6 = p;
                                        else
                                            return;
                                        if (DA.GetData<IGH_Goo>(iC++, ref goo7))
                                        {
                                            if (goo7 is GH_Integer)
                                                iNode7 = ((GH_Integer)goo7).Value;
                                            else if (goo7 is GH_Node)
                                                iNode7 = ((GH_Node)goo7).Value.ID;
                                            else if (GH_Convert.ToPoint3d(goo7, ref p, GH_Conversion.Both))
                                                node7 = p;
                                            else
                                                return;
                                            if (DA.GetData<IGH_Goo>(iC++, ref goo8))
                                            {
                                                if (goo8 is GH_Integer)
                                                    iNode8 = ((GH_Integer)goo8).Value;
                                                else if (goo8 is GH_Node)
                                                    iNode8 = ((GH_Node)goo8).Value.ID;
                                                else if (GH_Convert.ToPoint3d(goo8, ref p, GH_Conversion.Both))
                                                    node8 = p;
                                                else
                                                    return;
                                                // Runs only after all eight corners have been
                                                // resolved. Each slot passes either a real id with
                                                // an Unset point or a negative placeholder with a
                                                // point. allocateSolid returns an object whose ID is
                                                // used for the output and tracking.
                                                var s = pelnoVan.allocateSolid(iProp, iNode1, iNode2, iNode3, iNode4, iNode5, iNode6, iNode7, iNode8,
                                                    node1, node2, node3, node4, node5, node6, node7, node8, 1, 1);
                                                GH_SolidSupport ss = null;
                                                // The spring is read after allocation because it is
                                                // stored on the returned solid. If it is absent or
                                                // not a GH_SolidSupport, mSolidSpring is simply left
                                                // untouched.
                                                if (DA.GetData<GH_SolidSupport>(iC++, ref ss))
                                                    s.mSolidSpring = ss.Value;
                                                // The output carries only the solid's integer ID,
                                                // wrapped in GH_StructSolid for downstream
                                                // components.
                                                DA.SetData(0, new GH_StructSolid(s.ID));
                                                // Recording the id lets ClearData release this solid
                                                // on the next clear.
                                                mExistData.Add(s.ID);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Saved definitions identify this component by its Guid, so it must stay unchanged.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("695e437e-2b91-43a3-b8f9-35cc77784ea4"); } }
        protected override Bitmap Icon { get { return ggGH.mAddFE; } }
    } //end class

    /// <summary>
    /// Same corner handling and allocation as ggCreateSolid, but with no spring input. With hidden
    /// exposure it does not appear on the toolbar, while its own Guid still lets documents that
    /// contain it load and solve.
    /// </summary>
    public class ggCreateSolid_OBSOLETE : ggGHCompStructureElement
    {
        public ggCreateSolid_OBSOLETE() : base(ggGH.mPref + "CreateSolid", "ggS", "Create Structural Solid from 8 points") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// Releases the tracked solid ids exactly as ggCreateSolid does.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; ++i)
                pelnoVan.releaseSolid(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Registers nine inputs with no optional ones: the property at index 0 and the corners at
        /// 1 to 8.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node", "N1", "First Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 3", "N3", "Third Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 4", "N4", "Fourth Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 5", "N5", "Fifth Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 6", "N6", "Sixth Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 7", "N7", "Seventh Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 8", "N8", "Eighth Node or Point", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Solid", "S", "Structural Solid", GH_ParamAccess.item);
        }
        /// <summary>
        /// Follows the same control flow as ggCreateSolid.SolveInstance. An unreadable property, a
        /// missing corner or an unconvertible corner ends the solve with nothing allocated.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Struct3dProp gs = null;
            // Despite the input's description, the value must be a GH_Struct3dProp for the solve
            // to continue.
            if (DA.GetData<GH_Struct3dProp>(0, ref gs))
            {
                int iProp = gs.Value;
                int iC = 1;
                IGH_Goo goo1 = null, goo2 = null, goo3 = null, goo4 = null, goo5 = null, goo6 = null, goo7 = null, goo8 = null;
                Point3d node1 = Point3d.Unset, node2 = Point3d.Unset, node3 = Point3d.Unset, node4 = Point3d.Unset,
                    node5 = Point3d.Unset, node6 = Point3d.Unset, node7 = Point3d.Unset, node8 = Point3d.Unset;
                // The same per-slot negative placeholders as in ggCreateSolid, so a point-given
                // corner can be told apart from an id-given one by its Unset point.
                int iNode1 = -1, iNode2 = -2, iNode3 = -3, iNode4 = -4, iNode5 = -5, iNode6 = -6, iNode7 = -7, iNode8 = -8;
                Point3d p = new Point3d();
                // Corner reads begin at input 1, and iC advances once per corner up to input 8.
                if (DA.GetData<IGH_Goo>(iC++, ref goo1))
                {
                    // An integer is taken as a node id, and a GH_Node contributes its ID. Anything
                    // else must convert to a point or the solve stops.
                    if (goo1 is GH_Integer)
                        iNode1 = ((GH_Integer)goo1).Value;
                    else if (goo1 is GH_Node)
                        iNode1 = ((GH_Node)goo1).Value.ID;
                    else if (GH_Convert.ToPoint3d(goo1, ref p, GH_Conversion.Both))
                        node1 = p;
                    else
                        return;
                    if (DA.GetData<IGH_Goo>(iC++, ref goo2))
                    {
                        if (goo2 is GH_Integer)
                            iNode2 = ((GH_Integer)goo2).Value;
                        else if (goo2 is GH_Node)
                            iNode2 = ((GH_Node)goo2).Value.ID;
                        else if (GH_Convert.ToPoint3d_Primary(goo2, ref p) || GH_Convert.ToPoint3d_Secondary(goo2, ref p))
                            node2 = p;
                        else
                            return;
                        if (DA.GetData<IGH_Goo>(iC++, ref goo3))
                        {
                            if (goo3 is GH_Integer)
                                iNode3 = ((GH_Integer)goo3).Value;
                            else if (goo3 is GH_Node)
                                iNode3 = ((GH_Node)goo3).Value.ID;
                            else if (GH_Convert.ToPoint3d_Primary(goo3, ref p) || GH_Convert.ToPoint3d_Secondary(goo3, ref p))
                                node3 = p;
                            else
                                return;
                            if (DA.GetData<IGH_Goo>(iC++, ref goo4))
                            {
                                if (goo4 is GH_Integer)
                                    iNode4 = ((GH_Integer)goo4).Value;
                                else if (goo4 is GH_Node)
                                    iNode4 = ((GH_Node)goo4).Value.ID;
                                else if (GH_Convert.ToPoint3d_Primary(goo4, ref p) || GH_Convert.ToPoint3d_Secondary(goo4, ref p))
                                    node4 = p;
                                else
                                    return;
                                if (DA.GetData<IGH_Goo>(iC++, ref goo5))
                                {
                                    if (goo5 is GH_Integer)
                                        iNode5 = ((GH_Integer)goo5).Value;
                                    else if (goo5 is GH_Node)
                                        iNode5 = ((GH_Node)goo5).Value.ID;
                                    else if (GH_Convert.ToPoint3d(goo5, ref p, GH_Conversion.Both))
                                        node5 = p;
                                    else
                                        return;
                                    if (DA.GetData<IGH_Goo>(iC++, ref goo6))
                                    {
                                        if (goo6 is GH_Integer)
                                            iNode6 = ((GH_Integer)goo6).Value;
                                        else if (goo6 is GH_Node)
                                            iNode6 = ((GH_Node)goo6).Value.ID;
                                        else if (GH_Convert.ToPoint3d(goo6, ref p, GH_Conversion.Both))
                                            node6 = p;
                                        else
                                            return;
                                        if (DA.GetData<IGH_Goo>(iC++, ref goo7))
                                        {
                                            if (goo7 is GH_Integer)
                                                iNode7 = ((GH_Integer)goo7).Value;
                                            else if (goo7 is GH_Node)
                                                iNode7 = ((GH_Node)goo7).Value.ID;
                                            else if (GH_Convert.ToPoint3d(goo7, ref p, GH_Conversion.Both))
                                                node7 = p;
                                            else
                                                return;
                                            if (DA.GetData<IGH_Goo>(iC++, ref goo8))
                                            {
                                                if (goo8 is GH_Integer)
                                                    iNode8 = ((GH_Integer)goo8).Value;
                                                else if (goo8 is GH_Node)
                                                    iNode8 = ((GH_Node)goo8).Value.ID;
                                                else if (GH_Convert.ToPoint3d(goo8, ref p, GH_Conversion.Both))
                                                    node8 = p;
                                                else
                                                    return;
                                                // The call matches the one in ggCreateSolid,
                                                // including the two trailing arguments, so solids
                                                // from both components are allocated alike.
                                                var s = pelnoVan.allocateSolid(iProp, iNode1, iNode2, iNode3, iNode4, iNode5, iNode6, iNode7, iNode8,
                                                    node1, node2, node3, node4, node5, node6, node7, node8, 1, 1);
                                                // Only the new solid's ID is output, and no spring
                                                // is ever attached by this component.
                                                DA.SetData(0, new GH_StructSolid(s.ID));
                                                // The id is tracked so that ClearData can release
                                                // it.
                                                mExistData.Add(s.ID);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// This Guid differs from the current component's, which lets both components exist side by
        /// side.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{570B4D95-5352-4f02-9107-EE97B1F15D0E}"); } }
        protected override Bitmap Icon { get { return ggGH.mAddFE; } }
    } //end class

}
