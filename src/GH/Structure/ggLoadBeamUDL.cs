/*
 * Creates uniform distributed loads on frame elements for one load pattern. The input can be
 * either a structure list of frames or a single beam. SolveInstance reads the intensity, the
 * direction, the projected and local-axis flags, and a unit. It scales the intensity by the unit
 * factor and passes it to pelnoVan.allocateLoadBeamUDL. The ID of each load created is stored in
 * mExistData, and ClearData uses those IDs to remove the loads before the next solution.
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
  public class ggLoadBeamUDL : ggGHComp
  {
    public ggLoadBeamUDL()
      : base(ggGH.mPref + "LoadFrameUDL", "ggFUDL", "Create Uniform Distributed Loads for Frame Elements", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
    {
    }

    public override GH_Exposure Exposure => GH_Exposure.quinary;

    /// <summary>
    /// SolveInstance reads these inputs by index 0 to 6, so their registration order must stay as
    /// it is.
    /// </summary>
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("LoadPattern", "P", "Load Pattern", GH_ParamAccess.item);
      pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
      pManager.AddNumberParameter("Load Intensity", "V", "Load Intensity", GH_ParamAccess.item);
      // The direction defaults to Z and is stored as an integer index into the DIRECTION enum,
      // whose names are summarized in the description.
      ParameterDirection p = new ParameterDirection(); p.SetPersistentData(new GH_Direction(DIRECTION.Z));
      string[] sDir = Enum.GetNames(typeof(DIRECTION));
      ggGHBasic.setIntParameterWithEnum(p, sDir);
      pManager.AddParameter(p, "Direction", "D", "Direction " + ggGHBasic.summarizeEnum(sDir), GH_ParamAccess.item);
      pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, false);
      // The unit default follows the active Rhino document: klf when it is imperial, otherwise
      // kN/m.
      ParameterForcePerLength u = new ParameterForcePerLength(); u.SetPersistentData(isActiveRhinoImperial() ? (int)Units.ForcePerLength.klf : (int)Units.ForcePerLength.kN_m);
      ggGHBasic.setIntParameterWithEnum(u, Enum.GetNames(typeof(Units.ForcePerLength)));
      pManager.AddParameter(u, "Load Units", "U", "Load Unit", GH_ParamAccess.item);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Curve Element Uniform Loads", "L", "Curve Element Uniform Loads", GH_ParamAccess.list);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      IGH_Goo t = null;
      GH_LoadCase lp = null;
      // Both a load pattern and an element input are required, and input 2 (the intensity) must
      // also be read. Otherwise the component outputs nothing and gives no message.
      if (DA.GetData(0, ref lp) && DA.GetData(1, ref t))
      {
        double load = 0;
        if (DA.GetData(2, ref load))
        {
          DIRECTION direction = DIRECTION.Z;
          int iDir = 0;
          if (DA.GetData(3, ref iDir))
          {
            try { direction = (DIRECTION)iDir; }
            catch (Exception) { }
          }
          bool localAxis = false, qProjected = false;
          Units.ForcePerLength forcePLengthUnit = Units.ForcePerLength.kN_m;
          DA.GetData(4, ref qProjected);
          DA.GetData(5, ref localAxis);
          // Input 6 carries the load unit as an integer index into Units.ForcePerLength.
          DA.GetData(6, ref iDir);
          try { forcePLengthUnit = (Units.ForcePerLength)iDir; }
          catch (Exception) { }
          // NotSet keeps the factor at 1, so the intensity passes through unscaled. Otherwise the
          // intensity is multiplied by the unit factor: a value of 3 with a factor f is passed on
          // as 3f.
          double factor = 1;
          if (forcePLengthUnit != Units.ForcePerLength.NotSet)
            factor = Units.getForcePerLengthUnitFactor(forcePLengthUnit);

          // The list branch runs first, and its success returns early, so the single-beam check
          // below is reached only when the input is not a usable StructList.
          GH_List list = t as GH_List;
          if (list != null)
          {
            StructLists.StructList ls = list.Value as StructLists.StructList;
            if (ls != null)
            {
              // A list with no frame IDs gives a remark and no output, instead of calling the
              // allocator.
              if (ls.mFrameIds.Count == 0)
              {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "List " + ls.Name + " does not contain frames");
                return;
              }
              List<StructLoad> ll = pelnoVan.allocateLoadBeamUDL(ls, lp.Value, localAxis ? AxisReference.LOCAL : AxisReference.GLOBAL, direction, factor * load, qProjected);
              List<GH_StructLoad> triLoads = new List<GH_StructLoad>(ll.Count);
              for (int i = 0; i < ll.Count; i++)
              {
                // Each load ID is recorded so that ClearData can delete exactly the loads this
                // component created.
                mExistData.Add(ll[i].ID);
                triLoads.Add(new GH_StructLoad(ll[i]));
              }
              DA.SetDataList(0, triLoads);
              return;
            }
          }
          GH_Beam curve = t as GH_Beam;
          // A GH_Beam is used only if it is valid. An invalid beam falls through to the type
          // remark below.
          if (curve != null && curve.IsValid)
          {
            StructLoad sl = pelnoVan.allocateLoadBeamUDL(curve.Value, lp.Value, localAxis ? AxisReference.LOCAL : AxisReference.GLOBAL, direction, factor * load, qProjected);
            mExistData.Add(sl.ID);
            // A single beam yields one load, but it is still output as a one-item list to match
            // the output's list access.
            DA.SetDataList(0, new List<GH_StructLoad>() { new GH_StructLoad(sl) });
            return;
          }
          AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "Input E  must be of type Element List or Element");
        }
      }
    }

    public override void ClearData()
    {
      // The loads are removed through their recorded IDs before the list is cleared. Doing it in
      // the other order would lose the IDs and leave the loads in place.
      pelnoVan.clearLoads(mExistData);
      mExistData.Clear();
      base.ClearData();
    }
    public override Guid ComponentGuid
    {
      get { return new Guid("{99bc95d3-8abd-4f64-b45e-75bfabf5c1a4}"); }
    }
    protected override System.Drawing.Bitmap Icon
    {
      get { return ZenviNia.Properties.Resources.TributoryLoad; }
    }
  }
}
