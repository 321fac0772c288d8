/*
 * Produces a GH_RelocatedNode that describes moving an existing structural node. It holds a new
 * StructNode carrying the original node's name and the new location, plus the vector between the
 * old and new points. Both the location and that vector pass through the CAD-to-model transform
 * before they are stored.
 */
using System;
using Grasshopper.Kernel;
using GH_IO.Types;
using Grasshopper;
using Rhino;
using Rhino.Geometry;
using System.Drawing;
using Grasshopper.Kernel.Parameters;
using ZenviNia.Structure;
using ZenviNia.GGRhino;
using Rhino.NodeInCode;

namespace ZenviNia.GH.Structure
{
    public class fensaNoRelocateNode : ggGHCompStructureModify
    {
        public fensaNoRelocateNode() : base(ggGH.mPref + "RelocatePoint", "ggPR", "Relocate Point in an Existing Model by providing an updated Point3d Location") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Point", "P", "Node Point to be relocated", GH_ParamAccess.item);
            pManager.AddPointParameter("Location", "L", "New Location of Structural Point to be Moved to.", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Modification", "M", "Point Modification to be Applied to the Model", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Node nd = null;
            // Output is set only when the node, a new location and a valid point are all present.
            // A location left at Point3d.Unset fails IsValid.
            if (DA.GetData(0, ref nd))
            {
                Point3d RelocatedPoint = Point3d.Unset;
                if (DA.GetData(1, ref RelocatedPoint))
                {
                    if (RelocatedPoint.IsValid)
                    {
                        StructNode relocatedNode = new StructNode();
                        // Only the name is copied from the input node. Every other property of the
                        // new StructNode keeps whatever its constructor gives it.
                        relocatedNode.Name = nd.Value.Name;
                       
                        Vector3d oldToNewDisplace = Vector3d.Unset;
                        // The vector is old point minus new point. Moving a node from (0,0,0) to
                        // (2,0,0) gives (-2,0,0) before the transform.
                        oldToNewDisplace = nd.Value.Point - RelocatedPoint;
                        // The displacement and the stored point are transformed by the CAD-to-model
                        // transform, as a node's point is when it is made.
                        oldToNewDisplace.Transform(GGRhino.GGRhino.mXformFromCAD);
                        relocatedNode.Point = GGRhino.GGRhino.mXformFromCAD * RelocatedPoint;
                        GH_RelocatedNode relocation = new GH_RelocatedNode(relocatedNode,oldToNewDisplace);
                  
                        // The relocation itself is set on the output, not wrapped in a
                        // GH_Modification as the load and spring components do.
                        DA.SetData(0, relocation);
                    }
                }
            }
        }
        /// <summary>
        /// Saved definitions look the component up by this GUID, so it must not change.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{C0B001D4-F0B7-4F10-99E4-102EFC46BFB8}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mAddNode; } }
    }
}
