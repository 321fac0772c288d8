/*
 * Grasshopper components that unpack structural data into separate outputs without changing it.
 * ggDecomposeFrame reads a GH_Beam as a SAP.SAPFrame and outputs its section, axis curve, end
 * nodes, an orientation plane, name, GUID, area-load transfer flag and auto-mesh settings. The two
 * hidden variants read the beam through IStructBeam and look up its end nodes by ID with
 * pelnoVan.RetrieveNode. They differ only in giving the property as the AnalysisSection or as an
 * integer PropID. ggDecomposeFrameRelease splits a frame release into six boolean flags. The three
 * frame components build the orientation plane the same way, from the start tangent and the Z axis
 * of OrientationPlane.
 */
using System;
using System.Drawing;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Rhino.Display;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;

using SAP = ZenviNia.Structure.SAP;
using Elements = ZenviNia.Structure.Elements;
namespace ZenviNia.GH.Structure
{
    public class ggDecomposeFrame : ggGHCompStructureElement, ggGHDecomposeComponent
    {
        public ggDecomposeFrame()
          : base($"{ggGH.mPref}Deconstruct Frame", "ggDF", "Deconstruct Frame Element")
        {}
        /// <summary>
        /// Tertiary exposure places the component in the third section of its toolbar panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGeometryParameter("Frame Element", "F", "Structural Frame Element", GH_ParamAccess.item);
        }
        
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Prop", "P", $"Model id of {ggGH.mLabelBeam} Property", GH_ParamAccess.item);
            pManager.AddCurveParameter("Axis", "A", "Axis Curve", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node A", "A", "First Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node B", "B", "Second Node", GH_ParamAccess.item);
            pManager.AddPlaneParameter("Orientation", "O", "Orientation Vector", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddTextParameter("ID", "I", "Unique Identifier", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Transfer", "T", "Transfer Area Loads", GH_ParamAccess.item);
            pManager.AddGenericParameter("AutoMesh", "M", "Auto Mesh", GH_ParamAccess.item);
        }
        
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Beam ehMbr = null;
            if (DA.GetData(0, ref ehMbr))
            {
                // Reading the value as SAP.SAPFrame gives access to PointA, PointB,
                // mTransferAreaLoads and mAutoMesh, which the IStructBeam-based components do not
                // output.
                SAP.SAPFrame frame = ehMbr.Value as SAP.SAPFrame;
                DA.SetData(0, frame.AnalysisSection);
                // The local curve supplies the start tangent and start point for the plane; output
                // 1 wraps the same frame curve.
                Curve crv = frame.Curve;
                DA.SetData(1, new GH_Curve(frame.Curve));
                DA.SetData(2, new GH_Node(frame.PointA()));
                DA.SetData(3, new GH_Node(frame.PointB()));
                // Both vectors are unitized before the cross product so localY depends only on
                // their directions: for example, a Z axis of (0,0,1) and a tangent of (1,0,0) give
                // localY = (0,1,0).
                Vector3d plane = frame.OrientationPlane().ZAxis, tanStart = crv.TangentAtStart;
                plane.Unitize();
                tanStart.Unitize();
                Vector3d localY = Vector3d.CrossProduct(plane, tanStart);
                // The plane's X axis runs along the start tangent, so its normal becomes the part
                // of the orientation Z axis perpendicular to the tangent; a Z axis parallel to the
                // tangent gives a zero cross product and no valid plane.
                DA.SetData(4, new Plane(crv.PointAtStart, tanStart, localY));
                DA.SetData(5, frame.Name);
                DA.SetData(6, frame.Guid.ToString());
                DA.SetData(7, frame.mTransferAreaLoads);
                // The auto-mesh output is left empty when the frame has no auto-mesh settings.
                if (frame.mAutoMesh != null)
                    DA.SetData(8, new GH_AutoMesh(frame.mAutoMesh));
            }
        }

        /// <summary>
        /// The fixed GUID identifies the component in saved definitions, so changing it stops
        /// existing files from finding the component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("40aed7fb-e0b0-4978-8faf-e7af3b9f8512");

        protected override Bitmap Icon => ggGH.mAddBeam;
    }

    public class ggDecomposeFrame_OBSOLETE : ggGHCompStructureElement, ggGHDecomposeComponent
    {
        public ggDecomposeFrame_OBSOLETE()
          : base($"{ggGH.mPref}Decompose Frame", "ggF", "Decompose Frame Element")
        { }

        /// <summary>
        /// Hidden exposure keeps the component off the toolbar while definitions that contain it
        /// still load.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGeometryParameter("Frame Element", "F", "Structural Frame Element", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Prop", "P", $"Model id of {ggGH.mLabelBeam} Property", GH_ParamAccess.item);
            pManager.AddCurveParameter("Axis", "A", "Axis Curve", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node A", "A", "First Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node B", "B", "Second Node", GH_ParamAccess.item);
            pManager.AddPlaneParameter("Orientation", "O", "Orientation Vector", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddTextParameter("ID", "I", "Unique Identifier", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Beam ehMbr = null;
            if (!DA.GetData(0, ref ehMbr))
                return;
            // Unlike ggDecomposeFrame, this reads the beam through IStructBeam and fetches its end
            // nodes from pelnoVan by their NodeA and NodeB IDs.
            IStructBeam beam = ehMbr.Value;
            DA.SetData(0, beam.AnalysisSection);
            Curve axis = beam.Curve;
            DA.SetData(1, new GH_Curve(beam.Curve));
            DA.SetData(2, new GH_Node(pelnoVan.RetrieveNode(beam.NodeA)));
            DA.SetData(3, new GH_Node(pelnoVan.RetrieveNode(beam.NodeB)));
            // The orientation plane is built as in ggDecomposeFrame: X along the unitized start
            // tangent, and Y as the cross product of the orientation Z axis with that tangent.
            Vector3d normal = beam.OrientationPlane().ZAxis, startTangent = axis.TangentAtStart;
            normal.Unitize();
            startTangent.Unitize();
            Vector3d yAxis = Vector3d.CrossProduct(normal, startTangent);
            DA.SetData(4, new Plane(axis.PointAtStart, startTangent, yAxis));
            DA.SetData(5, beam.Name);
            DA.SetData(6, beam.Guid.ToString());
        }

        public override Guid ComponentGuid => new Guid("82d395c2-05b3-4c27-8446-1999e1050fe3");
        protected override Bitmap Icon => ggGH.mAddBeam;
    }

    public class ggDecomposeFrameRelease : ggGHCompStructureElement, ggGHDecomposeComponent
    {
        public ggDecomposeFrameRelease()
          : base($"{ggGH.mPref}Decompose Frame Release", "ggFR", "Decompose Frame Release")
        {}
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Release", "R", "Frame Release", GH_ParamAccess.item);
        }
        
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddBooleanParameter("x", "x", "x release", GH_ParamAccess.item);
            pManager.AddBooleanParameter("y", "y", "y release", GH_ParamAccess.item);
            pManager.AddBooleanParameter("z", "z", "z release", GH_ParamAccess.item);
            pManager.AddBooleanParameter("xx", "xx", "xx release", GH_ParamAccess.item);
            pManager.AddBooleanParameter("yy", "yy", "yy release", GH_ParamAccess.item);
            pManager.AddBooleanParameter("zz", "zz", "zz release", GH_ParamAccess.item);
        }
        
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ElemRelease release = null;
            // All six outputs stay empty when no release arrives; the flags are copied in the
            // order x, y, z, xx, yy, zz to outputs 0 to 5.
            if (DA.GetData(0, ref release))
            {
                Elements.StructElementRelease ev = release.Value;
                DA.SetData(0, ev.x);
                DA.SetData(1, ev.y);
                DA.SetData(2, ev.z);
                DA.SetData(3, ev.xx);
                DA.SetData(4, ev.yy);
                DA.SetData(5, ev.zz);
            }
        }

        public override Guid ComponentGuid => new Guid("88d95135-0dcd-4e86-936d-85f68880421e");
        protected override Bitmap Icon => ggGH.mAddBeam;
    }

    public class ggDecomposeFrameSS_OBSOLETE : ggGHCompStructureElement, ggGHDecomposeComponent
    {
        public ggDecomposeFrameSS_OBSOLETE()
          : base($"{ggGH.mPref}Decompose Frame", "ggF", "Decompose Frame Element")
        { }

        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The input name and description reuse ggCreateFrame.mLabel.
            pManager.AddGeometryParameter($"{ggCreateFrame.mLabel} Element", "F", $"Structural Model{ggCreateFrame.mLabel}Element", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // The property is output as the integer PropID, not as the AnalysisSection text that
            // the other frame components give.
            pManager.AddIntegerParameter("Prop", "P", $"Model id of {ggGH.mLabelBeam} Property", GH_ParamAccess.item);
            pManager.AddCurveParameter("Axis", "A", "Axis Curve", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node A", "A", "First Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node B", "B", "Second Node", GH_ParamAccess.item);
            pManager.AddPlaneParameter("Orientation", "O", "Orientation Vector", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddTextParameter("ID", "I", "Unique Identifier", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Beam ehMbr = null;
            if (DA.GetData(0, ref ehMbr))
            {
                IStructBeam beam = ehMbr.Value;
                DA.SetData(0, new GH_Integer(beam.PropID));
                Curve crv = beam.Curve;
                DA.SetData(1, new GH_Curve(beam.Curve));
                // End nodes are looked up in pelnoVan by the beam's NodeA and NodeB IDs.
                DA.SetData(2, new GH_Node(pelnoVan.RetrieveNode(beam.NodeA)));
                DA.SetData(3, new GH_Node(pelnoVan.RetrieveNode(beam.NodeB)));
                Vector3d zAxis = beam.OrientationPlane().ZAxis, tanStart = crv.TangentAtStart;
                zAxis.Unitize();
                tanStart.Unitize();
                // Same plane construction as the other frame components: the cross product of the
                // unitized Z axis and start tangent gives the plane's Y direction.
                Vector3d localY = Vector3d.CrossProduct(zAxis, tanStart);
                DA.SetData(4, new Plane(crv.PointAtStart, tanStart, localY));
                DA.SetData(5, beam.Name);
                DA.SetData(6, beam.Guid.ToString());
            }
        }

        public override Guid ComponentGuid => new Guid("{36DB4816-B08B-4AC1-AF98-F1A28CB7EBC4}");
        protected override Bitmap Icon => ggGH.mAddBeam;
    }
}
