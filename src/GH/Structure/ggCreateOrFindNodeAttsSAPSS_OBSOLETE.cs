/*
 * Hidden Grasshopper component that builds a structural node from a point, a restraint, a lowest
 * node ID and a tolerance. It asks pelnoVan.allocateNode for the node and outputs it as GH_Node.
 * It always builds a GH_NodeAtts carrying the restraint and low ID, and it passes Plane.Unset as
 * the axis. Node IDs allocated in SolveInstance are kept in mExistData and released by ClearData
 * before the list is cleared.
 */
using System;
using System.Drawing;

using GH_IO.Serialization;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class ggCreateOrFindNodeAttsSAPSS_OBSOLETE : ggGHComp, ggGHFirstSolve
    {
        public ggCreateOrFindNodeAttsSAPSS_OBSOLETE()
          : base(ggGH.mPref + "CreateOrFindNode", "ggNode", "Locate Existing or Create Structural Node", ggGH.mGHCat, ggGH.mGHSubCat)
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Point", "P", "Coordinate of Node", GH_ParamAccess.item);
            ggParamNodeRestraint sr = new ggParamNodeRestraint();
            // A default GH_NodeRestraint is set as persistent data, so input 1 yields a value even
            // when nothing is wired.
            sr.SetPersistentData (new GH_NodeRestraint());
            pManager.AddParameter(sr, "Node Restraint", "NR", "Node Restraint", GH_ParamAccess.item);
            pManager.AddIntegerParameter("LowNodeID", "NID", "Lowest Acceptable Node ID", GH_ParamAccess.item);

            pManager[2].Optional = true;
            pManager[1].Optional = true;   
            // Registered fourth, so SolveInstance reads the tolerance from index 3; its default of
            // -1 gives it a value when unwired.
            pManager.AddNumberParameter("Tol", "T","Tolerance, negative denotes use plugin setting from Rhino document", GH_ParamAccess.item,-1);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Node", "N", "Structural Model Node", GH_ParamAccess.item);
        }

        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseNode(mExistData[i]);
            // Clearing after the release loop prevents the same IDs from being released again on
            // the next ClearData.
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Point ghp = null;
            if (DA.GetData(0, ref ghp) && ghp.IsValid)
            {
                // Attributes are always created here, so allocateNode never receives null
                // attributes from this component.
                GH_NodeAtts gna = new GH_NodeAtts();
                GH_NodeRestraint rest=new GH_NodeRestraint();
                DA.GetData(1, ref rest);
                gna.Value.Restraint = rest.Value;
                // Stays 1 when NID is empty; that value becomes both mLowID and the ID argument to
                // allocateNode.
                GH_Integer address = new GH_Integer(1);
                GH_Number tolerance=null;
                DA.GetData(2, ref address);
                gna.Value.mLowID = address.Value;
                DA.GetData(3, ref tolerance);      //tolerance
                if (gna!=null)
                {                                
                    address.Value = gna.Value.mLowID;
                }
                // Passes Plane.Unset as the local axis and clamps the tolerance at zero, so the
                // default -1 arrives as 0.
                GH_Node gn = new GH_Node(pelnoVan.allocateNode(ghp.Value, gna.Value,Plane.Unset, address.Value, 0, Math.Max(0,tolerance.Value), true));
                mExistData.Add(gn.Value.ID);
                DA.SetData(0, gn);
            }
        }
        
        public override bool Write(GH_IWriter writer)
        {
           
            return base.Write(writer);
        }
        /// <summary>
        /// The fixed GUID identifies this component in saved definitions.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{b3549413-005a-47d5-a674-1c0784c9f7a7}"); } }

        protected override System.Drawing.Bitmap Icon { get { return ggGH.mAddNode; } }
    }
}
