/*
 * Hidden Grasshopper components that create a structural node at a point through
 * pelnoVan.allocateNode, with Plane.Unset and a lowest acceptable node id. One variant builds node
 * attributes from an optional restraint and a low-id input. The other passes null attributes and a
 * low id of 1. Both record each allocated node id in mExistData and release those ids with
 * releaseNode in ClearData. Write defers entirely to the base class.
 */
using System;

using Rhino.Geometry;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
	public class ggCreateOrFindNodeAttsSS_OBSOLETE : ggGHCompStructureElement, ggGHFirstSolve
    {
        public ggCreateOrFindNodeAttsSS_OBSOLETE() : base(ggGH.mPref + "CreateOrFindNode", "ggNode", "Locate Existing or Create Structural Node")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
			pManager.AddPointParameter("Point", "P", "Coordinate of Node", GH_ParamAccess.item);
            ggParamNodeRestraint pNode = new ggParamNodeRestraint();
			// A persistent default restraint means the optional NR input always has a value, even
			// when nothing is connected.
			pNode.SetPersistentData(new GH_NodeRestraint());
			pManager.AddParameter(pNode, "Node Restraint", "NR", "Node Restraint", GH_ParamAccess.item);
			pManager.AddIntegerParameter("LowNodeID", "NID", "Lowest Acceptable Node ID", GH_ParamAccess.item);
            // Optional flags follow registration order: index 2 is LowNodeID and index 1 is Node
            // Restraint; the Point stays required.
            pManager[2].Optional = true;
            pManager[1].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Node", "N", "Structural Model Node", GH_ParamAccess.item);
        }
        public override void ClearData()
        {
            foreach (int id in mExistData)
                pelnoVan.releaseNode(id);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Point ptData = null;
            // Invalid or missing points produce no node and an empty output.
            if (DA.GetData(0, ref ptData) && ptData.IsValid)
            {
                GH_NodeAtts ghA = new GH_NodeAtts();
				// restraint
				GH_NodeRestraint ghR = new GH_NodeRestraint();
				// If the input supplies nothing, ghR keeps its default-constructed restraint.
				DA.GetData(1, ref ghR);
				ghA.Value.Restraint = ghR.Value;

                // The low id defaults to 1 when the optional input is empty; the same value goes
                // into the attributes and into allocateNode.
                GH_Integer lowID = new GH_Integer(1);
                DA.GetData(2, ref lowID);
                ghA.Value.mLowID = lowID.Value;
                // ghA was created a few lines above, so this branch always runs and copies mLowID
                // back into lowID.
                if(ghA != null)
                    lowID.Value = ghA.Value.mLowID;
                GH_Node ghn = new GH_Node(pelnoVan.allocateNode(ptData.Value, ghA.Value, Plane.Unset, lowID.Value));
                // The node id is recorded so that ClearData can release it before the next solve.
                mExistData.Add(ghn.Value.ID);
                DA.SetData(0, ghn);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{8c3c7de1-3e0e-42a7-bc66-91f8525e9856}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ggGH.mAddNode; }
        }
    }
    public class ggCreateOrFindNodeSS2_OBSOLETE : ggGHCompStructureElement, ggGHFirstSolve
    {
        public ggCreateOrFindNodeSS2_OBSOLETE() : base(ggGH.mPref + "CreateOrFindNode", "ggNode", "Locate Existing or Create Structural Node")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
			pManager.AddPointParameter("Point", "P", "Coordinate of Node", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Node", "N", "Structural Model Node", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Point ptData = null;
            if (DA.GetData(0, ref ptData) && ptData.IsValid)
            {
                // This variant has no restraint or low-id inputs: attributes are null and the
                // lowest acceptable id is fixed at 1.
                GH_Node ghn = new GH_Node(pelnoVan.allocateNode(ptData.Value, (StructNodeAttributes)null, Plane.Unset, 1));
                mExistData.Add(ghn.Value.ID);
                DA.SetData(0, ghn);
            }
        }
        public override void ClearData()
        {
            foreach (int id in mExistData)
                pelnoVan.releaseNode(id);
            mExistData.Clear();
            base.ClearData();
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{98ed60a4-b451-4e6d-89c0-058e840ea744}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ggGH.mAddNode; }
        }
    }
}
