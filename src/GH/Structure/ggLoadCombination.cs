/*
 * A Grasshopper component that builds a load case combination from a name, a mixed list of
 * analysis cases and existing combinations, optional factors, a combination type and notes. It
 * sorts each list item by runtime type into cases or combinations. Each item takes the factor at
 * its own list position. The result comes from pelnoVan.allocateCaseCombination, and its id is
 * kept in mExistData. ClearData releases every recorded id, so each re-solve starts from a clean
 * set of allocations.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class ggLoadCombination : ggGHComp
    {
        public ggLoadCombination() : base(ggGH.mPref + "LoadCombination", "ggLC", "Create Load Combination", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
			pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
			pManager.AddGenericParameter("Cases or Combinations", "C", "Cases or Combinations", GH_ParamAccess.list);
			pManager.AddNumberParameter("Factors", "F", "Optional Factors", GH_ParamAccess.list);
			// The type input has a persistent default of NONE. The enum names are used both to
			// configure the integer parameter and to build a summary for the description, so the
			// input accepts the numeric value of a StructLoadCaseCombination.Type.
			ParamLoadComboType olct = new ParamLoadComboType();
			olct.SetPersistentData(new GH_LoadComboType(StructLoadCaseCombination.Type.NONE));
			string[] comboTypes = Enum.GetNames(typeof(StructLoadCaseCombination.Type));
			ggGHBasic.setIntParameterWithEnum(olct, comboTypes);
			pManager.AddParameter(olct, "Load Combo Type", "T", "Load Combo Type " + ggGHBasic.summarizeEnum(comboTypes), GH_ParamAccess.item);
			pManager.AddTextParameter("Notes", "N", "Notes", GH_ParamAccess.item, "");
			// Factors (2) and Notes (4) are optional. Name and the case list stay required, and
			// the type input falls back to its persistent NONE value.
			pManager[2].Optional = pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("CaseCombination", "C", "Struct Case Combination", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = null;
            if (DA.GetData(0, ref name))
            {
                List<IGH_Goo> gkl = new List<IGH_Goo>();
                if (DA.GetDataList(1, gkl))
                {
                    List<GH_Number> factors = new List<GH_Number>();
					// The return value is ignored, so missing factors leave an empty list rather
					// than stopping the solution.
					DA.GetDataList(2, factors);
                    StructLoadCaseCombination.Type type = StructLoadCaseCombination.Type.NONE;
					int it = 0;
					if (DA.GetData(3, ref it))
					{
						try
						{
							type = (StructLoadCaseCombination.Type)it;
						}
						catch (Exception) { }
					}
					// Pre-created so that ghDescription is not null when the Notes input supplies
					// nothing.
					GH_String ghDescription = new GH_String();
					DA.GetData(4, ref ghDescription);
                    List<StructAnalysisCase> cases = new List<StructAnalysisCase>();
                    List<StructLoadCaseCombination> combos = new List<StructLoadCaseCombination>();
                    List<double> fc = new List<double>();
                    List<double> fl = new List<double>();
                    // Factors are matched by position in the combined input list, not per kind.
                    // Inputs [case A, combo B, case C] with factors [1.2, 1.5] give cases [A, C]
                    // with fc [1.2] and combos [B] with fl [1.5]. Case C has no factor because
                    // index 2 is past the end of the factors list.
                    for (int i = 0; i < gkl.Count; i++)
                    {
                        GH_LoadCaseCombo ghLCC = gkl[i] as GH_LoadCaseCombo;
                        if (ghLCC != null)
                        {
                            combos.Add((StructLoadCaseCombination)ghLCC.Value);
                            if (i < factors.Count)
                                fl.Add(factors[i].Value);
                        }
                        else
                        {
                            GH_AnalysisCase ghAC = gkl[i] as GH_AnalysisCase;
                            if (ghAC != null)
                            {
                                cases.Add(ghAC.Value);
                                if (i < factors.Count)
                                    fc.Add(factors[i].Value);
                            }
                            else
                            {
                                // One unrecognised item stops the whole solution, so no
                                // combination is allocated and the output stays empty.
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Input not recognized as a load case or combo!");
                                return;
                            }
                        }
                    }
                    StructLoadCaseCombination slcc = pelnoVan.allocateCaseCombination(1, name, type, cases, fc, combos, fl, ghDescription.Value);
                    // The id is recorded so that ClearData can release this combination on the
                    // next solve.
                    mExistData.Add(slcc.ID);
                    DA.SetData(0, new GH_LoadCaseCombo(slcc));
                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{7A6712B5-91E7-43cd-BBDF-4C919ECD3F53}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.TributoryLoad; }
        }
        /// <summary>
        /// Every id allocated by earlier solutions is released before the list is emptied and the
        /// base class clears its own data.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseCaseCombination(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
