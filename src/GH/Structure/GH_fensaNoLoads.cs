/*
 * Three Grasshopper components each build a structural object that refers to an existing model
 * item by name: a load pattern, a load combination and a nonlinear analysis case. Each one outputs
 * the object wrapped in a goo type, registers it with pelnoVan and records its ID in mExistData.
 * ClearData walks that ID list, releases each entry through the matching pelnoVan release call,
 * empties the list and only then runs the base clear, so each registration made in a solve is
 * undone when the component's data is cleared.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino;
using System;
using System.Collections.Generic;
using System.Drawing;
using ZenviNia.Structure;

using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
  public class fensaNoLoadPatternByRef : ggGHCompReference
  {
    public fensaNoLoadPatternByRef() : base(ggGH.mPref + "LoadPatternByRef", "ggLP", "Reference a Load Pattern in an Existing Model by name") { }
    public override GH_Exposure Exposure => GH_Exposure.senary;
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
      string[] enums = Enum.GetNames(typeof(SAPLoadPattern.LOADTYPE));
      // When nothing is connected to input 1, the composition defaults to WAVE, and its integer
      // value is what GetData returns.
      pManager.AddIntegerParameter("Composition", "C", "Composition" + ggGHBasic.summarizeEnum(enums), GH_ParamAccess.item, (int)SAPLoadPattern.LOADTYPE.WAVE);
      ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, enums);
      pManager.AddNumberParameter("Self Weight Multiplier", "W", "Self Weight Multiplier", GH_ParamAccess.item, 0.0);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Load" + mName, mAbrev, "Structural Load " + mName, GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
			string name = "";
			// Without a name the component sets no output and registers nothing.
			if (DA.GetData(0, ref name))
      {
				// The pattern is constructed with ID 0, and lc.ID is only read after
				// allocateLoadCase has run on the object.
				int id = 0;
				SAPLoadPattern.LOADTYPE lt = SAPLoadPattern.LOADTYPE.WAVE;
        int type = (int)SAPLoadPattern.LOADTYPE.WAVE;
        if (DA.GetData(1, ref type))
        {
          try { lt = (SAPLoadPattern.LOADTYPE)type; }
          catch (Exception) { }
        }
        double swm = 0;
        // The self weight multiplier stays 0 if the input cannot be read.
        DA.GetData(2, ref swm);
				SAPLoadPattern lc = new SAPLoadPattern(id, name, lt, swm);
        GH_LoadCase sol = new GH_LoadCase(lc);
        DA.SetData(0, sol);
				// The goo output is set before the pattern is registered, and its status is marked
				// Created after registration.
				pelnoVan.allocateLoadCase(lc);
        lc.Status = StructObj.STATUS.Created;
        // The recorded ID is what ClearData later passes to releaseLoadCase, so every allocated
        // pattern has a matching release.
        mExistData.Add(lc.ID);
      }
    }
    public override Guid ComponentGuid
    {
      get { return new Guid("{8D3385B9-F545-46F5-BAB6-6E4E81B54ABF}"); }
    }
    protected override System.Drawing.Bitmap Icon
    {
      get { return Properties.Resources.TributoryLoad; }
    }
    public override void ClearData()
    {
      // Each recorded pattern is released before the list is emptied, and the base clear comes
      // last.
      for (int i = 0; i < mExistData.Count; i++)
        pelnoVan.releaseLoadCase(mExistData[i]);
      mExistData.Clear();
      base.ClearData();
    }
    /// <summary>
    /// These statics build the output parameter's name, nickname and description, giving
    /// "LoadPattern", "P" and "Structural Load Pattern".
    /// </summary>
    internal static string mName = "Pattern";
    internal static string mAbrev = "P";
  }
  public class fensaNoLoadComboByRef : ggGHCompReference
  {
    public fensaNoLoadComboByRef() : base(ggGH.mPref + "LoadComboByRef", "ggLC", "Reference a Load Combination in an Existing Model by name") { }
    public override GH_Exposure Exposure => GH_Exposure.senary;
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("LoadCombo", "C", "Structural Load Combination", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
			string name = "";
			if (DA.GetData(0, ref name))
			{
				// Unlike the pattern component, this one gets its object from
				// pelnoVan.allocateCaseCombination itself, so the combination is already
				// registered and lc.ID can be used at once. It is created as a Linear combination
				// with number 1, empty case, factor and nested-combination lists and an empty
				// trailing string, so the name is its only meaningful content.
				StructLoadCaseCombination lc = pelnoVan.allocateCaseCombination(1, name, StructLoadCaseCombination.Type.Linear, new List<StructAnalysisCase>(), new List<double>(), new List<StructLoadCaseCombination>(), new List<double>(), "");
				lc.Status = StructObj.STATUS.Created;
				GH_LoadCaseCombo sol = new GH_LoadCaseCombo(lc);
        DA.SetData(0, sol);
				// The ID is stored for releaseCaseCombination in ClearData.
				mExistData.Add(lc.ID);
			}
		}
    public override Guid ComponentGuid { get => new Guid("{4c3c10f0-3dcc-4454-825f-a783b05b696b}"); }
    protected override System.Drawing.Bitmap Icon { get => Properties.Resources.TributoryLoad; }
    public override void ClearData()
    {
      for (int i = 0; i < mExistData.Count; i++)
        pelnoVan.releaseCaseCombination(mExistData[i]);
      mExistData.Clear();
      base.ClearData();
    }
  }
  public class fensaNoLoadCaseByRef : ggGHCompReference
  {
    public fensaNoLoadCaseByRef() : base(ggGH.mPref + "LoadCaseByRef", "ggLCR", "Reference a Load Case in an Existing Model by name")
    {
    }
    public override GH_Exposure Exposure => GH_Exposure.senary;
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name Ref", "N", "Reference Name", GH_ParamAccess.item);
    }

    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Load Case", "C", "Load Case", GH_ParamAccess.item);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      // The name is read as a GH_String goo, and its Value becomes the case name.
      Grasshopper.Kernel.Types.GH_String nameref = null;
      if (DA.GetData(0, ref nameref))
      {
        // Only the name is given to the nonlinear case. It is then wrapped, output, registered
        // through allocateAnalysisCase, marked Created, and its ID is recorded for release.
        SAPLoadCaseNonLinear lc = new SAPLoadCaseNonLinear(nameref.Value);
        GH_AnalysisCaseNL sol = new GH_AnalysisCaseNL(lc);
        DA.SetData(0, sol);
        pelnoVan.allocateAnalysisCase(lc);
        lc.Status = StructObj.STATUS.Created;
        mExistData.Add(lc.ID);
      }
    }
    public override Guid ComponentGuid
    {
      get { return new Guid("{60B183A4-CB94-4D3B-A2DF-107A75F72238}"); }
    }
    protected override System.Drawing.Bitmap Icon
    {
      get { return Properties.Resources.TributoryLoad; }
    }
    public override void ClearData()
    {
      // Each recorded analysis case ID is released before the list is cleared.
      for (int i = 0; i < mExistData.Count; i++)
        pelnoVan.releaseAnalysisCase(mExistData[i]);
      mExistData.Clear();
      base.ClearData();
    }
  }
}
