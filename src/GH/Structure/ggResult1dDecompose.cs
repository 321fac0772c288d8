/*
 * Unpacks a 1d element result set into separate Grasshopper outputs. SolveInstance copies the
 * element IDs and wraps the case name, the result name and the unit each as a one-item text list.
 * It then rebuilds the nested position and value lists as data trees in which branch i holds entry
 * i of the set. Max and min go out as single numbers, and every output stays empty when the input
 * supplies no result set.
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
    public class ggResult1dDecompose : GH_Component
    {
        public ggResult1dDecompose() : base(ggGH.mPref + "DecomposeResultSet" + ggGH.mLabelBeam + "Force", "ggRD1dSet", "Decomposes 1d Element Result Set", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Results Set", "R", "1d Elements Result Set", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.list);
            pManager.AddTextParameter("Result", "R", "Result", GH_ParamAccess.list);
            pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.list);

            // As the description states, the first and last position in each branch lie at the
            // element's nodes.
            pManager.AddNumberParameter("Pos", "P", "Pos, 1st and last value represent node", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Values", "V", "Values", GH_ParamAccess.tree);

            pManager.AddNumberParameter("Max", "M", "Max", GH_ParamAccess.item);
            pManager.AddNumberParameter("Min", "M", "Min", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSet1dElements r = null;
            if (DA.GetData(0, ref r))
            {
                ResultSet1dElements rs = r.Value;
                DA.SetDataList(0, rs.mIDs);
                // Case, result and unit are registered as list outputs, so each single string is
                // wrapped in a one-item list.
                DA.SetDataList(1, new List<GH_String>() { new GH_String(rs.mCase) });
                DA.SetDataList(2, new List<GH_String>() { new GH_String(rs.mResult) });
                DA.SetDataList(3, new List<GH_String>() { new GH_String(rs.mUnit) });

                GH_Structure<GH_Number> pos = new GH_Structure<GH_Number>();
                // The target path is read once and extended for each entry. With a target path of
                // {0}, for example, entry 2 lands in branch {0;2}.
                GH_Path path = DA.ParameterTargetPath(4);
                for (int i = 0; i < rs.mPos.Count; i++)
                {
                    List<double> data = rs.mPos[i];
                    // Each inner list of doubles becomes a list of GH_Number so that it can be
                    // appended to the tree as one branch.
                    List<GH_Number> listPos = new List<GH_Number>(data.Count);
                    for (int j = 0; j < data.Count; j++)
                        listPos.Add(new GH_Number(data[j]));
                    pos.AppendRange(listPos, path.AppendElement(i));
                }
                DA.SetDataTree(4, pos);
                GH_Structure<GH_Number> results = new GH_Structure<GH_Number>();
                for (int i = 0; i < rs.mResults.Count; i++)
                {
                    List<double> data = rs.mResults[i];
                    List<GH_Number> ghResults = new List<GH_Number>(data.Count);
                    for (int j = 0; j < data.Count; j++)
                        ghResults.Add(new GH_Number(data[j]));
                    // Values use the same path scheme as Pos, so branch i of Values lines up with
                    // branch i of Pos.
                    results.AppendRange(ghResults, DA.ParameterTargetPath(5).AppendElement(i));
                }
                DA.SetDataTree(5, results);

                // A single max and a single min are set for the whole set, not one per element.
                DA.SetData(6, rs.mMax);
                DA.SetData(7, rs.mMin);

            }
        }
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new System.Guid("{fcb0227e-afa4-4e24-b563-16dafb6983e6}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Resources.BeamAttribute; } }
    }
}
