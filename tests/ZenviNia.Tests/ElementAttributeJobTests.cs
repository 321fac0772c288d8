/*
 * Builds attribute components for frames, cables, tendons and line springs in fresh documents,
 * solves them and checks the values their outputs carry. The checks cover millimetre lengths
 * becoming metres and kN loads becoming newtons. Frame wires an attribute component into a
 * 6000-long frame, and ByRef adds a component that names a property. Tests that refer to
 * properties by name run inside Host.Licensed, which grants a lease until it is disposed. An input
 * of the wrong kind must give no output and an error message.
 */
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using static ZenviNia.Tests.Host;

namespace ZenviNia.Tests
{
	/// <summary>Jobs that make frame, cable, tendon and line-spring attributes.</summary>
	public class ElementAttributeJobTests
	{
		/// <summary>
		/// Makes a frame from the origin to (6000,0,0) with property id 1. It takes its attributes
		/// from the given component's Frame Atts output, and the caller solves the document.
		/// </summary>
		static GH_Component Frame(GH_Document doc, GH_Component atts)
		{
			var frame = Host.Add<ggCreateFrame>(doc);
			Host.Set(frame, "Frame Prop", 1);
			Host.Set(frame, "Node/CL", new Point3d(0, 0, 0));
			Host.Set(frame, "Node 2", new Point3d(6000, 0, 0));
			Host.Wire(frame, "Frame Atts", atts, "Frame Atts");
			return frame;
		}

		internal static GH_Component ByRef<T>(GH_Document doc, string name) where T : GH_Component, new()
		{
			// Only the name is set; the component is expected to resolve it when the document
			// solves.
			var c = Host.Add<T>(doc);
			Host.Set(c, "Name Ref", name);
			return c;
		}

		[Fact]
		public void FrameAttributesAreGivenToTheFrame()
		{
			var doc = Host.NewDocument();
			var relA = Host.Add<ggBeamRelease>(doc);
			Host.Set(relA, "Release yy", true);
			Host.Set(relA, "Release zz", true);
			var relB = Host.Add<ggBeamReleaseStiffness>(doc);
			// Only zz gets a stiffness, so only zz of end B is expected released, with Szz 500.
			Host.Set(relB, "Stiffness zz", 500.0);
			var mesh = Host.Add<ggFrameAutoMesh>(doc);
			// A Max Length of 1000 mm is read back as MaxLength 1.0.
			Host.Set(mesh, "Max Length", 1000.0);
			var spring = Host.Add<ggLineSpringSimple>(doc);
			Host.Set(spring, "Stiffness", 7.0);
			// Direction 2 is expected as CARTAXIS.Z.
			Host.Set(spring, "Direction", 2);
			Host.Set(spring, "Negative Dir", true);
			var brace = Host.Add<fensaNoLateralBracingPoint>(doc);
			// 1500 from end A is expected as a bracing distance of 1.5.
			Host.Set(brace, "Postion", 1500.0);
			var stations = Host.Add<fensaNoFrameStations>(doc);
			Host.Set(stations, "MinNumber", 9);
			var atts = Host.Add<fensaNoFrameAtts>(doc);
			Host.Wire(atts, "Release A", relA, "Release");
			Host.Wire(atts, "Release B", relB, "Release");
			// -100 in Z becomes an offset of -0.1.
			Host.Set(atts, "Offset A", new Vector3d(0, 0, -100));
			Host.Set(atts, "Compression", 50.0);
			// The unit is passed as the enum's integer value; a 50 kN compression limit is then
			// expected as 50000.
			Host.Set(atts, "Load Units", (int)Units.Force.kN);
			Host.Wire(atts, "AutoMesh", mesh, "AutoMesh");
			Host.Wire(atts, "Line Spring Prop", spring, "Line Spring");
			Host.Wire(atts, "Lateral Bracing", brace, "Bracing");
			Host.Wire(atts, "Stations", stations, "FrameStation");
			var frame = Frame(doc, atts);
			doc.NewSolution(false);

			var f = Value<SAPFrame>(frame, "Frame Element");
			Assert.True(f.mEndRelease[0].yy && f.mEndRelease[0].zz && !f.mEndRelease[0].x);
			// A stiffness given releases its direction as a partial fixity.
			Assert.True(f.mEndRelease[1].zz && !f.mEndRelease[1].yy);
			Assert.Equal(500.0, f.mEndRelease[1].Szz);
			Assert.Equal(new Vector3d(0, 0, -0.1), f.mOffsetA);
			// 50 kN is kept in newtons; the tension limit was not given.
			Assert.Equal(50000.0, f.CompressionLimit, 6);
			// A limit that was not given stays NaN rather than 0.
			Assert.True(double.IsNaN(f.TensionLimit));
			Assert.Equal((3, 1.0), (f.mAutoMesh.NumSegments, f.mAutoMesh.MaxLength));
			Assert.Equal((7.0, CARTAXIS.Z, true), (f.LineSpring.stiffness, f.LineSpring.direction, f.LineSpring.directionNegative));
			Assert.Equal(1.5, f.LateralBracings.Single().mDistance1, 9);
			Assert.Equal(9, f.OutputStations.MinStations);
		}

		[Fact]
		public void EndLengthOffsetsAreGivenOrAutomatic()
		{
			var doc = Host.NewDocument();
			var given = Host.Add<fensaNoFrameEndLengthOffsets>(doc);
			// Lengths 250 and 400 become 0.25 and 0.4, while the factor 0.5 is not scaled.
			Host.Set(given, "Length1", 250.0);
			Host.Set(given, "Length2", 400.0);
			Host.Set(given, "Factor", 0.5);
			var auto = Host.Add<fensaNoFrameEndLengthOffsetsAuto>(doc);
			// The automatic form takes no lengths, so Length1 is expected as 0 and the factor 0.75
			// is kept.
			Host.Set(auto, "AutoOffset", true);
			Host.Set(auto, "Factor", 0.75);
			doc.NewSolution(false);

			var g = Value<SAPFrameEndLengthOffsets>(given, "EndOffsets");
			Assert.Equal((false, 0.25, 0.4, 0.5), (g.AutoOffset, g.Length1, g.Length2, g.RigidZoneFactor));
			var a = Value<SAPFrameEndLengthOffsets>(auto, "EndOffsets");
			Assert.Equal((true, 0.0, 0.75), (a.AutoOffset, a.Length1, a.RigidZoneFactor));
		}

		[Fact]
		public void StationsGoBySpacingFirstAndNeedASpacingOrANumber()
		{
			var doc = Host.NewDocument();
			var both = Host.Add<fensaNoFrameStations>(doc);
			// Both a spacing and a number are given. 500 becomes MaxSpacing 0.5, and MinStations
			// is expected as 3 rather than the 9 given.
			Host.Set(both, "MaxSpacing", 500.0);
			Host.Set(both, "MinNumber", 9);
			Host.Set(both, "Concentrated", false);
			// This stations component gets neither a spacing nor a number, so it must output
			// nothing and raise an error.
			var none = Host.Add<fensaNoFrameStations>(doc);
			doc.NewSolution(false);

			var s = Value<StationsFrame>(both, "FrameStation");
			// Intersections were not set and are expected true; concentrated load locations follow
			// the false that was given.
			Assert.Equal((0.5, 3, true, false), (s.MaxSpacing, s.MinStations, s.IntersectionsWithOtherElements, s.ConcentratedLoadLocations));
			Assert.Empty(Host.Output(none, "FrameStation"));
			Assert.NotEmpty(none.RuntimeMessages(GH_RuntimeMessageLevel.Error));
		}

		[Fact]
		public void BracingPositionsAreLengthsUnlessRelative()
		{
			var doc = Host.NewDocument();
			var point = Host.Add<fensaNoLateralBracingPoint>(doc);
			// Type 1 is expected as BOTTOM. Because Relative is true, 0.3 is kept as a ratio and
			// not scaled.
			Host.Set(point, "Type", 1);
			Host.Set(point, "Postion", 0.3);
			Host.Set(point, "Relative", true);
			var uniform = Host.Add<fensaNoLateralBracingUniform>(doc);
			// Type 2 is expected as TOP_BOTTOM. Without Relative, 1000 and 4000 become 1.0 and
			// 4.0.
			Host.Set(uniform, "Type", 2);
			Host.Set(uniform, "Postion1", 1000.0);
			Host.Set(uniform, "Postion2", 4000.0);
			doc.NewSolution(false);

			var p = Value<SAPFrameLateralBracing>(point, "Bracing");
			Assert.Equal((false, SAPFrameLateralBracing.BraceLocation.BOTTOM, 0.3, true), (p.uniformBracing, p.location, p.mDistance1, p.relativeDistance));
			var u = Value<SAPFrameLateralBracing>(uniform, "Bracing");
			Assert.Equal((true, SAPFrameLateralBracing.BraceLocation.TOP_BOTTOM, 1.0, 4.0, false), (u.uniformBracing, u.location, u.mDistance1, u.mDistance2, u.relativeDistance));
		}

		[Fact]
		public void HingesAreAssignedAtRelativeOrAbsoluteDistancesAndOnlyFromHingeProperties()
		{
			using (Host.Licensed())
			{
				var doc = Host.NewDocument();
				var hinge = ByRef<fensaNoPropHingeByRef>(doc, "H1");
				var relative = Host.Add<fensaNoFrameHingeAssign>(doc);
				Host.Wire(relative, "Hinge", hinge, "Hinge");
				// With the default distance type the distance is relative, so 0.9 is kept
				// unscaled.
				Host.Set(relative, "Distance", 0.9);
				var absolute = Host.Add<fensaNoFrameHingeAssign>(doc);
				Host.Wire(absolute, "Hinge", hinge, "Hinge");
				// Dist Type 1 is absolute, so 300 becomes 0.3.
				Host.Set(absolute, "Dist Type", 1);
				Host.Set(absolute, "Distance", 300.0);
				var wrong = Host.Add<fensaNoFrameHingeAssign>(doc);
				// A link property is wired where a hinge is expected, so this assignment must be
				// refused.
				Host.Wire(wrong, "Hinge", ByRef<fensaNoPropLinkByRef>(doc, "L1"), "Prop");
				var atts = Host.Add<fensaNoFrameAtts>(doc);
				// Two sources feed one input, and the assignments are expected in wiring order:
				// relative first, then absolute.
				Host.Wire(atts, "Hinge Assignments", relative, "Hinge Assign");
				Host.Wire(atts, "Hinge Assignments", absolute, "Hinge Assign");
				var frame = Frame(doc, atts);
				doc.NewSolution(false);

				var h = Value<SAPFrame>(frame, "Frame Element").HingeAssignments;
				Assert.Equal(new[] { "H1", "H1" }, h.Select(x => x.mHinge.Name));
				Assert.Equal(new[] { SAPHingeAssign.DISTTYPE.RELATIVEDISTANCE, SAPHingeAssign.DISTTYPE.ABSOLUTEDISTANCE }, h.Select(x => x.mDistType).ToArray());
				Assert.Equal(new[] { 0.9, 0.3 }, h.Select(x => x.mDistance));
				Assert.Empty(Host.Output(wrong, "Hinge Assign"));
				Assert.NotEmpty(wrong.RuntimeMessages(GH_RuntimeMessageLevel.Error));
			}
		}

		[Fact]
		public void CableAttributesKeepLoadsInNewtons()
		{
			var doc = Host.NewDocument();
			var atts = Host.Add<fensaNoCableAtts>(doc);
			// The cable type is passed as its enum's integer.
			Host.Set(atts, "Cable Type", (int)SAPCableType.MinTensionI);
			Host.Set(atts, "Cable Type Value", 200.0);
			// Weight 2 kN is expected as 2000 N, and the value 200 as a length of 0.2.
			Host.Set(atts, "Additional Weight", 2.0);
			Host.Set(atts, "Num Segments", 5);
			doc.NewSolution(false);

			var a = Value<SAPCableAtts>(atts, "Cable Atts");
			Assert.Equal(SAPCableType.MinTensionI, a.mType);
			// The default load unit is kN; a tension at an end is given as a length of the document.
			Assert.Equal((2000.0, 0.2, 5), (a.mWeight, a.mVal, a.mNumSegs));
		}

		[Fact]
		public void TendonAttributesNameAndDiscretiseTheTendon()
		{
			using (Host.Licensed())
			{
				var doc = Host.NewDocument();
				var prop = Host.Add<fensaNoCreatePropTendon>(doc);
				Host.Set(prop, "Name", "T1");
				Host.Set(prop, "Area", 100.0);
				Host.Wire(prop, "Material", ByRef<fensaNoMaterialByRef>(doc, "Strand"), "Material");
				var atts = Host.Add<fensaNoTendonAtts>(doc);
				Host.Set(atts, "Name", "PT1");
				// A discretization of 500 becomes 0.5.
				Host.Set(atts, "Discretization", 500.0);
				// The tendon's id is expected to be at least this low bound of 40.
				Host.Set(atts, "Low Tendon ID", 40);
				var tendon = Host.Add<fensaNoCreateTendon>(doc);
				Host.Wire(tendon, "Tendon Prop", prop, "Prop");
				Host.Set(tendon, "Node/CL", new LineCurve(new Point3d(0, 0, 0), new Point3d(8000, 0, 0)));
				Host.Wire(tendon, "Tendon Atts", atts, "Tendon Atts");
				doc.NewSolution(false);

				var t = Value<SAPTendon>(tendon, "Tendon Element");
				// The given name is expected at the end of the tendon's name, which may carry text
				// before it.
				Assert.EndsWith("PT1", t.Name);
				Assert.Equal(0.5, t.mDiscretization, 9);
				Assert.True(t.ID >= 40);
			}
		}

		[Fact]
		public void ALineSpringTakesALinkPropertyButNoOther()
		{
			using (Host.Licensed())
			{
				var doc = Host.NewDocument();
				var link = Host.Add<ggLineSpringLink>(doc);
				Host.Wire(link, "Link Prop", ByRef<fensaNoPropLinkByRef>(doc, "Soil"), "Prop");
				// Direction 1 is expected as CARTAXIS.Y, and the angle 30 is kept as given.
				Host.Set(link, "Direction", 1);
				Host.Set(link, "Angle", 30.0);
				Host.Set(link, "Replace", false);
				var wrong = Host.Add<ggLineSpringLink>(doc);
				// A hinge property in the link input must be refused with no output and an error.
				Host.Wire(wrong, "Link Prop", ByRef<fensaNoPropHingeByRef>(doc, "H1"), "Hinge");
				doc.NewSolution(false);

				var s = Value<SAPLineSpring>(link, "Line Spring");
				Assert.Equal((SAPSpring.SPRINGTYPE.LINK_PROP, "Soil", CARTAXIS.Y, 30.0, false), (s.springKind, s.linkName, s.direction, s.angle, s.replace));
				Assert.Empty(Host.Output(wrong, "Line Spring"));
				Assert.NotEmpty(wrong.RuntimeMessages(GH_RuntimeMessageLevel.Error));
			}
		}
	}
}
