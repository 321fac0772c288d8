/*
 * Defines a component that queries section cut forces for a set of section cuts under one or more
 * load cases or combinations. It reads the cut IDs and case IDs from their wrapped values. It then
 * calls pelnoVan.createResultSectionCutForces once per case, passing the full list of cut IDs each
 * time, and outputs one GH_ResultsExtract per case. Both inputs are required, and nothing is
 * output if either is empty.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    public class fensaNoQueryResultSectionCut : GH_Component
    {
        public fensaNoQueryResultSectionCut() : base(ggGH.mPref + "QuerySectionCutForces", "ggQSectCutForces", "Query Section Cut Forces from Defined Section Cut. Analysis or Design analysis results will be derived from the Section Cut Definition", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }

        /// <summary>
        /// Senary exposure places the component in the sixth section of its subcategory on the
        /// toolbar.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.senary;
        
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Section Cut", "S", "Section Cut", GH_ParamAccess.list);
            // With S flattened into a single branch, each branch of C runs its own solve against
            // the same full list of cuts.
            pManager[0].DataMapping = GH_DataMapping.flatten;
            pManager.AddGenericParameter("Load Case", "C", "Load Case", GH_ParamAccess.list);
        }
        
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item); }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_SAPSectionCut> cuts = new List<GH_SAPSectionCut>();
            if (DA.GetDataList(0, cuts))
            {
                List<GH_LoadAggregate> Cases = new List<GH_LoadAggregate>();
                // The case list is read only after the cuts succeed, because both are required
                // before any query can run.
                if (DA.GetDataList(1, Cases))
                {
                    // caseIds matches Cases index for index, which the output loop relies on when
                    // pairing each ID with its combination flag.
                    List<int> caseIds = new List<int>(Cases.Count);
                    for (int i = 0; i < Cases.Count; i++)
                        caseIds.Add(Cases[i].Value.ID);
                    // If this guard trips, an error is reported and no output is set.
                    if(caseIds.Count<1)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No valid cases found!");
                        return;
                    }
                    List<int> cutIDs = new List<int>(cuts.Count);
                    for (int i = 0; i < cuts.Count; i++)
                        cutIDs.Add(cuts[i].Value.ID);
                    List<GH_ResultsExtract> outResults = new List<GH_ResultsExtract>();
                    // Each case gets one query covering every cut. For example, 2 cuts and 3 cases
                    // give 3 extracts, each holding both cut IDs and one case ID, with a flag that
                    // is true only for GH_LoadCaseCombo.
                    for (int i = 0; i < Cases.Count; i++)
                        outResults.Add(new GH_ResultsExtract(pelnoVan.createResultSectionCutForces(cutIDs, caseIds[i], Cases[i] is GH_LoadCaseCombo)));
                    // The extracts are output in the same order as the input cases.
                    DA.SetDataList(0, outResults);
                }
            }
        }

        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid => new Guid("{17A5142A-BB71-4E30-BCDC-246C7CD24880}");
        protected override Bitmap Icon => ZenviNia.Properties.Resources.FEpoints;
    }
}
