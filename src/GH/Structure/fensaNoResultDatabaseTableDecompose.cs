/*
 * Defines a component that unpacks a database-table result set into its table key, its field keys
 * and its row values. The field keys are taken from the first row only. Each row's values become
 * one branch of a text tree, under the current target path with the row index appended. A result
 * with no rows raises an error and sets no outputs.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Data;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    public class fensaNoResultDatabaseTableDecompose : GH_Component
    {
        public fensaNoResultDatabaseTableDecompose() : base(ggGH.mPref + "DecomposeResultDatabaseTable", "ggRDDBT", "Decompose a Database Table Query Result into Rows of Data", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }

        /// <summary>
        /// Septenary exposure places the component in the seventh toolbar section, alongside the
        /// other decompose components.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.septenary;
        
        protected override void RegisterInputParams(GH_InputParamManager pManager) { pManager.AddGenericParameter("Result Set", "R", "Table Results Set", GH_ParamAccess.item); }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Table Key", "K", "The " + ggGH.mApplication + "Table Key.", GH_ParamAccess.item);
            pManager.AddTextParameter("Keys", "K", "List of Output Table Keys", GH_ParamAccess.list);
            // The tree output holds one branch per table row, and each branch lists that row's
            // values as text.
            pManager.AddTextParameter("Items", "I", "Items as Tree. Each list items relates to a row of the result table.", GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetDatabaseTable inRS = null;
            if (DA.GetData(0, ref inRS))
            {
                SAPDatabaseTableResult result = inRS.Value;
                // This check also protects the First() call below, which would throw on an empty
                // row list.
                if(result.mRows.Count == 0)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Results not available");
                    return;
                }
                // mResult is sent to the Table Key output.
                DA.SetData(0, result.mResult);
                // Only the first row's FieldKeys are output; the keys of later rows are not read.
                DA.SetDataList(1, result.mRows.First().FieldKeys());

                GH_Structure<GH_String> gh=new GH_Structure<GH_String>();
                // ParameterTargetPath gives the path for the current iteration, so rows from
                // different input branches land under separate parent paths.
                GH_Path path = DA.ParameterTargetPath(2);
                for(int i=0;i<result.mRows.Count;i++)
                {
                    // ConvertAll wraps each string of the row in a GH_String, keeping the row's
                    // order.
                    List<GH_String> ghs = result.mRows[i].Results().ConvertAll(x => new GH_String(x));
                    // Appending the row index builds each branch path: 3 rows at target path {0}
                    // give branches {0;0}, {0;1} and {0;2}.
                    gh.AppendRange(ghs, path.AppendElement(i));
                }
                DA.SetDataTree(2, gh);
            }
        }
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid => new Guid("{696FD532-4FA3-48EB-A9A5-4C0EF2FC425E}");
        protected override Bitmap Icon => ZenviNia.Properties.Resources.BeamAttribute;
    }
}
