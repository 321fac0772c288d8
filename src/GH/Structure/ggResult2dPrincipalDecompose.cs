/*
 * Splits a 2d principal stress result set into Grasshopper outputs. It emits the element IDs and
 * the case, result and unit names, then the location, the max and min stress magnitude, and the
 * max and min stress direction of each point. SolveInstance checks that the input delivered a
 * wrapper and that the wrapped set is not null before it writes anything. The per-point lists are
 * written unchanged, in the order the set stores them.
 */
using System;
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
    public class ggResult2dPrincipalDecompose : GH_Component
    {
        public ggResult2dPrincipalDecompose() : base(ggGH.mPref + "DecomposeResultSet2dPrincipalStress", "ggRDPrinStress", "Decompose 2d Principal Stress Result", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Results Set", "R", "Set Principal Stress Results 2d Elements", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.item);
            pManager.AddTextParameter("Result", "R", "Result", GH_ParamAccess.item);
            pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.item);

            // Locations are output as points. The four outputs that follow hold the stress
            // magnitudes as numbers and the stress directions as vectors.
            pManager.Register_PointParam("Location", "L", "Location");
            pManager.AddNumberParameter("Max Stress Magnitude", "S1", "Max Stress Magnitude", GH_ParamAccess.item);
            pManager.AddNumberParameter("Min Stress Magnitude", "S2", "Min Stress Magnitude", GH_ParamAccess.item);
            pManager.AddVectorParameter("Max Stress Direction", "D1", "Max Stress Direction", GH_ParamAccess.item);
            pManager.AddVectorParameter("Min Stress Direction", "D2", "Min Stress Direction", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetPrincipalStress r = null;
            if (DA.GetData(0, ref r))
            {
                ResultSet2dElementsPrincipalStress rs = r.Value;
                // A wrapper can hold a null set, and in that case every output stays empty instead
                // of failing on the field reads below.
                if (rs != null)
                {
                    DA.SetDataList(0, rs.mIDs);
                    DA.SetData(1, rs.mCase);
                    DA.SetData(2, rs.mResult);
                    DA.SetData(3, rs.mUnit);
                    // The five per-point lists go out as flat lists, one item per stored point and
                    // with no tree structure.
                    DA.SetDataList(4, rs.mLocations);
                    DA.SetDataList(5, rs.mStressMax);
                    DA.SetDataList(6, rs.mStressMin);
                    DA.SetDataList(7, rs.mDirMax);
                    DA.SetDataList(8, rs.mDirMin);
                }
            }
        }
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new System.Guid("{58313A99-B308-4e55-AD1C-409F9D75813D}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Resources.FEpoints; } }
    }
}
