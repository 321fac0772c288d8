using System;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Tests
{
	/// <summary>Loads on points, frames, tendons and areas, joint patterns, moving loads.</summary>
	public class LoadJobTests
	{
		// A load pattern; two points 5 m apart, the frame between them and a group of both; a 4 m x 5 m area.
		sealed class Model
		{
			/// <summary>
			/// Every Model builds in a fresh document.
			/// </summary>
			public GH_Document Doc = Host.NewDocument();
			public GH_Component Pattern, Points, Frame, Group, Area;
			public SAPLoadPattern LoadPattern => (SAPLoadPattern)((GH_LoadCase)Host.Output(Pattern, Pattern.Params.Output[0].Name).Single()).Value;
			public Model()
			{
				Pattern = Host.Add<fensaNoLoadPattern>(Doc);
				Host.Set(Pattern, "Name", "LIVE");
				Points = Host.Add<ggCreateOrFindPoint>(Doc);
				// Coordinates are in document millimetres: 5000 is 5 m.
				Host.Set(Points, "Location", new Point3d(0, 0, 0), new Point3d(5000, 0, 0));
				Frame = Host.Add<ggCreateFrame>(Doc);
				Host.Set(Frame, "Frame Prop", 1);
				Host.Set(Frame, "Node/CL", new Point3d(0, 0, 0));
				Host.Set(Frame, "Node 2", new Point3d(5000, 0, 0));
				Group = Host.Add<ggCreateList>(Doc);
				// The group holds both points and the frame, so point and frame loads can each
				// pick their own kind from it.
				Host.Wire(Group, "StructObj", Points, "Point");
				Host.Wire(Group, "StructObj", Frame, "Frame Element");
				Host.Set(Group, "Name", "G");
				Area = Host.Add<ggCreateFE>(Doc);
				Host.Set(Area, "Prop", "SLAB");
				Host.Set(Area, "Node", new Point3d(0, 0, 3000));
				Host.Set(Area, "Node 2", new Point3d(4000, 0, 3000));
				Host.Set(Area, "Node 3", new Point3d(4000, 5000, 3000));
				Host.Set(Area, "Node 4", new Point3d(0, 5000, 3000));
			}
			/// <summary>
			/// Valid only after a solution has run.
			/// </summary>
			public int FrameId => ((GH_Beam)Host.Output(Frame, "Frame Element").Single()).Value.ID;
		}

		// Adds a load component fed by the pattern and the target's first output, sets the inputs (a
		// component as value: wired from its first output), solves
		// under a lease and gives its loads.
		static T[] Load<TC, T>(Model m, GH_Component target, out TC c, params object[] inputs) where TC : GH_Component, new()
		{
			c = Host.Add<TC>(m.Doc);
			// This relies on every load component taking the pattern as input 0 and the target as
			// input 1.
			c.Params.Input[0].AddSource(m.Pattern.Params.Output[0]);
			c.Params.Input[1].AddSource(target.Params.Output[0]);
			// inputs are name/value pairs. An odd count makes inputs[i + 1] throw.
			for (int i = 0; i < inputs.Length; i += 2)
				if (inputs[i + 1] is GH_Component from)
					Host.Input(c, (string)inputs[i]).AddSource(from.Params.Output[0]);
				else
					Host.Set(c, (string)inputs[i], inputs[i + 1]);
			// Model calls are refused without a lease, so the solution has to run inside one.
			using (Host.Licensed())
				m.Doc.NewSolution(false);
			var loads = Host.Output(c, c.Params.Output[0].Name).Select(g => ((GH_StructLoad)g).Value).ToArray();
			// Each load must be the very instance registered in the active model under its ID.
			Assert.All(loads, l => Assert.Same(l, pelnoVan.ActiveModel.AnalysisData.mStructLoads[l.ID]));
			Assert.All(loads, l => Assert.Equal(m.LoadPattern.ID, l.LoadCaseIndex));
			// Cast throws if any load is not a T. An empty result passes for any T.
			return loads.Cast<T>().ToArray();
		}

		[Fact]
		public void LoadsEachPointOfAGroupInNewtons()
		{
			var m = new Model();
			// -10 kN is stored as -10000 N. Global false is kept as mGlobal false.
			var loads = Load<ggLoadPoint, StructLoadNode>(m, m.Group, out var c, "Load Direction and Magnitude", new Vector3d(0, 0, -10), "Units", (int)Units.Force.kN, "Global", false);

			// One load per point of the group, in the Point output's order. The frame in the group
			// gets none.
			Assert.Equal(Host.Output(m.Points, "Point").Select(n => ((GH_Node)n).Value.ID), loads.Select(l => l.mAppliedTo));
			Assert.All(loads, l => Assert.Equal(new Vector3d(0, 0, -10000), l.mForce));
			Assert.All(loads, l => Assert.False(l.mGlobal));
		}

		[Fact]
		public void APointLoadNeedsAForceOrAMoment()
		{
			var m = new Model();
			// No force or moment given: no loads, only a warning.
			Assert.Empty(Load<ggLoadPoint, StructLoadNode>(m, m.Points, out var c));
			Assert.NotEmpty(c.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
		}

		[Fact]
		public void DisplacesAPointInMetres()
		{
			var m = new Model();
			// -20 mm comes back as -0.02 m.
			var loads = Load<ggLoadNodeDisp, StructLoadNodeDisp>(m, m.Points, out var c, "Displacement", new Vector3d(0, 0, -20));

			Assert.Equal(2, loads.Length);
			Assert.All(loads, l => Assert.Equal(new Vector3d(0, 0, -0.02), l.mDisplacement));
		}

		[Fact]
		public void LoadsTheFramesOfAGroupUniformlyInTheChosenUnit()
		{
			var m = new Model();
			// Worked: 2 × 4.448 kN / 0.3048 m ≈ 29.188 kN/m.
			var load = Load<ggLoadBeamUDL, StructLoadBeamUDL>(m, m.Group, out var c, "Load Intensity", 2.0, "Direction", (int)DIRECTION.Y, "Load Units", (int)Units.ForcePerLength.klf).Single();

			// The group's two points are skipped and its one frame takes the load.
			Assert.Equal(m.FrameId, load.mAppliedTo);
			Assert.Equal(DIRECTION.Y, load.mDir);
			// 2 kip per foot is 29.19 kN/m.
			Assert.Equal(29.188, load.mLoad, 3);
		}

		[Fact]
		public void LoadsAPatchOfAFrameFromDistancesInMetres()
		{
			var m = new Model();
			// Pos1 1000 mm becomes 1.0 m. Pos2 -0.8 stays a proportion. With one intensity given,
			// both ends get 3.0.
			var load = Load<ggLoadBeamPatch, StructLoadBeamPatch>(m, m.Frame, out var c, "Pos1", 1000.0, "Load Intensity", 3.0, "Pos2", -0.8).Single();

			// A positive position is a distance, a negative one a proportion of the length.
			Assert.Equal(new[] { 1.0, 3.0, -0.8, 3.0 }, new[] { load.mPos1, load.mLoad1, load.mPos2, load.mLoad2 });
			Assert.Equal(DIRECTION.Z, load.mDir);
		}

		[Fact]
		public void LoadsAFrameAtAPoint()
		{
			var m = new Model();
			var load = Load<ggLoadBeamPoint, StructLoadBeamPoint>(m, m.Frame, out var c, "Load Intensity", 7.0).Single();

			Assert.Equal(m.FrameId, load.mAppliedTo);
			// With no position given the load sits at -0.5, which under the sign rule above is
			// half the length.
			Assert.Equal(-0.5, load.mPos);
			Assert.Equal(DIRECTION.Z, load.mDir);
		}

		[Fact]
		public void HeatsTheFramesOfAGroup()
		{
			var m = new Model();
			var load = Load<ggLoadBeamTemp, StructLoadBeamTemp>(m, m.Group, out var c, "Thermal", 25.0, "Gradient", 1).Single();

			Assert.Equal(m.FrameId, load.mAppliedTo);
			Assert.Equal(25.0, load.mLoad);
			Assert.Equal((StructLoadBeamTemp.TYPE)1, load.mType);
		}

		[Fact]
		public void StrainsAFrameAxially()
		{
			var m = new Model();
			var load = Load<ggLoadBeamStrain, StructLoadBeamStrain>(m, m.Frame, out var c, "Strain", 0.001).Single();

			Assert.Equal(0.001, load.mLoad);
			// A frame strain is axial: DIRECTION.X.
			Assert.Equal(DIRECTION.X, load.mDir);
		}

		[Fact]
		public void AGroupWithoutFramesGetsNoFrameLoad()
		{
			var m = new Model();
			var group = Host.Add<ggCreateList>(m.Doc);
			Host.Wire(group, "StructObj", m.Points, "Point");
			Host.Set(group, "Name", "POINTS");
			// The group holds points only. T is StructLoad so that the cast in Load cannot fail.
			Assert.Empty(Load<ggLoadBeamStrain, StructLoad>(m, group, out var c, "Strain", 0.001));
			Assert.NotEmpty(c.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
		}

		[Fact]
		public void StressesATendonInNewtons()
		{
			var m = new Model();
			var load = Load<fensaNoLoadTendonForce, SAPLoadTendonForce>(m, m.Frame, out var c, "Force or Stress", 500.0, "Load Units", (int)Units.Force.kN).Single();

			Assert.Equal(m.FrameId, load.mAppliedTo);
			// 500 kN is stored as 500000 N.
			Assert.Equal(500000, load.mValue, 6);
			// The anchorage slip defaults to 6.35 mm in the document, kept in metres.
			Assert.Equal(0.00635, load.mAtts.LossAnchorage, 9);
		}

		[Fact]
		public void ATendonsDefaultLossesInKipAreTheSameStressAsInKilonewtons()
		{
			var doc = Rhino.RhinoDoc.ActiveDoc;
			try
			{
				// An imperial document makes kip the tendon component's default unit.
				doc.ModelUnitSystem = Rhino.UnitSystem.Inches;
				var m = new Model();
				// No Load Units input, so the default unit applies.
				var load = Load<fensaNoLoadTendonForce, SAPLoadTendonForce>(m, m.Frame, out var c, "Force or Stress", 500.0).Single();

				// The creep loss defaults to 5 ksi (34.47 MPa), kept in pascals.
				Assert.Equal(34473790, load.mAtts.LossCreep, 34473790 * 1e-3);
			}
			finally
			{
				// Both the units and the scales are put back, as other tests build in millimetres.
				doc.ModelUnitSystem = Rhino.UnitSystem.Millimeters;
				GGRhino.GGRhino.setScales(Rhino.UnitSystem.Millimeters);
			}
		}

		[Fact]
		public void TargetsAForceInACable()
		{
			var m = new Model();
			var load = Load<ggLoadTargetForce, SAPLoadBeamTargetForce>(m, m.Frame, out var c, "Target Force", 20.0, "Load Units", (int)Units.Force.kN).Single();

			// 20 kN is stored as 20000 N. With none given, the relative distance is 0.5.
			Assert.Equal(20000, load.mForce, 6);
			Assert.Equal(0.5, load.mRelativeDistance);
		}

		/// <summary>
		/// Reads a private instance field by name. GetField gives null for a wrong name, and
		/// GetValue then throws.
		/// </summary>
		static object Field(object o, string name) => o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);

		int AreaId(Model m) => ((GH_SAPArea)Host.Output(m.Area, "Structure Area").Single()).Value.ID;

		[Fact]
		public void PressesAnAreaUniformlyInPascals()
		{
			var m = new Model();
			var load = Load<ggLoadAreaUniform, SAPLoadAreaUniform>(m, m.Area, out var c, "Load Pressure", 2.5, "Direction", (int)CARTAXIS.Y, "Local Axis", true).Single();

			Assert.Equal(AreaId(m), load.mAppliedTo);
			// 2.5 in, 2500 Pa stored: a factor of 1000. CARTAXIS.Y comes back as DIRECTION.Y, and
			// Local Axis true as LOCAL.
			Assert.Equal(2500, load.mLoad, 6);
			Assert.Equal(DIRECTION.Y, load.mDir);
			Assert.Equal(AxisReference.LOCAL, load.mAxisRef);
		}

		[Fact]
		public void PressesAFaceOfAnAreaWithAJointPattern()
		{
			var m = new Model();
			var joints = Host.Add<ggJointPattern>(m.Doc);
			Host.Set(joints, "Name", "HYDRO");
			// The joint pattern is given as a component and so is wired from its first output.
			var load = Load<ggLoadAreaPressure, StructLoad2DFace>(m, m.Area, out var c, "Load Pressure", 4.0, "Face", (int)AreaFace.Bottom, "JointPattern", joints).Single();

			Assert.Equal(AreaId(m), load.mAppliedTo);
			// 4.0 is stored as 4000 Pa.
			Assert.Equal(4000, load.mValue, 6);
			Assert.Equal(AreaFace.Bottom, load.mFace);
			Assert.Equal("HYDRO", load.mJointPattern);
		}

		[Fact]
		public void SpreadsAnAreaLoadToItsFramesOneWay()
		{
			var m = new Model();
			var load = Load<ggLoadAreaToFrame, SAPLoadAreaUniformToFrame>(m, m.Area, out var c, "Load Pressure", 3.0, "TwoWay", false).Single();

			Assert.Equal(AreaId(m), load.mAppliedTo);
			// 3.0 is stored as 3000 Pa.
			Assert.Equal(3000, load.mLoad, 6);
			Assert.False(load.mTwoWay);
			Assert.Equal(DIRECTION.Z, load.mDir);
		}

		[Fact]
		public void HeatsAnAreaWithAGradient()
		{
			var m = new Model();
			var load = Load<ggLoadAreaTemp, StructLoadAreaThermal>(m, m.Area, out var c, "Thermal", 15.0, "Gradient", true).Single();

			Assert.Equal(AreaId(m), load.mAppliedTo);
			Assert.Equal(15.0, load.mLoad);
			Assert.True(load.mGradient);
		}

		[Fact]
		public void StrainsAnAreaInTheChosenComponent()
		{
			var m = new Model();
			var load = Load<ggLoadAreaStrain, SAPLoadAreaStrain>(m, m.Area, out var c, "Strain", 0.002, "Component", (int)SAPLoadAreaStrain.Component.Strain22).Single();

			Assert.Equal(AreaId(m), load.mAppliedTo);
			Assert.Equal(0.002, load.mValue);
			Assert.Equal(SAPLoadAreaStrain.Component.Strain22, load.mComponent);
		}

		[Fact]
		public void AppliesWindPressureToALeewardArea()
		{
			var m = new Model();
			var load = Load<ggLoadAreaWindPressure, SAPLoadAreaWindPressure>(m, m.Area, out var c, "Cp", -0.5, "WindWard", false).Single();

			Assert.Equal(AreaId(m), load.mAppliedTo);
			// A negative Cp on a leeward area is kept as given.
			Assert.Equal(-0.5, load.mCp);
			Assert.False(load.mWindward);
		}

		[Fact]
		public void AnAreaLoadOnAFrameIsRefused()
		{
			var m = new Model();
			Assert.Empty(Load<ggLoadAreaWindPressure, StructLoad>(m, m.Frame, out var c, "Cp", 0.8));
			// An area load on a frame is an error, not a warning, and gives no loads.
			Assert.NotEmpty(c.RuntimeMessages(GH_RuntimeMessageLevel.Error));
		}

		[Fact]
		public void DefinesAJointPatternByXYZOverAllPoints()
		{
			var doc = Host.NewDocument();
			var joints = Host.Add<ggJointPattern>(doc);
			Host.Set(joints, "Name", "HYDRO");
			var c = Host.Add<ggLoadJointPatternByXYZ>(doc);
			Host.Wire(c, "JointPattern", joints, "JointPattern");
			Host.Set(c, "C", -10.0);
			Host.Set(c, "D", 30.0);
			Host.Set(c, "Restriction", (int)JointPatternByXYZ.Restriction.ZeroNegativeValues);
			doc.NewSolution(false);

			var pattern = (JointPattern)((GH_JointPattern)Host.Output(joints, "JointPattern").Single()).Value;
			Assert.Equal("HYDRO", pattern.Name);
			Assert.Same(pattern, pelnoVan.ActiveModel.AnalysisData.JointPatterns[pattern.ID]);
			var xyz = (JointPatternByXYZ)((GH_StructObj)Host.Output(c, "Face Loads").Single()).Value;
			// With no group given the pattern covers "ALL".
			Assert.Equal(new object[] { "ALL", "HYDRO", -10.0, 30.0, JointPatternByXYZ.Restriction.ZeroNegativeValues },
				new[] { "mGroupName", "mPatternName", "mZ", "mValue", "mRestriction" }.Select(f => Field(xyz, f)));
			Assert.Same(xyz, pelnoVan.ActiveModel.AnalysisData.JointPatternsByXYZ[xyz.ID]);
		}

		[Fact]
		public void DrivesAVehicleAlongAPathOfFrames()
		{
			var m = new Model();
			var segment = Host.Add<ggGHCreateSAPMovingLoadPathSegment>(m.Doc);
			Host.Wire(segment, "Frame", m.Frame, "Frame Element");
			Host.Set(segment, "Offset", 0.5);
			var path = Host.Add<ggGHCreateSAPMovingLoadPath>(m.Doc);
			Host.Set(path, "Name", "LANE1");
			Host.Wire(path, "Segments", segment, "Path Segment");
			// Max 2000 mm is stored as 2.0 m.
			Host.Set(path, "Max", 2000.0);
			var axle = Host.Add<ggGHCreateSAPVehicleLoad>(m.Doc);
			Host.Set(axle, "Type", (int)SAPVehicleLoad.LoadType.Leading);
			Host.Set(axle, "Axle", 80.0);
			var vehicle = Host.Add<ggGHCreateSAPVehicle>(m.Doc);
			Host.Set(vehicle, "Name", "TRUCK");
			Host.Wire(vehicle, "Loads", axle, "Vehicle Load");
			var data = Host.Add<ggGHCreateSAPPatternVehicleLoadData>(m.Doc);
			Host.Wire(data, "Vehicle", vehicle, "Vehicle");
			Host.Wire(data, "Path", path, "Load Path");
			Host.Set(data, "Start Distance", 0.0);
			Host.Set(data, "Start Time", 0.0);
			// Forward false gives Direction -1.
			Host.Set(data, "Forward", false);
			Host.Set(data, "Speed", 10.0);
			Host.Set(data, "VerticalSF", 1.2);
			m.Doc.NewSolution(false);

			var lane = Host.Value<SAPMovingLoadPath>(path, "Load Path");
			Assert.Equal(new[] { (m.FrameId, 0.5) }, lane.Segments.Select(x => (x.FrameId, x.Offset)));
			Assert.Equal(2.0, lane.MaxDiscretizationLength, 9);
			Assert.Same(lane, pelnoVan.ActiveModel.AnalysisData.MovingLoadPaths[lane.ID]);
			var truck = Host.Value<SAPVehicle>(vehicle, "Vehicle");
			Assert.Equal("TRUCK", truck.Name);
			Assert.Equal(new[] { (SAPVehicleLoad.LoadType.Leading, 80.0) }, truck.Loads.Select(l => (l.VehicleLoadType, l.LoadAxle)));
			Assert.Same(truck, pelnoVan.ActiveModel.AnalysisData.Vehicles[truck.ID]);
			var d = Host.Value<SAPLoadPatternMoving.MovingLoadVehicleData>(data, "Vehicle Pattern Data");
			Assert.Same(truck, d.Vehicle);
			Assert.Same(lane, d.Lane);
			Assert.Equal((-1, 10.0, 1.2), (d.Direction, d.Speed, d.mVertSF));
		}

		[Fact]
		public void APathSegmentNeedsAFrame()
		{
			var doc = Host.NewDocument();
			var segment = Host.Add<ggGHCreateSAPMovingLoadPathSegment>(doc);
			Host.Set(segment, "Offset", 0.5);
			doc.NewSolution(false);

			// Without a frame no segment is made, and a warning is raised.
			Assert.Empty(Host.Output(segment, "Path Segment"));
			Assert.NotEmpty(segment.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
		}

		// A square grid of four frames, 4 m a side, and a tributary-area component on it.
		static TC Trib<TC>(out GH_Document doc, params object[] inputs) where TC : GH_Component, new()
		{
			doc = Host.NewDocument();
			var pattern = Host.Add<fensaNoLoadPattern>(doc);
			Host.Set(pattern, "Name", "LIVE");
			var frames = Host.Add<ggCreateFrame>(doc);
			Host.Set(frames, "Frame Prop", 1);
			Point3d a = new Point3d(0, 0, 0), b = new Point3d(4000, 0, 0), c = new Point3d(4000, 4000, 0), d = new Point3d(0, 4000, 0);
			// The two node lists pair up by index: a-b, b-c, c-d, d-a.
			Host.Set(frames, "Node/CL", a, b, c, d);
			Host.Set(frames, "Node 2", b, c, d, a);
			var trib = Host.Add<TC>(doc);
			// Input 0 is the load pattern, as in Load.
			trib.Params.Input[0].AddSource(pattern.Params.Output[0]);
			Host.Wire(trib, "Elements", frames, "Frame Element");
			for (int i = 0; i < inputs.Length; i += 2)
				Host.Set(trib, (string)inputs[i], inputs[i + 1]);
			using (Host.Licensed())
				doc.NewSolution(false);
			return trib;
		}

		// 16 m2 at 2 kN/m2, a quarter to each corner, in newtons, downwards.
		static void AssertQuarters(GH_Component trib)
		{
			var loads = Host.Output(trib, "Loads").Select(g => (StructLoadNode)((GH_StructLoad)g).Value).ToArray();
			Assert.Equal(4, loads.Length);
			// 16 m2 at 2 kN/m2 is 32 kN, or 8000 N per corner. The vector difference catches a
			// wrong direction as well as a wrong size.
			Assert.All(loads, l => Assert.Equal(0, (l.mForce - new Vector3d(0, 0, -8000)).Length, 6));
			// Tributary areas are in mm2: 2000 × 2000 = 4e6, which is 4 m2.
			Assert.All(Host.Output(trib, "Computed Tributary Areas"), x => Assert.Equal(4e6, ((Grasshopper.Kernel.Types.GH_Number)x).Value, 3));
		}

		[Fact]
		public void SharesAPressureOnAGridOfFramesAmongItsNodes()
		{
			AssertQuarters(Trib<ggLoadGridTribAreaNodePressure>(out var doc, "Pressure", 2.0, "Vector Load Direction", -Vector3d.ZAxis));
		}

		[Fact]
		public void SharesAPressureMappedFromABrepAmongTheGridsNodes()
		{
			// The brep's height above the loading plane is the pressure.
			var intensity = Brep.CreatePlanarBreps(new PolylineCurve(new[] { new Point3d(-1000, -1000, 2), new Point3d(5000, -1000, 2), new Point3d(5000, 5000, 2), new Point3d(-1000, 5000, 2), new Point3d(-1000, -1000, 2) }), 0.01)[0];
			AssertQuarters(Trib<ggLoadGridTribAreaNode>(out var doc, "Breps Representing Load Intensity Mapping", intensity));
		}

		[Fact]
		public void BakesPointAndFrameLoadsIntoTheAnalysisProgram()
		{
			var m = new Model();
			Load<ggLoadPoint, StructLoadNode>(m, m.Points, out var p, "Load Direction and Magnitude", new Vector3d(0, 0, -10), "Units", (int)Units.Force.kN);
			Load<ggLoadBeamUDL, StructLoadBeamUDL>(m, m.Frame, out var u, "Load Intensity", 2.0);
			SAP2000v1.cSapModel sap;
			using (Host.Licensed())
				sap = Host.Bake(m.Doc);

			int n = 0, cnt = 0;
			string[] names = null, pats = null, cs = null;
			int[] steps = null, types = null, dirs = null;
			double[] f1 = null, f2 = null, f3 = null, m1 = null, m2 = null, m3 = null;
			// Fetches the one frame's name for the distributed-load query below.
			sap.FrameObj.GetNameList(ref cnt, ref names);
			string frame = names.Single();
			// A 0 return means success. The "ALL" group with Group item type gives the loads on
			// both points.
			Assert.Equal(0, sap.PointObj.GetLoadForce("ALL", ref n, ref names, ref pats, ref steps, ref cs, ref f1, ref f2, ref f3, ref m1, ref m2, ref m3, SAP2000v1.eItemType.Group));
			// The -10 kN given comes back as -10 in the bake units.
			Assert.Equal(new[] { -10.0, -10.0 }, f3);
			Assert.All(pats, x => Assert.EndsWith("LIVE", x));
			// The arrays are reused in other slots here. f3 now receives the start load value.
			Assert.Equal(0, sap.FrameObj.GetLoadDistributed(frame, ref n, ref names, ref pats, ref types, ref cs, ref dirs, ref f1, ref f2, ref m1, ref m2, ref f3, ref m3, SAP2000v1.eItemType.Objects));
			Assert.Equal(1, n);
			Assert.Equal(new[] { 2.0 }, f3);
		}
	}
}
