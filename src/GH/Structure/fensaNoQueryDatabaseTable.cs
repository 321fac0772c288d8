/*
 * Defines a Grasshopper component that queries a database table by key, optionally narrowed to
 * chosen load cases or combinations and to a group. SolveInstance reads the key first and stops
 * with no output if none is supplied. It then turns the case list into two lists, one of names and
 * one of combination flags, and reads the group's name. These go to
 * pelnoVan.createResultDatabaseTable, and the result is wrapped in a GH_ResultsExtract for the
 * single output.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Ifc;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    public class fensaNoQueryDatabaseTable : GH_Component
    {
        /// <summary>
        /// The component name is ggGH.mPref followed by "QueryDatabaseTable", and the subcategory
        /// is ggGH.mGHSubCat with "Solver" appended, so it shares a toolbar group with the other
        /// result components.
        /// </summary>
        public fensaNoQueryDatabaseTable() : base(ggGH.mPref + "QueryDatabaseTable", "ggQDBT", "This will enable you to query any database table within " + ggGH.mApplication + ". XXX Database Tables are accessible in versions ETABS18 and SAP23 and newer", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }

        public override GH_Exposure Exposure => GH_Exposure.primary;
        
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Table Key", "K", "Table Key to Query. Refer to Table Display in " + ggGH.mApplication + " for reference keys", GH_ParamAccess.item);
            pManager.AddGenericParameter("Load Case or Combo", "C", "Load Case or Combinations to Include in Database Table Output where Applicable. This is a list (NOT AN ITEM) and will be applied to the Table extraction prior.", GH_ParamAccess.list);
            pManager.AddGenericParameter("Group", "G", "Applicable Group", GH_ParamAccess.item);
            // This chained assignment makes both the case list and the group optional, so only the
            // table key is required.
            pManager[1].Optional = pManager[2].Optional = true;
        }
        
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item); }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string tableKey = "";
            // When K has no data, GetData returns false and the component sets no output at all.
            if (DA.GetData(0, ref tableKey))
            {
                List<GH_LoadAggregate> Cases = new List<GH_LoadAggregate>();
                // If C is unconnected, Cases stays empty, and empty name and flag lists are passed
                // on.
                DA.GetDataList(1, Cases);
                // The two lists stay matched by index: a load case "A" followed by a combination
                // "B" gives names ["A","B"] and combo [false,true].
                List<string> names = new List<string>(Cases.Count);
                List<bool> combo = new List<bool>(Cases.Count);
                for (int i = 0; i < Cases.Count; i++)
                {
                    names.Add(Cases[i].Value.Name);
                    // Only a GH_LoadCaseCombo counts as a combination; every other
                    // GH_LoadAggregate is flagged false.
                    combo.Add(Cases[i] is GH_LoadCaseCombo);
                }
                string group = "";
                GH_List inPnts = null;
                // The group input is read as a GH_List, and only its Value.Name reaches the query;
                // when G is empty the group stays "".
                if (DA.GetData(2, ref inPnts))
                    group = inPnts.Value.Name;
                GH_ResultsExtract output = new GH_ResultsExtract(pelnoVan.createResultDatabaseTable(tableKey, names, combo, group));
                DA.SetData(0, output);
            }
        }
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// Grasshopper uses this GUID to find the component when a saved document is loaded, so
        /// changing it stops existing files from resolving it.
        /// </summary>
        public override Guid ComponentGuid => new Guid("11a96d9a-0d66-4887-ade4-2dce4c492d06");
        protected override Bitmap Icon => ZenviNia.Properties.Resources.FEpoints;
    }
}
