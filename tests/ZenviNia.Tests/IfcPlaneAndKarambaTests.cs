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
	/// <summary>The IFC options' planes in document units; frame loads and tolerances of the Karamba exchange.</summary>
	public class IfcPlaneAndKarambaTests
	{
		readonly GH_Document doc = Host.NewDocument();
		T Add<T>() where T : GH_Component, new() => Host.Add<T>(doc);
		static string Temp(string name) => Path.Combine(Path.GetTempPath(), "zenvinia-" + name);
		static cSapModel Sap => StructureAnalysisModel.SapObject.SapModel;

		// Two frames, 5 m along X and a 3 m column at its end, in the document's model.
		ggCreateFrame Frames()
		{
			var frame = Add<ggCreateFrame>();
			Host.Set(frame, "Frame Prop", 1);
			Host.Set(frame, "Node/CL", new Point3d(0, 0, 0), new Point3d(5000, 0, 0));
			Host.Set(frame, "Node 2", new Point3d(5000, 0, 0), new Point3d(5000, 0, 3000));
			return frame;
		}

		// The program's points as "x y z" in metres, a trailing " R" when restrained in Z, in order.
		static string[] Points()
		{
			int n = 0; string[] names = null;
			Sap.PointObj.GetNameList(ref n, ref names);
			return (names ?? new string[0]).Select(p =>
			{
				double x = 0, y = 0, z = 0; bool[] r = new bool[6];
				Sap.PointObj.GetCoordCartesian(p, ref x, ref y, ref z, "Global");
				Sap.PointObj.GetRestraint(p, ref r);
				return string.Join(" ", new[] { x, y, z }.Select(v => System.Math.Round(v, 6))) + (r[2] ? " R" : "");
			}).OrderBy(s => s).ToArray();
		}

		// Restraint, horizontal and projection planes are document lengths, as the nodes are compared with them.
		[Fact]
		public void OptionPlanesTakeTheNodesTheyReachInDocumentUnits()
		{
			Frames();
			string ifc = Temp("planes.ifc");
			File.Delete(ifc);
			var stream = Add<ggStreamBakeIfc>();
			Host.Set(stream, "Enabled", true);
			Host.Set(stream, "Path", ifc);
			var convert = Add<ggConvertFromIfc>();
			Host.Set(convert, "Enabled", true);
			Host.Wire(convert, "Ifc", stream, "Path");
			var options = Add<ggConvertIfcOptions>();
			Host.Wire(convert, "Options", options, "Options");
			GH_Plane At(double z) => new GH_Plane(new Plane(new Point3d(0, 0, z), Vector3d.ZAxis));

			Host.Set(options, "RestraintPlanes", At(0));
			using (Host.Licensed())
				doc.NewSolution(false);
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
			Assert.Equal(new[] { "0 0 0", "5.1 0 0", "5.1 0 3.2" }, Points());
		}

		// A 5 m frame of a 300 by 200 rectangle of S355 on two pins with a -2.5 kN/m load along Z; baked and saved.
		string BakedWithFrameLoad()
		{
			var mat = Add<ggCreateEIMaterial>();
			Host.Set(mat, "Name", "S355"); Host.Set(mat, "Desc", "steel"); Host.Set(mat, "Elastic Modulus", 2e11); Host.Set(mat, "Poisson's Ratio", 0.3);
			Host.Set(mat, "Shear Modulus", 8e10); Host.Set(mat, "Density", 7850.0); Host.Set(mat, "Coefficient of Thermal expansion", 1.2e-5); Host.Set(mat, "Damping Ratio", 0.0);
			var prop = Add<ggCreatePropFrame>();
			Host.Set(prop, "Profile", "StructRectProperties 0.3 0.2");
			Host.Set(prop, "Name", "R300");
			Host.Wire(prop, "Material", mat, "Material");
			var pin = Add<ggNodeRestraint>();
			Host.Set(pin, "Restraint Z", true);
			var atts = Add<ggPointAtts>();
			Host.Wire(atts, "Restraint", pin, "Restraint");
			var points = Add<ggCreateOrFindPoint>();
			Host.Set(points, "Location", new Point3d(0, 0, 0), new Point3d(5000, 0, 0));
			Host.Wire(points, "Point Atts", atts, "Point Atts");
			var frame = Add<ggCreateFrame>();
			Host.Wire(frame, "Frame Prop", prop, "Frame Prop");
			Host.Set(frame, "Node/CL", new Point3d(0, 0, 0));
			Host.Set(frame, "Node 2", new Point3d(5000, 0, 0));
			var lp = Add<fensaNoLoadPattern>();
			Host.Set(lp, "Name", "SDL");
			var udl = Add<ggLoadBeamUDL>();
			Host.Wire(udl, "LoadPattern", lp, "LoadPattern");
			Host.Wire(udl, "Loaded Elements", frame, "Frame Element");
			Host.Set(udl, "Load Intensity", -2.5);
			var bake = Add<fensaNoBakeModel>();
			Host.Set(bake, "Enabled", true);
			Host.Set(bake, "Save Path", Temp("frameload.sdb"));
			Host.Set(bake, "Save File", true);
			return Temp("frameload.sdb");
		}

		// The program's distributed frame loads as "pattern direction value1 value2" (direction 6 is global Z).
		static string[] FrameLoads()
		{
			int n = 0; string[] frames = null, pats = null, cs = null; int[] types = null, dirs = null; double[] rd1 = null, rd2 = null, d1 = null, d2 = null, v1 = null, v2 = null;
			Sap.FrameObj.GetLoadDistributed("ALL", ref n, ref frames, ref pats, ref types, ref cs, ref dirs, ref rd1, ref rd2, ref d1, ref d2, ref v1, ref v2, eItemType.Group);
			return Enumerable.Range(0, n).Select(i => pats[i] + " " + dirs[i] + " " + System.Math.Round(v1[i], 6) + " " + System.Math.Round(v2[i], 6)).ToArray();
		}

		// The frame load read into Karamba is -2.5 kN/m along Z at both ends, and sent back it is that frame load again.
		[Fact]
		public void KarambaImportedFrameLoadCarriesItsValueThereAndBack()
		{
			string path = BakedWithFrameLoad();
			File.Delete(path);
			using (Host.Licensed())
				doc.NewSolution(false);
			var attached = Add<ggGHImportKaramba>();
			Host.Set(attached, "Enabled", true);
			var file = Add<ggGHImportKarambaFile>();
			Host.Set(file, "FilePath", path);
			using (Host.Licensed())
				doc.NewSolution(false);

			foreach (var c in new GH_Component[] { attached, file })
			{
				var d = Host.Values(c, "Loads").OfType<Karamba.Loads.Beam.DistributedForce>().Single();
				Assert.Equal(new[] { "0 0 -2.5", "0 0 -2.5" }, d.Values.Select(v => string.Join(" ", new[] { d.Direction.X, d.Direction.Y, d.Direction.Z }.Select(x => System.Math.Round(x * v, 6)))));
			}

			// The imported parts assembled into a Karamba model and sent to the analysis program.
			var m = new Karamba.Models.Model();
			var pts = Host.Values(attached, "Points").Cast<Point3d>().ToList();
			for (int i = 0; i < pts.Count; i++)
				m.nodes.Add(new Karamba.Nodes.Node(i, new Karamba.Geometry.Point3(pts[i].X, pts[i].Y, pts[i].Z)));
			m.materials.AddRange(Host.Values(attached, "Materials").Cast<Karamba.Materials.FemMaterial>());
			m.crosecs.AddRange(Host.Values(attached, "Sections").Cast<Karamba.CrossSections.CroSec>());
			var b = Host.Values(attached, "Elements").Cast<Karamba.Elements.BuilderBeam>().Single();
			var beam = new Karamba.Elements.ModelBeam { ind = 0, id = b.id, crosec = m.crosecs.Single() };
			beam.node_inds.AddRange(b.node_inds);
			beam.Elem_loads.AddRange(Host.Values(attached, "Loads").OfType<Karamba.Loads.ElementLoad>());
			m.elems.Add(beam);
			var export = Add<ggGHExportKaramba>();
			Host.Set(export, "Enabled", true);
			Host.Set(export, "Model", new Karamba.GHopper.Models.GH_Model(m));
			using (Host.Licensed())
				doc.NewSolution(false);

			Assert.Equal(new[] { "SDL 6 -2.5 -2.5" }, FrameLoads());
		}

		// A Karamba beam, in metres, from 5.0003 m to 8 m along X.
		static Karamba.Models.Model KarambaBeam()
		{
			var m = new Karamba.Models.Model();
			var s235 = new Karamba.Materials.FemMaterial_Isotrop("Steel", "S235", 2.1e8, 8.1e7, 8.1e7, 78.5, 23.5e4, -23.5e4, Karamba.Materials.FemMaterial.FlowHypothesis.mises, 1.2e-5, System.Drawing.Color.Empty);
			var hea = new Karamba.CrossSections.CroSec_I("HEA", "HEA200", "EU", System.Drawing.Color.Empty, s235, 0.19, 0.2, 0.2, 0.01, 0.01, 0.0065, 0.018, 0, 0);
			m.materials.Add(s235);
			m.crosecs.Add(hea);
			m.nodes.Add(new Karamba.Nodes.Node(0, new Karamba.Geometry.Point3(5.0003, 0, 0)));
			m.nodes.Add(new Karamba.Nodes.Node(1, new Karamba.Geometry.Point3(8, 0, 0)));
			m.elems.Add(new Karamba.Elements.ModelBeam { ind = 0, id = "B0", crosec = hea, node_inds = { 0, 1 } });
			return m;
		}

		// Sent to the document's model (not independent), the beam's end 0.3 mm from the frame's end merges with it: 0.5 mm in a millimetre document.
		[Fact]
		public void KarambaExportMergesNodesWithinHalfAMillimetre()
		{
			Frames();
			var export = Add<ggGHExportKaramba>();
			Host.Set(export, "Enabled", true);
			Host.Set(export, "Model", new Karamba.GHopper.Models.GH_Model(KarambaBeam()));
			Host.Set(export, "Independent", false);
			using (Host.Licensed())
				doc.NewSolution(false);

			Assert.Equal(new[] { "0 0 0", "5 0 0", "5 0 3", "8 0 0" }, Points());
		}
	}
}
