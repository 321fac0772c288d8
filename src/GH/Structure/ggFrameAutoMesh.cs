/*
 * Builds one frame auto-mesh setting from four inputs and hands it downstream wrapped as
 * GH_AutoMesh. SolveInstance reads the two switches, the segment count and the maximum length,
 * converts the length with the CAD scale factor, and constructs SAPFrame.AutoMesh in a single
 * step.
 */
using System;
using System.Windows.Forms;

using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
  public class ggFrameAutoMesh : ggGHCompStructureAttributes
  {
    public ggFrameAutoMesh() : base(ggGH.mPref + @"FrameAutoMesh", @"ggFAM", "Create Frame AutoMesh")
    {
    }
    public override GH_Exposure Exposure => GH_Exposure.quarternary;
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddBooleanParameter(@"Points", @"P", @"Automatically Mesh at Points", GH_ParamAccess.item, true);
      pManager.AddBooleanParameter(@"Lines", @"L", @"Automatically Mesh at Lines", GH_ParamAccess.item, true);
      pManager.AddIntegerParameter(@"NumSegs", @"S", @"Number of Segments, zero or less to disable", GH_ParamAccess.item);
      pManager.AddNumberParameter(@"Max Length", @"M", @"Maximum Length, zero or less to disable", GH_ParamAccess.item);
      // Segment count and max length have no defaults, so marking them optional lets the component
      // solve with only the two switches connected.
      pManager[2].Optional = pManager[3].Optional = true;
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter(@"AutoMesh", @"A", @"Frame AutoMesh", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      bool p = true, l = true;
      _ = DA.GetData(0, ref p);
      _ = DA.GetData(1, ref l);

      // Used when the segment input is empty, so an unconnected S gives 3 segments. The max length
      // instead falls back to 0, which its input description treats as disabled.
      int numSeg = 3;
      _ = DA.GetData(2, ref numSeg);
      double maxLength = 0;
      _ = DA.GetData(3, ref maxLength);
      // Only the length is scaled, because the segment count is a plain count. Zero stays zero
      // under any factor, so a disabled length stays disabled after conversion.
      double scale = GGRhino.GGRhino.mScaleFromCAD;
      DA.SetData(0, new GH_AutoMesh(new SAPFrame.AutoMesh(p, l, numSeg, maxLength * scale)));
    }
		public override bool Write(GH_IWriter writer) { return base.Write(writer); }
		public override Guid ComponentGuid { get { return new Guid(@"{78C88C79-C575-452F-BEC3-A0F9D90BE05A}"); } }
		protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
	}
}
