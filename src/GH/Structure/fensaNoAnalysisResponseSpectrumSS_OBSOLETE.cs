/*
 * Builds a response spectrum load case from a modal eigen load case, per-direction load factors,
 * an eccentricity ratio, a damping constant and optional modal combination options. SolveInstance
 * acts only when both the name and the modal case are supplied. It rejects modal cases that are
 * not SAPLoadCaseModalEigen with an error message. Every direction input that has data adds one
 * SAPResponseSpectrumAppliedLoad. The resulting SAPLoadCaseResponseSpectrum is output as a
 * GH_AnalysisCase, allocated through pelnoVan, and its ID recorded in mExistData so that ClearData
 * can release it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
  using SAP = ZenviNia.Structure.SAP;

  public class fensaNoAnalysisResponseSpectrumSS_OBSOLETE : ggGHComp
  {
    public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
    public fensaNoAnalysisResponseSpectrumSS_OBSOLETE() : base(ggGH.mPref + "LoadCaseResponseSpectrum", "ggLCRS",  "Create Response Spectrum Load Case",
      ggGH.mGHCat, ggGH.mGHSubCat + "Loads") { }
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
      pManager.AddGenericParameter("Modal Load Case", "P", "Modal Load Case for Response Spectrum to be derived from. Supports Standard Acceleration Loading. Please contact support@structplugin.example for further options.", GH_ParamAccess.item);
      pManager.AddNumberParameter("U1 Load Factor", "U1", "Load Factor to Apply Load in direction", GH_ParamAccess.item);
      pManager.AddNumberParameter("U2 Load Factor", "U2",  "Load Factor to Apply Load in direction", GH_ParamAccess.item);
      pManager.AddNumberParameter("U3 Load Factor", "U3",  "Load Factor to Apply Load in direction", GH_ParamAccess.item);
      pManager.AddNumberParameter("R1 Load Factor", "R1",  "Load Factor to Apply Load in direction", GH_ParamAccess.item);
      pManager.AddNumberParameter("R2 Load Factor", "R2",  "Load Factor to Apply Load in direction", GH_ParamAccess.item);
      pManager.AddNumberParameter("R3 Load Factor", "R3",  "Load Factor to Apply Load in direction", GH_ParamAccess.item);
      // Eccentricity defaults to 0 and damping to 0.05; SolveInstance starts its locals at the
      // same values.
      pManager.AddNumberParameter("Ecc", "E", "Diaphragm Eccentricity Ratio", GH_ParamAccess.item, 0);
      pManager.AddNumberParameter("Damping Const", "D", "Damping Constant", GH_ParamAccess.item, 0.05);
      pManager.AddGenericParameter("Options", "O", "Response Spectrum Analysis Options", GH_ParamAccess.item);//10
      // Only the name and the modal case (0 and 1) are required; every direction factor, the
      // eccentricity, the damping and the options may be left empty.
      pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = true;
    }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGenericParameter("Load Case", "C", "Response Spectrum Load Case", GH_ParamAccess.item);  }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      String caseID = "";
      GH_AnalysisCase modalGH = null;
      SAP.SAPLoadCaseModalEigen modal = null;
      // These initial values are what the case receives if the eccentricity or damping reads fail.
      double ecc = 0, dampCons = 0.05;
      // A default options object is used unless input 10 supplies one.
      SAP.SAPResponseSpectrumModalCombOptions options = new SAP.SAPResponseSpectrumModalCombOptions();
      GH_ResponseSpectrumOptions optionsGH = new GH_ResponseSpectrumOptions();
      List<SAP.SAPResponseSpectrumAppliedLoad> loads = new List<SAP.SAPResponseSpectrumAppliedLoad>();
      // If either required input is missing, the method ends without output, message or
      // allocation.
      if (DA.GetData(0, ref caseID) && DA.GetData(1, ref modalGH))
      {
        // The value must be a SAPLoadCase, or this cast throws before the type check below.
        SAP.SAPLoadCase modalOrigin = (SAP.SAPLoadCase)modalGH.Value;
        // Only eigen modal cases are accepted; any other case type produces an error message and
        // no output.
        if (modalOrigin is SAP.SAPLoadCaseModalEigen)
        {
          modal = modalOrigin as SAP.SAPLoadCaseModalEigen;
          String scaleSFName = "";
          double lf = 0;
          // Each direction adds a load only when its input has data, in the order U1, U2, U3, R1,
          // R2, R3. The shared lf is overwritten on each successful read. For example, U1 = 9.81
          // and U3 = 4.9 give two loads, U1 then U3.
          if (DA.GetData(2, ref lf))
            loads.Add(new SAP.SAPResponseSpectrumAppliedLoad(scaleSFName, lf, 0, SAP.SAPResponseAnalysisAppliedLoad.DIRECTION.U1));
          if (DA.GetData(3, ref lf))
            loads.Add(new SAP.SAPResponseSpectrumAppliedLoad(scaleSFName, lf, 0, SAP.SAPResponseAnalysisAppliedLoad.DIRECTION.U2));
          if (DA.GetData(4, ref lf))
            loads.Add(new SAP.SAPResponseSpectrumAppliedLoad(scaleSFName, lf, 0, SAP.SAPResponseAnalysisAppliedLoad.DIRECTION.U3));
          if (DA.GetData(5, ref lf))
            loads.Add(new SAP.SAPResponseSpectrumAppliedLoad(scaleSFName, lf, 0, SAP.SAPResponseAnalysisAppliedLoad.DIRECTION.R1));
          if (DA.GetData(6, ref lf))
            loads.Add(new SAP.SAPResponseSpectrumAppliedLoad(scaleSFName, lf, 0, SAP.SAPResponseAnalysisAppliedLoad.DIRECTION.R2));
          if (DA.GetData(7, ref lf))
            loads.Add(new SAP.SAPResponseSpectrumAppliedLoad(scaleSFName, lf, 0, SAP.SAPResponseAnalysisAppliedLoad.DIRECTION.R3));
          // The return values are ignored, so missing inputs leave ecc at 0 and dampCons at 0.05.
          DA.GetData(8, ref ecc);
          DA.GetData(9, ref dampCons);
        }
        else
        {
          AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide Modal Load Case Type");
          return;
        }
        // The options value replaces the default only when input 10 has data.
        if (DA.GetData(10, ref optionsGH))
          options = optionsGH.Value;
        // The case can hold no applied loads when none of the six direction inputs has data.
        SAP.SAPLoadCaseResponseSpectrum loadCase = new SAP.SAPLoadCaseResponseSpectrum(caseID, options, (SAP.SAPLoadCaseModal)modal, loads, ecc, dampCons);
        DA.SetData(0, new GH_AnalysisCase(loadCase));
        // Each built case is allocated and its ID recorded so that ClearData can release it.
        pelnoVan.allocateAnalysisCase(loadCase);
        mExistData.Add(loadCase.ID);
      }
    }
    /// <summary>
    /// Saved definitions find this component by its GUID, so changing it breaks existing files.
    /// </summary>
    public override Guid ComponentGuid { get { return new Guid("{2051406A-980A-4B24-924F-C3E35000207A}"); } }
    protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
    public override void ClearData()
    {
      // Releases every recorded case ID, then empties the list before the base class clears
      // outputs.
      for(int i = 0; i < mExistData.Count; i++)
        pelnoVan.releaseAnalysisCase(mExistData[i]);
      mExistData.Clear();
      base.ClearData();
    }
  }
}
