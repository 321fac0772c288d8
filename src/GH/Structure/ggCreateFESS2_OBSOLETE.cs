/*
 * Hidden component that builds structural area finite elements from a property and three or four
 * corners. Each corner may be an integer node ID, a GH_Node, or anything convertible to a point.
 * The resolved IDs and points, the property name and an angle in degrees go to
 * pelnoVan.allocateFE. Every non-null element it returns is output, and its ID is kept in
 * mExistData so that ClearData releases it on the next recompute.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    public class ggCreateFESS2_OBSOLETE : ggGHCompStructureElement
    {
        public ggCreateFESS2_OBSOLETE()
          : base(ggGH.mPref + "CreateFiniteElement", "ggFE", "Create Structural Finite Element from points")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        public override void ClearData()
        {
            // Each recorded element is released before the list is emptied, and the base clean-up
            // runs last.
            for (int j = 0; j < mExistData.Count; j++)
                pelnoVan.releaseFE(mExistData[j]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node", "N1", "First Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 3", "N3", "Third Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 4", "N4", "Fourth Node or Point", GH_ParamAccess.item);
            pManager.AddNumberParameter("Angle", "A", "Axis orientation Angle (Degrees)", GH_ParamAccess.item);
            // Inputs 4 (fourth node) and 5 (angle) are optional; the property and the first three
            // nodes are required.
            pManager[4].Optional = true;
            pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Model Finite Element", "E", "Structural Model FE", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo ighO = null;
            if (!DA.GetData(0, ref ighO))
                return;
            string name = "";
            // A GH_Struct2dProp supplies its Name. Any other goo must cast to text, which is then
            // used as the name directly; otherwise the solve ends with no output.
            GH_Struct2dProp prop = ighO as GH_Struct2dProp;
            if (prop != null)
                name = prop.Value.Name;
            else
            {
                GH_String gst = new GH_String("");
                if (ighO.CastTo<GH_String>(out gst))
                    name = gst.Value;
                else
                    return;
            }
            // index walks inputs 1 to 5 in order, so the node and angle reads must keep this
            // sequence.
            int index = 1;
            IGH_Goo g1 = null;
            IGH_Goo g2 = null;
            IGH_Goo g3 = null;
            IGH_Goo g4 = null;
            Point3d pt1 = Point3d.Unset, pt2 = Point3d.Unset, pt3 = Point3d.Unset, pt4 = Point3d.Unset;
            // The distinct negative IDs and Unset points are defaults. For each corner either its
            // ID or its point gets set, and the other keeps its default.
            int id1 = -1, id2 = -2, id3 = -3, id4 = -4;
            // tmp is reused for every corner. Point3d is a struct, so assigning it to pt1 through
            // pt4 copies the value.
            Point3d tmp = new Point3d();
            if (!DA.GetData(index++, ref g1))
                return;
            // An integer is taken as a node ID and a GH_Node gives its node's ID. Only goo of any
            // other kind is converted to a point.
            if (g1 is GH_Integer)
                id1 = ((GH_Integer)g1).Value;
            else if (g1 is GH_Node)
                id1 = ((GH_Node)g1).Value.ID;
            else
            {
                // If any required corner fails to convert, the solve ends without allocating
                // anything.
                if (!GH_Convert.ToPoint3d(g1, ref tmp, GH_Conversion.Both))
                    return;
                pt1 = tmp;
            }
            if (!DA.GetData(index++, ref g2))
                return;
            if (g2 is GH_Integer)
                id2 = ((GH_Integer)g2).Value;
            else if (g2 is GH_Node)
                id2 = ((GH_Node)g2).Value.ID;
            else
            {
                // Trying primary and then secondary conversion gives the same reach as
                // GH_Conversion.Both on the first corner.
                if (!GH_Convert.ToPoint3d_Primary(g2, ref tmp) && !GH_Convert.ToPoint3d_Secondary(g2, ref tmp))
                    return;
                pt2 = tmp;
            }
            if (!DA.GetData(index++, ref g3))
                return;
            if (g3 is GH_Integer)
                id3 = ((GH_Integer)g3).Value;
            else if (g3 is GH_Node)
                id3 = ((GH_Node)g3).Value.ID;
            else
            {
                if (!GH_Convert.ToPoint3d_Primary(g3, ref tmp) && !GH_Convert.ToPoint3d_Secondary(g3, ref tmp))
                    return;
                pt3 = tmp;
            }
            // A missing fourth corner is not an error: id4 stays -4 and pt4 stays Unset. A fourth
            // input that is present but cannot be converted still ends the solve.
            if (DA.GetData(index++, ref g4))
            {
                if (g4 is GH_Integer)
                    id4 = ((GH_Integer)g4).Value;
                else if (g4 is GH_Node)
                    id4 = ((GH_Node)g4).Value.ID;
                else
                {
                    if (!GH_Convert.ToPoint3d_Primary(g4, ref tmp) && !GH_Convert.ToPoint3d_Secondary(g4, ref tmp))
                        return;
                    pt4 = tmp;
                }
            }
            GH_Number angle = null;
            // An absent angle becomes 0 degrees.
            if (!DA.GetData(index++, ref angle))
                angle = new GH_Number(0);
            bool local = false;
            StructElem.StructFiniteElemAtts att = new StructElem.StructFiniteElemAtts() { mDummy = local };
            SAPArea area = null;
            // allocateFE returns one element and may also hand one back through the ref argument
            // area. Each non-null result is output and recorded.
            SAPArea sh = pelnoVan.allocateFE(name, id1, id2, id3, id4, pt1, pt2, pt3, pt4, null, angle.Value, ref area, att, true);
            if (sh != null)
            {
                DA.SetData(0, new GH_FiniteElem(sh));
                // Recording the ID lets ClearData release this element before the next solve.
                mExistData.Add(sh.ID);
            }
            if (area != null)
            {
                DA.SetData(0, new GH_FiniteElem(area));
                mExistData.Add(area.ID);
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{22c69e2a-0333-40e0-bd33-62366f83bd1f}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ggGH.mAddFE;
            }
        }
    }
}
