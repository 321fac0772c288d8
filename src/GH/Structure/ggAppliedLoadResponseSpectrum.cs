/*
 * A single Grasshopper component builds an applied load for a response spectrum load case
 * direction from a spectrum function, a direction, a scale factor and an angle, and outputs it
 * wrapped as a GH_ResponseSpectraAppliedLoad. It has no load pattern input, so unlike the PSD,
 * steady state and time history components, every U1–U3 scale factor is multiplied by
 * GGRhino.mScaleFromCAD.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using System.Drawing;
using ZenviNia.GGRhino;
using System.Drawing.Imaging;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
	public class ggAppliedLoadResponseSpectrum : ggGHComp
	{
		public ggAppliedLoadResponseSpectrum()
		  : base(ggGH.mPref + "AppliedLoadResponseSpectrum", "ggSPL", "Create a Load Applied for a Response Spectrum Load Case Direction",
				ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign") { }
		public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Function", "F", "The response spectrum function in-which the load should be applied", GH_ParamAccess.item);
			string[] dirs = Enum.GetNames(typeof(SAPResponseAnalysisAppliedLoad.DIRECTION));// enums with AddIntegerParameter https://discourse.mcneel.com/t/using-c-gh-how-to-add-dropdown-list-to-gh-component/103612
			pManager.AddIntegerParameter("Load Name Dir", "L", "Load Direction:" + ggGHBasic.summarizeEnum(dirs), GH_ParamAccess.item, (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U1);
			ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, dirs);
			pManager.AddNumberParameter("Scale Factor", "F", "Scale Factor to be applied. " +
				"The scale factor of each load assigned to the load case. [L/s2] for U1 U2 and U3; otherwise unitless", GH_ParamAccess.item, 1);
			pManager.AddGenericParameter("Coord System", "C", "Coord System to apply the loading too. XXX ONLY GLOBAL CO_ORDINATE SYSTEM CURRENT Available", GH_ParamAccess.item);
			pManager.AddNumberParameter("Angle", "A", "This is an array that includes the angle between the acceleration local 1 axis and the +X-axis of the coordinate system specified by the CSys item. " +
				"The rotation is about the Z-axis of the ", GH_ParamAccess.item, 0);
			// Scale factor, coordinate system and angle are optional; function and direction must
			// be supplied or left at their defaults.
			pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Spectrum Applied Load", "L", "A Spectural Load item which can be to be applied to a Reponse Spectrum Load Direction", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// If input 0 yields nothing, the component sets no output.
			GH_ResponseSpectra function = new GH_ResponseSpectra();
			double dScale = 1;
			double angle = 0;
			int nDir = 0;
			if (DA.GetData(0, ref function))
			{
				DA.GetData(1, ref nDir);
				DA.GetData(2, ref dScale);
				DA.GetData(4, ref angle);
				double l = GGRhino.GGRhino.mScaleFromCAD;
				// With no pattern option, every U1–U3 load is scaled. Example: scale 1 and
				// mScaleFromCAD 0.001 gives 0.001; other directions keep 1.
				if (nDir == (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U1 || nDir == (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U2 || nDir == (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U3)
					dScale *= l;
				// This constructor takes its arguments in a different order from the other
				// applied-load constructors: function name, scale, angle, then direction.
				GH_ResponseSpectraAppliedLoad goo = new GH_ResponseSpectraAppliedLoad(new SAPResponseSpectrumAppliedLoad(function.Value.Name, dScale, angle, (SAPResponseAnalysisAppliedLoad.DIRECTION)nDir));
				DA.SetData(0, goo);
			}
		}
		public override Guid ComponentGuid { get { return new Guid("{B9383A65-7219-42C8-BC83-88F7D1FFC952}"); } }
		protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
	}
}
