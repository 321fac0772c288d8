/*
 * Tests that build Grasshopper documents from structural components, bake them into a SAP2000
 * model through `Host`, and check what reaches the program, either as text in `Host.Saved` or
 * through `cSapModel` queries. `Points`, `Frame` and `Ends` are shared helpers: the first two add
 * and wire components into a document, and `Ends` reads the baked frame geometry back. Each check
 * starts from a fresh `Host.NewDocument()`. Some tests run inside a `Host.Licensed()` scope.
 * Lengths entered in millimetres come back divided by 1000, so 4000 is read back as 4.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Grasshopper.Kernel;
using Rhino.Geometry;
using SAP2000v1;
using Xunit;
using ZenviNia.GH.Structure;

namespace ZenviNia.Tests
{
	public class FrameBakeTests
	{
		/// <summary>
		/// Adds one point component holding every location in `at`, so callers can wire its "Point"
		/// output into other components.
		/// </summary>
		static GH_Component Points(GH_Document doc, params Point3d[] at)
		{
			var p = Host.Add<ggCreateOrFindPoint>(doc);
			Host.Set(p, "Location", at.Cast<object>().ToArray());
			return p;
		}

		/// <summary>
		/// Adds a frame with property 1 between two ends. An end given as a component is wired from
		/// that component's "Point" output; any other value is set directly on the input.
		/// </summary>
		static ggCreateFrame Frame(GH_Document doc, object a, object b, GH_Component atts = null)
		{
			var f = Host.Add<ggCreateFrame>(doc);
			Host.Set(f, "Frame Prop", 1);
			if (a is GH_Component pa) Host.Wire(f, "Node/CL", pa, "Point"); else Host.Set(f, "Node/CL", a);
			if (b is GH_Component pb) Host.Wire(f, "Node 2", pb, "Point"); else Host.Set(f, "Node 2", b);
			if (atts != null) Host.Wire(f, "Frame Atts", atts, "Frame Atts");
			return f;
		}

		// The coordinates of each baked frame's end points.
		static double[][] Ends(cSapModel sap)
		{
			int n = 0; string[] names = null;
			sap.FrameObj.GetNameList(ref n, ref names);
			return names.Select(f =>
			{
				string a = "", b = "";
				sap.FrameObj.GetPoints(f, ref a, ref b);
				return new[] { a, b }.SelectMany(p => { double x = 0, y = 0, z = 0; sap.PointObj.GetCoordCartesian(p, ref x, ref y, ref z, "Global"); return new[] { x, y, z }; }).ToArray();
			}).ToArray();
		}

		[Fact]
		public void FrameLimitsAndEndOffsetsReachTheProgram()
		{
			var doc = Host.NewDocument();
			var atts = Host.Add<fensaNoFrameAtts>(doc);
			Host.Set(atts, "Compression", 100.0);
			Host.Set(atts, "Tension", 200.0);
			Host.Set(atts, "Offset A", new Vector3d(0, 0, 100));
			Host.Set(atts, "Offset B", new Vector3d(0, 0, 200));
			Frame(doc, new Point3d(0, 0, 0), new Point3d(5000, 0, 0), atts);
			var sap = Host.Bake(doc);

			// Compression 100 and tension 200 come back as 0.1 and 0.2: a two-value `TCValues`
			// entry.
			Assert.Matches(@"\tTCValues\tD\t2\t0.1\t0.2\n", Host.Saved(sap));
			int cp = 0, n = 0; bool mirror = false, stiff = false; double[] a = null, b = null; string cs = ""; string[] names = null;
			sap.FrameObj.GetNameList(ref n, ref names);
			sap.FrameObj.GetInsertionPoint(names.Single(), ref cp, ref mirror, ref stiff, ref a, ref b, ref cs);
			// `GetInsertionPoint` returns each end offset as three components, so the two offsets
			// joined give six numbers; the Z offsets 100 and 200 become 0.1 and 0.2.
			Assert.Equal(new[] { 0, 0, 0.1, 0, 0, 0.2 }, a.Concat(b));
		}

		[Fact]
		public void FramesAndLinksOnNodesTakeTheOrientationVector()
		{
			using (Host.Licensed())
			{
				var doc = Host.NewDocument();
				var frame = Frame(doc, Points(doc, new Point3d(2000, 0, 0)), Points(doc, new Point3d(2000, 0, 3000)));
				Host.Set(frame, "Orientation", new Vector3d(0, 1, 0));
				// A node-to-node frame keeps the orientation vector given, written as a
				// three-value `AdvPlVect`.
				Assert.Matches(@"\tAdvPlVect\tD\t3\t0\t1\t0\n", Host.Saved(Host.Bake(doc)));

				doc = Host.NewDocument();
				var prop = Host.Add<fensaNoPropLinkByRef>(doc);
				Host.Set(prop, "Name Ref", "Gap");
				var link = Host.Add<fensaNoCreateLink>(doc);
				Host.Wire(link, "Link Prop", prop, "Prop");
				Host.Wire(link, "Point 1/CL", Points(doc, new Point3d(2000, 0, 0)), "Point");
				Host.Wire(link, "Point 2", Points(doc, new Point3d(2000, 0, 3000)), "Point");
				Host.Set(link, "Orientation", new Vector3d(1, 0, 0));
				// On a link the same vector is written as `AdvAxVect` instead.
				Assert.Matches(@"\tAdvAxVect\tD\t3\t1\t0\t0\n", Host.Saved(Host.Bake(doc)));

				// A surface orients frames on nodes by its normal nearest the frame (the wall at
				// x = 3000), not nearest the origin (the floor).
				doc = Host.NewDocument();
				Brep Face(params Point3d[] p) => Brep.CreatePlanarBreps(new PolylineCurve(p.Append(p[0])), 0.01)[0];
				var floorAndWall = Brep.MergeBreps(new[] { Face(new Point3d(-1000, -1000, 0), new Point3d(1000, -1000, 0), new Point3d(1000, 1000, 0), new Point3d(-1000, 1000, 0)),
					Face(new Point3d(3000, -1000, 0), new Point3d(3000, 1000, 0), new Point3d(3000, 1000, 3000), new Point3d(3000, -1000, 3000)) }, 0.01);
				// The current and obsolete beam components are checked alike.
				foreach (var f in new GH_Component[] { Host.Add<ggCreateFrame>(doc), Host.Add<ggCreateBeamSS_OBSOLETE>(doc) })
				{
					Host.Set(f, "Frame Prop", 1);
					Host.Wire(f, "Node/CL", Points(doc, new Point3d(2000, 0, 0)), "Point");
					Host.Wire(f, "Node 2", Points(doc, new Point3d(2000, 0, 3000)), "Point");
					Host.Set(f, "Orientation", floorAndWall);
					// The component is solved without baking, and the computed frame element is
					// read straight from its output.
					doc.NewSolution(false);
					// Only the magnitude of X is checked, so a wall normal pointing either way
					// along X passes, while the floor's Z normal would give 0.
					Assert.Equal(1, System.Math.Abs(Host.Value<ZenviNia.Structure.SAP.SAPFrame>(f, "Frame Element").mOrientationVector.X), 9);
				}
			}
		}

		[Fact]
		public void AFrameOnAFoundAttributedPointKeepsItsEnds()
		{
			var doc = Host.NewDocument();
			var atts = Host.Add<ggPointAtts>(doc);
			Host.Set(atts, "Name", "Sup");
			Host.Set(atts, "Low Node ID", 100);
			// The attributed point component also holds a point at (4000, 0, 0), the same spot as
			// the frame's foot.
			var p = Points(doc, new Point3d(0, 0, 0), new Point3d(4000, 0, 0));
			Host.Wire(p, "Point Atts", atts, "Point Atts");
			var frame = Frame(doc, Points(doc, new Point3d(4000, 0, 0)), Points(doc, new Point3d(4000, 0, 3000)));
			var d = Host.Add<ggDecomposeFrame>(doc);
			Host.Wire(d, "Frame Element", frame, "Frame Element");
			var sap = Host.Bake(doc);

			// The decomposed axis keeps its 3000 length in document units.
			Assert.Equal(3000, Host.Value<Curve>(d, "Axis").GetLength(), 6);
			// The single baked frame still runs from (4, 0, 0) to (4, 0, 3).
			Assert.Equal(new[] { 4, 0, 0, 4, 0, 3.0 }, Ends(sap).Single());
		}

		[Fact]
		public void DetectTolerancesSnapFrameEndsAndMergeMeshNodes()
		{
			using (Host.Licensed())
			{
				var doc = Host.NewDocument();
				var atts = Host.Add<fensaNoFrameAtts>(doc);
				Host.Set(atts, "Detect Tol", 5.0);
				Points(doc, new Point3d(0, 0, 0));
				// The foot at (2, 0, 0) lies within the detect tolerance of 5 from the point
				// placed at the origin.
				Frame(doc, new Point3d(2, 0, 0), new Point3d(0, 0, 3000), atts);
				var shell = Host.Add<fensaNoPropShellByRef>(doc);
				Host.Set(shell, "Name Ref", "Wall");
				var m = new Mesh();
				foreach (var p in new[] { new Point3d(0, 0, -10), new Point3d(1000, 0, -10), new Point3d(0, 1000, -10), new Point3d(1000.5, 0, -10), new Point3d(1000, 1000, -10) })
					m.Vertices.Add(p);
				// Vertices 1 and 3 are 0.5 apart, inside the mesh tolerance of 1, so the five
				// vertices give four nodes.
				m.Faces.AddFace(0, 1, 2); m.Faces.AddFace(3, 4, 2);
				var conv = Host.Add<ggFEConvMesh>(doc);
				Host.Wire(conv, "Prop", shell, "Prop");
				Host.Set(conv, "Mesh", m);
				Host.Set(conv, "Tolerance", 1.0);
				var sap = Host.Bake(doc);

				// The frame's foot snaps to the point 2 mm away, two mesh nodes 0.5 mm apart merge.
				Assert.Equal(new[] { 0, 0, 0, 0, 0, 3.0 }, Ends(sap).Single());
				int n = 0; string[] names = null;
				sap.PointObj.GetNameList(ref n, ref names);
				// Two points come from the frame: the origin, which it snaps to, and its top. The
				// merged mesh adds four more, six in all.
				Assert.Equal(2 + 4, n);
			}
		}

		[Fact]
		public void AnUnnamedTendonGetsItsSettings()
		{
			using (Host.Licensed())
			{
				var doc = Host.NewDocument();
				var mat = Host.Add<fensaNoMaterialByRef>(doc);
				Host.Set(mat, "Name Ref", "Strand");
				var prop = Host.Add<fensaNoCreatePropTendon>(doc);
				Host.Set(prop, "Name", "T1");
				Host.Set(prop, "Area", 100.0);
				Host.Wire(prop, "Material", mat, "Material");
				var group = Host.Add<ggCreateList>(doc);
				Host.Wire(group, "StructObj", Points(doc, new Point3d(0, 0, 0)), "Point");
				Host.Set(group, "Name", "G");
				var atts = Host.Add<fensaNoTendonAtts>(doc);
				Host.Set(atts, "Discretization", 500.0);
				Host.Wire(atts, "Group Loaded", group, "Group");
				var tendon = Host.Add<fensaNoCreateTendon>(doc);
				Host.Wire(tendon, "Tendon Prop", prop, "Prop");
				Host.Set(tendon, "Node/CL", new Point3d(0, 0, 0));
				Host.Set(tendon, "Node 2", new Point3d(6000, 0, 0));
				Host.Set(tendon, "Angle", 30.0);
				Host.Wire(tendon, "Tendon Atts", atts, "Tendon Atts");
				string saved = Host.Saved(Host.Bake(doc));

				// Takes the `Tendon` line and every tab-led line after it, so the following checks
				// only look at the tendon's own entries.
				string t = Regex.Match(saved, @"\nTendon\t.*\n(\t.*\n)*").Value;
				Assert.Contains("\tAng\td\t30\n", t);
				// The discretization of 500 is read back as 0.5.
				Assert.Contains("\tDiscretization\td\t0.5\n", t);
				Assert.Contains("\t@Group\ts\tG\n", t);
				Assert.Contains("\tGUID\ts\t", t);
			}
		}
	}
}
