/*
 * Five Grasshopper components each turn their inputs into one applied-load item for a SAP load
 * case: modal acceleration, modal (acceleration, pattern or link), PSD, steady state and time
 * history. Each builds a direction dropdown from the names of
 * SAPResponseAnalysisAppliedLoad.DIRECTION. In SolveInstance each reads inputs by index, keeping
 * the local default wherever GetData finds nothing. Each then wraps a new SAP load object in a goo
 * type for its single output. The PSD, steady state and time history components stop with an error
 * unless the function input holds their matching user-defined function type, and they scale U1–U3
 * factors by GGRhino.mScaleFromCAD only when no load pattern is given.
 */
using System;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
	/// <summary>
	/// Produces a modal applied load fixed to the acceleration type, with an empty load pattern
	/// name and static correction off; only direction, maximum cycles and target ratio come from
	/// the inputs.
	/// </summary>
	public class ggAppliedLoadModalAcceleration : ggGHComp
	{
		public ggAppliedLoadModalAcceleration()
		  : base(ggGH.mPref + "AppliedLoadModalAccel", "ggMALA", "Create an Acceleration Load Applied for a Modal Eigin or Modal Ritz Load Case",
				ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign") { }
		/// <summary>
		/// Places the component in the septenary tier of its ribbon panel, like the other
		/// applied-load components here.
		/// </summary>
		public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			// The enum names become both the description text and the dropdown entries, and
			// SolveInstance casts the chosen integer straight back to DIRECTION, so reordering or
			// renaming the enum changes what a stored integer means.
			string[] dirs = Enum.GetNames(typeof(SAPResponseAnalysisAppliedLoad.DIRECTION));// enums with AddIntegerParameter https://discourse.mcneel.com/t/using-c-gh-how-to-add-dropdown-list-to-gh-component/103612
			pManager.AddIntegerParameter("Load Name Dir", "L", "Load Direction:" + ggGHBasic.summarizeEnum(dirs), GH_ParamAccess.item, (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U1);
			// pManager[0] is the direction parameter just added; the as-cast gives null if it is
			// not a Param_Integer.
			ggGHBasic.setIntParameterWithEnum(pManager[0] as Grasshopper.Kernel.Parameters.Param_Integer, dirs);
			pManager.AddIntegerParameter("Max Cycles", "C", "Maximum Number of Cycles. XXX Only used for Modal Ritz Load Cases", GH_ParamAccess.item, 0);
			pManager.AddNumberParameter("Target Dyn Par", "C", "Target Dyn. Par Ratio Between 0 and 100", GH_ParamAccess.item, 99);
			// Marks Max Cycles (index 1) optional; the direction and target ratio inputs fall back
			// to their registered defaults.
			pManager[1].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Modal Applied Load", "L", "A Spectural Load item which can be to be applied to a Reponse Spectrum Load Direction", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// These locals hold the values used when GetData retrieves nothing, since its return
			// values are not checked here.
			int nDir = 0;
			int nCyc = 0;
			double dTgt = 99;
			DA.GetData(0, ref nDir);
			DA.GetData(1, ref nCyc);
			DA.GetData(2, ref dTgt);
			// The empty string is the load pattern name and false the static correction flag, in
			// the same argument positions as the general modal component's call below.
			GH_ModalAppliedLoad goo = new GH_ModalAppliedLoad(new SAPModalCaseAppliedLoad(SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.ACCEL, (SAPResponseAnalysisAppliedLoad.DIRECTION)nDir, "", nCyc, false, dTgt));
			DA.SetData(0, goo);
		}
		/// <summary>
		/// The GUID identifies the component in saved definitions; changing it would stop existing
		/// files from finding this component.
		/// </summary>
		public override Guid ComponentGuid { get { return new Guid("3aee4248-4c4e-420e-a4e2-5e4bc62b8f49"); } }
		protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
	}
	/// <summary>
	/// Modal applied load whose type is chosen from the inputs: LINK when Link Type is true, else
	/// LOAD when a named load pattern is supplied, else ACCEL; direction, cycles, static correction
	/// and target ratio are passed through in every case.
	/// </summary>
	public class ggAppliedLoadModal : ggGHComp
	{
		public ggAppliedLoadModal()
		  : base(ggGH.mPref + "AppliedLoadModal", "ggMAL", "Create a Load Applied for a Modal Eigin or Modal Ritz Load Case",
				ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign") { }
		public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			string[] dirs = Enum.GetNames(typeof(SAPResponseAnalysisAppliedLoad.DIRECTION));// enums with AddIntegerParameter https://discourse.mcneel.com/t/using-c-gh-how-to-add-dropdown-list-to-gh-component/103612
			pManager.AddIntegerParameter("Load Name Dir", "L", "Load Direction:" + ggGHBasic.summarizeEnum(dirs), GH_ParamAccess.item, (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U1);
			ggGHBasic.setIntParameterWithEnum(pManager[0] as Grasshopper.Kernel.Parameters.Param_Integer, dirs);
			// Read as a GH_LoadCase in SolveInstance; only its Name is kept.
			pManager.AddGenericParameter("Load Pattern", "P", "Optional Load Pattern which will OVERRIDE the Load Direction with a specified load Pattern", GH_ParamAccess.item);
			pManager.AddBooleanParameter("Link Type", "L", "If Link Load Type the Load Direction and Load Pattern are Overriden", GH_ParamAccess.item, false);
			pManager.AddIntegerParameter("Max Cycles", "C", "Maximum Number of Cycles. XXX Only used for Modal Ritz Load Cases", GH_ParamAccess.item, 0);
			pManager.AddBooleanParameter("Static Correction", "S", "Static Correction. XXX Only used for Modal Eigen Load Cases", GH_ParamAccess.item, true);
			pManager.AddNumberParameter("Target Dyn Par", "C", "Target Dyn. Par Ratio Between 0 and 100", GH_ParamAccess.item, 99);
			// Only the load pattern at index 1 is optional.
			pManager[1].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Modal Applied Load", "L", "A Spectural Load item which can be to be applied to a Reponse Spectrum Load Direction", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			int nDir = 0;
			int nCyc = 0;
			double dTgt = 99;
			DA.GetData(0, ref nDir);
			GH_LoadCase lc = null;
			string sCase = "";
			// Both checks are needed: GetData fails when nothing is connected, and a connected
			// item may still carry a null Value; either way sCase stays empty.
			if (DA.GetData(1, ref lc) && lc.Value != null)
				sCase = lc.Value.Name;
			bool bLink = false, bStatic = true;
			DA.GetData(2, ref bLink);
			DA.GetData(3, ref nCyc);
			DA.GetData(4, ref bStatic);
			DA.GetData(5, ref dTgt);
			SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE SAPType = SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.ACCEL;
			// Link wins over pattern. Example: Link Type false with a pattern named DEAD gives
			// LOAD and sCase DEAD; Link Type true with the same pattern gives LINK but still
			// passes DEAD as the case name.
			if (bLink)
				SAPType = SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.LINK;
			else if (!string.IsNullOrEmpty(sCase))
				SAPType = SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.LOAD;
			// The direction is passed even for LOAD and LINK, where the input descriptions say it
			// is overridden.
			GH_ModalAppliedLoad goo = new GH_ModalAppliedLoad(new SAPModalCaseAppliedLoad(SAPType, (SAPResponseAnalysisAppliedLoad.DIRECTION)nDir, sCase, nCyc, bStatic, dTgt));
			DA.SetData(0, goo);
		}
		public override Guid ComponentGuid { get { return new Guid("{F50ABE65-5B66-4380-8002-3F1558550232}"); } }
		protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
	}
	
		/// <summary>
		/// PSD applied load built from a user-defined PSD function, a direction or load pattern, a
		/// scale factor, a phase angle and an angle.
		/// </summary>
		public class ggAppliedLoadPSD : ggGHComp
	{
		public ggAppliedLoadPSD()
		  : base(ggGH.mPref + "LCAppliedLoadPSD", "ggPSDAL", "Create a Load Applied for a PSD Load Case",
				ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign") { }
		public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Function", "F", "The response spectrum function in-which the load should be applied", GH_ParamAccess.item);
			string[] dirs = Enum.GetNames(typeof(SAPResponseAnalysisAppliedLoad.DIRECTION));// enums with AddIntegerParameter https://discourse.mcneel.com/t/using-c-gh-how-to-add-dropdown-list-to-gh-component/103612
			pManager.AddIntegerParameter("Load Name Dir", "L", "Load Direction:" + ggGHBasic.summarizeEnum(dirs), GH_ParamAccess.item, (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U1);
			// The direction is input 1 here because the function takes index 0.
			ggGHBasic.setIntParameterWithEnum(pManager[1] as Grasshopper.Kernel.Parameters.Param_Integer, dirs);
			pManager.AddGenericParameter("Load Pattern", "P", "Optional Load Pattern which will OVERRIDE the Load Direction with a specified load Pattern", GH_ParamAccess.item);
			pManager.AddNumberParameter("Scale Factor", "F", "Scale Factor to be applied. " +
				"The scale factor of each load assigned to the load case. [L/s2] for U1 U2 and U3; otherwise unitless", GH_ParamAccess.item, 1);
			pManager.AddNumberParameter("Phase Angle", "A", "This is an array that includes the phase angle. [deg]", GH_ParamAccess.item, 0);
			pManager.AddGenericParameter("Coord System", "C", "Coord System to apply the loading too. XXX ONLY GLOBAL CO_ORDINATE SYSTEM CURRENT Available", GH_ParamAccess.item);
			pManager.AddNumberParameter("Angle", "A", "This is an array that includes the angle between the acceleration local 1 axis and the +X-axis of the coordinate system specified by the CSys item. " +
				"The rotation is about the Z-axis of the ", GH_ParamAccess.item, 0);
			// Load pattern (2) and coordinate system (5) may be left unconnected.
			pManager[2].Optional = pManager[5].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Applied Load", "L", "A item which can be to be applied to a PSD Load Case", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// Wrapper created for GetData to fill; if input 0 yields nothing, nothing else runs
			// and the output stays unset.
			GH_ResponseFunction function = new GH_ResponseFunction();
			SAPFunctionPSDUserDefined psd = null;
			GH_LoadCase lc = null;
			SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE SAPType = SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.ACCEL;
			string sCase = "";
			double dScale = 1;
			double dPhase = 0, angle = 0;
			int nDir = 0;
			if (DA.GetData(0, ref function))
			{
				// The pattern match checks the type and binds it; any other response function kind
				// ends the solve with an error and no output.
				if (function.Value is SAPFunctionPSDUserDefined func)
					psd = func;
				else
				{
					AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide a PSD Function");
					return;
				}
				DA.GetData(1, ref nDir);
				// A connected pattern switches the type to LOAD and supplies the case name that
				// later skips the CAD scaling.
				if (DA.GetData(2, ref lc))
				{
					SAPType = SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.LOAD;
					sCase = lc.Value.Name;
				}
				DA.GetData(3, ref dScale);
				DA.GetData(4, ref dPhase);
				DA.GetData(6, ref angle);
				double l = GGRhino.GGRhino.mScaleFromCAD;
				// The input description gives U1–U3 factors a length unit ([L/s2]), so only they
				// are multiplied, and only without a pattern. Example: scale 9.81 with
				// mScaleFromCAD 1000 gives 9810; with a pattern the 9.81 passes unchanged.
				if (nDir == (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U1 || nDir == (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U2 || nDir == (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U3)
				{
					if (string.IsNullOrEmpty(sCase))
						dScale *= l;
				}
				// The load refers to the PSD function by its name.
				GH_PSDAppliedLoading goo = new GH_PSDAppliedLoading(new SAPResponseAnalysisAppliedLoad(psd.Name, SAPType, dScale, sCase, (SAPResponseAnalysisAppliedLoad.DIRECTION)nDir, dPhase, angle));
				DA.SetData(0, goo);
			}
		}
		public override Guid ComponentGuid { get { return new Guid("{0D4C405E-DF09-4730-B7A5-C936FFD68B90}"); } }
		protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
	}
	/// <summary>
	/// Steady state counterpart of the PSD component, with the same inputs and flow, but it
	/// requires a SAPFunctionSteadyStateUserDefined and outputs a GH_SteadyStateAppliedLoading.
	/// </summary>
	public class ggAppliedLoadSteadyState : ggGHComp
	{
		public ggAppliedLoadSteadyState()
		  : base(ggGH.mPref + "LCAppliedLoadSteadyState", "ggSSAL", "Create a Load Applied for a Steady State Load Case",
				ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign") { }
		public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Function", "F", "The response spectrum function in-which the load should be applied", GH_ParamAccess.item);
			string[] dirs = Enum.GetNames(typeof(SAPResponseAnalysisAppliedLoad.DIRECTION));// enums with AddIntegerParameter https://discourse.mcneel.com/t/using-c-gh-how-to-add-dropdown-list-to-gh-component/103612
			pManager.AddIntegerParameter("Load Name Dir", "L", "Load Direction:" + ggGHBasic.summarizeEnum(dirs), GH_ParamAccess.item, (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U1);
			ggGHBasic.setIntParameterWithEnum(pManager[1] as Grasshopper.Kernel.Parameters.Param_Integer, dirs);
			pManager.AddGenericParameter("Load Pattern", "P", "Optional Load Pattern which will OVERRIDE the Load Direction with a specified load Pattern", GH_ParamAccess.item);
			pManager.AddNumberParameter("Scale Factor", "F", "Scale Factor to be applied. " +
				"The scale factor of each load assigned to the load case. [L/s2] for U1 U2 and U3; otherwise unitless", GH_ParamAccess.item, 1);
			pManager.AddNumberParameter("Phase Angle", "A", "This is an array that includes the phase angle. [deg]", GH_ParamAccess.item, 0);
			pManager.AddGenericParameter("Coord System", "C", "Coord System to apply the loading too. XXX ONLY GLOBAL CO_ORDINATE SYSTEM CURRENT Available", GH_ParamAccess.item);
			pManager.AddNumberParameter("Angle", "A", "This is an array that includes the angle between the acceleration local 1 axis and the +X-axis of the coordinate system specified by the CSys item. " +
				"The rotation is about the Z-axis of the ", GH_ParamAccess.item, 0);
			// Load pattern (2) and coordinate system (5) are optional, matching the PSD layout.
			pManager[2].Optional = pManager[5].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Applied Load", "L", "A Load item which can be to be applied to a Steady State Load Case", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_ResponseFunction function = new GH_ResponseFunction();
			SAPFunctionSteadyStateUserDefined SS = null;
			GH_LoadCase lc = null;
			SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE SAPType = SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.ACCEL;
			string sCase = "";
			double dScale = 1;
			double dPhase = 0, angle = 0;
			int nDir = 0;
			if (DA.GetData(0, ref function))
			{
				// Any other function type ends the solve with an error, leaving the output empty.
				if (function.Value is SAPFunctionSteadyStateUserDefined func)
					SS = func;
				else
				{
					AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide a Steady State Function");
					return;
				}
				DA.GetData(1, ref nDir);
				// Choosing a pattern makes the type LOAD and, through sCase, turns off the CAD
				// scaling below.
				if (DA.GetData(2, ref lc))
				{
					SAPType = SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.LOAD;
					sCase = lc.Value.Name;
				}
				DA.GetData(3, ref dScale);
				DA.GetData(4, ref dPhase);
				DA.GetData(6, ref angle);
				double l = GGRhino.GGRhino.mScaleFromCAD;
				// Same rule as the PSD component: U1–U3 factors are multiplied by mScaleFromCAD
				// only when no pattern is set.
				if (nDir == (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U1 || nDir == (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U2 || nDir == (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U3)
				{
					if (string.IsNullOrEmpty(sCase))
						dScale *= l;
				}
				// Same constructor overload as the PSD component, keyed by the steady state
				// function's name.
				GH_SteadyStateAppliedLoading goo = new GH_SteadyStateAppliedLoading(new SAPResponseAnalysisAppliedLoad(SS.Name, SAPType, dScale, sCase, (SAPResponseAnalysisAppliedLoad.DIRECTION)nDir, dPhase, angle));
				DA.SetData(0, goo);
			}
		}
		public override Guid ComponentGuid { get { return new Guid("{41A9BF23-D54A-4171-8E6E-E1B6FF95AB54}"); } }
		protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
	}
	/// <summary>
	/// Time history applied load, like the steady state component but with a time factor and an
	/// arrival time in place of the phase angle, which moves every later input index up by one.
	/// </summary>
	public class ggAppliedLoadTimeHistory : ggGHComp
	{
		public ggAppliedLoadTimeHistory()
		  : base(ggGH.mPref + "LCAppliedLoadTimeHistory", "ggTHAL", "Create a Load Applied for a Time History Load Case",
				ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign") { }
		public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Function", "F", "The response spectrum function in-which the load should be applied", GH_ParamAccess.item);
			string[] dirs = Enum.GetNames(typeof(SAPResponseAnalysisAppliedLoad.DIRECTION));// enums with AddIntegerParameter https://discourse.mcneel.com/t/using-c-gh-how-to-add-dropdown-list-to-gh-component/103612
			pManager.AddIntegerParameter("Load Name Dir", "L", "Load Direction:" + ggGHBasic.summarizeEnum(dirs), GH_ParamAccess.item, (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U1);
			ggGHBasic.setIntParameterWithEnum(pManager[1] as Grasshopper.Kernel.Parameters.Param_Integer, dirs);
			pManager.AddGenericParameter("Load Pattern", "P", "Optional Load Pattern which will OVERRIDE the Load Direction with a specified load Pattern", GH_ParamAccess.item);
			pManager.AddNumberParameter("Scale Factor", "F", "Scale Factor to be applied. " +
				"The scale factor of each load assigned to the load case. [L/s2] for U1 U2 and U3; otherwise unitless", GH_ParamAccess.item, 1);
			pManager.AddNumberParameter("Time Factor", "F", "This is an array that includes the time scale factor of each load assigned to the load case", GH_ParamAccess.item, 1);
			pManager.AddNumberParameter("Arrival Time", "F", "This is an array that includes the arrival time of each load assigned to the load case.", GH_ParamAccess.item, 0);
			pManager.AddGenericParameter("Coord System", "C", "Coord System to apply the loading too. XXX ONLY GLOBAL CO_ORDINATE SYSTEM CURRENT Available", GH_ParamAccess.item);
			pManager.AddNumberParameter("Angle", "A", "This is an array that includes the angle between the acceleration local 1 axis and the +X-axis of the coordinate system specified by the CSys item. " +
				"The rotation is about the Z-axis of the ", GH_ParamAccess.item, 0);
			// With the extra input, the coordinate system is index 6 and is optional together with
			// the load pattern at index 2.
			pManager[2].Optional = pManager[6].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Applied Load", "L", "A Load item which can be to be applied to a Time History Load Case", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_ResponseFunction function = new GH_ResponseFunction();
			SAPFunctionTimeHistoryUserDefined SS = null;
			GH_LoadCase lc = null;
			SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE SAPType = SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.ACCEL;
			string sCase = "";
			double dScale = 1;
			// Defaults mirror the registered ones: time factor 1, arrival time 0, angle 0.
			double dTimeFactor = 1, dArrivalTime = 0, angle = 0;
			int nDir = 0;
			if (DA.GetData(0, ref function))
			{
				if (function.Value is SAPFunctionTimeHistoryUserDefined func)
					SS = func;
				else
				{
					AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide a Time History Function");
					return;
				}
				DA.GetData(1, ref nDir);
				if (DA.GetData(2, ref lc))
				{
					SAPType = SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.LOAD;
					sCase = lc.Value.Name;
				}
				DA.GetData(3, ref dScale);
				DA.GetData(4, ref dTimeFactor);
				DA.GetData(5, ref dArrivalTime);
				// The angle is input 7 here, one later than in the PSD and steady state
				// components.
				DA.GetData(7, ref angle);
				double l = GGRhino.GGRhino.mScaleFromCAD;
				// U1–U3 without a pattern get the CAD scale; other directions and pattern loads
				// keep the raw factor.
				if (nDir == (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U1 || nDir == (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U2 || nDir == (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U3)
				{
					if (string.IsNullOrEmpty(sCase))
						dScale *= l;
				}
				// This constructor overload differs from the PSD and steady state ones by taking a
				// time factor and an arrival time in place of the phase angle.
				GH_ModalTimeHistoryAppliedLoading goo = new GH_ModalTimeHistoryAppliedLoading(new SAPResponseAnalysisAppliedLoad(SS.Name, SAPType, dScale, sCase, (SAPResponseAnalysisAppliedLoad.DIRECTION)nDir, dTimeFactor, dArrivalTime, angle));
				DA.SetData(0, goo);
			}
		}
		public override Guid ComponentGuid { get { return new Guid("{E41E023C-2FC6-47F5-9EF4-EAD2ABECDAD6}"); } }
		protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
	}
}
