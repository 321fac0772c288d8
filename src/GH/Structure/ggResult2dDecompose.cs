/*
 * Unpacks a 2d element result set into Grasshopper outputs. SolveInstance copies the element IDs
 * and sets the case name, the result name and the unit as single text items. It then rebuilds the
 * per-entry node lists and value lists as data trees, each branch under the output's target path
 * with the entry index appended. The max and min of the set go out as single numbers, and nothing
 * is output when the input delivers no result set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Properties;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Grasshopper.Kernel.Data;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class ggResult2dDecompose : GH_Component
    {
        public ggResult2dDecompose() : base(ggGH.mPref + "DecomposeResultSet2d", "ggRD2dSet", "Decompose 2d Elemnt Result Set", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Set", "R", "2d Element Results Set", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.item);
            pManager.AddTextParameter("Result", "R", "Result", GH_ParamAccess.item);
            pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.item);

            // Node numbers are integers, and a 0 in a branch marks the element center rather than
            // a node.
            pManager.AddIntegerParameter("Nodes", "N", "Nodes, 0 represents element center", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Values", "V", "Values", GH_ParamAccess.tree);

            pManager.AddNumberParameter("Max", "M", "Max", GH_ParamAccess.item);
            pManager.AddNumberParameter("Min", "M", "Min", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSet2dElements r = null;
            if (DA.GetData(0, ref r))
            {
                ResultSet2dElements rs = r.Value;
                DA.SetDataList(0, rs.mIDs);
                // These text outputs are registered as items, so the strings are set directly
                // without being wrapped in a list.
                DA.SetData(1, rs.mCase);
                DA.SetData(2, rs.mResult);
                DA.SetData(3, rs.mUnit);

                // Branch i receives the node numbers of entry i of mNodes, in their stored order.
                GH_Structure<GH_Integer> nodes = new GH_Structure<GH_Integer>();
                for (int i = 0; i < rs.mNodes.Count; i++)
                {
                    List<int> data = rs.mNodes[i];
                    // Each integer is wrapped in a GH_Integer because the tree holds Grasshopper
                    // goo types, not plain ints.
                    List<GH_Integer> listPos = new List<GH_Integer>(data.Count);
                    for (int j = 0; j < data.Count; j++)
                        listPos.Add(new GH_Integer(data[j]));
                    // Entry i goes under the set's own target path, as in the 1d decomposer.
                    nodes.AppendRange(listPos, DA.ParameterTargetPath(4).AppendElement(i));
                }
                DA.SetDataTree(4, nodes);
                // Value branches are built the same way as the node branches, one branch per entry
                // of mResults.
                GH_Structure<GH_Number> results = new GH_Structure<GH_Number>();
                for (int i = 0; i < rs.mResults.Count; i++)
                {
                    List<double> data = rs.mResults[i];
                    List<GH_Number> ghResults = new List<GH_Number>(data.Count);
                    for (int j = 0; j < data.Count; j++)
                        ghResults.Add(new GH_Number(data[j]));
                    // Values use the same paths as Nodes, so each value branch pairs with the
                    // node branch of the same index.
                    results.AppendRange(ghResults, DA.ParameterTargetPath(5).AppendElement(i));
                }
                DA.SetDataTree(5, results);

                // One max and one min cover the whole set, not each element.
                DA.SetData(6, rs.mMax);
                DA.SetData(7, rs.mMin);
            }
        }
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new System.Guid("{2AAB384C-E33D-4BBF-9509-B122FF6E7145}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Resources.FEpoints; } }
    }
}
