/*
 * Splits a load case combination into its parts for Grasshopper. SolveInstance unwraps the single
 * input to a StructLoadCaseCombination and writes its ID and name. It then writes two pairs of
 * lists: the case factors with their load cases, and the combination factors with their nested
 * combinations. Each case and nested combination is wrapped in its Grasshopper goo type.
 */
using System;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using ZenviNia.Structure;

using ZenviNia.Structure.StructLoads;
namespace ZenviNia.GH.Structure
{
    public class ggDecomposeCombo : ggGHComp
    {
        public ggDecomposeCombo()
          : base(ggGH.mPref + "DecomposeCombo", "ggDecomposeCombo", "Decompose Combo", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        {
        }
 
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCombo", "C", "Load Case Combination", GH_ParamAccess.item);
        }
        /// <summary>
        /// Outputs 2 and 4 share the nickname F, and 3 and 5 share C, so SolveInstance tells them
        /// apart only by position.
        /// </summary>
        protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("ID", "I", "ID", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddNumberParameter("Case Factors", "F", "Combination Factors", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Cases", "C", "Cases", GH_ParamAccess.list);
            pManager.AddNumberParameter("Comb Factors", "F", "Combination Factors", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Combinations", "C", "Load Combinations", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_LoadCaseCombo combo = null;
            // If no combination arrives, nothing is set and every output stays empty.
            if (DA.GetData(0, ref combo))
            {
                StructLoadCaseCombination c = combo.Value as StructLoadCaseCombination;
                DA.SetData(0, c.ID);
                DA.SetData(1, c.Name);
                DA.SetDataList(2, c.mFactorsCases);
                // Cases() and Combos() return lists whose ConvertAll wraps each item in
                // GH_AnalysisCase or GH_LoadCaseCombo, so downstream components can take them as
                // goo.
                DA.SetDataList(3, c.Cases().ConvertAll(x => new GH_AnalysisCase(x)));
                DA.SetDataList(4, c.mFactorsCombos);
                DA.SetDataList(5, c.Combos().ConvertAll(x => new GH_LoadCaseCombo(x)));
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{6924D095-F504-4431-A170-8FBBF6AA668A}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.TributoryLoad; }
        }
    }
}
