/*
 * Defines a component that unpacks an enveloped section-cut force result set into seventeen
 * outputs. The first five outputs match the non-enveloped decompose component: cut names, case,
 * result type, unit and cut types. These are followed by six maximum values and then six minimum
 * values, in the order F1, F2, F3, M1, M2, M3. SolveInstance writes each field of the wrapped
 * result to the output at the matching position, and only when that result is not null. If the
 * input is missing or its value is null, nothing is output.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using ZenviNia.Structure.Results;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    public class fensaNoResultSectionCutForcesEnvelopeDecompose : GH_Component
    {
        public fensaNoResultSectionCutForcesEnvelopeDecompose() : base(ggGH.mPref + "DecomposeResultSectionCutForcesEnvelope", "ggRDSectCut", "Decompose Section Forces Envelope", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }

        /// <summary>
        /// Septenary exposure puts this component in the same toolbar section as the other
        /// decompose components.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.septenary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Results Set", "R", "Set Principal Stress Results 2d Elements", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // The first five registrations mirror those of the non-enveloped decompose component,
            // so the two can be swapped without shifting these positions.
            pManager.AddTextParameter("Section Cut", "C", "Section Cut Name", GH_ParamAccess.list);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.item);
            pManager.AddTextParameter("Result", "R", "Result Type", GH_ParamAccess.item);
            pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.item);
            pManager.AddTextParameter("Section Cut Type", "C", "Analysis Section Cut or Design Section Cut", GH_ParamAccess.list);
            // The maximum outputs take positions 5 to 10 in the order F1, F2, F3, M1, M2, M3.
            // SolveInstance depends on this order, so moving any registration here requires the
            // matching SetDataList index to change.
            pManager.AddNumberParameter("F1Max", "F1", "Envelope Max Analysis: The force in the section cut local axes F1 direction [F]. Design: The axial force in the section cut [F]", GH_ParamAccess.item);
            pManager.AddNumberParameter("F2Max", "F2", "Envelope Max Analysis: The force in the section cut local axes F2 direction [F]. Design: The shear force in the section cut local 2 direction [F]", GH_ParamAccess.item);
            pManager.AddNumberParameter("F3Max", "F3", "Envelope Max Analysis: The force in the section cut local axes F3 direction [F]. Design: The shear force in the section cut local 3 direction [F]", GH_ParamAccess.item);
            pManager.AddNumberParameter("M1Max", "M1", "Envelope Max Analysis: The moments about the section cut local axes for M1 result [FL]. Design: Torsion [FL]", GH_ParamAccess.item);
            pManager.AddNumberParameter("M2Max", "M2", "Envelope Max Analysis: The moments about the section cut local axes for M2 result [FL]. Design: Moment about the section cut local 2 axis [FL]", GH_ParamAccess.item);
            pManager.AddNumberParameter("M3Max", "M3", "Envelope Max Analysis: The moments about the section cut local axes for M3 result [FL]. Design: Moment about the section cut local 3-axis [FL]", GH_ParamAccess.item);

            // The minimum outputs follow at positions 11 to 16 in the same F1-to-M3 order. For
            // example, F1Min is at 11, six places after F1Max at 5, and every minimum keeps that
            // same offset from its maximum.
            pManager.AddNumberParameter("F1Min", "F1", "Envelope Min Analysis: The force in the section cut local axes F1 direction [F]. Design: The axial force in the section cut [F]", GH_ParamAccess.item);
            pManager.AddNumberParameter("F2Min", "F2", "Envelope Min Analysis: The force in the section cut local axes F2 direction [F]. Design: The shear force in the section cut local 2 direction [F]", GH_ParamAccess.item);
            pManager.AddNumberParameter("F3Min", "F3", "Envelope Min Analysis: The force in the section cut local axes F3 direction [F]. Design: The shear force in the section cut local 3 direction [F]", GH_ParamAccess.item);
            pManager.AddNumberParameter("M1Min", "M1", "Envelope Min Analysis: The moments about the section cut local axes for M1 result [FL]. Design: Torsion [FL]", GH_ParamAccess.item);
            pManager.AddNumberParameter("M2Min", "M2", "Envelope Min Analysis: The moments about the section cut local axes for M2 result [FL]. Design: Moment about the section cut local 2 axis [FL]", GH_ParamAccess.item);
            pManager.AddNumberParameter("M3Min", "M3", "Envelope Min Analysis: The moments about the section cut local axes for M3 result [FL]. Design: Moment about the section cut local 3-axis [FL]", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetSectionCutForcesEnvelope inRS = null;
            // If the input is not a GH_ResultSetSectionCutForcesEnvelope, GetData fails and the
            // component sets no outputs.
            if (DA.GetData(0, ref inRS))
            {
                SAPResultsSetSectionCutEnvelope result = inRS.Value;
                // A null envelope value leaves all seventeen outputs empty, so downstream
                // components receive no partial data.
                if(result!=null)
                {
                    // Cut names and cut types go out as lists, while the case, result type and
                    // unit go out as single values.
                    DA.SetDataList(0, result.mCutNames);
                    DA.SetData(1, result.mCase);
                    DA.SetData(2, result.mResult);
                    DA.SetData(3, result.mUnit);
                    DA.SetDataList(4, result.mCutTypes);
                    // Each maximum field is written as a whole list to positions 5 to 10.
                    DA.SetDataList(5, result.mF1Max);
                    DA.SetDataList(6, result.mF2Max);
                    DA.SetDataList(7, result.mF3Max);
                    DA.SetDataList(8, result.mM1Max);
                    DA.SetDataList(9, result.mM2Max);
                    DA.SetDataList(10, result.mM3Max);

                    // The minimum fields use positions 11 to 16, in the same field order as the
                    // maximums.
                    DA.SetDataList(11, result.mF1Min);
                    DA.SetDataList(12, result.mF2Min);
                    DA.SetDataList(13, result.mF3Min);
                    DA.SetDataList(14, result.mM1Min);
                    DA.SetDataList(15, result.mM2Min);
                    DA.SetDataList(16, result.mM3Min);
                }
            }
        }

        /// <summary>
        /// Write only calls the base implementation, so nothing beyond standard component state is
        /// saved.
        /// </summary>
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// Grasshopper accepts this GUID string without braces; changing its value would stop saved
        /// documents from finding the component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("c9fa4dac-cdb1-40b5-ba2a-237012c665af");
        protected override Bitmap Icon => ZenviNia.Properties.Resources.FEpoints;
    }
}
