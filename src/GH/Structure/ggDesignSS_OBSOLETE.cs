/*
 * A hidden Grasshopper component gathers a design code, design groups, deflection and strength
 * combinations, result queries and solver options. It passes them, with an optional .sdb model
 * path, to pelnoVan.Design. Results collected in objAll are output as a data tree, along with a
 * text log. The run only happens when Enabled is true, at least one combination list is non-empty
 * and a design code is supplied. Any exception ends the solve with an error message and no
 * outputs.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZenviNia.Structure.Design;
using ZenviNia.Structure.Results;

using StructLoads = ZenviNia.Structure.StructLoads;
using StructLists = ZenviNia.Structure.StructLists;
using static ZenviNia.GH.ggGH;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Exposure is hidden, so the component does not show on the toolbar but can still load in
    /// existing definitions through its Guid.
    /// </summary>
    public class ggDesignSS_OBSOLETE : ggGHComp
    {
        public ggDesignSS_OBSOLETE()
            : base(mPref + "Design", "ggD", "This component will execute Structural Analysis solution and design process.  Advisable to have only one design component per model and manage result extraction using list access in Grasshopper.", mGHCat, mGHSubCat + "Solver")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// Inputs are read by position in SolveInstance, so the order of these Add calls fixes the
        /// indices used there.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled", GH_ParamAccess.item,false);
            pManager.AddTextParameter("Model File", "F", "Folder or file name for saved model (file name should end with .sdb)", GH_ParamAccess.item,"");
            pManager.AddBooleanParameter("New Model", "N", "New Model", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Design Code", "C", "Design Code", GH_ParamAccess.item);
            pManager.AddGenericParameter("Design Groups", "G", "Design Groups", GH_ParamAccess.list);
            pManager.AddGenericParameter("Deflection Combinations", "D", "Deflection Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Strength Combinations", "S", "Strength Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            // The four list inputs are flattened so that branched trees arrive as single lists;
            // this must come after indices 4 to 7 exist and before index 8 is added.
            pManager[6].DataMapping = pManager[7].DataMapping = pManager[5].DataMapping = pManager[4].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Solver Options", "O", "Solver Options", GH_ParamAccess.item);
            // Design groups, both combination lists and solver options are optional; result
            // queries at index 7 are not.
            for (int i = 4; i < 7; i++)
                pManager[i].Optional = true;
            pManager[8].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.tree);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // update follows the New Model input, whose default is true.
            bool update = true;
            GH_Boolean enabled = new GH_Boolean(false);
            List<List<object>> objAll = new List<List<object>>();
            string log = "";
            DA.GetData(0, ref enabled);
            // When disabled, the solve returns before any output is set.
            if (!enabled.Value)
                return;
            try
            {
                String path = "";
                DA.GetData(1, ref path);
                // An empty path is accepted; otherwise it must end exactly with ".sdb", so for
                // example "model.SDB" is rejected.
                if (path != "")
                {
                    if (!path.EndsWith(".sdb"))
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "File must have extension .sdb");
                        return;
                    }
                }
                DA.GetData(2, ref update);
                List<GH_LoadCaseCombo> deflCombos = new List<GH_LoadCaseCombo>();
                List<GH_LoadCaseCombo> strengthtCombos = new List<GH_LoadCaseCombo>();
                List<GH_List> groups = new List<GH_List>();
                DA.GetDataList<GH_List>(4, groups);
                DA.GetDataList<GH_LoadCaseCombo>(5, deflCombos);
                DA.GetDataList<GH_LoadCaseCombo>(6, strengthtCombos);
                // At least one of the two combination lists must have entries, since those are
                // what the design is checked against.
                if (deflCombos.Count == 0 && strengthtCombos.Count == 0)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No Load Combinations to Design against");
                    return;
                }
                // A new default restraint is passed to the solve options.
                GH_NodeRestraint restraint = new GH_NodeRestraint();
                GH_DesignCode gh_Design = null;
                // Without a design code the block is skipped, and the component still outputs an
                // empty tree and an empty log.
                if (DA.GetData(3, ref gh_Design))
                {
                    List<GH_ResultsExtract> ggExtractors = new List<GH_ResultsExtract>();
                    DA.GetDataList(7, ggExtractors);
                    List<ResultsExtract> aResults = new List<ResultsExtract>(ggExtractors.Count);
                    for (int i = 0; i < ggExtractors.Count; i++)
                        aResults.Add(ggExtractors[i].Value);
                    // If input 8 is unconnected, a newly constructed GH_SolverOptions is used.
                    GH_SolverOptions ggSO = new GH_SolverOptions();
                    DA.GetData(8, ref ggSO);
                    // An empty load case list is given to SolveOptions.
                    SolveOptions ggSolveOptions = new SolveOptions(new List<ZenviNia.Structure.SAP.SAPLoadCase>(), restraint.Value, ggSO.Value);
                    SAPDesignCode.SAPDesignInputs sdi = new SAPDesignCode.SAPDesignInputs();
                    // The wrapped groups and combinations are unwrapped into the SAPDesignInputs
                    // lists.
                    sdi.DesignGroups.AddRange(groups.ConvertAll(x=>x.Value as StructLists.StructList));
                    sdi.DeflectionCombinations.AddRange(deflCombos.ConvertAll(x => x.Value as StructLoads.StructLoadCaseCombination));
                    sdi.StrengthCombinations.AddRange(strengthtCombos.ConvertAll(x => x.Value as StructLoads.StructLoadCaseCombination));
                    // objAll and log are passed into pelnoVan.Design, and after the try block they
                    // become the two outputs.
                    pelnoVan.Design(path, update, enabled.Value, false, ggSolveOptions, aResults, objAll, null, null, gh_Design.Value, sdi, ref log);
                }
            }
            catch (Exception e)
            { 
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  If you have closed SAP application, please restart Rhino/Grasshoper and retry.  Else please contact Alex for assistance " + e.Message);
                return;
            }
            GH_Structure<IGH_Goo> structure = new GH_Structure<IGH_Goo>(); 
            // The nested result lists are converted into a Grasshopper data tree for the Results
            // output.
            DA.SetDataTree(0, GH_ResultsExtract.convert(objAll));
            DA.SetData(1, log);
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{C52E9716-07E4-4D9B-A78A-A153968BBED0}"); } }
        protected override System.Drawing.Bitmap Icon { get { return mBeamAtt; } }
    }
}
