/*
 * Creates a nonlinear static load case and outputs it as a GH_AnalysisCaseNL. SolveInstance
 * collects the name, the geometric nonlinearity, an optional initial case, load application
 * control, solution and target-force options, hinge unloading, and the load patterns with their
 * factors, then passes them to the SAPLoadCaseNonLinear constructor. The new case is registered
 * through pelnoVan.allocateAnalysisCase and its ID is kept in mExistData. ClearData releases those
 * IDs before clearing, which keeps registration and release balanced across recomputes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
  using SAP = ZenviNia.Structure.SAP;

  public class fensaNoAnalysisNonLinearSS_OBSOLETE : ggGHComp
  {
    public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
    public fensaNoAnalysisNonLinearSS_OBSOLETE() : base(ggGH.mPref + "LoadCaseNonLinearStatic", "ggNLS", "Create NonLinear Static Load Case",
      ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
      ParamGeometricNonLinearity paramGeomNonLin = new ParamGeometricNonLinearity();
      // The persistent default means input 1 has a value even when nothing is wired to it.
      paramGeomNonLin.SetPersistentData(new GH_GeometricNonLinearity());
      pManager.AddParameter(paramGeomNonLin, "GeometricNonLinearity", "G", "Geometric Non Linearity", GH_ParamAccess.item);
      pManager.AddGenericParameter("Initial Case", "I", "Initial Non Linear Load Case", GH_ParamAccess.item);//2
      pManager.AddGenericParameter("Load Application Control", "C", "Load Application Control", GH_ParamAccess.item);//3
      pManager.AddGenericParameter("Solution Contol", "S", "Solution Control", GH_ParamAccess.item);//4
      pManager.AddGenericParameter("Target Force Iteration", "T", "Target Force Iteration", GH_ParamAccess.item);//5
      ParamHingeUnloading paramHingeUnloading = new ParamHingeUnloading();
      paramHingeUnloading.SetPersistentData(new GH_HingeUnloading());
      pManager.AddParameter(paramHingeUnloading);//6
      pManager.AddGenericParameter("Struct Load Patterns", "P", "Struct Load Patterns", GH_ParamAccess.list);//7
      pManager.AddNumberParameter("Load Factors", "F", "Load Case Factors", GH_ParamAccess.list);//8
      // Only indices 0, 1, 6 and 7 are required. Index 1 and index 6 fall back to persistent
      // defaults, so the name and the pattern list are what must be connected.
      pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[8].Optional = true;
    }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGenericParameter("Non Linear Static Load Case", "C", "Non Linear Static Load Case", GH_ParamAccess.item);  }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      GH_String caseID = null;
      // A missing name stops the solve with no output.
      if (!DA.GetData(0, ref caseID))
        return;
      GH_GeometricNonLinearity geomNonLin = null;
      if (!DA.GetData(1, ref geomNonLin))
        return;
      SAP.SAPLoadCaseNonLinear loadCaseInitial = null;
      GH_AnalysisCaseNL gh_analysisCaseInitial = null;
      // Only a SAPLoadCaseNonLinear is accepted as the initial case; other case types fail at this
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
      // The return value is ignored because the persistent default supplies hinge unloading when
      // the input is unconnected.
      DA.GetData(6, ref gh_hingeUnlaod);
      List<GH_LoadCase> gh_loadPatterns = new List<GH_LoadCase>();
      List<GH_Number> gh_loadFactors = new List<GH_Number>();
      // With no load patterns the method returns before anything is built or allocated.
      if (!DA.GetDataList(7, gh_loadPatterns))
        return;
      DA.GetDataList(8, gh_loadFactors);
      List<SAP.SAPLoadPattern> loadPatterns = new List<SAP.SAPLoadPattern>(gh_loadPatterns.Count);
      List<double> loadFactors = new List<double>(gh_loadPatterns.Count);
      // Each pattern takes the factor at the same index, or 1 if none is there. For example,
      // patterns [D, L] with factors [1.2, 1.6, 0.9] give [1.2, 1.6], and 0.9 is dropped.
      for (int i = 0; i < gh_loadPatterns.Count; i++)
      {
        loadPatterns.Add(gh_loadPatterns[i].Value);
        if (i < gh_loadFactors.Count)
          loadFactors.Add(gh_loadFactors[i].Value);
        else
          loadFactors.Add(1);
      }
      // Optional inputs that received no data reach the constructor as null.
      SAP.SAPLoadCaseNonLinear loadCase = new SAP.SAPLoadCaseNonLinear(caseID.Value, geomNonLin.Value, loadCaseInitial, controlAlgorithm,
        solnOptions, targetForceOptions, gh_hingeUnlaod.Value, loadPatterns, loadFactors);
      GH_AnalysisCaseNL ret = new GH_AnalysisCaseNL(loadCase);
      DA.SetData(0, ret);
      // One case is allocated per successful solve, and its ID is stored so ClearData can release
      // it.
      pelnoVan.allocateAnalysisCase(loadCase);
      mExistData.Add(loadCase.ID);
    }
    /// <summary>
    /// Saved definitions refer to the component by this GUID, so it must stay unchanged for
    /// existing files to load.
    /// </summary>
    public override Guid ComponentGuid { get { return new Guid("{afdf2da1-dbd2-44ea-8269-101f816ffbac}"); } }
    protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
    public override void ClearData()
    {
      // Every ID stored by SolveInstance is released before the list and the base data are
      // cleared.
      for(int i = 0; i < mExistData.Count; i++)
        pelnoVan.releaseAnalysisCase(mExistData[i]);
      mExistData.Clear();
      base.ClearData();
    }
  }
}
