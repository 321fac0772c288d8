/*
 * Builds small component graphs, bakes them into the analysis program and checks what the program
 * then holds. Most checks read the program's saved text through Saved, which cuts it into records
 * and keeps those of one kind. One test drives the program's own objects and the model's Bake
 * directly, and another reads a database table. Each test starts from a new document, sets or
 * wires component inputs by name, and bakes before it inspects anything.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Rhino.Geometry;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Tests
{
	public class AreaSolidConstraintBakeTests
	{
		// The records of a kind in the analysis program's saved text form: the name line, then a line per property.
		static string[] Saved(string kind)
		{
			// The split happens only where a newline is followed by a non-space character, and the
			// lookahead leaves that character in place. Indented property lines therefore stay
			// with their name line, and each record starts with its kind. The tab after the kind
			// keeps "Solid" from matching a record whose kind only begins with "Solid".
			return Regex.Split(Host.Saved(Baked.Sap), "\n(?=\\S)").Where(r => r.StartsWith(kind + "\t")).ToArray();
		}

		[Fact]
		public void AConstraintWithNoNameReachesItsPoints()
		{
			var doc = Host.NewDocument();
			var points = Host.Add<ggCreateOrFindPoint>(doc);
			Host.Set(points, "Location", new Point3d(0, 0, 0), new Point3d(5000, 0, 0));
			var group = Host.Add<ggCreateList>(doc);
			Host.Wire(group, "StructObj", points, "Point");
			Host.Set(group, "Name", "G");
			var body = Host.Add<ggCreateConstraintBody>(doc);
			Host.Wire(body, "Group of SAP Points", group, "Group");
			Host.Set(body, "Constraint X", true);
			Host.Bake(doc);

			// The constraint was given no name, so the test reads back the name the program gave
			// it. Splitting on tab and newline makes field 1 the name after "Constraint\t". Single
			// requires exactly one constraint record.
			string name = Saved("Constraint").Single().Split('\t', '\n')[1];
			// Each of the two point records must carry a property line naming that constraint; 2
			// means both points were reached.
			Assert.Equal(2, Saved("Point").Count(p => p.Split('\n').Contains("\t@Constraint\tS\t1\t" + name)));
		}

		[Fact]
		public void SolidsReachTheProgramWithTheirPropertyAndSpring()
		{
			var doc = Host.NewDocument();
			var prop = Host.Add<ggCreateProp3d>(doc);
			Host.Set(prop, "Prop", "Block");
			Host.Wire(prop, "Material", Host.Add<ggMaterialLibrary>(doc), "Material");
			var spring = Host.Add<ggSolidSpringSimple>(doc);
			Host.Set(spring, "Stiffness", 5.0);
			var solid = Host.Add<ggCreateSolid>(doc);
			Host.Wire(solid, "Prop", prop, "Structure Solid Property");
			string[] inputs = { "Node", "Node 2", "Node 3", "Node 4", "Node 5", "Node 6", "Node 7", "Node 8" };
			for (int i = 0; i < 8; i++)
			{
				// The eight inputs take the corners of a 1000 square, going around it at the
				// bottom and then at the top. For example i = 2 gives (1000, 1000, 0) and i = 6
				// gives (1000, 1000, 1000).
				var p = new Point3d(i % 4 == 1 || i % 4 == 2 ? 1000 : 0, i % 4 >= 2 ? 1000 : 0, i < 4 ? 0 : 1000);
				// Each input gets two points, the second raised 1000 in Z. This gives two stacked
				// solids, which is why two Solid records are expected.
				Host.Set(solid, inputs[i], p, p + new Vector3d(0, 0, 1000));
			}
			Host.Wire(solid, "Spring", spring, "Solid Spring");
			using (Host.Licensed())
				Host.Bake(doc);

			Assert.Single(Saved("PropSolid"), p => p.StartsWith("PropSolid\tBlock\n"));
			var solids = Saved("Solid");
			Assert.Equal(2, solids.Length);
			// Every solid must point at the one Block property and carry a springs line.
			Assert.All(solids, s => Assert.Contains("\t@PropSolid\ts\tBlock\n", s));
			Assert.All(solids, s => Assert.Contains("\tSprings\tS\t1\t", s));
		}

		[Fact]
		public void AnAreaWhoseRewiringFailsIsNotReportedAsBaked()
		{
			var helper = new SAP2000v1.Helper();
			// The test attaches to a running program or, when GetObject gives null, creates one.
			SAP2000v1.cSapModel sap = (helper.GetObject("") ?? helper.CreateObject("")).SapModel;
			string[] pts = { "RW1", "RW2", "RW3" };
			for (int i = 0; i < 3; i++)
				sap.PointObj.AddCartesian(i, i / 2, 0, ref pts[i], pts[i], "Global", false, 0);
			string areaName = "";
			// A return of 0 means the program added the area; areaName now holds its name in the
			// program.
			Assert.Equal(0, sap.AreaObj.AddByPoint(3, ref pts, ref areaName, "Default", "RWA"));
			// The area's own nodes are not points of the program, so its rewiring fails.
			var model = new StructureAnalysisModel();
			int level = 1;
			// These nodes exist only in the model's own data, at coordinates that differ from the
			// program's RW points.
			var nodes = new[] { new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(1, 1, 0) }.Select(p => model.AnalysisData.allocateNode(p, ref level, 0.001, out bool found)).ToArray();
			// With SapExists set and the program's name attached, Bake treats the area as already
			// in the program and rewires it rather than adding it.
			var area = new SAPArea(1, 0, nodes.Select(n => n.mId).ToArray()) { Name = areaName, SapExists = true };
			model.AnalysisData.addArea(area);
			Assert.False(area.Bake(sap, new StructureAnalysisModel.BakeOptions(), null));
		}

		[Fact]
		public void AnAxisReachesTheProgramAsACoordinateSystem()
		{
			var doc = Host.NewDocument();
			var axis = Host.Add<ggCreateAxis>(doc);
			// The X axis (√3, 1, 0) is 30 degrees from global X, since atan(1/√3) = 30°. The Y
			// axis (-1, √3, 0) is perpendicular to it, so the expected angle is 30.
			Host.Set(axis, "Plane Axis", new Plane(new Point3d(1000, 2000, 0), new Vector3d(System.Math.Sqrt(3), 1, 0), new Vector3d(-1, System.Math.Sqrt(3), 0)));
			Host.Set(axis, "Name", "LOCAL30");
			Host.Set(axis, "Low ID", 5);
			var sap = Host.Bake(doc);

			int version = 0, n = 0; string[] fields = null, data = null;
			// The table comes back as one flat array: n rows, each holding fields.Length values in
			// field order.
			sap.DatabaseTables.GetTableForEditingArray("Coordinate Systems", "", ref version, ref fields, ref n, ref data);
			// Each row is cut out of the flat array. Single requires that the table holds exactly
			// one row.
			var row = Enumerable.Range(0, n).Select(r => data.Skip(r * fields.Length).Take(fields.Length).ToList()).Single();
			Assert.Equal("LOCAL30", row[System.Array.IndexOf(fields, "CoordSys")]);
			// The angle text is parsed with the invariant culture and compared to 30 at 6 decimal
			// places.
			Assert.Equal(30, double.Parse(row[System.Array.IndexOf(fields, "Angle")], System.Globalization.CultureInfo.InvariantCulture), 6);
		}

		[Fact]
		public void ASectionCutByGroupAloneReachesTheProgram()
		{
			Assert.Contains("\t@Group\ts\tG\n", BakedCut());
		}

		[Fact]
		public void AnAdvancedSectionCutFacingNegativeXGetsItsLocalAxes()
		{
			// The cut plane sits at x = 2500 with its normal along -X. The "Type" input is given
			// 1.
			Assert.Contains("\tAdvAxVect\t", BakedCut("Plane or Brep", new Plane(new Point3d(2500, 0, 0), -Vector3d.XAxis), "Type", 1));
		}

		// A cut named CUT1 through the group G of two points, as the program holds it after the bake.
		static string BakedCut(params object[] inputs)
		{
			// Builds two points 5000 apart, groups them as G, and cuts them with a cut named CUT1.
			var doc = Host.NewDocument();
			var points = Host.Add<ggCreateOrFindPoint>(doc);
			Host.Set(points, "Location", new Point3d(0, 0, 0), new Point3d(5000, 0, 0));
			var group = Host.Add<ggCreateList>(doc);
			Host.Wire(group, "StructObj", points, "Point");
			Host.Set(group, "Name", "G");
			var cut = Host.Add<ggCreateSectionCut>(doc);
			Host.Set(cut, "Name", "CUT1");
			Host.Wire(cut, "Group", group, "Group");
			// The extra inputs come as name and value pairs, so an odd count would index past the
			// end.
			for (int i = 0; i < inputs.Length; i += 2)
				Host.Set(cut, (string)inputs[i], inputs[i + 1]);
			Host.Bake(doc);
			return Assert.Single(Saved("SectCut"), c => c.StartsWith("SectCut\tCUT1\n"));
		}

		[Fact]
		public void ABakeIntoTheOpenModelUpdatesAGeneratedAreaInPlace()
		{
			var doc = Host.NewDocument();
			var area = Host.Add<fensaNoCreateArea>(doc);
			// The closed triangle repeats its first point at the end.
			Host.Set(area, "Perimeter", new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(3000, 0, 0), new Point3d(0, 3000, 0), new Point3d(0, 0, 0) }));
			Host.Set(area, "Name", "GGAre1");
			var bake = Host.Add<fensaNoBakeModel>(doc);
			Host.Set(bake, "Enabled", true);
			// The first solve bakes a new model. The second, with New Model off, bakes into the
			// model that is now open.
			doc.NewSolution(false);
			Host.Set(bake, "New Model", false);
			doc.NewSolution(false);

			Assert.Equal(new object[] { true }, Host.Values(bake, "Succeeded"));
			// The generated area is found in the open model and updated, not added a second time.
			Assert.StartsWith("Area\tGGAre1\n", Assert.Single(Saved("Area")));
		}

		[Fact]
		public void AnAreaAngleTurnsItsLocalOneAxisAboutItsNormal()
		{
			var doc = Host.NewDocument();
			var area = Host.Add<ggCreateFE>(doc);
			Host.Set(area, "Prop", "Default");
			// Each node input gets two points, which makes two quads, at z = 0 and z = 1000. The
			// Angle input gives them 0 and 30.
			Host.Set(area, "Node", new Point3d(0, 0, 0), new Point3d(0, 0, 1000));
			Host.Set(area, "Node 2", new Point3d(1000, 0, 0), new Point3d(1000, 0, 1000));
			Host.Set(area, "Node 3", new Point3d(1000, 1000, 0), new Point3d(1000, 1000, 1000));
			Host.Set(area, "Node 4", new Point3d(0, 1000, 0), new Point3d(0, 1000, 1000));
			Host.Set(area, "Angle", 0.0, 30.0);
			Host.Bake(doc);

			// Splitting "\tAdvPlVect\t…" on tabs gives an empty first field, then the key and two
			// more fields. Skip(4) leaves the three vector components.
			var axes = Saved("Area").Select(a => a.Split('\n').Single(l => l.StartsWith("\tAdvPlVect\t")).Split('\t').Skip(4).Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray()).ToArray();
			Assert.Equal(new[] { 1.0, 0, 0 }, axes[0]);
			// A 30° turn of local 1 about the Z normal gives (cos 30°, sin 30°, 0) = (√3/2, 0.5,
			// 0). Both sides are rounded to 9 places.
			Assert.Equal(new[] { System.Math.Round(System.Math.Sqrt(3) / 2, 9), 0.5, 0 }, axes[1].Select(v => System.Math.Round(v, 9)));
		}
	}
}
