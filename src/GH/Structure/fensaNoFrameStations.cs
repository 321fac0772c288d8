/*
 * Creates frame output station settings from either a maximum spacing or a minimum station count,
 * plus flags for adding stations at intersections and at concentrated loads. SolveInstance first
 * requires both flags, then prefers spacing over count. It reports an error when neither spacing
 * nor count is given, otherwise it wraps the StationsFrame as GH_FrameStations.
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
    public class fensaNoFrameStations : ggGHCompStructureAttributeFrame
    {
        public fensaNoFrameStations() : base(ggGH.mPref + "FrameStation", "ggFS", "Create Frame Station Attributes") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("MaxSpacing", "S", "Max Spacing of Stations", GH_ParamAccess.item);
            pManager.AddIntegerParameter("MinNumber", "N", "Min Number of Stations", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Intersections", "I", "Intersections with other Elements", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Concentrated", "C", "Concentrated Load Locations", GH_ParamAccess.item, true);
            // Spacing and count are optional because only one is needed; the two flags default to
            // true.
            pManager[0].Optional = pManager[1].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("FrameStation", "S", "Frame Station", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These starting values never reach a constructor, since each is used only after a
            // successful read.
            double spacing = double.NaN;
            int num = 0;
            bool intersections = true;
            bool concentrated = true;
            if (DA.GetData(2, ref intersections) && DA.GetData(3, ref concentrated))
            {
                StationsFrame stations = null;
                // Spacing wins when both are given; it is a length, so it is scaled (1000 with a
                // scale of 0.001 gives 1), while a count is passed unscaled.
                if (DA.GetData(0, ref spacing))
                    stations = new StationsFrame(spacing * GGRhino.GGRhino.mScaleFromCAD, intersections, concentrated);
                else if (DA.GetData(1, ref num))
                    stations = new StationsFrame(num, intersections, concentrated);
                else
                {
                    // Returning here leaves the output empty for this solve.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No recognized spacing or minumum");
                    return;
                }
                DA.SetData(0, new GH_FrameStations(stations));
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
        /// Saved definitions locate the component by this GUID, so it must not change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("77024e1a-67ce-4c17-b01c-ebf3f4780d56");
        protected override System.Drawing.Bitmap Icon => ggGH.mBeamAtt;
    }
}
