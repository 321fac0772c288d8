/*
 * Builds tributary-area loads for a grid of linear elements and one or more load patterns. Load
 * intensity comes from brep surfaces, which are mapped between a structure plane and a loading
 * plane. SolveInstance gathers the non-null beams, load cases and brep definitions, then calls
 * pelnoVan.tribAreaLoads. That call returns the loads and also fills two lists passed in by the
 * caller: one with the tributary areas and one with their perimeter curves. The IDs of the created
 * loads are stored in mExistData so that ClearData can remove them on recompute.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;

using Models = ZenviNia.Structure.Models;
namespace ZenviNia.GH.Structure
{
  public class ggLoadGridTribAreaNode : ggGHComp
  {
    public ggLoadGridTribAreaNode()
      : base(ggGH.mPref + "LoadNetworkTribArea", "ggTAL", "Create Tributory Area Loads for structure grid", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
    {
    }

    public override GH_Exposure Exposure => GH_Exposure.hidden;
    protected override System.Drawing.Bitmap Icon
    {
      get { return ZenviNia.Properties.Resources.TributoryLoad; }
    }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("LoadPattern", "P", "Load Pattern", GH_ParamAccess.list);
      pManager.AddGenericParameter("Elements", "E", "Linear Elements in Grid Network", GH_ParamAccess.list);
      // Flatten mapping merges the element tree into a single list, so all elements are treated as
      // one grid network.
      pManager[1].DataMapping = GH_DataMapping.Flatten;
      // Faces with more edges than this value (10 by default) are treated as perimeter, per the
      // parameter description.
      pManager.AddIntegerParameter("FaceEdgeCountMax", "FEM", "Maximum edges acceptable per face, else edges are considered perimeter", GH_ParamAccess.item, 10);
      pManager.AddBrepParameter("Breps Representing Load Intensity Mapping", "B", "Brep Surfaces defining load intensity", GH_ParamAccess.list);
      ParameterPressure p = new ParameterPressure();
      // The persistent value is an integer index into Units.Stress, set up in the same way as the
      // enum-backed unit inputs in the other components.
      p.SetPersistentData(1);
      ggGHBasic.setIntParameterWithEnum(p, Enum.GetNames(typeof(Units.Stress)));
      pManager.AddParameter(p, "Pressure Unit", "U", "Pressure Unit", GH_ParamAccess.item);
      pManager.AddPlaneParameter("Structure Reference Plane", "S", "Structure Reference/Mapping Plane", GH_ParamAccess.item, Plane.WorldXY);
      pManager.AddPlaneParameter("Loading Reference Plane", "L", "Loading Reference/Mapping Plane", GH_ParamAccess.item, Plane.WorldXY);
      pManager.AddVectorParameter("Optional Vector Load Direction", "V", "Vector defining load direction, orthogonal to local plane if not provided", GH_ParamAccess.item);
      // Inputs 2 (FaceEdgeCountMax) and 7 (the load vector) may be left empty. The brep list at
      // index 3 is still needed before any work is done.
      pManager[2].Optional = pManager[7].Optional = true;
      pManager.AddBooleanParameter("Projected Area", "PA", "Projected area orthogonal to load direction", GH_ParamAccess.item, false);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Loads", "L", "Loads", GH_ParamAccess.list);
      pManager.AddNumberParameter("Computed Tributary Areas", "A", "Computed Tributary Area", GH_ParamAccess.list);
      pManager.Register_CurveParam("Computed Tributary Area Perimeters", "P", "Computed Tributary Area Perimeters", GH_ParamAccess.list);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      List<GH_LoadCase> glc = new List<GH_LoadCase>();
      List<GH_Beam> gb = new List<GH_Beam>();
      // Both the load patterns and the elements must be supplied, and input 3 must give breps.
      // Otherwise nothing is output.
      if (DA.GetDataList(0, glc) && DA.GetDataList(1, gb))
      {
        int iFaceEdgeCountMax = 10;
        int iUnit = 0;
        DA.GetData(2, ref iFaceEdgeCountMax);
        List<GH_Brep> gBrep = new List<GH_Brep>();
        if (DA.GetDataList(3, gBrep))
        {
          Units.Stress pr = Units.Stress.ksi;
          DA.GetData(4, ref iUnit);
          try { pr = (Units.Stress)iUnit; }
          catch (Exception) { }
          double factor = 1;
          // The factor here is the reciprocal of the pressure unit factor. For example, a unit
          // factor of 1000 gives 0.001, and a NotSet unit leaves the factor at 1.
          if (pr != Units.Stress.NotSet)
            factor = 1.0 / Units.GetPressureUnitFactor(pr);
          GH_Plane gpln = null;
          GH_Plane gpln2 = null;
          DA.GetData(5, ref gpln);
          DA.GetData(6, ref gpln2);
          // Vector3d.Unset marks that no direction was given. It is passed through unchanged to
          // tribAreaLoads.
          Vector3d loadVec = Vector3d.Unset;
          GH_Vector gv = null;
          if (DA.GetData(7, ref gv))
            loadVec = gv.Value;

          GH_Boolean ghProjectedArea = new GH_Boolean(false);
          DA.GetData(8, ref ghProjectedArea);

          // Goo items whose Value is null are dropped, so the beam and load case lists handed on
          // may be shorter than the inputs.
          List<ZenviNia.Structure.Elements.IStructBeam> beams = new List<ZenviNia.Structure.Elements.IStructBeam>(gb.Count);
          for (int i = 0; i < gb.Count; i++)
            if (gb[i].Value != null)
              beams.Add(gb[i].Value);
          List<StructLoadCase> lcs = new List<StructLoadCase>(glc.Count);
          for (int i = 0; i < glc.Count; i++)
            if (glc[i].Value != null)
              lcs.Add(glc[i].Value);

          // Each non-null brep becomes one TribLoadByBrep definition, and every definition shares
          // the same pair of structure and loading planes.
          List<Models.TribLoadDefinition> defTributoryLoad = new List<Models.TribLoadDefinition>();
          foreach (GH_Brep br in gBrep)
            if (br.Value != null)
              defTributoryLoad.Add(new Models.TribLoadByBrep(br.Value, gpln.Value, gpln2.Value));

          List<Curve> lines = new List<Curve>();
          List<double> resultAreas = new List<double>();
          // resultAreas and lines start empty and are filled by the call. They feed outputs 1 and
          // 2.
          List<StructLoad> ll = pelnoVan.tribAreaLoads(beams, defTributoryLoad,
              lcs, iFaceEdgeCountMax, factor, loadVec, ghProjectedArea.Value, resultAreas, lines);
          int l = ll.Count;
          List<GH_StructLoad> gSls = new List<GH_StructLoad>(l);
          for (int i = 0; i < l; i++)
          {
            StructLoad sl = ll[i];
            gSls.Add(new GH_StructLoad(sl));
            // The IDs are kept so that ClearData can delete these loads before the component
            // solves again.
            mExistData.Add(sl.ID);
          }
          DA.SetDataList(0, gSls);

          List<GH_Curve> ghlines = new List<GH_Curve>(lines.Count);
          for (int i = 1; i < lines.Count; i++)
          {
            Curve crv = lines[i];
            // A null curve is passed on as a null item rather than dropped, so the output keeps
            // one slot for each item read.
            if (crv == null)
              ghlines.Add(null);
            else
              ghlines.Add(new GH_Curve(crv));
          }
          DA.SetDataList(2, ghlines);

          DA.SetDataList(1, resultAreas);
        }
      }
    }
    public override Guid ComponentGuid
    {
      get { return new Guid("{c4faac40-dee6-4a36-b208-eb37a51cfc47}"); }
    }
    public override void ClearData()
    {
      // The loads are deleted by their recorded IDs first, and only then is the ID list cleared.
      pelnoVan.clearLoads(mExistData);
      mExistData.Clear();
      base.ClearData();
    }
  }
}
