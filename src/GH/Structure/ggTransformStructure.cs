/*
 * A Grasshopper component that applies a transform to a structural beam or node through pelnoVan
 * and outputs the transformed copy. The geometric tolerance is the active Rhino document's
 * absolute tolerance scaled by GGRhino.mScaleFromCAD, or 0.0001 when no document is open. Beam
 * results are tracked in mExistElements and released by ClearData. Node results are recorded in
 * the inherited mExistData.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.GGRhino;
using Rhino.Geometry;
using Rhino;

namespace ZenviNia.GH.Structure
{
    public class ggTransformStructure : ggGHCompStructureElement
    {
        /// <summary>
        /// Holds the ids of beams created by TransformBeam so that ClearData can release them with
        /// releaseElement.
        /// </summary>
        private List<int> mExistElements = new List<int>();
        public ggTransformStructure() : base(ggGH.mPref + "Transform Structure", "ggTransform", "Transform Structure")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }

        public override void ClearData()
        {
            // Only the beam ids in this list are released here. Node ids added to mExistData are
            // left to the base ClearData.
            foreach (int id in mExistElements)
                pelnoVan.releaseElement(id);
            mExistElements.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
			pManager.AddTransformParameter("Transform", "T", "Transform to be applied to Structure", GH_ParamAccess.item);
            pManager.AddGenericParameter("Structure", "S", "Structure", GH_ParamAccess.item);
			// Both id inputs default to 1 and act as the lowest acceptable ids for the newly
			// created elements and points.
			pManager.AddIntegerParameter("Element ID", "E", "Lowest acceptable Element ID", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Point ID", "P", "Lowest acceptable Point ID", GH_ParamAccess.item, 1);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Transformed Structure", "S", "Transformed Structure", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Transform gxf = null;
            // eid and pid match the input defaults. mid stays 0 and is passed to TransformBeam
            // unchanged.
            int eid = 1, pid = 1, mid = 0;
            double tol = 0.0001;
			RhinoDoc rhinoDoc = RhinoDoc.ActiveDoc;
			if (rhinoDoc != null)
				tol = rhinoDoc.ModelAbsoluteTolerance * GGRhino.GGRhino.mScaleFromCAD;
            // Without a transform, nothing is read and the output stays empty.
            if (DA.GetData(0, ref gxf))
            {
                DA.GetData(2, ref eid);
                DA.GetData(3, ref pid);
                IGH_GeometricGoo gmDat = null;
                if (DA.GetData(1, ref gmDat))
                {
                    GH_Beam gb = gmDat as GH_Beam;
                    if (gb != null)
                    {
                        // The beam is looked up by its model ID rather than passed as an object. A
                        // null result produces no output and nothing is recorded.
                        IStructBeam newBeam = pelnoVan.TransformBeam(gb.Value.ID, eid, pid, mid, gxf.Value, tol);
                        if (newBeam != null)
                        {
                            DA.SetData(0, new GH_Beam(newBeam));
                            mExistElements.Add(newBeam.ID);
                        }
                    }
                    else
                    {
                        // Inputs that are neither a beam nor a node produce no output.
                        GH_Node gn = gmDat as GH_Node;
                        if (gn != null)
                        {
                            // Nodes use only the point-id floor; the element id does not apply to
                            // them.
                            StructNode newNode = pelnoVan.TransformNode(gn.Value, pid, gxf.Value, tol);
                            DA.SetData(0, new GH_Node(newNode));
                            mExistData.Add(newNode.ID);
                        }
                    }
                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{A6BFE2BD-EB07-448f-9D4F-7652A9989B4A}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.rhRotate; }
        }
    }
}
