/*
 * Defines four Grasshopper components for a structural model. Two hidden ones gather end releases,
 * end offsets, lowest node and element IDs and a coincidence tolerance into a GH_BeamAtts value,
 * which they output without touching the model. The link and cable components take each end as a
 * centre-line curve, an integer ID, a node or a point. They ask pelnoVan to allocate the element,
 * output it when it is valid and record its ID in mExistData. Their ClearData overrides release
 * each recorded ID through pelnoVan.releaseElement before Grasshopper solves them again.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using GH_IO.Serialization;

using Rhino;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;

using ZenviNia.GGRhino;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.Elements;


namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Hidden frame-attribute component. SolveInstance reads inputs 0 to 8 by position, so the
    /// registration order here and the read order there must stay in step.
    /// </summary>
    public class ggFrameAttsSS2_OBSOLETE : ggGHCompStructureAttributeFrame
    {
        /// <summary>
        /// The display name is built from ggGH.mPref, ggCreateFrame.mLabel and "Atts". The nickname
        /// ggFA is shared with the other hidden attribute component.
        /// </summary>
        public ggFrameAttsSS2_OBSOLETE()
            : base(ggGH.mPref + ggCreateFrame.mLabel + "Atts", "ggFA", "Create " + ggCreateFrame.mLabel + " Attributes")
        { }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while files that already hold it
        /// can still load it by its GUID.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of " + ggCreateFrame.mLabel, GH_ParamAccess.item, "");
            // Each release parameter is seeded with a default GH_ElemRelease as persistent data,
            // so an unconnected release input still yields a value.
            ggParamBeamRelease iaRel = new ggParamBeamRelease();
            iaRel.SetPersistentData(new GH_ElemRelease());
            pManager.AddParameter(iaRel, "ReleaseA", "RA", ggCreateFrame.mLabel + " End Release end A", GH_ParamAccess.item);
            ggParamBeamRelease iaRel2 = new ggParamBeamRelease();
            iaRel2.SetPersistentData(new GH_ElemRelease());
            pManager.AddParameter(iaRel2, "ReleaseB", "RB", ggCreateFrame.mLabel + " End Release end B", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetA", "OA", ggCreateFrame.mLabel + " offset end A", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetB", "OB", ggCreateFrame.mLabel + " offset end B", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Frame ID", "FID", "Generated frame id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("AutoMesh", "M", "AutoMesh attributes", GH_ParamAccess.item);
            // Inputs 0 to 5 and the AutoMesh input 8 may be left unconnected. Inputs 6 and 7 are
            // not flagged, but their registered defaults of 1 and 0 still supply values.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[8].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(ggCreateFrame.mLabel + "Atts", "A", "Attributes of " + ggCreateFrame.mLabel + " Part", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sName = "";
            // The colour is never read from an input, so Color.Empty goes into the attributes, and
            // the flag passed beside it is always false.
            GH_Colour gcol = new GH_Colour(System.Drawing.Color.Empty);
            // index walks the inputs in registration order. After the tolerance read it is 8,
            // which is the AutoMesh slot.
            int index = 0;
            DA.GetData(index++, ref sName);
            GH_ElemRelease pRel = new GH_ElemRelease(), pRel2 = new GH_ElemRelease();
            DA.GetData(index++, ref pRel);
            DA.GetData(index++, ref pRel2);
            // Locals keep their defaults when an input has no data: a missing offset stays
            // Vector3d.Zero and a missing ID stays 1.
            Vector3d v = Vector3d.Zero, v2 = Vector3d.Zero;
            DA.GetData(index++, ref v);
            DA.GetData(index++, ref v2);
            int lowNode = 1, lowBeam = 1;
            bool flag = false;
            DA.GetData(index++, ref lowNode);
            DA.GetData(index++, ref lowBeam);
            double tol = 0;
            DA.GetData(index++, ref tol);
            // mass holds the CAD-to-model scale factor, and the offsets and tolerance are
            // multiplied by it. With a factor of 0.001, an offset of (250,0,0) becomes (0.25,0,0)
            // and a tolerance of 5 becomes 0.005. Scaling keeps the sign, so a negative or zero
            // tolerance keeps the meaning given in its description.
            double mass = GGRhino.GGRhino.mScaleFromCAD;

            // The releases are unwrapped from their goo, so both ends fall back to the seeded
            // default releases when unconnected.
            GH_BeamAtts ga = new GH_BeamAtts(new StructElem.StructCurveElemAtts(lowBeam, sName, gcol.Value, flag, lowNode, pRel.Value, pRel2.Value, v * mass, v2 * mass, tol * mass));
            GH_AutoMesh ga2 = null;
            // The AutoMesh settings are attached only when input 8 provides data. Otherwise
            // mAutoMesh is left as the attributes constructor set it.
            if(DA.GetData(index++, ref ga2))
            {
                ga.Value.mAutoMesh = ga2.Value;
            }
            DA.SetData(0, ga);
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// The GUID identifies the component in saved definitions; changing it stops existing files
        /// from finding this class.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{6E44DEC0-0DD4-4103-AD9B-D04624989AA4}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return ggGH.mBeamAtt; }
        }
    }
    /// <summary>
    /// Older hidden variant with no Name or AutoMesh inputs. It reads through Grasshopper goo
    /// wrappers and passes offsets and tolerance to the attributes as given, with no scale factor
    /// applied.
    /// </summary>
    public class ggFrameAttsSS_OBSOLETE : ggGHCompStructureAttributeFrame
    {
        public ggFrameAttsSS_OBSOLETE()
            : base(ggGH.mPref + "FrameAtts", "ggFA", "Create Frame Attributes")
        { }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            ggParamBeamRelease iaRel = new ggParamBeamRelease();
            iaRel.SetPersistentData(new GH_ElemRelease());
            pManager.AddParameter(iaRel, "ReleaseA", "RA", "Beam End Release end A", GH_ParamAccess.item);
            ggParamBeamRelease iaRel2 = new ggParamBeamRelease();
            iaRel2.SetPersistentData(new GH_ElemRelease());
            pManager.AddParameter(iaRel2, "ReleaseB", "RB", "Beam End Release end B", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetA", "OA", "Beam offset end A", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetB", "OB", "Beam offset end B", GH_ParamAccess.item);
            // These ID inputs have no registered default. When they are empty, the GH_Integer(1)
            // values created in SolveInstance are used.
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Beam ID", "BID", "Generated beam id lowest number", GH_ParamAccess.item);
            pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);
            // Inputs 0 to 5 are optional, and the tolerance at 6 relies on its registered default
            // of 0.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("BeamAtts", "BA", "Attributes of Beam", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int index = 0;
            GH_ElemRelease pRel = new GH_ElemRelease(), pRel2 = new GH_ElemRelease();
            DA.GetData(index++, ref pRel);
            DA.GetData(index++, ref pRel2);
            GH_Vector v = new GH_Vector(new Vector3d(0, 0, 0)), v2 = new GH_Vector(new Vector3d(0, 0, 0));
            DA.GetData(index++, ref v);
            DA.GetData(index++, ref v2);
            GH_Integer lowNode = new GH_Integer(1), lowBeam = new GH_Integer(1);
            bool flag = false;
            DA.GetData(index++, ref lowNode);
            DA.GetData(index++, ref lowBeam);
            GH_Number tol = new GH_Number(0);
            DA.GetData(index++, ref tol);
            // Name is always empty and the colour Color.Empty in this variant.
            GH_BeamAtts ga = new GH_BeamAtts(new StructElem.StructCurveElemAtts(lowBeam.Value, "", System.Drawing.Color.Empty, flag, lowNode.Value, pRel.Value, pRel2.Value, v.Value, v2.Value, tol.Value));
            DA.SetData(0, ga);
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{e692a6fb-5c56-47e5-aa49-2818b06813e3}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return ggGH.mBeamAtt; }
        }
    }
    /// <summary>
    /// Creates a link element in the model through pelnoVan.allocateBeam. It keeps the IDs it
    /// allocated in mExistData until ClearData releases them.
    /// </summary>
    public class fensaNoCreateLink : ggGHCompStructureElement
    {
        public fensaNoCreateLink()
            : base(ggGH.mPref + "CreateLink", "ggLink", "Create Structural Link")
        { }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.quarternary; }
        }

        /// <summary>
        /// Every ID allocated by earlier solutions is released before the list is emptied, because
        /// clearing first would lose them. base.ClearData runs last to drop the output data as
        /// usual.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
            {
                pelnoVan.releaseElement(mExistData[i]);
            }
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Input 0 is the integer link property; without it, SolveInstance allocates and
            // outputs nothing.
            pManager.AddIntegerParameter("Link Prop", "P", "Link Property", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name of Link", GH_ParamAccess.item, "");
            pManager.AddGenericParameter("Point 1/CL", "P1", "First Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Point 2", "P2", "First Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Orientation", "O", "Orientation Vector or Surface Normal", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Point ID", "PI", "Lowest Acceptable Element ID", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Link ID", "EI", "Lowest Acceptable Element ID", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Coincident Point Tol", "T", "Coincidence tolerance for testing against existing structural model points. Negative to force creation, Zero uses rhino plugin default", GH_ParamAccess.item, 0);
            // Inputs 3 to 6 are optional. A curve at input 2 makes the second point unnecessary,
            // the orientation input has fallbacks, and the ID inputs have defaults.
            pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Link", "L", "Structural Link", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            int loC = 1, loE = 1;
            double tol = 0, angle = 0;
            GH_Colour gcol = new GH_Colour(System.Drawing.Color.Empty);
            // Name, lowest IDs and tolerance are read before the property check, so their defaults
            // of "", 1, 1 and 0 apply when those inputs are unconnected.
            DA.GetData(1, ref name);
            DA.GetData(5, ref loC);
            DA.GetData(6, ref loE);
            DA.GetData(7, ref tol);
            // The colour is empty and the flag false, so links get no explicit colour. The tolerance
            // goes in model units.
            StructElem.StructCurveElemAtts atts = new StructElem.StructCurveElemAtts(loE, name, gcol.Value, false, loC, tol * GGRhino.GGRhino.mScaleFromCAD);

            int i = 0;
            IGH_Goo goo = null, goo2 = null, goo3 = null;
            Point3d pt = Point3d.Unset, pt2 = Point3d.Unset, orientPt = Point3d.Unset;
            // Distinct negative values mark ends and an orientation not given by ID. They stay
            // unchanged when a point or curve supplies that end instead.
            int p1Id = -1, p2Id = -2, oId = -3;
            Curve crv = null;
            if (DA.GetData(0, ref i))
            {
                string name2 = "";
                DA.GetData(1, ref name2);
                Point3d pnt = new Point3d();
                // Input 2 is tried as a curve first. Only when that fails is it read as an integer
                // ID, a GH_Node's StructObj ID or a point; anything else ends the solution with no
                // output.
                if (DA.GetData(2, ref goo))
                {
                    if (!GH_Convert.ToCurve(goo, ref crv, GH_Conversion.Both))
                    {
                        if (goo is GH_Integer)
                            p1Id = (goo as GH_Integer).Value;
                        else if (goo is GH_Node)
                            p1Id = ((goo as GH_Node).Value as StructObj).ID;
                        else if (GH_Convert.ToPoint3d(goo, ref pnt, GH_Conversion.Both))
                            pt = pnt;
                        else
                            return;
                    }
                    Point3d pnt2 = new Point3d();
                    // Without a curve, the second end is required even though input 3 is optional,
                    // so an empty input 3 returns early.
                    if (crv == null)
                    {
                        if (DA.GetData(3, ref goo2))
                        {
                            if (goo2 is GH_Integer)
                                p2Id = (goo2 as GH_Integer).Value;
                            else if (goo2 is GH_Node)
                                p2Id = ((goo2 as GH_Node).Value as StructObj).ID;
                            else if (GH_Convert.ToPoint3d(goo2, ref pnt, GH_Conversion.Both))
                                pt2 = pnt;
                            else
                                return;

                            // The midpoint is only computed when both ends are coordinates; with
                            // an ID end it stays at the origin and the surface normal or vector
                            // orientation is offset from there, as allocateBeam measures it.
                            if (pt.IsValid && pt2.IsValid)
                                pnt2 = new Point3d((pt.X + pt2.X) / 2.0, (pt.Y + pt2.Y) / 2.0, (pt.Z + pt2.Z) / 2.0);
                        }
                        else
                            return;
                    }
                    else
                    {
                        // The middle is taken at the middle of the parameter domain, not of arc
                        // length. For a domain of [0, 10] it is the point at t = 5, which on an
                        // unevenly parameterised curve need not lie halfway along it.
                        Point3d pnt3 = crv.PointAt(crv.Domain.Mid);
                        pnt2 = new Point3d(pnt3.X, pnt3.Y, pnt3.Z);
                    }
                    // The orientation is tried in this order: a Brep, a surface turned into a
                    // Brep, a structural node giving oId, a vector, then a point or integer ID.
                    // When input 4 is empty, orientPt stays Unset and oId stays -3.
                    if (DA.GetData(4, ref goo3))
                    {
                        Brep brp = null;
                        Surface brs = null;
                        if (!GH_Convert.ToBrep(goo3, ref brp, GH_Conversion.Both))
                        {
                            if (GH_Convert.ToSurface(goo3, ref brs, GH_Conversion.Both))
                                brp = brs.ToBrep();
                        }
                        if (brp != null)
                        {
                            // The search passes a maximum distance of 0, which RhinoCommon treats
                            // as no limit. A false return falls through to the warning and leaves
                            // orientPt Unset.
                            Vector3d normal;
                            // The surface normal at the point closest to the link's middle sets
                            // the orientation; the point is offset from pnt2 by one unit scaled
                            // to the CAD model.
                            if (brp.ClosestPoint(crv == null ? elementMiddle(p1Id, pt, p2Id, pt2) : pnt2, out Point3d closest, out var ci, out var s, out var t, 0, out normal))
                                orientPt = pnt2 + normal * GGRhino.GGRhino.mScaleToCAD;
                            else
                                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Unable to detect orientation point!");
                        }
                        else if (goo3 is IStructNode)
                            oId = (goo3 as IStructNode).ID;
                        else
                        {
                            // v3 keeps its X-axis default only when conversion fails, and then the
                            // point branch runs instead. An invalid vector leaves orientPt Unset.
                            Vector3d v3 = Vector3d.XAxis;
                            if (GH_Convert.ToVector3d(goo3, ref v3, GH_Conversion.Both))
                            {
                                if (v3.IsValid)
                                {
                                    // Unitizing makes the offset length independent of the input's
                                    // size: (0, 0, 5) becomes (0, 0, 1), so orientPt sits
                                    // mScaleToCAD above pnt2.
                                    v3.Unitize();
                                    orientPt = pnt2 + v3 * GGRhino.GGRhino.mScaleToCAD;
                                }
                            }
                            else
                            { 
                                // Point conversion is tried as primary, then secondary, then as an
                                // integer ID written to oId. If all three fail, the solution ends
                                // with no output.
                                if (!GH_Convert.ToPoint3d_Primary(goo3, ref pnt) && !GH_Convert.ToPoint3d_Secondary(goo3, ref pnt) && !GH_Convert.ToInt32(goo3, out oId, GH_Conversion.Both))
                                    return;
                                orientPt = pnt;
                            }
                        }
                    }
                    // The rotation angle is always 0 here. The element is output and its ID
                    // recorded only when the result is valid, so ClearData never releases an ID
                    // for a failed allocation.
                    GH_Beam ggb = new GH_Beam(pelnoVan.allocateBeam(atts, i, p1Id, p2Id, pt, pt2, crv, oId, orientPt, angle));
                    if (ggb.IsValid)
                    {
                        DA.SetData(0, ggb);
                        mExistData.Add(ggb.Value.ID);
                    }
                }
            }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{F215952D-92CC-4318-8631-A447A5389555}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ggGH.mAddBeam; }
        }
    }
    /// <summary>
    /// Creates a cable through pelnoVan.allocateCable from a section property, two ends or a
    /// centre-line curve, and cable attributes. Like the link component, it records allocated IDs
    /// for release in ClearData.
    /// </summary>
    public class fensaNoCreateCable : ggGHCompStructureElement
    {
        public fensaNoCreateCable()
            : base(ggGH.mPref + "CreateCable", "ggCable", "Create Structural Cable")
        { }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.quarternary; }
        }

        /// <summary>
        /// Same release-then-clear order as the link component, so no allocated cable ID is lost
        /// before it is released.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
            {
                pelnoVan.releaseElement(mExistData[i]);
            }
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Cable Prop", "P", "Cable Property", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager.AddGenericParameter("Node/CL", "NCL", "First Node or Curve CL", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Cable Atts", "A", "Attributes of cable", GH_ParamAccess.item);
            // Only the second node and the attributes are optional; the property and the first end
            // must be supplied.
            pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Cable", "C", "Structural Model Cable", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructPropSecCable prop = null;
            // Without a cable property, nothing is allocated or output.
            if (DA.GetData(0, ref prop))
            {
                GH_String name = new GH_String("");
                DA.GetData(1, ref name);
                Point3d pnt = new Point3d();
                Point3d pt = Point3d.Unset, pt2 = Point3d.Unset;
                IGH_Goo goo = null, goo2 = null;
                Curve crv = null;
                int p1 = -1, p2 = -2;
                // End handling matches the link component: curve first, then integer ID, GH_Node
                // or point, and any other input returns with no output.
                if (DA.GetData(2, ref goo))
                {
                    if (!GH_Convert.ToCurve(goo, ref crv, GH_Conversion.Both))
                    {
                        if (goo is GH_Integer)
                            p1 = (goo as GH_Integer).Value;
                        else if (goo is GH_Node)
                            p1 = ((goo as GH_Node).Value as StructObj).ID;
                        else if (GH_Convert.ToPoint3d(goo, ref pnt, GH_Conversion.Both))
                            pt = pnt;
                        else
                            return;
                    }
                    // Without a curve, an empty second end returns early, even though input 3 is
                    // optional.
                    if (crv == null)
                    {
                        if (DA.GetData(3, ref goo2))
                        {
                            if (goo2 is GH_Integer)
                                p2 = (goo2 as GH_Integer).Value;
                            else if (goo2 is GH_Node)
                                p2 = ((goo2 as GH_Node).Value as StructObj).ID;
                            else if (GH_Convert.ToPoint3d(goo2, ref pnt, GH_Conversion.Both))
                                pt2 = pnt;
                            else
                                return;
                        }
                        else
                            return;
                    }
                    // When input 4 is empty, the default-constructed GH_CableAtts is used. Type,
                    // segment count, weight, load, value, deform and frame settings, lowest IDs
                    // and tolerance then all come from its defaults.
                    GH_CableAtts atts = new GH_CableAtts();
                    DA.GetData(4, ref atts);
                    // Each attribute field is passed as stored; the tolerance is not multiplied by
                    // mScaleFromCAD as it is in the link component.
                    GH_Beam ggb = new GH_Beam(pelnoVan.allocateCable(prop.Value, p1, p2, pt, pt2, crv, atts.Value.mType,
                          atts.Value.mNumSegs, atts.Value.mWeight, atts.Value.mLoad, atts.Value.mVal,
                          atts.Value.mDeform, atts.Value.mFrame, atts.Value.mLoNode, atts.Value.mLoElem, atts.Value.mTol));
                    // Only valid cables are output and recorded in mExistData for later release.
                    if (ggb.IsValid)
                    {
                        DA.SetData(0, ggb);
                        mExistData.Add(ggb.Value.ID);
                    }
                }
            }
        }

        /// <summary>
        /// This fixed GUID binds saved files to this class in the same way as the other components'
        /// GUIDs.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{00F45D3A-3783-490b-8321-318F64EC3078}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ggGH.mAddBeam; }
        }
    }
}
