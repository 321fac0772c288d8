/*
 * Builds a nonlinear static load case from Grasshopper inputs and outputs it wrapped in
 * GH_AnalysisCaseNL. SolveInstance reads the name, the geometric nonlinearity, an optional initial
 * case, load control, solution and target-force options, hinge unloading, mass source, and paired
 * lists of load patterns and factors, then hands them all to the SAPLoadCaseNonLinear constructor.
 * Each built case is passed to pelnoVan.allocateAnalysisCase and its ID is recorded in mExistData.
 * ClearData later releases every recorded ID and empties the list, so each allocation is paired
 * with a release.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
  using SAP = ZenviNia.Structure.SAP;

  public class fensaNoAnalysisNonLinearSS2_OBSOLETE : ggGHComp
  {
    /// <summary>
    /// Hidden exposure keeps the component off the toolbar, while definitions that already contain
    /// it can still load it.
    /// </summary>
    public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
    public fensaNoAnalysisNonLinearSS2_OBSOLETE() : base(ggGH.mPref + "LoadCaseNonLinearStatic", "ggNLS", "Create NonLinear Static Load Case",
      ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
      // Seeding persistent data gives this input a default value when nothing is connected, so the
      // required check on index 1 in SolveInstance normally passes.
      ParamGeometricNonLinearity paramGeomNonLin = new ParamGeometricNonLinearity();
      paramGeomNonLin.SetPersistentData(new GH_GeometricNonLinearity());
      pManager.AddParameter(paramGeomNonLin, "GeometricNonLinearity", "G", "Geometric Non Linearity", GH_ParamAccess.item);
      pManager.AddGenericParameter("Initial Case", "I", "Initial Non Linear Load Case", GH_ParamAccess.item);//2
      pManager.AddGenericParameter("Load Application Control", "C", "Load Application Control", GH_ParamAccess.item);//3
      pManager.AddGenericParameter("Solution Contol", "S", "Solution Control", GH_ParamAccess.item);//4
      pManager.AddGenericParameter("Target Force Iteration", "T", "Target Force Iteration", GH_ParamAccess.item);//5
      ParamHingeUnloading paramHingeUnloading = new ParamHingeUnloading();
      paramHingeUnloading.SetPersistentData(new GH_HingeUnloading());
      pManager.AddParameter(paramHingeUnloading);//6
      pManager.AddGenericParameter("Mass Source", "M", "Mass Source", GH_ParamAccess.item);//7
      pManager.AddGenericParameter("Struct Load Patterns", "P", "Struct Load Patterns", GH_ParamAccess.list);//8
      pManager.AddNumberParameter("Load Factors", "F", "Load Case Factors", GH_ParamAccess.list);//9
      // Indices 0, 1, 6 and 8 stay required, but 1 and 6 have persistent defaults, so in practice
      // only the name and the load-pattern list must be supplied.
      pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[7].Optional = pManager[9].Optional = true;
    }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGenericParameter("Non Linear Static Load Case", "C", "Non Linear Static Load Case", GH_ParamAccess.item);  }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      GH_String caseID = null;
      // Without a name no case is built and the output stays empty.
      if (!DA.GetData(0, ref caseID))
        return;
      GH_GeometricNonLinearity geomNonLin = null;
      if (!DA.GetData(1, ref geomNonLin))
        return;
      SAP.SAPLoadCaseNonLinear loadCaseInitial = null;
      GH_AnalysisCaseNL gh_analysisCaseInitial = null;
      // The initial case must hold a SAPLoadCaseNonLinear; any other load case type fails at this
      // cast.
      if (DA.GetData(2, ref gh_analysisCaseInitial))
        loadCaseInitial = (SAP.SAPLoadCaseNonLinear)gh_analysisCaseInitial.Value;
      SAP.SAPFullLoadApplicationControl controlAlgorithm = null;
      GH_FullLoadApplicationControl gh_controlAlgorithm = null;
      if (DA.GetData(3, ref gh_controlAlgorithm))
        controlAlgorithm = gh_controlAlgorithm.Value;
      SAP.SAPNonLinearSolutionOptions solnOptions = null;
      GH_NonLinearSolutionOptions gh_solnOptions = null;
      if (DA.GetData(4, ref gh_solnOptions))
        solnOptions = gh_solnOptions.Value;
      SAP.SAPTargetForceOptions targetForceOptions = null;
      GH_TargetForceOptions gh_targetForceOptions = null;
      if (DA.GetData(5, ref gh_targetForceOptions))
        targetForceOptions = gh_targetForceOptions.Value;
      GH_HingeUnloading gh_hingeUnlaod = null;
      // The result is not checked; when the input is unconnected, the value comes from the
      // persistent default set in RegisterInputParams.
      DA.GetData(6, ref gh_hingeUnlaod);
      GH_MassSource gh_massSource = null;
      SAP.SAPMassSource massSource = null;
      if (DA.GetData(7, ref gh_massSource))
        massSource = gh_massSource.Value;
      List<GH_LoadCase> gh_loadPatterns = new List<GH_LoadCase>();
      List<GH_Number> gh_loadFactors = new List<GH_Number>();
      // An empty or missing pattern list ends the solve with no output and nothing allocated.
      if (!DA.GetDataList(8, gh_loadPatterns))
        return;
      DA.GetDataList(9, gh_loadFactors);
      List<SAP.SAPLoadPattern> loadPatterns = new List<SAP.SAPLoadPattern>(gh_loadPatterns.Count);
      List<double> loadFactors = new List<double>(gh_loadPatterns.Count);
      // Factors pair with patterns by index, and missing ones default to 1: patterns [A, B, C]
      // with factors [1.5] give [1.5, 1, 1]. Extra factors beyond the pattern count are ignored.
      for (int i = 0; i < gh_loadPatterns.Count; i++)
      {
        loadPatterns.Add(gh_loadPatterns[i].Value);
        if (i < gh_loadFactors.Count)
          loadFactors.Add(gh_loadFactors[i].Value);
        else
          loadFactors.Add(1);
      }
      SAP.SAPLoadCaseNonLinear loadCase = new SAP.SAPLoadCaseNonLinear(caseID.Value, geomNonLin.Value, loadCaseInitial, controlAlgorithm,
        solnOptions, targetForceOptions, gh_hingeUnlaod.Value, massSource, loadPatterns, loadFactors);
      GH_AnalysisCaseNL ret = new GH_AnalysisCaseNL(loadCase);
      DA.SetData(0, ret);
      // Each successful solve allocates one case, so mExistData holds one ID per iteration when
      // the component runs over several data items.
      pelnoVan.allocateAnalysisCase(loadCase);
      mExistData.Add(loadCase.ID);
    }
    /// <summary>
    /// Grasshopper finds this component in saved definitions by this GUID, so changing it breaks
    /// loading of existing files.
    /// </summary>
    public override Guid ComponentGuid { get { return new Guid("{CDAC36BD-6F04-48DB-A9EB-DB7A860E954C}"); } }
    protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
    public override void ClearData()
    {
      // Releases each ID allocated since the last clear before the base class clears the outputs.
      for(int i = 0; i < mExistData.Count; i++)
        pelnoVan.releaseAnalysisCase(mExistData[i]);
      mExistData.Clear();
      base.ClearData();
    }
  }
}
