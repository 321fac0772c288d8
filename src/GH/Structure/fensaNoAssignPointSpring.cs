/*
 * Takes a structural node, a spring support and a local-axis flag from its three inputs. Once all
 * three have been read, it builds an AssignPointSpring from the node's and the support's values
 * and puts it on its single output, wrapped in a GH_Modification.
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

namespace ZenviNia.GH.Structure
{
    public class fensaNoAssignPointSpring : ggGHCompStructureModify
    {
        public fensaNoAssignPointSpring() : base(ggGH.mPref + "AssignPointSpring", "ggAPS", "Assign Point spring in an Existing Model") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Point", "P", "Node Point to assign Spring", GH_ParamAccess.item);
            pManager.AddGenericParameter("Support", "S", "Spring Support", GH_ParamAccess.item);
            // This input is registered without a default, so an empty flag makes the read at index
            // 2 fail and the component sets no output.
            pManager.AddBooleanParameter("LocalSupport", "L", "Local axis for spring support", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Modification", "M", "Point Modification to be Applied to the Model", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The reads are chained. A missing node stops the solve before the support and the
            // flag are asked for, and a missing support stops it before the flag is read.
            GH_Node nd = null;
            if (DA.GetData(0, ref nd))
            {
                GH_NodeSupport support = null;
                Boolean localSpringSupport = false;
               
                if (DA.GetData(1, ref support) && DA.GetData(2, ref localSpringSupport))
                {
                    // The values inside the Grasshopper wrappers (nd.Value, support.Value) are
                    // passed, not the wrappers themselves.
                    AssignPointSpring assignPointSpring = new AssignPointSpring(nd.Value, support.Value, localSpringSupport);

                    DA.SetData(0, new GH_Modification(assignPointSpring));
                }
            }
        }

        public override System.Guid ComponentGuid { get { return new System.Guid("de0d1179-fe9a-454f-8435-74b7a2108867"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mAddNode; } }
    }
}
