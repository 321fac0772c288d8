/*
 * Grasshopper components build moving-load definitions in stages. A path segment comes from a
 * frame and an offset, a named path from a list of segments, a vehicle load from a type plus
 * optional distances and loads, a named vehicle from vehicle loads, and per-pattern vehicle data
 * ties a vehicle to a path with start, direction, speed and scale factors. Each stage's goo output
 * feeds a later stage's generic input. Only the path and vehicle components register their results
 * with pelnoVan and keep their IDs in mExistData, which their ClearData overrides release.
 * Segments, vehicle loads and pattern data are passed on as plain values.
 */
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using System.Drawing;
using ZenviNia.Structure.SAP;
using GH_IO.Serialization;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
	public class ggGHCreateSAPMovingLoadPathSegment : ggGHComp
	{
		public ggGHCreateSAPMovingLoadPathSegment() : base(ggGH.mPref + "CreatePathSegment", "ggPathSegment", "Create a moving load path segmnet from frame",
																																  ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign") { }
		public override GH_Exposure Exposure => GH_Exposure.septenary;
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Frame", "F", "Frame", GH_ParamAccess.item);
			pManager.AddNumberParameter("Offset", "O", "Offset", GH_ParamAccess.item);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Path Segment", "S", "Path Segment", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// Input 0 must cast to GH_Beam. Anything else, or no data, gives the "Unrecognized
			// Frame" warning and no output.
			GH_Beam gf = null;
			double offset = 0;
			if (!DA.GetData(0, ref gf))
			{
				AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Unrecognized Frame");
				return;
			}
			// A missing offset ends the solve silently, with no output and no warning.
			if (!DA.GetData(1, ref offset))
				return;
			// The segment keeps only the frame's ID and the offset, not the frame object.
			SAPMovingLoadPathSegment seg = new SAPMovingLoadPathSegment(gf.Value.ID, offset);
			DA.SetData(0, new GH_MovingLoadPathSegment(seg));
		}
		public override bool Write(GH_IO.Serialization.GH_IWriter writer) => base.Write(writer);
		public override Guid ComponentGuid { get => new Guid("{408b80e6-f259-4be3-8490-f8d0c84cd7b2}"); }
		protected override Bitmap Icon { get => ggGH.mCreateList; }
	}
	public class ggGHCreateSAPMovingLoadPath : ggGHComp
	{
		public ggGHCreateSAPMovingLoadPath() : base(ggGH.mPref + "CreateLoadPath", "ggLoadPath", "Create a moving load path from segments",
																															ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign") { }
		public override GH_Exposure Exposure => GH_Exposure.septenary;
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddTextParameter("Name", "N", "Unique Name for Path", GH_ParamAccess.item);
			pManager.AddGenericParameter("Segments", "S", "Frame", GH_ParamAccess.list);
			pManager.AddNumberParameter("Max", "M", "Maximum Discretization Length", GH_ParamAccess.item);
			pManager.AddBooleanParameter("Specify", "S", "Specify that the load be distributed on the path based on a fraction of the path length", GH_ParamAccess.item, true);
			pManager.AddNumberParameter("Fraction", "F", "Specify that the load be distributed on the path based on a fraction of the path length", GH_ParamAccess.item, 10.0);
			pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
			// Only the color input is optional. Max has no default, so it must be connected for a
			// path to be produced.
			pManager[5].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Load Path", "P", "Moving Load Path", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			string name = "";
			if (!DA.GetData(0, ref name))
				return;
			List<GH_MovingLoadPathSegment> comps = new List<GH_MovingLoadPathSegment>();
			// If the segment list cannot be read, the component warns "Unrecognized Frame" and
			// outputs nothing.
			if (DA.GetDataList(1, comps))
			{
				double split = 3, fraction = 10.0;
				bool specify = true;
				// Max, Specify and Fraction must all be read. If any read fails, the method falls
				// through with no output and no warning.
				if (DA.GetData(2, ref split) && DA.GetData(3, ref specify) && DA.GetData(4, ref fraction))
				{
					// Only the discretization length is scaled by GGRhino.mScaleFromCAD before it
					// reaches the path; the other distance inputs in this file are passed
					// unscaled. For example, with a factor of 0.001 an input of 500 becomes 0.5.
					// The segment goo list is converted into a list of segment values.
					SAPMovingLoadPath path = new SAPMovingLoadPath(name, comps.ConvertAll(x => x.Value), split * GGRhino.GGRhino.mScaleFromCAD, specify, fraction);
					GH_Colour col = null;
					// The path color is set only when a color is connected; otherwise the path
					// keeps whatever its constructor gave it.
					if (DA.GetData(5, ref col))
						path.Color = col.Value;
					DA.SetData(0, new GH_MovingLoadPath(path));
					// The path is registered after it is output, and its ID is kept so that
					// ClearData can call releaseMovingLoadPath.
					pelnoVan.allocateMovingLoadPath(path);
					mExistData.Add(path.ID);
					return;
				}
			}
			else
				AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Unrecognized Frame");
		}
		public override bool Write(GH_IO.Serialization.GH_IWriter writer) => base.Write(writer);
		public override Guid ComponentGuid { get => new Guid("{1305404d-d9c8-41fa-b1ee-0907d37b404b}"); }
		protected override Bitmap Icon { get => ggGH.mCreateList; }
		public override void ClearData()
		{
			// Every recorded path is released before the list is cleared and the base clear runs.
			foreach (int i in mExistData)
				pelnoVan.releaseMovingLoadPath(i);
			mExistData.Clear();
			base.ClearData();
		}
	}
	public class ggGHCreateSAPVehicle : ggGHComp
	{
		public ggGHCreateSAPVehicle() : base(ggGH.mPref + "CreateVehicle", "ggVehicleh", "Create a moving load Vehicle", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign") { }
		public override GH_Exposure Exposure => GH_Exposure.septenary;
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddTextParameter("Name", "N", "Unique Name for Vehicle", GH_ParamAccess.item);
			pManager.AddGenericParameter("Loads", "L", "Vehicle Loads", GH_ParamAccess.list);
			pManager.AddBooleanParameter("StayInLane", "S", "Stay In Lane", GH_ParamAccess.item, false);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Vehicle", "V", "Vehicle", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			string name = "";
			if (!DA.GetData(0, ref name))
				return;
			List<GH_VehicleLoad> comps = new List<GH_VehicleLoad>();
			bool stayInLane = false;
			// Both the load list and the stay-in-lane flag must be read. On failure the same
			// "Unrecognized Frame" text as the other components is shown.
			if (DA.GetDataList(1, comps) && DA.GetData(2, ref stayInLane))
			{
				// SAPVehicle receives a Select projection of the vehicle load goo values, not a
				// materialized list.
				SAPVehicle veh = new SAPVehicle(name, stayInLane, comps.Select(x => x.Value));
				DA.SetData(0, new GH_Vehicle(veh));
				pelnoVan.allocateVehicle(veh);
				// The vehicle ID is recorded for releaseVehicle in ClearData.
				mExistData.Add(veh.ID);
			}
			else
				AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Unrecognized Frame");
		}
		public override bool Write(GH_IO.Serialization.GH_IWriter writer) => base.Write(writer);
		public override Guid ComponentGuid { get => new Guid("{9c168d32-c0b6-4e01-a14a-8acb4197b43d}"); }
		protected override Bitmap Icon { get => ggGH.mCreateList; }
		public override void ClearData()
		{
			// Each registered vehicle is released, then the list is emptied before the base clear.
			foreach (int i in mExistData)
				pelnoVan.releaseVehicle(i);
			mExistData.Clear();
			base.ClearData();
		}
	}
	public class ggGHCreateSAPVehicleLoad : ggGHComp
	{
		public ggGHCreateSAPVehicleLoad() : base(ggGH.mPref + "CreateVehicleLoad", "ggVehicleLoad", "Create a VehicleLoad", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign") { }
		public override GH_Exposure Exposure => GH_Exposure.septenary;
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			string[] enums = Enum.GetNames(typeof(SAPVehicleLoad.LoadType));
			// The default of 0 is cast to LoadType and selects the enum member whose value is 0.
			pManager.AddIntegerParameter("Type", "T", "Type " + ggGHBasic.summarizeEnum(enums), GH_ParamAccess.item, 0);
			ggGHBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, enums);
			pManager.AddNumberParameter("Min Distance", "M", "Minimum Distance in application model units", GH_ParamAccess.item);
			pManager.AddNumberParameter("Max Distance", "M", "Maximum Distance in application model units", GH_ParamAccess.item);
			pManager.AddNumberParameter("Uniform", "U", "Uniform Load in application model units", GH_ParamAccess.item);
			pManager.AddNumberParameter("Axle", "A", "Axle Load in application model units", GH_ParamAccess.item);
			// All four numeric inputs are optional. Each one overwrites its property only when
			// supplied, so unset values keep what the SAPVehicleLoad constructor gave them.
			pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Vehicle Load", "L", "Vehicle Load", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			int type = 0;
			if (DA.GetData(0, ref type))
			{
				SAPVehicleLoad.LoadType lt = 0;
				try { lt = (SAPVehicleLoad.LoadType)type; }
				catch { }
				SAPVehicleLoad comp = new SAPVehicleLoad(lt);
				// Reusing val across the four reads is harmless, because each assignment sits
				// inside its own successful GetData branch.
				double val = 0;
				if (DA.GetData(1, ref val))
					comp.MinDistance = val;
				if (DA.GetData(2, ref val))
					comp.MaxDistance = val;
				if (DA.GetData(3, ref val))
					comp.LoadUniform = val;
				if (DA.GetData(4, ref val))
					comp.LoadAxle = val;
				DA.SetData(0, new GH_VehicleLoad(comp));
			}
		}
		public override bool Write(GH_IO.Serialization.GH_IWriter writer) => base.Write(writer);
		public override Guid ComponentGuid { get => new Guid("{979e4ad4-8d56-45f6-be52-47f457493378}"); }
		protected override Bitmap Icon { get => ggGH.mCreateList; }
	}
	public class ggGHCreateSAPPatternVehicleLoadData : ggGHComp
	{
		public ggGHCreateSAPPatternVehicleLoadData() : base(ggGH.mPref + "CreatePatternVehicleLoadData", "ggPatternVehicleLoadData", "Create a VehicleLoadDate for moving load pattern", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign") { }
		public override GH_Exposure Exposure => GH_Exposure.septenary;
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Vehicle", "V", "Vehicle", GH_ParamAccess.item);
			pManager.AddGenericParameter("Path", "P", "Path", GH_ParamAccess.item);
			pManager.AddNumberParameter("Start Distance", "S", "Start Distance in application model units", GH_ParamAccess.item);
			pManager.AddNumberParameter("Start Time", "T", "Start Time in application model units", GH_ParamAccess.item);
			pManager.AddBooleanParameter("Forward", "F", "Forward Direction", GH_ParamAccess.item, true);
			pManager.AddNumberParameter("Speed", "S", "Speed in application model units", GH_ParamAccess.item);
			pManager.AddNumberParameter("VerticalSF", "V", "VerticalSF", GH_ParamAccess.item);
			pManager.AddNumberParameter("LongitSF", "L", "LongitSF", GH_ParamAccess.item);
			pManager.AddNumberParameter("TransvSF", "T", "TransvSF", GH_ParamAccess.item);
			pManager.AddNumberParameter("CentrifSF", "C", "CentrifSF", GH_ParamAccess.item);
			// Inputs 2 to 6 are required and 7 to 9 are optional. The optional scale factors are
			// set on the data object only when they are connected.
			pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Vehicle Pattern Data", "V", "Pattern Vehicle Load", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_Vehicle veh = null;
			GH_MovingLoadPath path = null;
			if (DA.GetData(0, ref veh) && DA.GetData(1, ref path))
			{
				double startDist = 0, startTime = 0, speed = 0, vertSF = 0;
				bool forward = true;
				// All five required values must be read. If any read fails, no output is produced
				// and no warning is raised.
				if (DA.GetData(2, ref startDist) && DA.GetData(3, ref startTime) && DA.GetData(4, ref forward) && DA.GetData(5, ref speed) && DA.GetData(6, ref vertSF))
				{
					// The vertical scale factor goes through the constructor. The longitudinal,
					// transverse and centrifugal factors are written straight to fields below.
					// Nothing in this component is registered with pelnoVan.
					SAPLoadPatternMoving.MovingLoadVehicleData load = new SAPLoadPatternMoving.MovingLoadVehicleData(veh.Value, path.Value, startDist, startTime, forward, speed, vertSF);
					double val = 0;
					if (DA.GetData(7, ref val))
						load.mLongitSF = val;
					if (DA.GetData(8, ref val))
						load.mTransvSF = val;
					if (DA.GetData(9, ref val))
						load.mCentrifSF = val;
					DA.SetData(0, new GH_PatternVehicleLoad(load));
				}
			}
		}
		public override bool Write(GH_IO.Serialization.GH_IWriter writer) => base.Write(writer);
		public override Guid ComponentGuid { get => new Guid("{8a8b4f74-c6ab-4030-9e41-08cfdc258e8f}"); }
		protected override Bitmap Icon { get => ggGH.mCreateList; }
	}
}
