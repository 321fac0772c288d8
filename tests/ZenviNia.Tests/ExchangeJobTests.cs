/*
 * Tests the exchange components. Models are written to IFC and converted back, and IFC options and
 * class filters are checked. Karamba models are sent to and read from the analysis program, and
 * deconstruct and decompose components must give back what built their inputs. Frames builds two
 * shared-node frames, and StreamAndConvert chains a stream bake into a conversion. Members,
 * SapCount and Points read the results from the IFC text or from the program's model. Each test
 * uses its own document, because xUnit builds a new instance for every test.
 */
using System.IO;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using SAP2000v1;
using Xunit;
using ZenviNia.GH;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;

namespace ZenviNia.Tests
{
	/// <summary>IFC conversion, Karamba exchange, and taking model objects apart.</summary>
	public class ExchangeJobTests
	{
		readonly GH_Document doc = Host.NewDocument();
		T Add<T>() where T : GH_Component, new() => Host.Add<T>(doc);
		/// <summary>
		/// Every temporary file gets a "zenvinia-" prefix in the temp folder, and tests that reuse
		/// a name overwrite each other's file.
		/// </summary>
		static string Temp(string name) => Path.Combine(Path.GetTempPath(), "zenvinia-" + name);

		// Two frames, 5 m and 3 m, in the document's model.
		ggCreateFrame Frames()
		{
			// The frames run from (0,0,0) to (5000,0,0) and from (5000,0,0) to (5000,0,3000). They
			// share one node, so the model has 2 frames and 3 points.
			var frame = Add<ggCreateFrame>();
			Host.Set(frame, "Frame Prop", 1);
			Host.Set(frame, "Node/CL", new Point3d(0, 0, 0), new Point3d(5000, 0, 0));
			Host.Set(frame, "Node 2", new Point3d(5000, 0, 0), new Point3d(5000, 0, 3000));
			return frame;
		}

		// Structural curve members in an IFC file (its STEP text).
		static int Members(string ifc) => System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(ifc), "IFCSTRUCTURALCURVEMEMBER\\(").Count;

		static int SapCount(bool frames)
		{
			int n = 0; string[] names = null;
			cSapModel sap = StructureAnalysisModel.SapObject.SapModel;
			// Counts the program's frames or its points, depending on the flag.
			if (frames) sap.FrameObj.GetNameList(ref n, ref names); else sap.PointObj.GetNameList(ref n, ref names);
			return n;
		}

		// Streams the document's model to an IFC file and converts that file back into the analysis program.
		(GH_Component stream, GH_Component convert) StreamAndConvert(string name)
		{
			string ifc = Temp(name);
			// The old file is deleted first, so a file left by an earlier run cannot pass the
			// checks.
			File.Delete(ifc);
			var stream = Add<ggStreamBakeIfc>();
			Host.Set(stream, "Enabled", true);
			Host.Set(stream, "Path", ifc);
			var convert = Add<ggConvertFromIfc>();
			Host.Set(convert, "Enabled", true);
			// The stream's Path output feeds the conversion's Ifc input, so the conversion reads
			// the file the stream wrote.
			Host.Wire(convert, "Ifc", stream, "Path");
			return (stream, convert);
		}

		[Fact]
		public void StreamBakeWritesTheModelToIfcAndConvertFromIfcBakesItIntoTheAnalysisProgram()
		{
			Frames();
			string ifc = Temp("stream.ifc");
			var (stream, convert) = StreamAndConvert("stream.ifc");
			using (Host.Licensed())
				doc.NewSolution(false);

			Assert.Equal(new[] { ifc }, Host.Output(stream, "Path").Select(g => g.ToString()));
			Assert.Equal(2, Members(ifc));
			Assert.Equal(new[] { "Succeeded" }, Host.Output(convert, "Log").Select(g => g.ToString()));
			// Both frames and all three points reach the program.
			Assert.Equal((2, 3), (SapCount(true), SapCount(false)));
		}

		// The document's frames written to IFC and converted back with the options from a class filter on the given input
		// of the options component (plan seek in the file's metres); the frames and points baked.
		(int frames, int points) Filtered(string filterInput, string name)
		{
			Frames();
			var (_, convert) = StreamAndConvert("filtered.ifc");
			var filter = Add<ggConvertIfcFilter>();
			Host.Set(filter, "Ifc Class", "IfcStructuralMember");
			Host.Set(filter, "Name Contains", name);
			var options = Add<ggConvertIfcOptions>();
			// The seek of 0.01 is a document length of 0.01 mm.
			Host.Set(options, "Plan Node Seek", 0.01);
			Host.Wire(options, filterInput, filter, "Ifc Filter");
			Host.Wire(convert, "Options", options, "Options");
			using (Host.Licensed())
				doc.NewSolution(false);

			Assert.Equal(new[] { "Succeeded" }, Host.Output(convert, "Log").Select(g => g.ToString()));
			return (SapCount(true), SapCount(false));
		}

		[Fact]
		public void AnIncludedFilterTakesInOnlyTheMembersOfItsClassItMatches()
		{
			// Only one member passes the name filter. It comes back with its two end nodes.
			Assert.Equal((1, 2), Filtered("Include Ifc Class Filter", "1"));
		}

		[Fact]
		public void AnExcludedFilterLeavesOutTheMembersItMatchesAndTheNodesOnlyTheyUse()
		{
			// One member is excluded, and so is the node that only it used. The other frame and
			// its two nodes remain.
			Assert.Equal((1, 2), Filtered("Exclude Ifc Class Filter", "2"));
		}

		[Fact]
		public void ConvertToIfcConvertsAModelFile()
		{
			Frames();
			var bake = Add<fensaNoBakeModel>();
			Host.Set(bake, "Enabled", true);
			// The bake saves the model to source.sdb, and the conversion reads that same path as
			// its source.
			Host.Set(bake, "Save Path", Temp("source.sdb"));
			Host.Set(bake, "Save File", true);
			var convert = Add<ggConvertToIfc>();
			Host.Set(convert, "Enabled", true);
			Host.Set(convert, "Source", Temp("source.sdb"));
			Host.Set(convert, "Path", Temp("converted.ifc"));
			using (Host.Licensed())
				doc.NewSolution(false);

			Assert.Equal(new[] { Temp("converted.ifc") }, Host.Output(convert, "Path").Select(g => g.ToString()));
			// The converted file must hold one structural curve member per frame.
			Assert.Equal(2, Members(Temp("converted.ifc")));
		}

		[Fact]
		public void ConvertOptionsCarryToleranceInModelUnitsAndTheClassFilter()
		{
			var filter = Add<ggConvertIfcFilter>();
			Host.Set(filter, "Ifc Class", "IfcBeam");
			Host.Set(filter, "Name Contains", "B1");
			var options = Add<ggConvertIfcOptions>();
			Host.Set(options, "Plan Node Seek", 300.0);
			Host.Wire(options, "Include Ifc Class Filter", filter, "Ifc Filter");
			doc.NewSolution(false);

			var o = Host.Output(options, "Options").Cast<GH_ConvertFromIfcOptions>().Single().Value;
			// The 300 set on the component must be the node seek tolerance the options carry.
			Assert.Equal(300.0, o.mDetect.NodeSeekTolerance, 9);
			var f = o.includedFilterList.Single();
			Assert.Equal(new[] { "B1" }, f.nameContains);
		}

		[Fact]
		public void AMappingFileThatDoesNotExistGivesNoOptions()
		{
			var options = Add<ggConvertIfcOptions>();
			// The mapping file does not exist, so the component must give an error and no options.
			Host.Set(options, "MatMapPath", Temp("missing.map"));
			doc.NewSolution(false);

			Assert.Empty(Host.Output(options, "Options"));
			Assert.NotEmpty(options.RuntimeMessages(GH_RuntimeMessageLevel.Error));
		}

		[Fact]
		public void FramePropToIfcSerialisesTheProfile()
		{
			var c = Add<ggGenerateColdFormedC>();
			Host.Set(c, "Depth", 100.0); Host.Set(c, "Breadth", 50.0); Host.Set(c, "LipDepth", 15.0); Host.Set(c, "Thickness", 2.0); Host.Set(c, "RootRadius", 3.0);
			var toIfc = Add<ggSectionProfileToIFC>();
			Host.Wire(toIfc, "FrameProp", c, "C Profile");
			// The profile goes out at a scale of 1000. The JSON must name the C shape and contain
			// the depth of 100.
			Host.Set(toIfc, "Scale", 1000.0);
			doc.NewSolution(false);

			string json = Host.Output(toIfc, "IFC").Single().ToString();
			Assert.Contains("IfcCShapeProfileDef", json);
			Assert.Contains("100", json);
		}

		// The installed Karamba (the stand-in, loaded as Grasshopper loads its plug-ins) is found by its Guid and version.
		[Fact]
		public void KarambaComponentsFindTheInstalledKaramba()
		{
			var export = Add<ggGHExportKaramba>();
			Host.Set(export, "Enabled", true);
			// A string is not a Karamba model. The test only asserts that neither this log nor the
			// file component's warnings mention Karamba.
			Host.Set(export, "Model", "not a Karamba model");
			var file = Add<ggGHImportKarambaFile>();
			Host.Set(file, "FilePath", Temp("missing.sdb"));
			doc.NewSolution(false);

			Assert.DoesNotContain(Host.Output(export, "Log").Select(x => x.ToString()).Concat(file.RuntimeMessages(GH_RuntimeMessageLevel.Warning)), m => m.Contains("Karamba"));
		}

		// A model with S235 and an HEA200 section, and HEA200 beams between nodes at the given points (in metres) along X.
		static Karamba.Models.Model KarambaBeams(params double[] xs)
		{
			var m = new Karamba.Models.Model();
			var s235 = new Karamba.Materials.FemMaterial_Isotrop("Steel", "S235", 2.1e8, 8.1e7, 8.1e7, 78.5, 23.5e4, -23.5e4, Karamba.Materials.FemMaterial.FlowHypothesis.mises, 1.2e-5, System.Drawing.Color.Empty);
			// The section values that the GetISection check expects (0.19, 0.2, 0.01, 0.0065) come
			// from these constructor arguments.
			var hea = new Karamba.CrossSections.CroSec_I("HEA", "HEA200", "EU", System.Drawing.Color.Empty, s235, 0.19, 0.2, 0.2, 0.01, 0.01, 0.0065, 0.018, 0, 0);
			m.materials.Add(s235);
			m.crosecs.Add(hea);
			for (int i = 0; i < xs.Length; i++)
				m.nodes.Add(new Karamba.Nodes.Node(i, new Karamba.Geometry.Point3(xs[i], 0, 0)));
			for (int i = 0; i + 1 < xs.Length; i++)
				m.elems.Add(new Karamba.Elements.ModelBeam { ind = i, id = "B" + i, crosec = hea, node_inds = { i, i + 1 } });
			return m;
		}

		// 4 nodes, 3 HEA200 beams of S235, a fixed support, self weight and a -10 kN point load.
		static Karamba.Models.Model KarambaFrame()
		{
			// Nodes at 0, 2, 4 and 6 give three beams.
			var m = KarambaBeams(0, 2, 4, 6);
			// Node 0 is fixed in all six directions in a plane aligned with global X and Y.
			m.supports.Add(new Karamba.Supports.Support(0, Enumerable.Repeat(true, 6).ToList(), new Karamba.Geometry.Plane3(new Karamba.Geometry.Point3(0, 0, 0), new Karamba.Geometry.Vector3(1, 0, 0), new Karamba.Geometry.Vector3(0, 1, 0))));
			m.gravities["LC0"] = new Karamba.Loads.GravityLoad(new Karamba.Geometry.Vector3(0, 0, -1), "LC0");
			// The load acts on node 3, the end at x = 6.
			m.ploads.Add(new Karamba.Loads.PointLoad(3, new Karamba.Geometry.Vector3(0, 0, -10), new Karamba.Geometry.Vector3(0, 0, 0), "LC0", false));
			return m;
		}

		[Fact]
		public void KarambaExportGivesTheBeamsTheirISectionAndTheSteelItsValues()
		{
			var export = Add<ggGHExportKaramba>();
			Host.Set(export, "Enabled", true);
			Host.Set(export, "Model", new Karamba.GHopper.Models.GH_Model(KarambaFrame()));
			using (Host.Licensed())
				doc.NewSolution(false);

			cSapModel sap = StructureAnalysisModel.SapObject.SapModel;
			string file = "", mat = "", notes = "", guid = ""; double t3 = 0, t2 = 0, tf = 0, tw = 0, t2b = 0, tfb = 0; int color = 0;
			Assert.Equal(0, sap.PropFrame.GetISection("HEA200", ref file, ref mat, ref t3, ref t2, ref tf, ref tw, ref t2b, ref tfb, ref color, ref notes, ref guid));
			Assert.Equal(new[] { 0.19, 0.2, 0.01, 0.0065 }, new[] { t3, t2, tf, tw }.Select(x => System.Math.Round(x, 6)));
			double e = 0, u = 0, a = 0, g = 0, w = 0, mass = 0;
			sap.PropMaterial.GetMPIsotropic(mat, ref e, ref u, ref a, ref g, 20);
			sap.PropMaterial.GetWeightAndMass(mat, ref w, ref mass, 20);
			// The material's modulus and weight must come back as they were given in KarambaBeams.
			Assert.Equal(2.1e8, e, 0);
			Assert.Equal(78.5, w, 1);
		}

		// Two points restrained in Z and one free, two frames of a rectangle of S355, a -2.5 kN/m frame load along Z; baked and saved.
		static string BakedForKaramba(ExchangeJobTests t)
		{
			// The method is static and takes the test instance, so it can add components to that
			// test's document.
			var prop = t.Add<ggCreatePropFrame>();
			Host.Set(prop, "Profile", "StructRectProperties 0.3 0.2");
			Host.Set(prop, "Name", "R300");
			Host.Wire(prop, "Material", t.Steel(), "Material");
			var pin = t.Add<ggNodeRestraint>();
			Host.Set(pin, "Restraint Z", true);
			var atts = t.Add<ggPointAtts>();
			Host.Wire(atts, "Restraint", pin, "Restraint");
			var points = t.Add<ggCreateOrFindPoint>();
			Host.Set(points, "Location", new Point3d(0, 0, 0), new Point3d(5000, 0, 0));
			Host.Wire(points, "Point Atts", atts, "Point Atts");
			// Frames adds the third point, (5000,0,3000), which has no restraint.
			var frame = t.Frames();
			Host.Wire(frame, "Frame Prop", prop, "Frame Prop");
			var lp = t.Add<fensaNoLoadPattern>();
			Host.Set(lp, "Name", "SDL");
			var udl = t.Add<ggLoadBeamUDL>();
			Host.Wire(udl, "LoadPattern", lp, "LoadPattern");
			Host.Wire(udl, "Loaded Elements", frame, "Frame Element");
			Host.Set(udl, "Load Intensity", -2.5);
			var bake = t.Add<fensaNoBakeModel>();
			Host.Set(bake, "Enabled", true);
			Host.Set(bake, "Save Path", Temp("karamba.sdb"));
			Host.Set(bake, "Save File", true);
			// Only the path is returned. The caller runs the solve that bakes and saves.
			return Temp("karamba.sdb");
		}

		// The program's points as "x y z" in metres, a trailing " R" when restrained in Z, in order.
		static string[] Points()
		{
			cSapModel sap = StructureAnalysisModel.SapObject.SapModel;
			int n = 0; string[] names = null;
			sap.PointObj.GetNameList(ref n, ref names);
			// A model with no points gives null names, which is treated as an empty list.
			return (names ?? new string[0]).Select(p =>
			{
				double x = 0, y = 0, z = 0; bool[] r = new bool[6];
				sap.PointObj.GetCoordCartesian(p, ref x, ref y, ref z, "Global");
				sap.PointObj.GetRestraint(p, ref r);
				// Coordinates are rounded to 6 places, and r[2] marks the Z restraint. Sorting
				// makes the order independent of the program's naming.
				return string.Join(" ", new[] { x, y, z }.Select(v => System.Math.Round(v, 6))) + (r[2] ? " R" : "");
			}).OrderBy(s => s).ToArray();
		}

		// Karamba import reads the attached model and the baked file alike; the frame loads read into Karamba are -2.5 kN/m
		// along Z at both ends, and sent back they are those frame loads again.
		[Fact]
		public void KarambaImportReadsTheAttachedModelAndAFileAndTheFrameLoadCarriesItsValueThereAndBack()
		{
			string path = BakedForKaramba(this);
			// The file is deleted before the solve, so File.Exists shows that this bake wrote it.
			File.Delete(path);
			using (Host.Licensed())
				doc.NewSolution(false);
			Assert.True(File.Exists(path));
			var attached = Add<ggGHImportKaramba>();
			Host.Set(attached, "Enabled", true);
			var file = Add<ggGHImportKarambaFile>();
			Host.Set(file, "FilePath", path);
			using (Host.Licensed())
				doc.NewSolution(false);

			foreach (var c in new GH_Component[] { attached, file })
			{
				Assert.Empty(c.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
				Assert.Equal(3, Host.Output(c, "Points").Length);
				Assert.Equal(2, Host.Output(c, "Elements").Length);
				Assert.Equal(2, Host.Output(c, "Supports").Length);
				Assert.Equal("R300", Host.Values(c, "Sections").Cast<Karamba.CrossSections.CroSec>().Single().name);
				Assert.Equal("S355", Host.Values(c, "Materials").Cast<Karamba.Materials.FemMaterial>().Single().name);
				Assert.Equal(2, Host.Values(c, "Loads").OfType<Karamba.Loads.ElementLoad>().Count());
				Assert.Equal(new[] { "0 0 -2.5|0 0 -2.5", "0 0 -2.5|0 0 -2.5" }, Host.Values(c, "Loads").OfType<Karamba.Loads.Beam.DistributedForce>().Select(d =>
					string.Join("|", d.Values.Select(v => string.Join(" ", new[] { d.Direction.X, d.Direction.Y, d.Direction.Z }.Select(x => System.Math.Round(x * v, 6)))))));
			}

			// The imported parts assembled into a Karamba model, each beam with its loads, and sent to the analysis program.
			var m = new Karamba.Models.Model();
			// Nodes are numbered by their position in the imported list, so the elements' node
			// indices still refer to them.
			var pts = Host.Values(attached, "Points").Cast<Point3d>().ToList();
			for (int i = 0; i < pts.Count; i++)
				m.nodes.Add(new Karamba.Nodes.Node(i, new Karamba.Geometry.Point3(pts[i].X, pts[i].Y, pts[i].Z)));
			m.materials.AddRange(Host.Values(attached, "Materials").Cast<Karamba.Materials.FemMaterial>());
			m.crosecs.AddRange(Host.Values(attached, "Sections").Cast<Karamba.CrossSections.CroSec>());
			var loads = Host.Values(attached, "Loads").OfType<Karamba.Loads.ElementLoad>().ToList();
			foreach (var b in Host.Values(attached, "Elements").Cast<Karamba.Elements.BuilderBeam>())
			{
				var beam = new Karamba.Elements.ModelBeam { ind = m.elems.Count, id = b.id, crosec = m.crosecs.Single() };
				beam.node_inds.AddRange(b.node_inds);
				// Each beam gets only the loads whose ElementIds include its own id.
				beam.Elem_loads.AddRange(loads.Where(l => l.ElementIds.Contains(b.id)));
				m.elems.Add(beam);
			}
			var export = Add<ggGHExportKaramba>();
			Host.Set(export, "Enabled", true);
			Host.Set(export, "Model", new Karamba.GHopper.Models.GH_Model(m));
			using (Host.Licensed())
				doc.NewSolution(false);

			int n = 0; string[] frames = null, pats = null, cs = null; int[] types = null, dirs = null; double[] rd1 = null, rd2 = null, d1 = null, d2 = null, v1 = null, v2 = null;
			// Reading from the group "ALL" as a group returns the distributed loads of every
			// frame.
			StructureAnalysisModel.SapObject.SapModel.FrameObj.GetLoadDistributed("ALL", ref n, ref frames, ref pats, ref types, ref cs, ref dirs, ref rd1, ref rd2, ref d1, ref d2, ref v1, ref v2, eItemType.Group);
			// Both frames must again carry pattern SDL in direction 6, with −2.5 at both ends.
			Assert.Equal(new[] { "SDL 6 -2.5 -2.5", "SDL 6 -2.5 -2.5" }, Enumerable.Range(0, n).Select(i => pats[i] + " " + dirs[i] + " " + System.Math.Round(v1[i], 6) + " " + System.Math.Round(v2[i], 6)));
		}

		// Sent to the document's model (not independent), a Karamba beam's end 0.3 mm from the frame's end merges with it: 0.5 mm in a millimetre document.
		[Fact]
		public void KarambaExportMergesNodesWithinHalfAMillimetre()
		{
			Frames();
			var export = Add<ggGHExportKaramba>();
			Host.Set(export, "Enabled", true);
			// The Karamba beam runs from x = 5.0003 m to 8 m, so its first node is 0.3 mm from the
			// frame end at 5 m.
			Host.Set(export, "Model", new Karamba.GHopper.Models.GH_Model(KarambaBeams(5.0003, 8)));
			Host.Set(export, "Independent", false);
			using (Host.Licensed())
				doc.NewSolution(false);

			// The first node merged into (5,0,0), so only one new point, at x = 8, is added.
			Assert.Equal(new[] { "0 0 0", "5 0 0", "5 0 3", "8 0 0" }, Points());
		}

		// A Karamba truss goes to IFC pinned at both ends (translations fixed, rotations free) and comes back without bending stiffness.
		[Fact]
		public void KarambaTrussGoesToIfcPinnedAtBothEnds()
		{
			var m = KarambaBeams(0, 2);
			// The beam is swapped for a truss with the same id, section and nodes.
			m.elems[0] = new Karamba.Elements.ModelTruss { ind = 0, id = "B0", crosec = m.crosecs[0], node_inds = { 0, 1 } };
			var db = ggKaramba.exportKaramba(new Karamba.GHopper.Models.GH_Model(m), new ExportOptions());
			// The export's IFC project is read back through the first structural analysis model it
			// contains.
			var back = ggKaramba.importKarambaIFC(((ZenviNia.Ifc.IfcProject)db.Context).Extract<ZenviNia.Ifc.IfcStructuralAnalysisModel>().First());
			Assert.False(((Karamba.Elements.BuilderBeam)((Karamba.GHopper.Elements.GH_Element)back.mElements.Single()).Value).bending_stiff);
			var joint = ((Karamba.GHopper.Joints.GH_Joint)back.mJoints.Single()).Value;
			// Both ends print three empty entries and then three zeros.
			Assert.Equal(new[] { ",,,0,0,0", ",,,0,0,0" }, new[] { 0, 1 }.Select(i => string.Join(",", joint.c_condition(i))));
		}

		// I, rectangle, hollow rectangle, circle and hollow circle sections go to IFC and come back as the same kind.
		[Fact]
		public void ProfilesGoThroughIfcAndComeBackAsTheirOwnKind()
		{
			var shapes = new[] { ("I200", "StructIProperties 0.2 0.1 0.0056 0.0085 0.012"), ("R300", "StructRectProperties 0.3 0.2"), ("RHS200", "StructRHSProperties 0.2 0.1 0.008 0.008"), ("C60", "StructCircProperties 0.06"), ("CHS100", "StructCHSProperties 0.1 0.005") };
			var steel = Steel();
			GH_Component first = null;
			for (int i = 0; i < shapes.Length; i++)
			{
				var prop = Add<ggCreatePropFrame>();
				Host.Set(prop, "Profile", shapes[i].Item2);
				Host.Set(prop, "Name", shapes[i].Item1);
				Host.Wire(prop, "Material", steel, "Material");
				first = first ?? prop;
				var frame = Add<ggCreateFrame>();
				Host.Wire(frame, "Frame Prop", prop, "Frame Prop");
				Host.Set(frame, "Node/CL", new Point3d(i * 1000, 0, 0));
				// Each frame stands 3 m tall at its own x = i × 1000, so frames do not share
				// nodes.
				Host.Set(frame, "Node 2", new Point3d(i * 1000, 0, 3000));
			}
			var toIfc = Add<ggSectionProfileToIFC>();
			var dec = Add<ggDeconstructFrameProp>();
			Host.Wire(dec, "Frame Prop", first, "Frame Prop");
			Host.Wire(toIfc, "FrameProp", dec, "Profile");
			Host.Set(toIfc, "Scale", 1000.0);
			var (_, convert) = StreamAndConvert("profiles.ifc");
			using (Host.Licensed())
				doc.NewSolution(false);

			Assert.Contains("IfcIShapeProfileDef", Host.Output(toIfc, "IFC").Single().ToString());
			Assert.Equal(new[] { "Succeeded" }, Host.Output(convert, "Log").Select(x => x.ToString()));
			var f = StructureAnalysisModel.SapObject.SapModel.PropFrame;
			string file = "", mat = "", notes = "", guid = ""; double t3 = 0, t2 = 0, tf = 0, tw = 0, t2b = 0, tfb = 0; int color = 0;
			// Rounds to 6 places, so the checks compare the values without floating-point noise.
			double[] R(params double[] v) => v.Select(x => System.Math.Round(x, 6)).ToArray();
			Assert.Equal(0, f.GetISection("I200", ref file, ref mat, ref t3, ref t2, ref tf, ref tw, ref t2b, ref tfb, ref color, ref notes, ref guid));
			Assert.Equal(R(0.2, 0.1, 0.0085, 0.0056), R(t3, t2, tf, tw));
			Assert.Equal(0, f.GetRectangle("R300", ref file, ref mat, ref t3, ref t2, ref color, ref notes, ref guid));
			Assert.Equal(R(0.3, 0.2), R(t3, t2));
			Assert.Equal(0, f.GetTube("RHS200", ref file, ref mat, ref t3, ref t2, ref tf, ref tw, ref color, ref notes, ref guid));
			Assert.Equal(R(0.2, 0.1, 0.008, 0.008), R(t3, t2, tf, tw));
			Assert.Equal(0, f.GetCircle("C60", ref file, ref mat, ref t3, ref color, ref notes, ref guid));
			Assert.Equal(R(0.06), R(t3));
			Assert.Equal(0, f.GetPipe("CHS100", ref file, ref mat, ref t3, ref tw, ref color, ref notes, ref guid));
			Assert.Equal(R(0.1, 0.005), R(t3, tw));
		}

		// Untouched options give the model that no options give; typed tolerances are document lengths.
		[Fact]
		public void ConvertFromIfcOptionsAreInDocumentUnits()
		{
			Frames();
			var (_, convert) = StreamAndConvert("options.ifc");
			var options = Add<ggConvertIfcOptions>();
			Host.Wire(convert, "Options", options, "Options");
			using (Host.Licensed())
				doc.NewSolution(false);
			// An options component with no inputs set gives the same 2 frames and 3 points as no
			// options at all.
			Assert.Equal((2, 3), (SapCount(true), SapCount(false)));

			// A plan seek of 3500 mm merges the 3 m frame's ends.
			Host.Set(options, "Plan Node Seek", 3500.0);
			using (Host.Licensed())
				doc.NewSolution(false);
			Assert.Equal(2, SapCount(false));
		}

		// Restraint, horizontal and projection planes are document lengths, as the nodes are compared with them.
		[Fact]
		public void OptionPlanesTakeTheNodesTheyReachInDocumentUnits()
		{
			Frames();
			var (_, convert) = StreamAndConvert("planes.ifc");
			var options = Add<ggConvertIfcOptions>();
			Host.Wire(convert, "Options", options, "Options");
			// Gives a horizontal plane at height z in millimetres.
			GH_Plane At(double z) => new GH_Plane(new Plane(new Point3d(0, 0, z), Vector3d.ZAxis));

			Host.Set(options, "RestraintPlanes", At(0));
			using (Host.Licensed())
				doc.NewSolution(false);
			// The plane at z = 0 restrains both base nodes. The column top stays free.
			Assert.Equal(new[] { "0 0 0 R", "5 0 0 R", "5 0 3" }, Points());

			Host.Set(options, "RestraintPlanes", At(3000));
			using (Host.Licensed())
				doc.NewSolution(false);
			Assert.Equal(new[] { "0 0 0", "5 0 0", "5 0 3 R" }, Points());

			// A storey plane 200 mm above the column top, and a plane 100 mm beyond the column.
			Host.Set(options, "RestraintPlanes");
			Host.Set(options, "HorizPlanes", At(3200));
			Host.Set(options, "ProjectionPlanes", new GH_Plane(new Plane(new Point3d(5100, 0, 0), Vector3d.XAxis)));
			using (Host.Licensed())
				doc.NewSolution(false);
			// The top node moves to the storey plane at 3.2 m. The nodes at x = 5 move onto the
			// plane at x = 5.1. The origin is not reached by either plane.
			Assert.Equal(new[] { "0 0 0", "5.1 0 0", "5.1 0 3.2" }, Points());
		}

		[Fact]
		public void DecomposeFrameGivesItsPropertyEndsAndName()
		{
			var frame = Frames();
			Host.Set(frame, "Name", "B1", "B2");
			var dec = Add<ggDecomposeFrame>();
			Host.Wire(dec, "Frame Element", frame, "Frame Element");
			doc.NewSolution(false);

			var ids = Host.Output(frame, "Frame Element").Cast<GH_Beam>().Select(b => b.Value).ToArray();
			Assert.Equal(ids.Select(b => b.NodeA), Host.Output(dec, "Node A").Cast<GH_Node>().Select(n => n.Value.ID));
			Assert.Equal(ids.Select(b => b.NodeB), Host.Output(dec, "Node B").Cast<GH_Node>().Select(n => n.Value.ID));
			// Axis lengths stay in document millimetres: 5000 and 3000.
			Assert.Equal(new[] { 5000.0, 3000.0 }, Host.Output(dec, "Axis").Cast<GH_Curve>().Select(c => System.Math.Round(c.Value.GetLength(), 6)));
			Assert.Equal(ids.Select(b => b.Name), Host.Output(dec, "Name").Select(g => g.ToString()));
		}

		[Fact]
		public void DecomposeFrameReleaseGivesTheReleasedDirections()
		{
			var rel = Add<ggBeamRelease>();
			Host.Set(rel, "Release yy", true);
			Host.Set(rel, "Release zz", true);
			var dec = Add<ggDecomposeFrameRelease>();
			Host.Wire(dec, "Frame Release", rel, "Release");
			doc.NewSolution(false);

			// Only the yy and zz releases were set, so only the last two outputs are true.
			Assert.Equal(new[] { false, false, false, false, true, true }, new[] { "x", "y", "z", "xx", "yy", "zz" }.Select(o => ((GH_Boolean)Host.Output(dec, o).Single()).Value));
		}

		[Fact]
		public void DeconstructPointAndRestraintGiveLocationAndFixity()
		{
			var restraint = Add<ggNodeRestraint>();
			Host.Set(restraint, "Restraint X", true);
			Host.Set(restraint, "Restraint ZZ", true);
			var atts = Add<ggPointAtts>();
			Host.Wire(atts, "Restraint", restraint, "Restraint");
			var point = Add<ggCreateOrFindPoint>();
			Host.Set(point, "Location", new Point3d(1000, 2000, 3000));
			Host.Wire(point, "Point Atts", atts, "Point Atts");
			var dec = Add<ggDeconstructPoint>();
			Host.Wire(dec, "Point", point, "Point");
			var decR = Add<ggDeconstructRestraint>();
			Host.Wire(decR, "Restraint", dec, "Restraint");
			doc.NewSolution(false);

			// The point as the model keeps it, in metres.
			Assert.Equal(new Point3d(1, 2, 3), ((GH_Point)Host.Output(dec, "Point").Single()).Value);
			Assert.Equal(new[] { true, false, false, false, false, true }, new[] { "X", "Y", "Z", "XX", "YY", "ZZ" }.Select(o => ((GH_Boolean)Host.Output(decR, o).Single()).Value));
		}

		[Fact]
		public void DecomposeComboAndLoadPatternGiveTheirPartsAndFactors()
		{
			var lp = Add<fensaNoLoadPattern>();
			Host.Set(lp, "Name", "LL");
			Host.Set(lp, "Self Weight Multiplier", 0.5);
			var lc = Add<fensaNoLoadCaseStatic>();
			Host.Set(lc, "Name", "LL");
			Host.Wire(lc, "Struct Load Patterns", lp, "LoadPattern");
			var combo = Add<ggLoadCombination>();
			Host.Set(combo, "Name", "ULS");
			Host.Wire(combo, "Cases or Combinations", lc, "Static Load Case");
			Host.Set(combo, "Factors", 1.5);
			var decC = Add<ggDecomposeCombo>();
			Host.Wire(decC, "LoadCombo", combo, "CaseCombination");
			var decP = Add<ggDecomposeLoadPattern>();
			Host.Wire(decP, "Load Pattern", lp, "LoadPattern");
			doc.NewSolution(false);

			Assert.Equal("ULS", Host.Output(decC, "Name").Single().ToString());
			Assert.Equal(new[] { 1.5 }, Host.Output(decC, "Case Factors").Cast<GH_Number>().Select(n => n.Value));
			Assert.Equal(new[] { "LL" }, Host.Output(decC, "Load Cases").Cast<GH_AnalysisCase>().Select(c => c.Value.Name));
			Assert.Equal("LL", Host.Output(decP, "Name").Single().ToString());
			// The self weight multiplier of 0.5 comes back unchanged.
			Assert.Equal(0.5, ((GH_Number)Host.Output(decP, "Self Weight Multiplier").Single()).Value);
		}

		[Fact]
		public void DecomposeGroupGivesItsFrames()
		{
			var frame = Frames();
			var group = Add<ggCreateList>();
			Host.Wire(group, "StructObj", frame, "Frame Element");
			Host.Set(group, "Name", "G1");
			var dec = Add<ggDecomposeGroup>();
			Host.Wire(dec, "Group", group, "Group");
			doc.NewSolution(false);

			Assert.Equal("G1", Host.Output(dec, "Name").Single().ToString());
			// The group's frames must come out with the frame component's IDs in the same order.
			Assert.Equal(Host.Output(frame, "Frame Element").Cast<GH_Beam>().Select(b => b.Value.ID), Host.Output(dec, "Frames").Cast<GH_Beam>().Select(b => b.Value.ID));
		}

		GH_Component Steel()
		{
			var mat = Add<ggCreateEIMaterial>();
			// A steel material named S355, used wherever a test needs a material.
			Host.Set(mat, "Name", "S355"); Host.Set(mat, "Desc", "steel"); Host.Set(mat, "Elastic Modulus", 2e11); Host.Set(mat, "Poisson's Ratio", 0.3);
			Host.Set(mat, "Shear Modulus", 8e10); Host.Set(mat, "Density", 7850.0); Host.Set(mat, "Coefficient of Thermal expansion", 1.2e-5); Host.Set(mat, "Damping Ratio", 0.0);
			return mat;
		}

		[Fact]
		public void DeconstructFramePropGivesNameProfileAndMaterial()
		{
			var c = Add<ggGenerateColdFormedC>();
			Host.Set(c, "Depth", 100.0); Host.Set(c, "Breadth", 50.0); Host.Set(c, "LipDepth", 15.0); Host.Set(c, "Thickness", 2.0); Host.Set(c, "RootRadius", 3.0);
			var prop = Add<ggCreatePropFrame>();
			Host.Wire(prop, "Profile", c, "C Profile");
			Host.Set(prop, "Name", "C100");
			Host.Wire(prop, "Material", Steel(), "Material");
			var dec = Add<ggDeconstructFrameProp>();
			Host.Wire(dec, "Frame Prop", prop, "Frame Prop");
			using (Host.Licensed())
				doc.NewSolution(false);

			Assert.Equal("C100", Host.Output(dec, "Name").Single().ToString());
			Assert.Equal("S355", ((GH_StructMaterial)Host.Output(dec, "Material").Single()).Value.Name);
			// The profile's 100 mm depth comes back as h = 0.1 in metres.
			Assert.Equal(0.1, ((ZenviNia.Structure.Props.StructCProperties)((GH_StructProfileShape)Host.Output(dec, "Profile").Single()).Value).h, 9);
		}

		// A 4 m by 3 m shell with its property, a uniform pressure of 2.5 on it and a uniform load of 4 on two frames.
		(GH_Component shell, GH_Component area, ggCreateFrame frame, GH_Component pressure, GH_Component udl) Loaded()
		{
			var shell = Add<ggCreatePropShell>();
			Host.Set(shell, "Name", "Slab200");
			Host.Set(shell, "Thickness", 200.0);
			Host.Wire(shell, "Material", Steel(), "Material");
			var area = Add<fensaNoCreateArea>();
			Host.Wire(area, "Prop", shell, "Shell Property");
			// The closed rectangle of 4000 by 3000 repeats its first corner.
			Host.Set(area, "Perimeter", new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(4000, 0, 0), new Point3d(4000, 3000, 0), new Point3d(0, 3000, 0), new Point3d(0, 0, 0) }));
			Host.Set(area, "Name", "S1");
			var frame = Frames();
			var lp = Add<fensaNoLoadPattern>();
			Host.Set(lp, "Name", "SDL");
			var pressure = Add<ggLoadAreaUniform>();
			Host.Wire(pressure, "LoadPattern", lp, "LoadPattern");
			Host.Wire(pressure, "Loaded Elements", area, "Structure Area");
			Host.Set(pressure, "Load Pressure", 2.5);
			var udl = Add<ggLoadBeamUDL>();
			Host.Wire(udl, "LoadPattern", lp, "LoadPattern");
			Host.Wire(udl, "Loaded Elements", frame, "Frame Element");
			Host.Set(udl, "Load Intensity", 4.0);
			return (shell, area, frame, pressure, udl);
		}

		[Fact]
		public void DecomposeAreaAreaPropAndUniformLoadsGiveWhatMadeThem()
		{
			var (shell, area, frame, pressure, udl) = Loaded();
			var decA = Add<fensaNoDecomposeArea>();
			Host.Wire(decA, "Area Element", area, "Structure Area");
			var decP = Add<ggDeconstructAreaProp>();
			Host.Wire(decP, "Area Prop", shell, "Shell Property");
			var decL = Add<ggDecomposeLoadAreaUniform>();
			Host.Wire(decL, "Load", pressure, "Face Loads");
			var decU = Add<ggDecomposeLoadFrameUniform>();
			Host.Wire(decU, "Load", udl, "Curve Element Uniform Loads");
			using (Host.Licensed())
				doc.NewSolution(false);

			Assert.Equal("Slab200", Host.Output(decA, "Prop").Single().ToString());
			// The perimeter length is 2 × (4000 + 3000) = 14000.
			Assert.Equal(14000.0, ((GH_Curve)Host.Output(decA, "Perimeter").Single()).Value.GetLength(), 6);
			// The thickness comes back as the 200 that was given.
			Assert.Equal(200.0, ((GH_Number)Host.Output(decP, "Thickness").Single()).Value, 9);
			Assert.Equal("S355", ((GH_StructMaterial)Host.Output(decP, "Material").Single()).Value.Name);
			Assert.Equal("SDL", ((GH_LoadCase)Host.Output(decL, "Load Pattern").Single()).Value.Name);
			Assert.Equal(2.5, ((GH_Number)Host.Output(decL, "Load Pressure").Single()).Value, 9);
			Assert.Single(Host.Output(decL, "Loaded Elements"));
			// The uniform load gives one value of 4 per frame.
			Assert.Equal(new[] { 4.0, 4.0 }, Host.Output(decU, "Load").Cast<GH_Number>().Select(n => n.Value));
			Assert.Equal(Host.Output(frame, "Frame Element").Cast<GH_Beam>().Select(b => b.Value.ID), Host.Output(decU, "Loaded Frame").Cast<GH_Beam>().Select(b => b.Value.ID));
		}

		[Fact]
		public void DecomposedUniformLoadsAreGivenInTheUnitsAskedFor()
		{
			var (_, _, _, pressure, udl) = Loaded();
			var decL = Add<ggDecomposeLoadAreaUniform>();
			Host.Wire(decL, "Load", pressure, "Face Loads");
			Host.Set(decL, "Output Units", (int)Units.Stress.Pa);
			var decU = Add<ggDecomposeLoadFrameUniform>();
			Host.Wire(decU, "Load", udl, "Curve Element Uniform Loads");
			Host.Set(decU, "Output Units", (int)Units.ForcePerLength.NewtonPerMeter);
			using (Host.Licensed())
				doc.NewSolution(false);

			// Asked for in pascals, the pressure of 2.5 comes back as 2.5 × 1000 = 2500.
			Assert.Equal(2500.0, ((GH_Number)Host.Output(decL, "Load Pressure").Single()).Value, 6);
			// Asked for in newtons per metre, the load of 4 comes back as 4000 on each frame.
			Assert.Equal(new[] { 4000.0, 4000.0 }, Host.Output(decU, "Load").Cast<GH_Number>().Select(n => System.Math.Round(n.Value, 6)));
		}

		[Fact]
		public void StreamBakeWithoutAPathWritesBesideTheDefinition()
		{
			Frames();
			// With no Path input, the IFC is written next to the definition under its name with an
			// .ifc extension.
			doc.FilePath = Temp("definition.gh");
			string ifc = Temp("definition.ifc");
			File.Delete(ifc);
			var stream = Add<ggStreamBakeIfc>();
			Host.Set(stream, "Enabled", true);
			using (Host.Licensed())
				doc.NewSolution(false);

			Assert.Equal(new[] { ifc }, Host.Output(stream, "Path").Select(g => g.ToString()));
			Assert.Equal(2, Members(ifc));
		}
	}
}
