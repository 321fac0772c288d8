/*
 * Allocates one structural frame element per solution from a property ID and either a centreline
 * curve or two end nodes, and outputs it as a GH_Beam. SolveInstance reads the inputs in order. It
 * resolves the ends to a curve, node IDs or points, and the orientation to a node ID, an integer,
 * or a point derived from a surface normal, vector or point. It then passes everything to
 * pelnoVan.allocateBeam. The ID of each element it outputs is recorded in mExistData, and
 * ClearData releases those IDs through pelnoVan, so allocation and release stay paired across
 * solutions.
 */
using System;
using System.Drawing;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;

using SAP = ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    public class ggCreateFrameSS_OBSOLETE : ggGHCompStructureElement
    {
        public ggCreateFrameSS_OBSOLETE()
          : base($"{ggGH.mPref}CreateFrame", "ggFE", "Create Structural Frame Element")
        { }
        
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while saved definitions that
        /// already contain it still load.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Frame Prop", "P", "Frame Property or Frame auto-selection set to assign to Frame Element. Also possible to provide stuctural Model ID's of Frame Section Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node/CL", "NCL", "First Node or Curve CL", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Orientation", "O", "Orientation Vector or Surface Normal", GH_ParamAccess.item);
            pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item, 0);
            string[] cardinals = Enum.GetNames(typeof(SAP.SAPSect.Cardinal));
            // The default cardinal value is 9, and the description lists the names of
            // SAP.SAPSect.Cardinal; setIntParameterWithEnum addresses this input by index 5, so
            // that index must follow any reordering of inputs.
            pManager.AddIntegerParameter("Cardinal", "C", $"Cardinal Point {ggGHBasic.summarizeEnum(cardinals)}", GH_ParamAccess.item, 9);
            ggGHBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, cardinals);
            pManager.AddTextParameter("Name", "N", $"Optional {ggGH.mLabelBeam} Name", GH_ParamAccess.item);
            pManager.AddGenericParameter($"{mLabel} Atts", "A", $"Attributes of {mLabel}", GH_ParamAccess.item);
            // Node 2, Orientation, Angle, Name and Atts are optional; Frame Prop, Node/CL and
            // Cardinal are required, and Grasshopper skips solving when a required input has no
            // data.
            pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[6].Optional = pManager[7].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Frame Element", "E", "Structural Frame Element", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double rollAngle = 0;
            IGH_Goo iNode1 = null, iNode2 = null, iOrient = null;
            Point3d ptNode1 = Point3d.Unset, ptNode2 = Point3d.Unset, ptOrient = Point3d.Unset;
            // Distinct negative values stand for end nodes and an orientation node that were not
            // given; they reach allocateBeam unchanged when the input arrives in another form.
            int n1 = -1, n2 = -2, nOrient = -3;
            Curve crv = null;
            int iProp = 0;
            // Without a property nothing is allocated and the output stays empty.
            if (!DA.GetData(0, ref iProp))
                return;
            GH_BeamAtts atts = new GH_BeamAtts();
            // When the attributes input is empty, the default GH_BeamAtts just constructed is used
            // to build the element attributes.
            DA.GetData(7, ref atts);
            StructElem.StructCurveElemAtts beam = new StructElem.StructCurveElemAtts(atts.Value);
            Point3d pt = new Point3d();
            if (DA.GetData(1, ref iNode1))
            {
                // A curve is tried first, so any input Grasshopper can convert to a curve becomes
                // the centreline and Node 2 is ignored; otherwise the input is read as an integer
                // node ID, a GH_Node or a point, and anything else ends the solution without
                // output.
                if (!GH_Convert.ToCurve(iNode1, ref crv, GH_Conversion.Both))
                {
                    if (iNode1 is GH_Integer)
                        n1 = (iNode1 as GH_Integer).Value;
                    else if (iNode1 is GH_Node)
                        n1 = (iNode1 as GH_Node).Value.ID;
                    else if (GH_Convert.ToPoint3d(iNode1, ref pt, GH_Conversion.Both))
                        ptNode1 = pt;
                    else return;
                }
                Point3d ptCL = new Point3d();
                // Without a centreline, Node 2 is required, and missing or unreadable data returns
                // without output.
                if (crv == null)
                {
                    if (DA.GetData(2, ref iNode2))
                    {
                        if (iNode2 is GH_Integer)
                            n2 = (iNode2 as GH_Integer).Value;
                        else if (iNode2 is GH_Node)
                            n2 = (iNode2 as GH_Node).Value.ID;
                        else if (GH_Convert.ToPoint3d(iNode2, ref pt, GH_Conversion.Both))
                            ptNode2 = pt;
                        else return;
                        // The reference point is only set when both ends are points; with node IDs
                        // it stays at the origin, from which allocateBeam then measures the
                        // orientation point.
                        if (ptNode1.IsValid && ptNode2.IsValid)
                            ptCL = new Point3d((ptNode1.X + ptNode2.X) / 2, (ptNode1.Y + ptNode2.Y) / 2, (ptNode1.Z + ptNode2.Z) / 2);
                    }
                    else
                        return;
                }
                else
                {
                    // The reference point is the curve at the middle of its parameter domain, for
                    // example parameter 5 on a domain of 0 to 10, which need not be halfway along
                    // its length.
                    Point3d ptMid = crv.PointAt(crv.Domain.Mid);
                    ptCL = new Point3d(ptMid.X, ptMid.Y, ptMid.Z);
                }
                if (DA.GetData(3, ref iOrient))
                {
                    Brep brep = null;
                    Surface surface = null;
                    // A surface that did not convert to a Brep is turned into one, so a single
                    // ClosestPoint call serves both kinds of input.
                    if (!GH_Convert.ToBrep(iOrient, ref brep, GH_Conversion.Both) && GH_Convert.ToSurface(iOrient, ref surface, GH_Conversion.Both))
                        brep = surface.ToBrep();
                    if (brep != null)
                    {
                        // A maximum distance of 0 means no distance limit; the surface normal at
                        // the point closest to the element's middle, scaled by mScaleToCAD, sets
                        // an orientation point off the reference point.
                        if (brep.ClosestPoint(crv == null ? elementMiddle(n1, ptNode1, n2, ptNode2) : ptCL, out Point3d closestPoint, out ComponentIndex ci, out double s, out double t, 0, out Vector3d normal))
                            ptOrient = ptCL + normal * GGRhino.GGRhino.mScaleToCAD;
                        else
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Unable to detect orientation point!");
                    }
                    else
                    {
                        // A GH_Node gives the orientation node ID; otherwise a vector is tried,
                        // then a point, then an integer node ID.
                        GH_Node nodeOrient = iOrient as GH_Node;
                        if (nodeOrient != null)
                            nOrient = nodeOrient.Value.ID;
                        else
                        {
                            Vector3d dir = Vector3d.XAxis;
                            if (GH_Convert.ToVector3d(iOrient, ref dir, GH_Conversion.Both))
                            {
                                // The vector is unitized so the offset has length mScaleToCAD: for
                                // example, (0,0,5) becomes (0,0,1) and the orientation point sits
                                // mScaleToCAD above ptCL, while an invalid vector leaves ptOrient
                                // unset.
                                if (dir.IsValid)
                                {
                                    dir.Unitize();
                                    ptOrient = ptCL + dir * GGRhino.GGRhino.mScaleToCAD;
                                }
                            }
                            else
                            {
                                // If neither point conversion nor the integer conversion succeeds,
                                // the solution ends without output.
                                if (!GH_Convert.ToPoint3d_Primary(iOrient, ref pt) && !GH_Convert.ToPoint3d_Secondary(iOrient, ref pt) && !GH_Convert.ToInt32(iOrient, out nOrient, GH_Conversion.Both))
                                    return;
                                ptOrient = pt;
                            }
                        }
                    }
                }
                DA.GetData(4, ref rollAngle);

                // Cardinal stays NA when the input supplies no value.
                SAP.SAPSect.Cardinal card = SAP.SAPSect.Cardinal.NA;
                int i = 9;
                if (DA.GetData(5, ref i))
                {
                    try { card = (SAP.SAPSect.Cardinal)i; }
                    catch (Exception) { }
                }
                beam.mCardinal = card;
                string name = "";
                if (DA.GetData(6, ref name))
                    beam.Name = name;
                // Every solution gives the element a new global ID from getGuid.
                beam.mGlobalID = getGuid();
                try
                {
                    // The ends, curve and orientation forms all go to allocateBeam together, with
                    // unused ones left at their sentinel or Unset values; an exception becomes an
                    // error message on the component.
                    GH_Beam ehBeam = new GH_Beam(pelnoVan.allocateBeam(beam, iProp, n1, n2, ptNode1, ptNode2, crv, nOrient, ptOrient, rollAngle));
                    if (ehBeam.IsValid)
                    {
                        DA.SetData(0, ehBeam);
                        // Only a valid element is output and recorded, so ClearData releases just
                        // the IDs that were kept.
                        mExistData.Add(ehBeam.Value.ID);
                    }
                }
                catch (Exception e)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.Message);
                }
            }
        }
        /// <summary>
        /// Releases each recorded element through pelnoVan before the base clears the outputs, then
        /// empties the list so that no ID is released twice.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseElement(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }

        public override Guid ComponentGuid => new Guid("{C12743A7-1B09-47D5-8183-DB6A8593D6CF}");

        protected override Bitmap Icon => ggGH.mAddBeam;
        /// <summary>
        /// Label used in the name and description of the Atts input.
        /// </summary>
        internal static string mLabel = "Frame";
    }
}
