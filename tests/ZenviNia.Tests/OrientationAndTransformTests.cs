/*
 * Builds small structural models from Grasshopper components and checks the directions and offsets
 * they carry into the analysis model. Each test adds components to the shared document through
 * Host, sets or wires their inputs, then either solves the document with NewSolution(false) to
 * read outputs, or calls Host.Bake to get a cSapModel. A baked model is read back through its API
 * getters or through the saved text from Host.Saved. Inputs are in the document's millimetres
 * while the model works in metres, so 5000 becomes 5 and 100 becomes 0.1.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Grasshopper.Kernel;
using Rhino.Geometry;
using SAP2000v1;
using Xunit;
using ZenviNia.GH.Structure;

namespace ZenviNia.Tests
{
	/// <summary>Area normals and orientation planes, transformed frames' offsets and tendons' orientation by nodes.</summary>
	public class OrientationAndTransformTests
	{
		/// <summary>
		/// One document per test instance; xUnit makes a new instance for each fact, so components
		/// from one test never reach another.
		/// </summary>
		readonly GH_Document doc = Host.NewDocument();
		T Add<T>() where T : GH_Component, new() => Host.Add<T>(doc);

		/// <summary>
		/// Rounds each component to three decimals, then adds 0 so that a negative zero such as
		/// -0.0004 rounded to -0 becomes plain 0.
		/// </summary>
		static double[] Rounded(Vector3d v) => new[] { v.X, v.Y, v.Z }.Select(c => System.Math.Round(c, 3) + 0).ToArray();

		// A concave quad whose second node is the inner corner, and an L-shaped slab starting at an end of its inner corner.
		[Fact]
		public void AnAreasNormalIsThatOfItsWholePolygon()
		{
			// The shoelace sum over (0,0), (2000,1000), (4000,0), (2000,4000) is +12,000,000, so
			// the whole polygon runs anticlockwise with normal +Z. The corner at node 2 alone
			// turns clockwise, so a normal taken only from the first three nodes would point down.
			var quad = Add<ggCreateFE>();
			Host.Set(quad, "Prop", "Default");
			Host.Set(quad, "Node", new Point3d(0, 0, 0));
			Host.Set(quad, "Node 2", new Point3d(2000, 1000, 0));
			Host.Set(quad, "Node 3", new Point3d(4000, 0, 0));
			Host.Set(quad, "Node 4", new Point3d(2000, 4000, 0));
			Host.Set(quad, "Angle", 30.0);
			var decQ = Add<fensaNoDecomposeArea>();
			Host.Wire(decQ, "Area Element", quad, "Structure Area");
			var slab = Add<fensaNoCreateArea>();
			// The point list is closed by repeating its first point. Its shoelace sum is
			// +24,000,000, giving an area of 12,000,000 mm² (4000² minus 2000²) anticlockwise
			// about +Z.
			Host.Set(slab, "Perimeter", new PolylineCurve(new[] { new Point3d(4000, 2000, 0), new Point3d(2000, 2000, 0), new Point3d(2000, 4000, 0), new Point3d(0, 4000, 0), new Point3d(0, 0, 0), new Point3d(4000, 0, 0), new Point3d(4000, 2000, 0) }));
			Host.Set(slab, "Direction", Vector3d.ZAxis);
			var decL = Add<fensaNoDecomposeArea>();
			Host.Wire(decL, "Area Element", slab, "Structure Area");
			var sap = Host.Bake(doc);

			Assert.Equal(new[] { 0, 0, 1.0 }, Rounded(Host.Value<Vector3d>(decL, "Orientation")));
			Assert.Equal(new[] { 0, 0, 1.0 }, Rounded(Host.Value<Vector3d>(decQ, "Orientation")));
			// Splits the saved text wherever a newline is followed by a non-space character, so
			// each record is a header line plus its tab-indented lines, and keeps the first record
			// headed "Area".
			string area = Regex.Split(Host.Saved(sap), "\n(?=\\S)").First(r => r.StartsWith("Area\t"));
			// Splitting "\tAdvPlVect\t…" on tabs gives an empty field, the key and two more fields
			// before the vector, hence Skip(4); parsing uses the invariant culture so the decimal
			// point is read the same in every locale.
			var local1 = area.Split('\n').Single(l => l.StartsWith("\tAdvPlVect\t")).Split('\t').Skip(4).Select(v => System.Math.Round(double.Parse(v, CultureInfo.InvariantCulture), 3));
			Assert.Equal(new[] { 0.551, 0.835, 0 }, local1);
		}

		[Fact]
		public void ElementOrientationGivesPlaneOriginsInDocumentUnits()
		{
			var area = Add<ggCreateFE>();
			Host.Set(area, "Prop", "Default");
			// Two values per node input give two items, so the component makes two triangles, at
			// heights 6000 and 9000.
			Host.Set(area, "Node", new Point3d(0, 0, 6000), new Point3d(0, 0, 9000));
			Host.Set(area, "Node 2", new Point3d(4000, 0, 6000), new Point3d(4000, 0, 9000));
			Host.Set(area, "Node 3", new Point3d(4000, 3000, 6000), new Point3d(4000, 3000, 9000));
			var group = Add<ggCreateList>();
			Host.Wire(group, "StructObj", area, "Structure Area");
			Host.Set(group, "Name", "A");
			var dec = Add<ggDecomposeGroup>();
			Host.Wire(dec, "Group", group, "Group");
			var orient = Add<ggElementOrientation>();
			Host.Wire(orient, "Elements", dec, "Areas");
			doc.NewSolution(false);

			var planes = Host.Values(orient, "Orientation Planes").Cast<Plane>().ToArray();
			// Origins stay in document millimetres (6000, not 6) because they are read from the
			// Grasshopper output rather than from the model.
			Assert.Equal(new[] { new Point3d(0, 0, 6000), new Point3d(0, 0, 9000) }, planes.Select(p => p.Origin));
			// Nodes (0,0), (4000,0), (4000,3000) run anticlockwise seen from above, so each
			// plane's Z axis is +Z.
			Assert.All(planes, p => Assert.Equal(new[] { 0, 0, 1.0 }, Rounded(p.ZAxis)));
		}

		// A frame along X, moved up and turned 90 degrees about Z: each copy keeps its attributes, and the turned one's offsets turn with it.
		[Fact]
		public void ATransformedFrameKeepsItsSettingsAndTurnsItsEndOffsets()
		{
			var atts = Add<fensaNoFrameAtts>();
			Host.Set(atts, "Offset A", new Vector3d(0, 0, 100));
			Host.Set(atts, "Offset B", new Vector3d(0, 50, 0));
			Host.Set(atts, "Transform Frame Stiff", true);
			Host.Set(atts, "Tension", 50.0);
			var frame = Add<ggCreateFrame>();
			Host.Set(frame, "Frame Prop", 1);
			Host.Set(frame, "Node/CL", new Point3d(0, 0, 0));
			Host.Set(frame, "Node 2", new Point3d(5000, 0, 0));
			Host.Wire(frame, "Frame Atts", atts, "Frame Atts");
			var move = Add<ggTransformStructure>();
			// Two transforms give two copies: one moved up 3000 and one turned 90 degrees about Z
			// through the origin.
			Host.Set(move, "Transform", Transform.Translation(new Vector3d(0, 0, 3000)), Transform.Rotation(System.Math.PI / 2, Vector3d.ZAxis, Point3d.Origin));
			Host.Wire(move, "Structure", frame, "Frame Element");
			var sap = Host.Bake(doc);

			int n = 0; string[] names = null;
			sap.FrameObj.GetNameList(ref n, ref names);
			var frames = names.Select(name =>
			{
				string pa = "", pb = "";
				sap.FrameObj.GetPoints(name, ref pa, ref pb);
				double xa = 0, ya = 0, za = 0, xb = 0, yb = 0, zb = 0;
				sap.PointObj.GetCoordCartesian(pa, ref xa, ref ya, ref za, "Global");
				sap.PointObj.GetCoordCartesian(pb, ref xb, ref yb, ref zb, "Global");
				int cp = 0; bool mirror = false, stiff = false; double[] a = null, b = null; string cs = "";
				sap.FrameObj.GetInsertionPoint(name, ref cp, ref mirror, ref stiff, ref a, ref b, ref cs);
				// Each frame becomes one string: the end-to-end X and Y span, the Z of end A, the
				// stiff flag, then both offsets rounded. Adding 0 keeps a negative zero from
				// printing as "-0".
				return $"{xb - xa} {yb - ya} {za} {stiff} {string.Join(" ", a.Concat(b).Select(v => System.Math.Round(v, 6) + 0))}";
			});
			// Sorting the strings removes any dependence on name order. The original gives "5 0
			// 0", the moved copy "5 0 3", and the turned copy spans "0 5". In the turned copy,
			// offset B (0, 0.05, 0) rotated 90 degrees about Z becomes (-0.05, 0, 0), while offset
			// A (0, 0, 0.1) along Z is unchanged.
			Assert.Equal(new[] { "0 5 0 True 0 0 0.1 -0.05 0 0", "5 0 0 True 0 0 0.1 0 0.05 0", "5 0 3 True 0 0 0.1 0 0.05 0" }, frames.OrderBy(f => f));
			// A copy per transform; the first copy's points are the frame's moved up 3 m (the model in metres).
			var ad = pelnoVan.ActiveModel.AnalysisData;
			var before = Host.Output(frame, "Frame Element").Cast<GH_Beam>().Select(b => b.Value).ToArray();
			var after = Host.Output(move, "Transformed Structure").Cast<GH_Beam>().Select(b => b.Value).ToArray();
			Assert.Equal(2, after.Length);
			// Zip stops at the shorter sequence; with one original frame, only the first copy's
			// node A is compared, and it rises 3 model units.
			Assert.All(after.Zip(before, (a, b) => ad.mNodes[a.NodeA].Point - ad.mNodes[b.NodeA].Point), v => Assert.Equal(new Vector3d(0, 0, 3), v));
			// The tension of 50 is written as 0.05 in the tension-limit record of each of the
			// three baked frames.
			Assert.Equal(3, Regex.Matches(Host.Saved(sap), @"\tTCLimits\tB\t2\tFalse\tTrue\n\tTCValues\tD\t2\t\S+\t0.05\n").Count);
		}

		// A vertical tendon with Orientation {0,1,0}, given by two found points and by plain points.
		[Fact]
		public void ATendonByNodesIsOrientedAsByPoints()
		{
			// Everything here runs inside the scope Host.Licensed returns, which ends when the
			// using block closes.
			using (Host.Licensed())
			{
				var mat = Add<fensaNoMaterialByRef>();
				Host.Set(mat, "Name Ref", "Strand");
				var prop = Add<fensaNoCreatePropTendon>();
				Host.Set(prop, "Name", "T1");
				Host.Set(prop, "Area", 100.0);
				Host.Wire(prop, "Material", mat, "Material");
				// Builds the same tendon twice: first with ends from ggCreateOrFindPoint
				// components, then with plain points. Each time the Z axis of its decomposed
				// orientation plane is kept.
				var zAxes = new[] { true, false }.Select(byNodes =>
				{
					var tendon = Add<fensaNoCreateTendon>();
					Host.Wire(tendon, "Tendon Prop", prop, "Prop");
					foreach (var end in new[] { ("Node/CL", new Point3d(2000, 0, 0)), ("Node 2", new Point3d(2000, 0, 3000)) })
					{
						// Plain points are set directly on the tendon's input, and continue skips
						// making a point component.
						if (!byNodes) { Host.Set(tendon, end.Item1, end.Item2); continue; }
						var point = Add<ggCreateOrFindPoint>();
						Host.Set(point, "Location", end.Item2);
						Host.Wire(tendon, end.Item1, point, "Point");
					}
					Host.Set(tendon, "Orientation", new Vector3d(0, 1, 0));
					var dec = Add<ggDecomposeFrame>();
					Host.Wire(dec, "Frame Element", tendon, "Tendon Element");
					doc.NewSolution(false);
					return Rounded(Host.Value<Plane>(dec, "Orientation").ZAxis);
				}).ToArray();

				// For a tendon rising along +Z with Orientation (0,1,0), the plane's Z axis comes
				// out as -X.
				Assert.Equal(new[] { -1, 0, 0.0 }, zAxes[0]);
				Assert.Equal(zAxes[1], zAxes[0]);
			}
		}
	}
}
