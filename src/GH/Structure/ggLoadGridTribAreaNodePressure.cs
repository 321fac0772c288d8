/*
 * Builds tributary-area loads from a load pattern, a flattened list of beam elements and a
 * constant pressure. SolveInstance reads the inputs, converts the pressure unit into a factor, and
 * passes everything to pelnoVan.tribAreaLoads. That call returns the loads and fills the area and
 * perimeter lists it is given. Each created load ID is recorded in mExistData, so ClearData can
 * remove those loads through pelnoVan.clearLoads before the next solution.
 */
namespace ZenviNia.GH.Structure {
  /// <summary>Component creating structural loads linked to tributory areas of structure grid lines.</summary>
  public class ggLoadGridTribAreaNodePressure : ggGHComp {
    /// <summary>Public Constructor</summary>
    public ggLoadGridTribAreaNodePressure() : base(ggGH.mPref + "LoadNetworkTribArea", "ggTALP", "Create Tributory Area Loads for structure grid by constant Pressure", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign") { }
    /// <inheritdoc />
    public override Grasshopper.Kernel.GH_Exposure Exposure { get { return Grasshopper.Kernel.GH_Exposure.hidden; } }
    /// <inheritdoc/>
    protected override System.Drawing.Bitmap Icon => Properties.Resources.TributoryLoad;
    /// <inheritdoc/>
    protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager) {
      pManager.AddGenericParameter("LoadPattern", "P", "Load Pattern", Grasshopper.Kernel.GH_ParamAccess.item);
      pManager.AddGenericParameter("Elements", "E", "Linear Elements in Grid Network", Grasshopper.Kernel.GH_ParamAccess.list);
      // Flattening merges every branch of the input tree into one list, so all elements enter a
      // single network computation.
      pManager[1].DataMapping = Grasshopper.Kernel.GH_DataMapping.Flatten;
      // The default of 10 is also the fallback that SolveInstance keeps when this input is empty.
      pManager.AddIntegerParameter("FaceEdgeCountMax", "FEM", "Maximum edges acceptable per face, else edges are considered perimeter", Grasshopper.Kernel.GH_ParamAccess.item, 10);
      pManager.AddBooleanParameter("Projected", "P", "Projected", Grasshopper.Kernel.GH_ParamAccess.item, true);
      pManager.AddNumberParameter("Pressure", "P", "Pressure defining load intensity", Grasshopper.Kernel.GH_ParamAccess.item);
      // The enum value is passed as an integer and cast back to Units.Stress in SolveInstance.
      pManager.AddIntegerParameter("Pressure Unit", "U", "Pressure Unit", Grasshopper.Kernel.GH_ParamAccess.item, (int)Units.Stress.kilonewtonpersquaremetre);
      pManager.AddVectorParameter("Vector Load Direction", "V", "Vector defining load direction, orthogonal to local plane if not provided", Grasshopper.Kernel.GH_ParamAccess.item);
      pManager[2].Optional = true;
    }
    /// <inheritdoc/>
    protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager) {
      pManager.AddGenericParameter("Loads", "L", "Loads", Grasshopper.Kernel.GH_ParamAccess.list);
      pManager.AddNumberParameter("Computed Tributary Areas", "A", ("Computed Tributary Area"), Grasshopper.Kernel.GH_ParamAccess.list);
      pManager.Register_CurveParam("Computed Tributary Area Perimeters", "P", ("Computed Tributary Area Perimeters"), Grasshopper.Kernel.GH_ParamAccess.list);
    }
    /// <inheritdoc/>
    protected override void SolveInstance(Grasshopper.Kernel.IGH_DataAccess DA) {
      GH_LoadCase lc = null;
      System.Collections.Generic.List<GH_Beam> beams = new System.Collections.Generic.List<GH_Beam>();
      // Both the pattern and the element list must be present; otherwise no output is set.
      if (DA.GetData(0, ref lc) && DA.GetDataList(1, beams)) {
        int edgeCountMax = 10, iPressureUnit = 0;
        DA.GetData(2, ref edgeCountMax);
        double pressure = 0;
        // Pressure has no default, so nothing is computed or output until it is supplied.
        if (DA.GetData(4, ref pressure)) {
          bool projected = true;
          DA.GetData(3, ref projected);
          Units.Stress sUnit = Units.Stress.kilonewtonpersquaremetre;
          DA.GetData(5, ref iPressureUnit);
          try { sUnit = (Units.Stress)iPressureUnit; } catch (System.Exception) { }
          // For pascal the factor stays 1; for any other unit it is the reciprocal of the unit
          // factor, so a factor of 1000 gives 0.001.
          double areaFactor = 1;
          if (sUnit != Units.Stress.newtonpersquaremetrepascal)
            areaFactor = 1 / Units.GetPressureUnitFactor(sUnit);
          Grasshopper.Kernel.Types.GH_Vector vec = null;
          // The Z axis is the fallback direction when no vector is connected.
          Rhino.Geometry.Vector3d direction = Rhino.Geometry.Vector3d.ZAxis;
          if (DA.GetData(6, ref vec))
            direction = vec.Value;
          // Wrappers with a null Value are skipped, so eles can be shorter than beams.
          System.Collections.Generic.List<ZenviNia.Structure.Elements.IStructBeam> eles = new System.Collections.Generic.List<ZenviNia.Structure.Elements.IStructBeam>(beams.Count);
          for (int i = 0; i < beams.Count; i++)
            if (beams[i].Value != null)
              eles.Add(beams[i].Value);
          // The cast requires the pattern's value to be a StructLoadCase; a single case and a
          // single constant-pressure definition are passed as one-item lists.
          System.Collections.Generic.List<ZenviNia.Structure.StructLoads.StructLoadCase> lcs = new System.Collections.Generic.List<ZenviNia.Structure.StructLoads.StructLoadCase> { (ZenviNia.Structure.StructLoads.StructLoadCase)lc.Value };
          System.Collections.Generic.List<ZenviNia.Structure.Models.TribLoadDefinition> lds = new System.Collections.Generic.List<ZenviNia.Structure.Models.TribLoadDefinition> { new ZenviNia.Structure.Models.TribLoadConstantPressure(pressure) };
          System.Collections.Generic.List<Rhino.Geometry.Curve> tributaryAreaPerimeters = new System.Collections.Generic.List<Rhino.Geometry.Curve>();
          System.Collections.Generic.List<double> tributaryAreas = new System.Collections.Generic.List<double>();
          // tributaryAreas and tributaryAreaPerimeters start empty and are filled by this call,
          // then sent to outputs 1 and 2.
          System.Collections.Generic.List<ZenviNia.Structure.StructLoads.StructLoad> loads = pelnoVan.tribAreaLoads(eles, lds, lcs, edgeCountMax, areaFactor, direction, projected, tributaryAreas, tributaryAreaPerimeters, 0.0001);
          int jCount = loads.Count;
          System.Collections.Generic.List<GH_StructLoad> ghLoads = new System.Collections.Generic.List<GH_StructLoad>(jCount);
          for (int j = 0; j < jCount; j++) {
            ZenviNia.Structure.StructLoads.StructLoad ld = loads[j];
            ghLoads.Add(new GH_StructLoad(ld));
            // Recording each ID lets ClearData delete exactly the loads created by this solution.
            mExistData.Add(ld.ID);
          }
          DA.SetDataList(0, ghLoads);
          System.Collections.Generic.List<Grasshopper.Kernel.Types.GH_Curve> _curves = new System.Collections.Generic.List<Grasshopper.Kernel.Types.GH_Curve>(tributaryAreaPerimeters.Count);
          for (int i = 1; i < tributaryAreaPerimeters.Count; i++) {
            Rhino.Geometry.Curve crv = tributaryAreaPerimeters[i];
            // A null perimeter is kept as a null entry, so the positions of the remaining curves
            // are preserved.
            if (crv == null)
              _curves.Add(null);
            else
              _curves.Add(new Grasshopper.Kernel.Types.GH_Curve(crv));
          }
          DA.SetDataList(2, _curves);
          DA.SetDataList(1, tributaryAreas);
        }
      }
    }
    /// <inheritdoc />
    public override System.Guid ComponentGuid { get { return new System.Guid("1e588d50-704a-40a5-ac87-dd1f65513cca"); } }
    /// <inheritdoc/>
    public override void ClearData() {
      // clearLoads must run before mExistData is cleared, because it needs the recorded IDs to
      // find the previous loads.
      pelnoVan.clearLoads(mExistData);
      mExistData.Clear();
      base.ClearData();
    }
  }
}
