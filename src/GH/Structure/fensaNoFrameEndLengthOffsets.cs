/*
 * Turns two end length offsets and a rigid zone factor into a SAPFrameEndLengthOffsets wrapped as
 * GH_FrameEndLengthOffsets. SolveInstance produces output only when all three inputs supply data.
 * It scales the two lengths from CAD units and passes the factor unchanged.
 */
using Grasshopper.Kernel;
using GH_IO.Serialization;
using System;
using System.Drawing;
using System.Windows.Forms;
using Rhino.Geometry;
using ZenviNia.GH;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class fensaNoFrameEndLengthOffsets : ggGHCompStructureAttributeFrame
    {
        public fensaNoFrameEndLengthOffsets() : base(ggGH.mPref + "FrameEndLengthOffsets", "ggFELO", "Create Frame End Length Offsets") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Length1", "L", "End 1 Length Offset", GH_ParamAccess.item);
            pManager.AddNumberParameter("Length2", "L", "End 2 Length Offset", GH_ParamAccess.item);
            // Only Factor has a default (0); the two lengths have none and are not optional, so
            // both must be connected.
            pManager.AddNumberParameter("Factor", "F", "Rigid Zone Factor", GH_ParamAccess.item, 0);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("EndOffsets", "E", "End Offsets", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double overwrite = 0;
            double end1LengthOffset = 0, end2LengthOffset = 0;
            // The && chain stops at the first input that fails to read, so the output stays empty.
            if (DA.GetData(0, ref end1LengthOffset) && DA.GetData(1, ref end2LengthOffset) && DA.GetData(2, ref overwrite))
            {
                // Only lengths are scaled: with a scale of 0.001, lengths 300 and 450 become 0.3
                // and 0.45, while a factor of 0.5 stays 0.5.
                double scale = GGRhino.GGRhino.mScaleFromCAD;
                SAPFrameEndLengthOffsets welo = new SAPFrameEndLengthOffsets(end1LengthOffset * scale, end2LengthOffset * scale, overwrite);
                DA.SetData(0, new GH_FrameEndLengthOffsets(welo));
            }
        }
        /// <summary>
        /// Adds nothing to the base class serialization.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// Saved definitions locate the component by this GUID.
        /// </summary>
        public override Guid ComponentGuid => new Guid("2cd52301-4607-48fc-b577-fc94f86c46d7");
        protected override System.Drawing.Bitmap Icon => ggGH.mBeamAtt;
    }
}
