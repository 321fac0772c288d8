/*
 * Defines a hidden component that runs the same database-table query path by table key and load
 * cases, but never passes a group. The case list is flattened before solving and split into
 * matching lists of names and combination flags. These go to pelnoVan.createResultDatabaseTable
 * with an empty group name, and the result is returned as a GH_ResultsExtract.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    public class fensaNoQueryDatabaseTable_OBSOLETE : GH_Component
    {
        public fensaNoQueryDatabaseTable_OBSOLETE() : base(ggGH.mPref + "QueryDatabaseTable", "ggQDBT", "This will enable you to query any database table within " + ggGH.mApplication + ". XXX Database Tables are accessible in versions ETABS18 and SAP23 and newer", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }

        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while its GUID still lets saved
        /// documents that contain it load and run it.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Table Key", "K", "Table Key to Query. Refer to Table Display in " + ggGH.mApplication + " for reference keys", GH_ParamAccess.item);
            pManager.AddGenericParameter("Load Case or Combo", "C", "Load Case or Combinations to Include in Database Table Output where Applicable. This is a list (NOT AN ITEM) and will be applied to the Table extraction prior.", GH_ParamAccess.list);
            // The boolean input defaults to false, so the component solves even when S is left
            // unconnected.
            pManager.AddBooleanParameter("Exclude Summaries", "S", "Exclude any summary lines from the Table Data output", GH_ParamAccess.item, false);
            pManager[1].Optional = true;
            // Flattening merges every branch of C into one list, so a single solve sees all
            // supplied cases at once instead of one solve per branch.
            pManager[1].DataMapping = GH_DataMapping.flatten;
        }
        
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item); }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string tableKey = "";
            // The key comes from a generic parameter and is cast to a string by GetData; if it is
            // missing or cannot be read, nothing is output.
            if (DA.GetData(0, ref tableKey))
            {
                List<GH_LoadAggregate> Cases = new List<GH_LoadAggregate>();
                DA.GetDataList(1, Cases);
                List<string> names = new List<string>(Cases.Count);
                List<bool> combo = new List<bool>(Cases.Count);
                for (int i = 0; i < Cases.Count; i++)
                {
                    names.Add(Cases[i].Value.Name);
                    // Each flag matches the name at the same index, and it is true only for
                    // GH_LoadCaseCombo items.
                    combo.Add(Cases[i] is GH_LoadCaseCombo);
                }
                // The group argument is always an empty string here, since this component has no
                // group input.
                GH_ResultsExtract output = new GH_ResultsExtract(pelnoVan.createResultDatabaseTable(tableKey, names, combo, ""));
                DA.SetData(0, output);
            }
        }
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// This GUID differs from the visible query component's GUID, so both can be loaded side by
        /// side in one document.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{9A299447-80AA-4D17-B600-2B472AFAA476}");
        protected override Bitmap Icon => ZenviNia.Properties.Resources.FEpoints;
    }
}
