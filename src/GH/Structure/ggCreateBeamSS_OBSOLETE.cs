/*
 * Creates a structural frame element from a section property id, a centreline curve or two ends
 * given as ids, nodes or points, an optional orientation, an angle, a cardinal point and
 * attributes. SolveInstance turns each end and the orientation into either an id or a point. It
 * computes a middle point pMid for offsetting normal or vector orientations. It then builds a
 * StructCurveElemAtts from the incoming attributes, stamps it with a new id and the cardinal
 * point, and passes everything to pelnoVan.allocateBeam. Ids of valid results go into mExistData,
 * and ClearData releases each of them before clearing the list and calling the base class.
 */
using System;
using Grasshopper.Kernel;
using Rhino.Geometry;

using ZenviNia.GGRhino;
using ZenviNia.Structure;
using fensaNo = ZenviNia.Structure.SAP;



using ZenviNia.Structure.Elements;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

namespace ZenviNia.GH.Structure
{
    public class ggCreateBeamSS_OBSOLETE : ggGHCompStructureElement
    {
        public ggCreateBeamSS_OBSOLETE()
          : base(ggGH.mPref + "CreateFrame", "ggFE", "Create Structural Frame Element")
        {
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        /// <summary>
        /// The release loop must run before Clear, since mExistData holds the only ids this
        /// component kept from earlier solves.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseElement(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// mLabel supplies the prefix of the attributes input name, giving "Frame Atts".
        /// </summary>
        internal static string mLabel = "Frame";
        /// <summary>
        /// Registration order sets the indices SolveInstance reads: 0 property, 1 curve or first
        /// end, 2 second end, 3 orientation, 4 angle, 5 cardinal point, 6 attributes.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Frame Prop", "P", "Frame Property or Frame auto-selection set to assign to Frame Element. Also possible to provide stuctural Model ID's of Frame Section Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node/CL", "NCL", "First Node or Curve CL", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Orientation", "O", "Orientation Vector or Surface Normal", GH_ParamAccess.item);
            pManager[2].Optional = pManager[3].Optional = true;
            pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item, 0);
            // Enum.GetNames returns the Cardinal names in declaration order; the same array feeds
            // both the description text and the integer parameter set up at index 5.
            string[] cardinalNames = Enum.GetNames(typeof(fensaNo.SAPSect.Cardinal));

            // The default is Centroid's integer value, so an unconnected Cardinal input yields
            // Centroid.
            pManager.AddIntegerParameter("Cardinal", "C", "Cardinal Point " + ggGHBasic.summarizeEnum(cardinalNames), GH_ParamAccess.item, (int)fensaNo.SAPSect.Cardinal.Centroid);
            ggGHBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, cardinalNames);
            pManager.AddGenericParameter(mLabel + " Atts", "A", "Attributes of Frame", GH_ParamAccess.item);   
            // Cardinal is not flagged optional because its default value already fills an empty
            // input; angle and attributes are marked here, next to the second end and orientation
            // above.
            pManager[4].Optional = pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Frame Element", "E", "Structural Frame Element", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double ang = 0;
            IGH_Goo nClOrNode = null;
            IGH_Goo node2 = null;
            IGH_Goo orientationPointData = null;
            Point3d start = Point3d.Unset;
            Point3d end = Point3d.Unset;
            Point3d pX = Point3d.Unset;
            // Each id keeps its distinct negative default (-1, -2, -3) whenever that input is a
            // point, a curve or absent, and allocateBeam receives both the id and the point for
            // each end.
            int node1ID = -1;
            int node2ID = -2;
            int orientationNodeId = -3;
            Curve curve = null;
            int propIndex = 0;
            // With no property id the solve produces nothing.
            if (DA.GetData(0, ref propIndex))
            {
                Point3d node1 = new Point3d();
                if (DA.GetData(1, ref nClOrNode))
                {
                    // A curve wins: if input 1 converts to one, input 2 is never read. Otherwise
                    // an integer or GH_Node sets node1ID, a point sets start, and any other data
                    // ends the solve without output.
                    if (!GH_Convert.ToCurve(nClOrNode, ref curve, GH_Conversion.Both))
                    {
                        if (nClOrNode is GH_Integer)
                            node1ID = (nClOrNode as GH_Integer).Value;
                        else if (nClOrNode is GH_Node)
                            node1ID = (nClOrNode as GH_Node).Value.ID;
                        else if (GH_Convert.ToPoint3d(nClOrNode, ref node1, GH_Conversion.Both))
                            start = node1;
                        else
                            return;
                    }
                    // pMid stays at the origin when either end is an ID rather than a point, so a
                    // surface normal or vector orientation is then offset from the origin, from
                    // which allocateBeam measures it for such ends.
                    Point3d pMid = new Point3d();
                    if (curve == null)
                    {
                        // Without a curve the second end is required; a missing input 2 ends the
                        // solve.
                        if (DA.GetData(2, ref node2))
                        {
                            if(node2 is GH_Integer)
                                node2ID = (node2 as GH_Integer).Value;
                            else if (node2 is GH_Node)
                                node2ID = (node2 as GH_Node).Value.ID;
                            else if (GH_Convert.ToPoint3d(node2, ref node1, GH_Conversion.Both))
                                end = node1;
                            else
                                return;
                            // Worked example: start (2,0,0) and end (2,8,-4) give pMid (2,4,-2);
                            // with an id at either end pMid stays at the origin.
                            if (start.IsValid && end.IsValid)
                                pMid = new Point3d((start.X + end.X) / 2, (start.Y + end.Y) / 2, (start.Z + end.Z) / 2);
                        }
                        else
                            return;
                    }
                    else
                    {
                        // The parameter-domain middle is used, which is not always the point
                        // halfway along the curve's length.
                        Point3d pm = curve.PointAt(curve.Domain.Mid);
                        pMid = new Point3d(pm.X, pm.Y, pm.Z);
                    }

                    if (DA.GetData(3, ref orientationPointData))
                    {
                        Brep brepX = null;
                        Surface surfaceX = null;
                        // Surfaces are turned into breps so that one closest-point call serves
                        // both.
                        if (!GH_Convert.ToBrep(orientationPointData, ref brepX, GH_Conversion.Both))
                            if (GH_Convert.ToSurface(orientationPointData, ref surfaceX, GH_Conversion.Both))
                                brepX = surfaceX.ToBrep();
                        // The search point is elementMiddle for two ends and pMid for a curve,
                        // with maximum distance 0 meaning no limit. If it fails, an error is
                        // reported, yet pX stays unset and allocation still goes ahead.
                        if (brepX != null)
                        {
                            Point3d ptX;
                            ComponentIndex ci;
                            double s, t;
                            Vector3d normal;
                            // The orientation point is offset from pMid along the surface normal,
                            // taken at the element's middle, by one model-unit scale length.
                            if (brepX.ClosestPoint(curve == null ? elementMiddle(node1ID, start, node2ID, end) : pMid, out ptX, out ci, out s, out t, 0, out normal))
                                pX = pMid + normal * GGRhino.GGRhino.mScaleToCAD;
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unable to detect orientation point!");
                        }
                        else
                        {                            
                            // A GH_Node orientation is passed on as orientationNodeId, with pX
                            // left unset.
                            if (orientationPointData is GH_Node)
                                orientationNodeId = ((GH_Node)orientationPointData).Value.ID;
                            else
                            {
                                Vector3d v = Vector3d.XAxis;
                                // The vector is unitized so the offset is exactly mScaleToCAD,
                                // e.g. (3,4,0) becomes (0.6,0.8,0); an invalid vector leaves pX
                                // unset.
                                if (GH_Convert.ToVector3d(orientationPointData, ref v, GH_Conversion.Both))
                                {
                                    if (v.IsValid)
                                    {
                                        v.Unitize();
                                        pX = pMid + v * GGRhino.GGRhino.mScaleToCAD;
                                    }
                                }
                                else if (GH_Convert.ToPoint3d_Primary(orientationPointData, ref node1) || GH_Convert.ToPoint3d_Secondary(orientationPointData, ref node1) || GH_Convert.ToInt32(orientationPointData, out orientationNodeId, GH_Conversion.Both))
                                    pX = node1;
                                else
                                    return;
                            }
                        }
                    }
                    // ang is reset before reading input 4, so it is 0 degrees when nothing is
                    // supplied.
                    ang = 0;
                    DA.GetData(4, ref ang);
                    GH_BeamAtts atts = new GH_BeamAtts();
                    // Centroid stays in place when input 5 has no data.
                    fensaNo.SAPSect.Cardinal cardinal = fensaNo.SAPSect.Cardinal.Centroid;
                    int cTmp = (int)fensaNo.SAPSect.Cardinal.Centroid;
                    if (DA.GetData(5, ref cTmp))
                        try { cardinal = (fensaNo.SAPSect.Cardinal)cTmp; }
                        catch (Exception) { }
                    // With input 6 empty, atts keeps the value of a new GH_BeamAtts.
                    DA.GetData(6, ref atts);
                    // The new id and the cardinal point are set on cta, the object handed to
                    // allocateBeam, and not on atts.
                    StructElem.StructCurveElemAtts cta = new StructElem.StructCurveElemAtts(atts.Value);
                    cta.mGlobalID = getGuid();
                    cta.mCardinal = cardinal;
                    GH_Beam beamX = new GH_Beam(pelnoVan.allocateBeam(cta, propIndex, node1ID, node2ID, start, end, curve, orientationNodeId, pX, ang));
                    // Only a valid element is output, and only its id is recorded for ClearData.
                    if (beamX.IsValid)
                    {
                        DA.SetData(0, beamX);
                        mExistData.Add(beamX.Value.ID);
                    }
                }
            }
        }
        /// <summary>
        /// Saved definitions locate the component by this fixed guid, so it must not change.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{5B605016-7BC7-48FE-AC31-A7CF36E2B9FF}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ggGH.mAddBeam; }
        }
    }
}
