/*
 * Hidden Grasshopper component that turns a point and optional restraint, lowest node ID, local
 * axis plane and tolerance into a structural node. It gets the node from pelnoVan.allocateNode and
 * outputs it wrapped as GH_Node. Each allocated node's ID is recorded in mExistData during
 * SolveInstance. ClearData hands every recorded ID to pelnoVan.releaseNode before clearing, so one
 * solution's allocations are released before the next runs.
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
    public class ggCreateOrFindNodeAttsSAPSS2_OBSOLETE : ggGHComp, ggGHFirstSolve
    {
        public ggCreateOrFindNodeAttsSAPSS2_OBSOLETE()
          : base(ggGH.mPref + "CreateOrFindNode", "ggNode", "Locate Existing or Create Structural Node", ggGH.mGHCat, ggGH.mGHSubCat)
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Point", "P", "Coordinate of Node", GH_ParamAccess.item);
            ggParamNodeRestraint sr = new ggParamNodeRestraint();
            pManager.AddParameter(sr, "Node Restraint", "NR", "Node Restraint", GH_ParamAccess.item);
            pManager.AddIntegerParameter("LowNodeID", "NID", "Lowest Acceptable Node ID", GH_ParamAccess.item);
            pManager.AddPlaneParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, Plane.Unset);
            // Restraint, lowest ID and local axis are optional; the tolerance registered next has
            // a default of -1 instead.
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = true;
            pManager.AddNumberParameter("Tolerance for detection of Existing Nodes", "T", "Tolerance for detection of existing nodes, negative denotes use plugin setting from Rhino document", GH_ParamAccess.item, -1);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Points", "P", "Structural Model Point", GH_ParamAccess.item);
        }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseNode(mExistData[i]);
            // Emptying the list after the release loop keeps a later ClearData call from releasing
            // the same IDs a second time.
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Point ghp = null;
            // A missing or invalid point produces no output and allocates nothing.
            if (DA.GetData(0, ref ghp) && ghp.IsValid)
            {
                GH_NodeRestraint rest = new GH_NodeRestraint();
                // atts stays null unless a restraint arrives, so allocateNode receives null
                // attributes when NR is empty.
                StructNodeAttributes atts = null;
                if (DA.GetData(1, ref rest))
                {
                    atts = new StructNodeAttributes();
                    atts.Restraint = rest.Value;
                }
                // Stays 1 when NID is not supplied, and this value is passed to allocateNode
                // either way.
                GH_Integer address = new GH_Integer(1);
                GH_Number tolerance=null;
                if (DA.GetData(2, ref address))
                {
                    // When a restraint is also present, the supplied ID is also stored in the
                    // attributes' mLowID.
                    if (atts != null)
                        atts.mLowID = address.Value;
                }
                // Plane.Unset is kept when no local axis is supplied.
                GH_Plane ghpln = new GH_Plane(Plane.Unset);
                DA.GetData(3, ref ghpln);
                DA.GetData(4, ref tolerance);      //tolerance
                // Math.Max clamps the tolerance at zero, so the default T = -1 reaches
                // allocateNode as 0, while T = 0.01 passes through as 0.01.
                GH_Node gn = new GH_Node(pelnoVan.allocateNode(ghp.Value, atts, ghpln.Value, address.Value, 0, Math.Max(0, tolerance.Value), true));
                // Recorded so ClearData can release this node.
                mExistData.Add(gn.Value.ID);
                DA.SetData(0, gn);
            }
        }
        
        public override bool Write(GH_IWriter writer)
        {
           
            return base.Write(writer);
        }
        /// <summary>
        /// The fixed GUID identifies this component in saved Grasshopper files, so it must not
        /// change.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{B0372CEF-C8BE-4f9e-AD12-564F0A28001F}"); } }

        protected override System.Drawing.Bitmap Icon { get { return ggGH.mAddNode; } }
    }
}
