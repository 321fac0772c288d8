/*
 * Builds a staged-construction nonlinear load case from a name, geometric nonlinearity, optional
 * initial case, solution and target-force options, hinge unloading, mass source, a list of stages
 * and a results-saved choice. SolveInstance unwraps each GH_SAPStructStage into a SAPStage, casts
 * the integer choice to SAPLoadCaseStagedConstruction.ResultsSaved, and outputs the result as a
 * GH_AnalysisCaseNL. Each built case is allocated through pelnoVan and its ID is recorded in
 * mExistData. ClearData releases all recorded IDs before the base clear.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
  using SAP = ZenviNia.Structure.SAP;

  public class fensaNoAnalysisNonLinearStagedSS_OBSOLETE : ggGHComp
  {
    public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
    public fensaNoAnalysisNonLinearStagedSS_OBSOLETE() : base(ggGH.mPref + "LoadCaseNonLinearStaged", "ggNLSt", "Create NonLinear Staged Construction Load Case. Works with SAP2000 V19 and above.",
      ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
      ParamGeometricNonLinearity paramGeomNonLin = new ParamGeometricNonLinearity();
      // The persistent default lets input 1 supply a value even though it is marked optional
      // below.
      paramGeomNonLin.SetPersistentData(new GH_GeometricNonLinearity());
      pManager.AddParameter(paramGeomNonLin, "GeometricNonLinearity", "G", "Geometric Non Linearity", GH_ParamAccess.item);
      pManager.AddGenericParameter("Initial Case", "I", "Initial Non Linear Load Case", GH_ParamAccess.item);
      pManager.AddGenericParameter("Solution Contol", "S", "Solution Control", GH_ParamAccess.item);
      pManager.AddGenericParameter("Target Force Iteration", "T", "Target Force Iteration", GH_ParamAccess.item);
      ParamHingeUnloading paramHingeUnloading = new ParamHingeUnloading();
      paramHingeUnloading.SetPersistentData(new GH_HingeUnloading());
      pManager.AddParameter(paramHingeUnloading);
      pManager.AddGenericParameter("Mass Source", "M", "Mass Source", GH_ParamAccess.item);
      pManager.AddGenericParameter("Stages", "S", "Staged Construction LoadCase Stages", GH_ParamAccess.list);
      // Flattening gathers stages from every branch into one list, so a single solve sees all
      // stages whatever the tree structure.
      pManager[7].DataMapping = GH_DataMapping.Flatten;
      String[] names = Enum.GetNames(typeof(SAP.SAPLoadCaseStagedConstruction.ResultsSaved));
      // The description lists the enum names, and the default 0 is used when the input is
      // unconnected.
      pManager.AddIntegerParameter("Results Saved", "R", "Result Saved Options: " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
      ggGHBasic.setIntParameterWithEnum(pManager[8] as Param_Integer, names);
      // Indices 1–6 are optional. Stages (7) stay required, and index 8 has its own default.
      pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
    }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGenericParameter("Non Linear Static Load Case", "C", "Non Linear Static Load Case", GH_ParamAccess.item);  }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      GH_String caseID = null;
      if (!DA.GetData(0, ref caseID))
        return;
      GH_GeometricNonLinearity geomNonLin = null;
      // Although optional, the geometric nonlinearity is still required here; its persistent
      // default is what normally satisfies this check.
      if (!DA.GetData(1, ref geomNonLin))
        return;
      int saveResults = 0;
      SAP.SAPLoadCaseNonLinear loadCaseInitial = null;
      GH_AnalysisCaseNL gh_analysisCaseInitial = null;
      if (DA.GetData(2, ref gh_analysisCaseInitial))
        loadCaseInitial = (SAP.SAPLoadCaseNonLinear)gh_analysisCaseInitial.Value;
      SAP.SAPNonLinearSolutionOptions solnOptions = null;
      GH_NonLinearSolutionOptions gh_solnOptions = null;
      if (DA.GetData(3, ref gh_solnOptions))
        solnOptions = gh_solnOptions.Value;
      SAP.SAPTargetForceOptions targetForceOptions = null;
      GH_TargetForceOptions gh_targetForceOptions = null;
      if (DA.GetData(4, ref gh_targetForceOptions))
        targetForceOptions = gh_targetForceOptions.Value;
      GH_HingeUnloading gh_hingeUnlaod = null;
      // Hinge unloading is read without a check and relies on its persistent default when
      // unconnected.
      DA.GetData(5, ref gh_hingeUnlaod);
      GH_MassSource gh_massSource = null;
      SAP.SAPMassSource massSource = null;
      if (DA.GetData(6, ref gh_massSource))
        massSource = gh_massSource.Value;
      List<GH_SAPStructStage> gh_stages = new List<GH_SAPStructStage>();
      // If the read fails, saveResults keeps its initial 0, which matches the parameter default.
      DA.GetData(8, ref saveResults);
      // No stages means no case is built, no output is set and nothing is allocated.
      if (!DA.GetDataList(7, gh_stages))
        return;
      List<SAP.SAPStage> stages = new List<SAP.SAPStage>();
      // ConvertAll keeps input order, so the stage sequence follows the flattened input list.
      stages = gh_stages.ConvertAll(x => x.Value);
      // The integer goes straight into the enum cast, so 0 selects the enum's zero value.
      SAP.SAPLoadCaseStagedConstruction loadCase = new SAP.SAPLoadCaseStagedConstruction(caseID.Value, geomNonLin.Value, loadCaseInitial,
        solnOptions, targetForceOptions, gh_hingeUnlaod.Value, massSource, stages, (SAP.SAPLoadCaseStagedConstruction.ResultsSaved)saveResults,true);
      GH_AnalysisCaseNL ret = new GH_AnalysisCaseNL(loadCase);
      DA.SetData(0, ret);
      // Allocating and recording the ID here pairs this case with the release loop in ClearData.
      pelnoVan.allocateAnalysisCase(loadCase);
      mExistData.Add(loadCase.ID);
    }
    /// <summary>
    /// Existing definitions locate the component by this GUID, so it must not change.
    /// </summary>
    public override Guid ComponentGuid { get { return new Guid("{550F677D-2661-4AF6-8308-4D1B5F428C08}"); } }
    protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
    public override void ClearData()
    {
      // Releases each case allocated by earlier solves before the list and outputs are cleared.
      for(int i = 0; i < mExistData.Count; i++)
        pelnoVan.releaseAnalysisCase(mExistData[i]);
      mExistData.Clear();
      base.ClearData();
    }
  }
}
