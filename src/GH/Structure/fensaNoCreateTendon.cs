/*
 * Creates a SAP tendon element from a section property and either a centerline curve or two nodes,
 * plus an optional orientation, angle, layout points and attributes, and outputs it as a GH_Beam.
 * SolveInstance resolves each end input to a node id or a point and derives a base point on the
 * element. It then turns the orientation input into an id or into a target point offset from that
 * base point, and passes all of it to pelnoVan.allocateTendon. The id of each valid element is
 * kept in mExistData, and ClearData releases those ids through pelnoVan.releaseElement.
 */
using System;
using System.Collections.Generic;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.GUI.Gradient;
using Rhino;
using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
	/// <summary>
	/// Component to create a structural element for SAP
	/// </summary>
	public class fensaNoCreateTendon : ggGHCompStructureElement
    {
        public fensaNoCreateTendon() : base(ggGH.mPref + "CreateTendon", "ggFE", "Create Structural Tendon Element") { }
        public override Grasshopper.Kernel.GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        /// <summary>
        /// SolveInstance reads these indices: 0 property, 1 first node or curve, 2 second node, 3
        /// orientation, 4 angle, 5 layout points as a list, 6 attributes. Only the first two are
        /// required.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Tendon Prop", "P", "Tendon property assign to Tendon. Also possible to provide stuctural Model ID's of Tendon Section Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node/CL", "NCL", "First Node or Curve CL", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Orientation", "O", "Orientation Vector or Surface Normal", GH_ParamAccess.item);
            pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Layout Pts", "O", "List of Points which layout the Tendon Profile. Points should be in order", GH_ParamAccess.list);
            pManager.AddGenericParameter("Tendon Atts", "A", "Attributes of Frame", GH_ParamAccess.item);

            pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Tendon Element", "E", "Tendon Element", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double angle = 0;

            IGH_Goo ghGoo_Node1 = null, ghGoo_Node2 = null, ghGoo_Orientation = null; //Intermediate used to convert independent of what is passed to solveinstance    
            Point3d pt1 = Point3d.Unset, pt2 = Point3d.Unset, pt3 = Point3d.Unset;
            // Each id starts at its own negative value and is overwritten only when the matching
            // input gives an integer or node; the points stay Unset unless an input converts to a
            // point.
            int id1 = -1, id2 = -2, id3 = -3;
            Curve cl = null;

            //First Check
            GH_StructPropSecTendon secDiaphragm = null;
            // Without a tendon property nothing is created; its Value.ID is later passed to
            // allocateTendon.
            if (!DA.GetData(0, ref secDiaphragm)) return;
            Point3d temp = default(Point3d);
            if (!DA.GetData(1, ref ghGoo_Node1)) return;
            // A curve takes priority, and when one converts, id1 and pt1 keep their initial
            // values. Otherwise an integer, a GH_Node and a point are tried in that order, and
            // anything else ends the solve.
            if (!GH_Convert.ToCurve(ghGoo_Node1, ref cl, GH_Conversion.Both))
            {
                if (ghGoo_Node1 is GH_Integer)
                    id1 = ((GH_Integer)ghGoo_Node1).Value;
                else if (ghGoo_Node1 is GH_Node)
                    id1 = ((GH_Node)ghGoo_Node1).Value.ID;
                else if (GH_Convert.ToPoint3d(ghGoo_Node1, ref temp, GH_Conversion.Both))
                    pt1 = temp;
                else
                    return;
            }

            //Second Check
            Point3d basePt = default(Point3d);
            // The second node is read only when no curve was given and is resolved the same way as
            // the first; without it the solve ends.
            if (cl == null)
            {
                //Second Node Check
                if (DA.GetData(2, ref ghGoo_Node2))
                {
                    if (ghGoo_Node2 is GH_Integer)
                        id2 = ((GH_Integer)ghGoo_Node2).Value;
                    else if (ghGoo_Node2 is GH_Node)
                        id2 = ((GH_Node)ghGoo_Node2).Value.ID;
                    else if (GH_Convert.ToPoint3d(ghGoo_Node2, ref temp, GH_Conversion.Both))
                        pt2 = temp;
                    else
                        return;

                    // The base point is the midpoint only when both ends are points, e.g. (0,0,0)
                    // and (4,2,0) give (2,1,0). If either end is an id, basePt stays
                    // default(Point3d), the origin.
                    if (pt1.IsValid && pt2.IsValid)
                        basePt = new Point3d((pt1.X + pt2.X) / 2, (pt1.Y + pt2.Y) / 2, (pt1.Z + pt2.Z) / 2);
                }
                else
                    return;
            }
            else
            {
                // For a curve the base point sits at the middle of its parameter domain, which
                // need not be the middle of its length.
                Point3d mid = cl.PointAt(cl.Domain.Mid);

                basePt = new Point3d(mid.X, mid.Y, mid.Z);
            }

            //Third Check
            if (DA.GetData(3, ref ghGoo_Orientation))
            {                
                //Check if we are provided surface or integer value
                Brep breptmp = null;
                Surface surftmp = null;
                // A Brep is tried first, then a Surface turned into a Brep, so either one leads to
                // the surface-normal branch.
                if (!GH_Convert.ToBrep(ghGoo_Orientation, ref breptmp, GH_Conversion.Both))
                    if (GH_Convert.ToSurface(ghGoo_Orientation, ref surftmp, GH_Conversion.Both))
                        breptmp = surftmp.ToBrep();

                //Only allocate the orient vector if the user provines us with surface or brep.
                if (breptmp != null)
                {
                    //Get Closest Point Related to Brep
                    Point3d pt;
                    ComponentIndex ci;
                    double s, t;
                    Vector3d normal;

                    // The orientation point is the base point moved along the normal at the
                    // closest surface point, scaled by GGRhino.mScaleToCAD. If no closest point is
                    // found, a warning is added and pt3 stays Unset.
                    if (breptmp.ClosestPoint(basePt, out pt, out ci, out s, out t, 0, out normal))
                        pt3 = basePt + (normal * GGRhino.GGRhino.mScaleToCAD);
                    else
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Unable to detect orientation point!");

                }
                //Else we should be dealing with int, vector. or point3d
                else
                {
                    // A structural node gives an orientation id rather than a point.
                    if (ghGoo_Orientation is IStructNode)
                        id3 = ((IStructNode)ghGoo_Orientation).ID;
                    else
                    {
                        Vector3d tempvec = Vector3d.XAxis;
                        if (GH_Convert.ToVector3d(ghGoo_Orientation, ref tempvec, GH_Conversion.Both))
                        {
                            // An invalid vector is ignored, leaving pt3 Unset.
                            if (tempvec.IsValid)
                            {
                                tempvec.Unitize(); //We need to unitize so we can scale according to ScaleToCAD/Export file
                                // A vector (0,0,5) becomes (0,0,1), so with base point (2,1,0) the
                                // orientation point is (2,1,mScaleToCAD).
                                pt3 = basePt + (tempvec * GGRhino.GGRhino.mScaleToCAD);
                            }
                        }
                        else
                        {
                            // Primary and secondary point conversions are tried before the integer
                            // conversion, and the solve stops only when none of the three
                            // succeeds.
                            if (!GH_Convert.ToPoint3d_Primary(ghGoo_Orientation, ref temp) &&
                            !GH_Convert.ToPoint3d_Secondary(ghGoo_Orientation, ref temp) &&
                            !GH_Convert.ToInt32(ghGoo_Orientation, out id3, GH_Conversion.Both))
                                return;
                            else
                                pt3 = temp;

                        }
                    }
                }                          
            }

            DA.GetData(4, ref angle);            

            List<GH_TendonLayoutPoint> pts = new List<GH_TendonLayoutPoint>();
            List<SAPTendonLayoutPoint> sappts = null;

            // When GetDataList returns false, sappts stays null and null is passed on. Otherwise
            // each wrapper is unwrapped into its SAPTendonLayoutPoint in input order.
            if (DA.GetDataList(5, pts))
                sappts = pts.ConvertAll(x => x.Value);
            

            // Starting from a new wrapper lets an empty attributes input fall back to that
            // wrapper's Value.
            GH_TendonAtts memberAtts = new GH_TendonAtts();
            DA.GetData(6, ref memberAtts);

            // The global id is assigned to this new SAPTendonAtts, not to the object held by the
            // input wrapper.
            SAPTendonAtts atts = new SAPTendonAtts(memberAtts.Value);
            atts.mGlobalID = getGuid();
            GH_Beam fe = new GH_Beam(pelnoVan.allocateTendon(sappts, atts, secDiaphragm.Value.ID, id1, id2, pt1, pt2, cl, id3, pt3, angle)); 
            // Only a valid element is output and has its id recorded for release in ClearData.
            if (fe.IsValid)
            {
                DA.SetData(0, fe);
                mExistData.Add(fe.Value.ID);
            }
        }
        public override void ClearData()
        {
            // Each recorded id is released before base.ClearData runs, and the list is then
            // emptied so the same id is not released again.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseElement(mExistData[i]);
            mExistData.Clear();

            base.ClearData();
        }

        public override Guid ComponentGuid { get { return new Guid("{36B08CA1-F96A-4CE1-864E-4811B15F0D5C}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mAddBeam; } }
    }
}
