/*
 * Defines a component that unpacks a section-cut force result set into eleven separate outputs.
 * SolveInstance reads the wrapped result set, and if its value is not null it writes each field to
 * the output whose index matches its place in RegisterOutputParams. The outputs are the cut names,
 * the case, the result type, the unit and the cut types, followed by the three forces and the
 * three moments. If the input is missing or holds a null value, every output stays empty.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using ZenviNia.Structure.Results;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    public class fensaNoResultSectionCutForcesDecompose : GH_Component
    {
        public fensaNoResultSectionCutForcesDecompose() : base(ggGH.mPref + "DecomposeResultSectionCutForces", "ggRDSectCut", "Decompose Section Forces", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }

        /// <summary>
        /// Septenary exposure groups this component with the other decompose components in the
        /// seventh toolbar section.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.septenary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Results Set", "R", "Set Principal Stress Results 2d Elements", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // The outputs are registered in order, and SolveInstance addresses them by position,
            // so the index used for each SetData or SetDataList call must match the registration
            // order here. Adding or reordering an output shifts every index after it.
            pManager.AddTextParameter("Section Cut", "C", "Section Cut Name", GH_ParamAccess.list);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.item);
            pManager.AddTextParameter("Result", "R", "Result Type", GH_ParamAccess.item);
            pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.item);
            pManager.AddTextParameter("Section Cut Type", "C", "Analysis Section Cut or Design Section Cut", GH_ParamAccess.list);
            // Outputs F1 to M3 take positions 5 to 10: the three forces first, then the three
            // moments.
            pManager.AddNumberParameter("F1", "F1", "Analysis: The force in the section cut local axes F1 direction [F]. Design: The axial force in the section cut [F]", GH_ParamAccess.item);
            pManager.AddNumberParameter("F2", "F2", "Analysis: The force in the section cut local axes F2 direction [F]. Design: The shear force in the section cut local 2 direction [F]", GH_ParamAccess.item);
            pManager.AddNumberParameter("F3", "F3", "Analysis: The force in the section cut local axes F3 direction [F]. Design: The shear force in the section cut local 3 direction [F]", GH_ParamAccess.item);
            pManager.AddNumberParameter("M1", "M1", "Analysis: The moments about the section cut local axes for M1 result [FL]. Design: Torsion [FL]", GH_ParamAccess.item);
            pManager.AddNumberParameter("M2", "M2", "Analysis: The moments about the section cut local axes for M2 result [FL]. Design: Moment about the section cut local 2 axis [FL]", GH_ParamAccess.item);
            pManager.AddNumberParameter("M3", "M3", "Analysis: The moments about the section cut local axes for M3 result [FL]. Design: Moment about the section cut local 3-axis [FL]", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetSectionCutForces inRS = null;
            // If the input cannot be read as a GH_ResultSetSectionCutForces, GetData returns false
            // and nothing is set.
            if (DA.GetData(0, ref inRS))
            {
                SAPResultsSetSectionCut result = inRS.Value;
                // A wrapper whose value is null leaves all eleven outputs empty instead of setting
                // only some of them.
                if(result!=null)
                {
                    // Cut names and cut types are sent as lists, while the case, result type and
                    // unit are single values.
                    DA.SetDataList(0, result.mCutNames);
                    DA.SetData(1, result.mCase);
                    DA.SetData(2, result.mResult);
                    DA.SetData(3, result.mUnit);
                    DA.SetDataList(4, result.mCutTypes);
                    // Each force and moment field is sent as a whole list to its output: F1 at 5
                    // through M3 at 10.
                    DA.SetDataList(5, result.mF1);
                    DA.SetDataList(6, result.mF2);
                    DA.SetDataList(7, result.mF3);
                    DA.SetDataList(8, result.mM1);
                    DA.SetDataList(9, result.mM2);
                    DA.SetDataList(10, result.mM3);
                }
            }
        }
        /// <summary>
        /// Write adds nothing to the base implementation, so only standard component state is
        /// saved.
        /// </summary>
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }

        /// <summary>
        /// This GUID ties saved documents to this component and must stay unique among the
        /// decompose components.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{853459CE-D966-48E8-99C1-F77EF56AF1AE}");
        protected override Bitmap Icon => ZenviNia.Properties.Resources.FEpoints;
    }
}
