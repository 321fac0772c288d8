/*
 * Produces an automatic end length offset setting from a flag and a rigid zone factor, passing
 * both unchanged to the SAPFrameEndLengthOffsets(bool, double) constructor and wrapping the result
 * as GH_FrameEndLengthOffsets. No value is scaled because no length is entered.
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
    public class fensaNoFrameEndLengthOffsetsAuto : ggGHCompStructureAttributeFrame
    {
        public fensaNoFrameEndLengthOffsetsAuto() : base(ggGH.mPref + "FrameEndLengthOffsetsAuto", "ggFELOA", "Create Frame End Length Offsets Automatic") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Both inputs have defaults (false and 0), so an unconnected component still has
            // values to solve with.
            pManager.AddBooleanParameter("AutoOffset", "A", "Automatic Offset from connectivity", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Factor", "F", "Rigid Zone Factor", GH_ParamAccess.item, 0);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("EndOffsets", "E", "End Offsets", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double overwrite = 0;
            bool auto = false;
            // The nested checks emit output only when both the flag and the factor are read.
            if (DA.GetData(0, ref auto))
            {
                if (DA.GetData(1, ref overwrite))
                {
                    // A false flag still yields an output object; the flag is stored rather than
                    // used to skip creation.
                    SAPFrameEndLengthOffsets welo = new SAPFrameEndLengthOffsets(auto, overwrite);
                    DA.SetData(0, new GH_FrameEndLengthOffsets(welo));
                }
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
        public override Guid ComponentGuid => new Guid("2e665094-4e0b-4d29-82b3-0ac30b5d04d5");
        protected override System.Drawing.Bitmap Icon => ggGH.mBeamAtt;
    }
}
