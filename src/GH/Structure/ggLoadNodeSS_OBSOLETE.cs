/*
 * Creates node loads from a force vector for one load pattern. The target can be a structure list
 * of points or a single node. The vector is divided by the chosen force unit's factor and passed
 * to pelnoVan.allocateLoadNode, which returns a list of StructLoadNode in both cases. The ID of
 * each load is stored in mExistData for ClearData to remove later. The component is hidden from
 * the toolbar.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;

using StructLists = ZenviNia.Structure.StructLists;
namespace ZenviNia.GH.Structure
{
  public class ggLoadNodeSS_OBSOLETE : ggGHComp
  {
    public ggLoadNodeSS_OBSOLETE()
      : base(ggGH.mPref + "LoadNode", "ggNL", "Create Node Load", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
    {
    }
 
    public override GH_Exposure Exposure => GH_Exposure.hidden;

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("LoadPattern", "P", "Load Pattern", GH_ParamAccess.item);
      pManager.AddGenericParameter("Loaded Nodes", "N", "Loaded Nodes List or individual nodes", GH_ParamAccess.item);
      pManager.AddVectorParameter("Load Direction and Magnitude", "V", "Load Direction and Magnitude", GH_ParamAccess.item);
      // The persistent value 1 is an index into Units.Force, which SolveInstance casts back from
      // input 3.
      ParameterForceUnit u = new ParameterForceUnit(); u.SetPersistentData(1);
      ggGHBasic.setIntParameterWithEnum(u, Enum.GetNames(typeof(Units.Force)));
      pManager.AddParameter(u, "Load Unit", "U", "Load Unit", GH_ParamAccess.item);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Node Loads", "S", "Node Loads", GH_ParamAccess.list);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      IGH_Goo t = null;
      GH_LoadCase lp = null;
      // A load pattern, a target and a vector are all required. If any one is missing, nothing is
      // output.
      if (DA.GetData(0, ref lp) && DA.GetData(1, ref t))
      {
        GH_Vector vecGH = null;
        if (DA.GetData(2, ref vecGH))
        {
          Units.Force fu = Units.Force.kip;
          int iUnit = 0;
          DA.GetData(3, ref iUnit);
          try { fu = (Units.Force)iUnit; }
          catch (Exception) { }
          Vector3d vec = vecGH.Value;
          // Each vector component is divided by the unit factor, the opposite of the
          // multiplication in the frame UDL component. For example, (8, 0, -4) with a factor of 4
          // becomes (2, 0, -1). NotSet leaves the vector unchanged.
          if (fu != Units.Force.NotSet)
          {
            double dFactor = Units.getForceUnitFactor(fu);
            vec = new Vector3d(vec.X / dFactor, vec.Y / dFactor, vec.Z / dFactor);
          }
          GH_List list = t as GH_List;
          if (list != null)
          {
            StructLists.StructList ls = list.Value as StructLists.StructList;
            if (ls != null)
            {
              // A list without point IDs gives a remark and stops before any loads are allocated.
              if (ls.mPointIds.Count == 0)
              {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "List " + ls.Name + " does not contain points");
                return;
              }
              List<StructLoadNode> lnls = pelnoVan.allocateLoadNode(ls, lp.Value, vec);
              List<GH_StructLoad> loads = new List<GH_StructLoad>(lnls.Count);
              for (int i = 0; i < lnls.Count; i++)
              {
                // Each load ID is tracked so that ClearData can remove the loads on the next
                // recompute.
                mExistData.Add(lnls[i].ID);
                loads.Add(new GH_StructLoad(lnls[i]));
              }
              DA.SetDataList(0, loads);
              return;
            }
          }
          // This is reached only when the input is not a usable StructList. A single node can
          // still produce several loads, so the result is output as a list.
          GH_Node node = t as GH_Node;
          if (node != null)
          {
            List<StructLoadNode> lnls = pelnoVan.allocateLoadNode(node.Value, lp.Value, vec);
            List<GH_StructLoad> loads = new List<GH_StructLoad>(lnls.Count);
            for (int i = 0; i < lnls.Count; i++)
            {
              mExistData.Add(lnls[i].ID);
              loads.Add(new GH_StructLoad(lnls[i]));
            }
            DA.SetDataList(0, loads);
            return;
          }
          // Any other input type gives this remark and leaves the output empty.
          AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "Input must be a structural node or an list of nodes");
        }
      }
    }

    public override void ClearData()
    {
      // The loads must be cleared through their IDs before mExistData is emptied, or the loads
      // created earlier would stay in place.
      pelnoVan.clearLoads(mExistData);
      mExistData.Clear();
      base.ClearData();
    }
    public override Guid ComponentGuid
    {
      get { return new Guid("{535e1750-3e07-4fea-9be0-2dd428353d87}"); }
    }
    protected override System.Drawing.Bitmap Icon
    {
      get { return ZenviNia.Properties.Resources.TributoryLoad; }
    }
  }
}
