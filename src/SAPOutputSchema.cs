/*
 * Turns hinge, moving-load, vehicle and load-path objects into rows of named database tables on a
 * cSapModel. Each writer class derives from ExportContext and passes one fixed table title to the
 * base constructor. It fills rows by calling AddRecord and assigning cells by column key, writing
 * numbers as text through ggBasic.ni or ggBasic.niDOT. Some writers call SetActive(true) before
 * adding rows, and the others leave that to their caller. Tables that refer to one another are fed
 * from the same lists, such as vehicles and their loads, or load patterns and their vehicle
 * assignments, so their rows line up by the Name values they share.
 */
using System;
using System.Collections.Generic;
using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.TorraRen;
using Rhino.Geometry;
using SAP2000v1;

/// <summary>
/// Writes one row per deformation entry of a non-interacting hinge into the deformation-controls
/// table.
/// </summary>
internal class HingeDeformationWriter : ExportContext
{
	public HingeDeformationWriter(cSapModel sapModel)
		: base(sapModel, "Hinge Property Assignments - Nonlinear Deformation Controls (Non-Interacting Hinges)")
	{
	}//Constructor

	/// <summary>
	/// Marks the table active, then emits rows keyed by hinge.Name; the options argument is not
	/// read. The hinge control has to be a SAPNonInteractingHingeDeformationControl, because
	/// Deformations is read from the cast result.
	/// </summary>
	public void WriteHingeDeformations(SAPHingeNonInteracting hinge, ExportContext.ExportOptions options)
	{
		SetActive(true);
		SAPNonInteractingHingeDeformationControl control = hinge.mHingeControl as SAPNonInteractingHingeDeformationControl;
		// Each entry's key becomes RelDispl, and the point's X and Y give the positive and
		// negative values; an empty Deformations collection writes no rows.
		foreach (KeyValuePair<string, Point2d> item in control.Deformations)
		{
			TableRecord record = AddRecord();
			record["Type"] = hinge.Name;
			record["RelDispl"] = item.Key;
			record["RelDisplPos"] = item.Value.X.ToString(ggBasic.ni);
			record["RelDisplNeg"] = item.Value.Y.ToString(ggBasic.ni);
		}
	}//Method
}//Class



/// <summary>
/// Writes the three performance levels of a non-interacting hinge as three rows of the
/// performance-controls table.
/// </summary>
internal class HingeCriteriaWriter : ExportContext
{
	public HingeCriteriaWriter(cSapModel sapModel)
		: base(sapModel, "Hinge Property Assignments - Nonlinear Performance Controls (Non-Interacting Hinges)")
	{
	}//Constructor

	public void WriteHingeCriteria(SAPHingeNonInteracting hinge, ExportContext.ExportOptions options)
	{
		SetActive(true);
		// Index i selects both the label here and the matching Pos/Neg pair in the switch below,
		// so the array order must match the case order.
		string[] points = new string[3]
		{
			"ImmediateOccupancy",
			"LifeSafety",
			"CollapsePrevention"
		};
		SAPNonInteractingHingeDeformationControl control = hinge.mHingeControl as SAPNonInteractingHingeDeformationControl;
		for (int i = 0; i < 3; i++)
		{
			double positive = 0.0;
			double negative = 0.0;
			// When mIsSymetric is set, the stored negative value is ignored and the positive one
			// is mirrored; e.g. mLifeSafetyPos = 0.02 gives RotationPProp 0.02 and RotationNProp
			// -0.02. Otherwise the stored Neg field is written as it is.
			switch (i)
			{
			case 0:
				{
					positive = control.mImmediateOccupancyPos;
					negative = ((!control.mIsSymetric) ? control.mImmediateOccupancyNeg : (positive * -1.0));
					break;
				}
			case 1:
				{
					positive = control.mLifeSafetyPos;
					negative = ((!control.mIsSymetric) ? control.mLifeSafetyNeg : (positive * -1.0));
					break;
				}
			case 2:
				{
					positive = control.mCollapsePreventionPos;
					negative = ((!control.mIsSymetric) ? control.mCollapsePreventionNeg : (positive * -1.0));
					break;
				}
			}
			TableRecord record = AddRecord();
			record["Type"] = hinge.Name;
			record["Point"] = points[i];
			record["RotationPProp"] = positive.ToString(ggBasic.ni);
			record["RotationNProp"] = negative.ToString(ggBasic.ni);
		}
	}//Method
}//Class



/// <summary>
/// Binds the force-controlled hinge table and fixes its column list through base.Schema; it adds no
/// rows itself.
/// </summary>
internal class TableHeaderDefinition : ExportContext
{
	public TableHeaderDefinition(cSapModel sapModel)
		: base(sapModel, "Hinge Property Assignments - Nonlinear Force-Controlled Controls (Non-Interacting Hinges)")
	{
		// Sets the eleven column keys of this table, in this order.
		base.Schema = new string[11]
		{
			"Point",
			"ForcePPointLowYield",
			"ForcePPointHighYield",
			"RotationPPointLowYield",
			"RotationPPointHighYield",
			"ResidualStrengthPProp",
			"ForcePPointNoDegradation",
			"RotationPPointNoDegradation",
			"RotationPPointFailure",
			"ForcePointMaxPOS",
			"ForcePointResNEG"
		};
	}//Constructor
}//Class



/// <summary>
/// Binds the fiber-hinge control table by title only; it sets no schema and writes no rows.
/// </summary>
internal class NamedTableWriter : ExportContext
{
	public NamedTableWriter(cSapModel sapModel)
		: base(sapModel, "Hinge Property Assignments - Nonlinear Fiber Hinges Control")
	{
	}//Constructor
}//Class



/// <summary>
/// Writes one basic definition row per moving load pattern.
/// </summary>
internal class MovingLoadPatternWriter : ExportContext
{
	public MovingLoadPatternWriter(cSapModel sapModel)
		: base(sapModel, "Load Pattern Definitions - Moving Load Basic")
	{
	}//Constructor

	/// <summary>
	/// Adds rows in list order without calling SetActive; an empty list adds nothing.
	/// </summary>
	public void WriteMovingLoadPatterns(List<SAPLoadPatternMoving> patterns)
	{
		foreach (SAPLoadPatternMoving item in patterns)
		{
			WriteMovingLoadPattern(item);
		}
	}//Method

	/// <summary>
	/// Only the name varies per pattern; LoadType, IncludeImpactCaseOnly and the empty DesignType
	/// are the same for every row.
	/// </summary>
	private void WriteMovingLoadPattern(SAPLoadPatternMoving pattern)
	{
		TableRecord record = AddRecord();
		record["Name"] = pattern.Name;
		record["LoadType"] = "MOVLOAD";
		record["IncludeImpactCaseOnly"] = "No";
		record["DesignType"] = "";
	}//Method
}//Class



/// <summary>
/// Writes the transverse settings of each moving load pattern, one row per pattern.
/// </summary>
internal class MovingLoadPatternOffsetWriter : ExportContext
{
	public MovingLoadPatternOffsetWriter(cSapModel sapModel)
		: base(sapModel, "Load Pattern CMM - Load Patterns Pattern Initial Load and Pattern Direction")
	{
	}//Constructor

	public void WriteMovingLoadPatternOffsets(List<SAPLoadPatternMoving> patterns)
	{
		foreach (SAPLoadPatternMoving item in patterns)
		{
			WriteMovingLoadPatternOffset(item);
		}
	}//Method

	/// <summary>
	/// TransPattern and TransLong are formatted with ggBasic.niDOT, and TransDirection is always
	/// Paral.
	/// </summary>
	private void WriteMovingLoadPatternOffset(SAPLoadPatternMoving pattern)
	{
		TableRecord record = AddRecord();
		record["Name"] = pattern.Name;
		record["TransPattern"] = pattern.TransPattern.ToString(ggBasic.niDOT);
		record["TransLong"] = pattern.TransLong.ToString(ggBasic.niDOT);
		record["TransDirection"] = "Paral";
	}//Method
}//Class



/// <summary>
/// Writes the vehicle assignments of moving load patterns, one row per vehicle entry.
/// </summary>
internal class MovingLoadVehicleDataWriter : ExportContext
{
	public MovingLoadVehicleDataWriter(cSapModel sapModel)
		: base(sapModel, "Load Pattern CMM - Definitions - Vehicle Load Assignments")
	{
	}//Constructor

	public void WriteMovingLoadVehicleDatas(List<SAPLoadPatternMoving> patterns)
	{
		foreach (SAPLoadPatternMoving item in patterns)
		{
			WriteMovingLoadVehicleData(item);
		}
	}//Method

	/// <summary>
	/// Every row repeats pattern.Name so it joins back to the pattern rows; a pattern with no
	/// VehicleData adds no rows here.
	/// </summary>
	private void WriteMovingLoadVehicleData(SAPLoadPatternMoving pattern)
	{
		foreach (SAPLoadPatternMoving.MovingLoadVehicleData vehicleData in pattern.VehicleData)
		{
			TableRecord record = AddRecord();
			record["LoadPatternName"] = pattern.Name;
			record["VehType"] = vehicleData.Vehicle.Name;
			record["VehLane"] = vehicleData.Lane.Name;
			record["VehDirCoordSys"] = vehicleData.Direction.ToString(ggBasic.niDOT);
			record["VehCentroid"] = vehicleData.Centroid.ToString(ggBasic.niDOT);
			// UseLoadPatternPath true gives LoadPattern, false gives VehicleDefault.
			record["VehicleLoadPath"] = (vehicleData.UseLoadPatternPath ? "LoadPattern" : "VehicleDefault");
			record["VehSpeed"] = vehicleData.Speed.ToString(ggBasic.niDOT);
			record["SpeedTimeUnits"] = "True";
			record["TransSpatialInitial"] = vehicleData.TransSpatialInitial.ToString(ggBasic.niDOT);
			record["LongitSF"] = vehicleData.mLongitSF.ToString(ggBasic.niDOT);
			record["TransvSF"] = vehicleData.mTransvSF.ToString(ggBasic.niDOT);
			record["CentrifSF"] = vehicleData.mCentrifSF.ToString(ggBasic.niDOT);
		}
	}//Method
}//Class



/// <summary>
/// Writes one definition row per vehicle.
/// </summary>
internal class VehicleWriter : ExportContext
{
	public VehicleWriter(cSapModel sapModel)
		: base(sapModel, "Definitions - Vehicles")
	{
	}//Constructor

	public void WriteVehicles(List<SAPVehicle> vehicles)
	{
		foreach (SAPVehicle item in vehicles)
		{
			WriteVehicle(item);
		}
	}//Method

	private void WriteVehicle(SAPVehicle vehicle)
	{
		TableRecord record = AddRecord();
		record["Vehicle"] = vehicle.Name;
		// VehicleLoads holds the count of vehicle.Loads, which equals the number of rows
		// VehicleLoadWriter emits for the same vehicle.
		record["VehicleLoads"] = vehicle.Loads.Count.ToString();
		record["VehicleStayInLane"] = ((!vehicle.StayInLane) ? "No" : "Yes");
	}//Method
}//Class



/// <summary>
/// Writes the loads of each vehicle, one row per SAPVehicleLoad, in the order of vehicle.Loads.
/// </summary>
internal class VehicleLoadWriter : ExportContext
{
	public VehicleLoadWriter(cSapModel sapModel)
		: base(sapModel, "Definitions - Vehicles - Vehicle Loads")
	{
	}//Constructor

	public void WriteVehicleLoads(List<SAPVehicle> vehicles)
	{
		foreach (SAPVehicle item in vehicles)
		{
			WriteLoadsOfVehicle(item);
		}
	}//Method

	private void WriteLoadsOfVehicle(SAPVehicle vehicle)
	{
		foreach (SAPVehicleLoad load in vehicle.Loads)
		{
			TableRecord record = AddRecord();
			record["Vehicle"] = vehicle.Name;
			// double.MinValue marks a missing amount: a cell is written only when the value is
			// greater, so a FixedLength load with LoadAxle = double.MinValue leaves the LoadAxle
			// cell unset. Trailing writes LoadUniform with no such test.
			switch (load.VehicleLoadType)
			{
			case SAPVehicleLoad.LoadType.FixedLength:
				{
					record["LoadLeadType"] = "Uniform";
					record["LeadOrVariableLength"] = load.MinDistance.ToString(ggBasic.niDOT);
					if (load.LoadUniform > double.MinValue)
					{
						record["LoadUniform"] = load.LoadUniform.ToString(ggBasic.niDOT);
					}
					if (load.LoadAxle > double.MinValue)
					{
						record["LoadAxle"] = load.LoadAxle.ToString(ggBasic.niDOT);
					}
					break;
				}
			case SAPVehicleLoad.LoadType.Leading:
				{
					record["LoadLeadType"] = "Axle";
					if (load.LoadUniform > double.MinValue)
					{
						record["LoadUniform"] = load.LoadUniform.ToString(ggBasic.niDOT);
					}
					if (load.LoadAxle > double.MinValue)
					{
						record["LoadAxle"] = load.LoadAxle.ToString(ggBasic.niDOT);
					}
					break;
				}
			case SAPVehicleLoad.LoadType.Trailing:
				{
					record["LoadLeadType"] = "Trailer";
					record["LoadUniform"] = load.LoadUniform.ToString(ggBasic.niDOT);
					break;
				}
			}
			// VariableLength is handled after the switch rather than as a case; a load type
			// matched by neither leaves the row with only the Vehicle cell. LeadOrVariableLength
			// and VariableLengthMax take MinDistance and MaxDistance.
			if (load.VehicleLoadType == SAPVehicleLoad.LoadType.VariableLength)
			{
				record["LoadLeadType"] = "Variable";
				record["LeadOrVariableLength"] = load.MinDistance.ToString(ggBasic.niDOT);
				record["VariableLengthMax"] = load.MaxDistance.ToString(ggBasic.niDOT);
				record["LoadUniform"] = load.LoadUniform.ToString(ggBasic.niDOT);
				if (load.LoadAxle > double.MinValue)
				{
					record["LoadAxle"] = load.LoadAxle.ToString(ggBasic.niDOT);
				}
			}
		}
	}//Method
}//Class



/// <summary>
/// Writes the frame segments of each moving load path, one row per segment.
/// </summary>
internal class MovingLoadPathWriter : ExportContext
{
	public MovingLoadPathWriter(cSapModel sapModel)
		: base(sapModel, "Load Pattern CMM - Definitions - Specified Path Load Assignments - Frame Loads")
	{
	}//Constructor

	/// <summary>
	/// Activates the table once, then writes every path; scale multiplies each length before it is
	/// written.
	/// </summary>
	public void WriteMovingLoadPaths(List<SAPMovingLoadPath> paths, StructureAnalysisModel model, double scale)
	{
		SetActive(true);
		foreach (SAPMovingLoadPath item in paths)
		{
			WriteMovingLoadPath(item, model, scale);
		}
	}//Method

	private void WriteMovingLoadPath(SAPMovingLoadPath path, StructureAnalysisModel model, double scale)
	{
		bool first = true;
		foreach (SAPMovingLoadPathSegment segment in path.Segments)
		{
			TableRecord record = AddRecord();
			record["LoadPatternName"] = path.Name;
			record["LineType"] = "Line";
			// The frame id as text is the fallback; when the lookup yields a frame, its name
			// replaces it.
			string text = segment.FrameId.ToString();
			SAPFrame frame = model.AnalysisData.Frames[segment.FrameId];
			if (frame != null)
			{
				text = frame.Name;
			}
			record["Line"] = text;
			record["LoadType"] = "Force";
			// Lengths are scaled and labelled m; e.g. Offset 2.5 with scale 1000 writes TotalDist
			// 2500.
			record["TotalDist"] = (segment.Offset * scale).ToString(ggBasic.niDOT);
			record["UnitsDist"] = "m";
			// Only the first segment of a path carries the discretization, direction and colour
			// cells, and later segments of the same path leave them unset. first is reset for each
			// path, so every path's first row gets them.
			if (first)
			{
				record["Dist1"] = (path.MaxDiscretizationLength * scale).ToString(ggBasic.niDOT);
				record["ModifiedDist1"] = (path.MaxDiscretizationLength * scale).ToString(ggBasic.niDOT);
				// SpecifyDiscretization true writes Global, false writes Local.
				record["DirectionType"] = ((!path.SpecifyDiscretization) ? "Local" : "Global");
				record["LdOverDir"] = path.DiscretizationFactor.ToString(ggBasic.niDOT);
				record["Csys"] = "Global";
				record["Dir"] = "Global";
				// -1 is written when path.Color is empty; otherwise ggBasic.ToRGB gives the value
				// written.
				int color = -1;
				if (!path.Color.IsEmpty)
				{
					color = ggBasic.ToRGB(path.Color);
				}
				record["Color"] = color.ToString();
				first = false;
			}
		}
	}//Method
}//Class
