/*
 * Builds one structural frame element per solve from a section property id, either a curve or two
 * ends given as ids, nodes or points, an optional orientation, an angle and attributes, and hands
 * them to pelnoVan.allocateBeam. SolveInstance turns each end and the orientation into either an
 * id or a point, leaving the other at its unset or negative default. It also works out a middle
 * point pMid, from which a surface normal or vector orientation is offset. Each valid element's id
 * goes into mExistData, which ClearData walks to release those elements, so the two methods share
 * that list.
 */
using System;
using IO = System.IO;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using ZenviNia.GGRhino;
using ZenviNia.Structure;
using fensaNo = ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class fensaNoCreateFrameSS_OBSOLETE : ggGHCompStructureElement
    {
        public fensaNoCreateFrameSS_OBSOLETE()
          : base(ggGH.mPref + "CreateFrame", "ggFrame", "Create Structural Frame, Cable or Link")
        {
        }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while definitions that already hold
        /// it still find it through ComponentGuid.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        /// <summary>
        /// Releasing has to come before Clear, because mExistData is the only record here of the
        /// ids that earlier solves allocated.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseElement(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// The order of these calls fixes the indices SolveInstance reads: 0 property, 1 curve or
        /// first end, 2 second end, 3 orientation, 4 angle, 5 attributes.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Prop", "P", "Model id of Section Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node/CL", "NCL", "First Node or Curve CL", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Orientation", "O", "Orientation Vector or Surface Normal", GH_ParamAccess.item);
            // Input 2 is read only when input 1 is not a curve, and if it is then missing the
            // solve ends with no output.
            pManager[2].Optional = pManager[3].Optional = true;
            pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Frame Atts", "A", "Attributes of Frame", GH_ParamAccess.item);
            // Angle has a default of 0 and attributes fall back to a fresh GH_BeamAtts, so both
            // may be left unconnected.
            pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Frame","F", "Structural Frame, Cable or Link", GH_ParamAccess.item);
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
            // The three ids start at distinct negatives (-1, -2, -3) and keep them whenever the
            // matching input is a point, a curve or absent; allocateBeam receives both the id and
            // the point for each end.
            int node1ID = -1;
            int node2ID = -2;
            int orientationNodeId = -3;
            Curve curve = null;
            int propIndex = 0;
            // Without a property id nothing is produced.
            if (DA.GetData(0, ref propIndex))
            {
                // node1 is a scratch point reused when converting the first end, the second end
                // and a point orientation.
                Point3d node1 = new Point3d();
                if (DA.GetData(1, ref nClOrNode))
                {
                    // A curve takes precedence: if input 1 converts to one, both end ids keep
                    // their defaults and input 2 is never read; otherwise an integer or GH_Node
                    // gives an id, a point gives start, and anything else ends the solve.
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
                    // When an end is given only by ID, pMid stays at the origin for orientation
                    // purposes, as allocateBeam then measures the orientation point from there.
                    Point3d pMid = new Point3d();
                    if (curve == null)
                    {
                        if (DA.GetData(2, ref node2))
                        {
                            if (node2 is GH_Integer)
                                node2ID = (node2 as GH_Integer).Value;
                            else if (node2 is GH_Node)
                                node2ID = (node2 as GH_Node).Value.ID;
                            else if (GH_Convert.ToPoint3d(node2, ref node1, GH_Conversion.Both))
                                end = node1;
                            else
                                return;
                            // Worked example: start (0,0,0) and end (4,2,6) give pMid (2,1,3).
                            if (start.IsValid && end.IsValid)
                                pMid = new Point3d((start.X + end.X) / 2, (start.Y + end.Y) / 2, (start.Z + end.Z) / 2);
                        }
                        else
                            return;
                    }
                    else
                    {
                        // The middle is taken at the middle of the curve's parameter domain, which
                        // need not be halfway along its length.
                        Point3d pm = curve.PointAt(curve.Domain.Mid);
                        pMid = new Point3d(pm.X, pm.Y, pm.Z);
                    }

                    if (DA.GetData(3, ref orientationPointData))
                    {
                        Brep brepX = null;
                        Surface surfaceX = null;
                        // A surface is converted into a brep so that both take the normal path
                        // below.
                        if (!GH_Convert.ToBrep(orientationPointData, ref brepX, GH_Conversion.Both))
                            if (GH_Convert.ToSurface(orientationPointData, ref surfaceX, GH_Conversion.Both))
                                brepX = surfaceX.ToBrep();
                        // The search starts from elementMiddle for two ends and from pMid for a
                        // curve; a maximum distance of 0 puts no limit on it. On failure an error
                        // is shown, but pX stays unset and the element is still allocated.
                        if (brepX != null)
                        {
                            Point3d ptX;
                            ComponentIndex ci;
                            double s, t;
                            Vector3d normal;
                            // The orientation point lies one scale length from pMid along the
                            // surface normal nearest to the element's middle.
                            if (brepX.ClosestPoint(curve == null ? elementMiddle(node1ID, start, node2ID, end) : pMid, out ptX, out ci, out s, out t, 0, out normal))
                                pX = pMid + normal * GGRhino.GGRhino.mScaleToCAD;
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unable to detect orientation point!");
                        }
                        else
                        {                            
                            // A GH_Node gives the orientation as a node id and leaves pX unset.
                            if (orientationPointData is GH_Node)
                                orientationNodeId = ((GH_Node)orientationPointData).Value.ID;
                            else
                            {
                                Vector3d v = Vector3d.XAxis;
                                // Unitizing puts the orientation point exactly mScaleToCAD from
                                // pMid, e.g. (0,0,5) becomes (0,0,1) and pX = pMid +
                                // (0,0,mScaleToCAD); an invalid vector leaves pX unset.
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
                    ang = 0;
                    DA.GetData(4, ref ang);
                    GH_BeamAtts atts = new GH_BeamAtts();
                    DA.GetData(5, ref atts);
                    // Every solve writes a new id from getGuid into the attributes, replacing
                    // whatever mGlobalID they held.
                    atts.Value.mGlobalID = getGuid();
                    GH_Beam beamX = new GH_Beam(pelnoVan.allocateBeam(atts.Value, propIndex, node1ID, node2ID, start, end, curve, orientationNodeId, pX, ang));
                    // Only a valid element is output and recorded for ClearData to release.
                    if (beamX.IsValid)
                    {
                        DA.SetData(0, beamX);
                        mExistData.Add(beamX.Value.ID);
                    }
                }
            }
        }
        /// <summary>
        /// Saved definitions refer to the component by this guid, so changing it stops them from
        /// finding it.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{12dcc229-7656-49dc-b878-6572154d568a}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ggGH.mAddBeam; }
        }
    }
}
