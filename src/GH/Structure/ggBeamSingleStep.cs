/*
 * Grasshopper components, all hidden from the toolbar, for creating and decomposing structural
 * beams. The create component registers its inputs and releases the model elements it allocated
 * when its data is cleared. The two decompose components read a GH_Beam and publish its property
 * id, axis curve and end nodes. One of them also publishes an orientation plane built from the
 * beam axis, plus the name and GUID. The other publishes only the raw Z axis of the beam's
 * orientation plane.
 */
using System;

using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Collections;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    public class ggCreateBeamSS3_OBSOLETE : ggGHCompStructureElement
    {
        /// <summary>
        /// Name, nickname and description are built from ggGH.mPref and fixed text; the category
        /// comes from the ggGHCompStructureElement base.
        /// </summary>
        public ggCreateBeamSS3_OBSOLETE() : base(ggGH.mPref + "CreateBeam", "ggBeam", "Create Structural Beam")
        {
        }

        /// <summary>
        /// The hidden flag keeps the component out of the toolbar, so only files that already
        /// contain it can use it.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.octonary | GH_Exposure.hidden; } }
        /// <summary>
        /// Each id in mExistData is a model element allocated by an earlier solution; releasing
        /// them before the list is cleared stops elements from piling up across re-solves. The list
        /// must be released before Clear, or the ids are lost.
        /// </summary>
        public override void ClearData()
        {
            foreach (int id in mExistData)
                pelnoVan.releaseElement(id);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
			pManager.AddIntegerParameter("Prop", "P", "Model id of Section Property", GH_ParamAccess.item);
			pManager.AddGenericParameter("Node/CL", "NCL", "First Node or Curve CL", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
			pManager.AddGenericParameter("Orient Node", "O", "Orientation Node or Surface Normal", GH_ParamAccess.item);
			pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item);
            // Optional flags are set by index after registration, so they depend on the order of
            // the Add calls above: 0 is Prop and 1 is Node/CL, which stay required; 2 is Node 2, 3
            // is Orient Node and 4 is Angle.
            pManager[3].Optional = true;
            pManager[4].Optional = true;
            pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Beam", "B", "Structural Model Beam", GH_ParamAccess.item);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{f41f63a7-f4ce-4f58-828c-f05aa71cd694}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ggGH.mAddBeam; }
        }
    }
    public class ggDecomposeBeamSS4_OBSOLETE : ggGHCompStructureElement, ggGHDecomposeComponent
    {
        public ggDecomposeBeamSS4_OBSOLETE() : base(ggGH.mPref + "Decompose" + ggGH.mLabelBeam, "gg" + ggGH.mLabelBeam, "Decompose Structural " + ggGH.mLabelBeam + "Part")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGeometryParameter(ggCreateFrame.mLabel + " Element", "F", "Structural Model" + ggCreateFrame.mLabel + "Element", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Prop", "P", "Model id of " + ggGH.mLabelBeam + " Property", GH_ParamAccess.item);
			pManager.AddCurveParameter("Axis", "A", "Axis Curve", GH_ParamAccess.item);
			pManager.AddIntegerParameter("Node A", "A", "First Node", GH_ParamAccess.item);
			pManager.AddIntegerParameter("Node B", "B", "Second Node", GH_ParamAccess.item);
			pManager.AddPlaneParameter("Orientation", "O", "Orientation Vector", GH_ParamAccess.item);
			pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
			pManager.AddTextParameter("ID", "I", "Unique Identifier", GH_ParamAccess.item);
        }
        /// <summary>
        /// Outputs are written only when a beam arrives on input 0; with no input, every output
        /// stays empty.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Beam gb = null;
            if (DA.GetData(0, ref gb))
            {
                IStructBeam ib = gb.Value;
                DA.SetData(0, new GH_Integer(ib.PropID));
				DA.SetData(1, new GH_Curve(ib.Curve));
                DA.SetData(2, new GH_Integer(ib.NodeA));
				DA.SetData(3, new GH_Integer(ib.NodeB));
				
				// The output frame starts at the curve's start point and uses the tangent there,
				// so for a curved axis it describes only the start of the beam.
				Plane plnOrient = ib.OrientationPlane();
				Curve crv = ib.Curve;

				Vector3d vOrient = plnOrient.ZAxis;
				Vector3d vAxis = crv.TangentAtStart;
				vOrient.Unitize();
				vAxis.Unitize();
				// v3 is perpendicular to both the axis and the orientation vector. With axis
				// (1,0,0) and orientation (0,0,1), v3 is (0,1,0), which gives a plane with X along
				// the beam, Y = (0,1,0) and Z = (0,0,1). If the orientation is parallel to the
				// axis, v3 is the zero vector.
				Vector3d v3 = Vector3d.CrossProduct(vOrient, vAxis);
				// The plane's X axis is the beam axis and its Y axis is v3. Its Z axis is
				// therefore the orientation direction with any component along the beam removed.
				DA.SetData(4, new Plane(crv.PointAtStart, vAxis, v3));
				DA.SetData(5, ib.Name);
				DA.SetData(6, ib.Guid.ToString());
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{2B40B1C2-DE1E-442E-8184-D54789A01D78}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ggGH.mAddBeam; }
        }
    }
    public class ggDecomposeBeamSS_OBSOLETE : ggGHCompStructureElement, ggGHDecomposeComponent
    {
        public ggDecomposeBeamSS_OBSOLETE() : base(ggGH.mPref + "Decompose" + ggGH.mLabelBeam, "gg" + ggGH.mLabelBeam, "Decompose Structural " + ggGH.mLabelBeam + "Part")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Beam", "B", "Structural Model Beam", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Prop", "P", "Model id of Section Property", GH_ParamAccess.item);
			pManager.AddCurveParameter("Axis", "A", "Axis Curve", GH_ParamAccess.item);
			pManager.AddIntegerParameter("Node A", "A", "First Node", GH_ParamAccess.item);
			pManager.AddIntegerParameter("Node B", "B", "Second Node", GH_ParamAccess.item);
			pManager.AddVectorParameter("Orientation", "O", "Orientation Vector", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Beam gb = null;
            if (DA.GetData(0, ref gb))
            {
                IStructBeam ib = gb.Value;
                DA.SetData(0, new GH_Integer(ib.PropID));
                DA.SetData(1, new GH_Curve(ib.Curve));
                DA.SetData(2, new GH_Integer(ib.NodeA));
                DA.SetData(3, new GH_Integer(ib.NodeB));
                // This variant outputs the orientation plane's Z axis unchanged, with no
                // projection against the beam axis, unlike the decompose component above.
                DA.SetData(4, new GH_Vector(ib.OrientationPlane().ZAxis));
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{025cd88b-fb4e-466c-b944-fe2ca658d50f}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ggGH.mAddBeam; }
        }
    }
}
