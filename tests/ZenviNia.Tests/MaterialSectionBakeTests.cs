/*
 * Checks what a baked model holds in the analysis program for materials, frame sections and shell
 * properties. Each test wires components into a fresh Grasshopper document and calls Bake. Bake
 * adds an enabled bake component, solves under a licence scope and hands back the program's model.
 * The test then queries that model through the SAP2000 API, or through SavedText and Saved, which
 * pull values out of the text Host.Saved gives for the model. Steel and IProfile build the shared
 * inputs: a named library grade, and an I-profile 400 deep with 200 x 16 flanges and a 10 web,
 * whose dimensions come back in metres.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Rhino.Geometry;
using SAP2000v1;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;

namespace ZenviNia.Tests
{
	/// <summary>What reaches the analysis program of materials, frame sections and shell properties.</summary>
	public class MaterialSectionBakeTests
	{
		/// <summary>
		/// The units code goes to the bake component, with kN_m_C as the default. Asserting a
		/// single true on Succeeded stops a test before it queries a model the bake did not finish.
		/// The model is taken from the static StructureAnalysisModel.SapObject.
		/// </summary>
		internal static cSapModel Bake(GH_Document doc, int units = (int)StructureAnalysisModel.UNITS.kN_m_C)
		{
			var bake = Host.Add<fensaNoBakeModel>(doc);
			Host.Set(bake, "Enabled", true);
			Host.Set(bake, "Units", units);
			using (Host.Licensed())
				doc.NewSolution(false);
			Assert.Equal(new object[] { true }, Host.Values(bake, "Succeeded"));
			return StructureAnalysisModel.SapObject.SapModel;
		}

		// The text of a key of the saved model's record, e.g. "Shape.W.PropName" of a section designer section.
		static string SavedText(cSapModel sap, string record, string key)
		{
			var m = Regex.Match(Host.Saved(sap), "\n" + record + "\n(\t.*\n)*?\t" + Regex.Escape(key) + "\t([dis]|[DI]\t\\d+)\t(.*)\n");
			Assert.True(m.Success, key);
			return m.Groups[3].Value;
		}

		// The values of a key of the saved model's record, e.g. "Shape.I.X" of a section designer section.
		static double[] Saved(cSapModel sap, string record, string key) =>
			SavedText(sap, record, key).Split('\t').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();

		/// <summary>
		/// Only the name is set; the Region input is left at its default.
		/// </summary>
		internal static ggMaterialLibrary Steel(GH_Document doc)
		{
			var m = Host.Add<ggMaterialLibrary>(doc);
			Host.Set(m, "Name", "A992Fy50");
			return m;
		}

		/// <summary>
		/// Sizes are in millimetres: the catalogue test later reads this profile's 400 depth back
		/// as 0.4.
		/// </summary>
		internal static fensaNoGenerateIProfile IProfile(GH_Document doc)
		{
			var i = Host.Add<fensaNoGenerateIProfile>(doc);
			Host.Set(i, "Depth", 400.0); Host.Set(i, "Top Flange Width", 200.0);
			Host.Set(i, "Top Flange Thickness", 16.0); Host.Set(i, "Web", 10.0);
			return i;
		}

		/// <summary>
		/// Both rows use the same 7850 kg/m³. That is 7.85 kN·s²/m⁴ with g = 9.80665 m/s², and
		/// 7.85e-9 N·s²/mm⁴ with g = 9806.65 mm/s².
		/// </summary>
		[Theory]
		[InlineData(StructureAnalysisModel.UNITS.kN_m_C, 7.85, 9.80665)]
		[InlineData(StructureAnalysisModel.UNITS.N_mm_C, 7.85e-9, 9806.65)]
		public void MassDensityReachesTheProgramInTheModelsUnits(StructureAnalysisModel.UNITS units, double mass, double g)
		{
			var doc = Host.NewDocument();
			var iso = Host.Add<ggCreateEIMaterial>(doc);
			Host.Set(iso, "Name", "Iso");
			Host.Set(iso, "Density", 7850.0);
			var ortho = Host.Add<ggCreateOrthotropicMaterial>(doc);
			Host.Set(ortho, "Name", "Ortho");
			Host.Set(ortho, "Density", 7850.0);
			var sap = Bake(doc, (int)units);

			foreach (var name in new[] { "Iso", "Ortho" })
			{
				double w = 0, m = 0;
				Assert.Equal(0, sap.PropMaterial.GetWeightAndMass(name, ref w, ref m, 0));
				// Comparing ratios to 1 at six places makes the check relative, so it holds at
				// both the 7.85 and the 7.85e-9 scale; the weight must equal mass times g.
				Assert.Equal(1, m / mass, 6);
				Assert.Equal(1, w / (mass * g), 6);
			}
		}

		[Fact]
		public void SectionDesignerShapesKeepTheirGeometryAndMakeNoFrameProperty()
		{
			var doc = Host.NewDocument();
			var shape = Host.Add<ggCreateFrameSectionDesignerShape>(doc);
			Host.Wire(shape, "Profile", IProfile(doc), "Profile");
			Host.Set(shape, "Name", "I");
			Host.Set(shape, "X Centre", 100.0);
			Host.Set(shape, "Rotation", 90.0);
			// An I outline (depth 40, flanges 20 x 4, web 2) drawn about the origin.
			double[] y = { -20, -20, -16, -16, 16, 16, 20, 20, 16, 16, -16, -16 }, x = { -10, 10, 10, 1, 1, 10, 10, -10, -10, -1, -1, -10 };
			var poly = Host.Add<ggCreateFrameSectionDesignerShapePolygon>(doc);
			// The polyline repeats its first corner to close itself, yet the saved outline holds
			// only the twelve listed corners, divided by 1000 into metres.
			Host.Set(poly, "Polyline Profile", new PolylineCurve(x.Select((v, k) => new Point3d(v, y[k], 0)).Concat(new[] { new Point3d(-10, -20, 0) })));
			Host.Set(poly, "Name", "P");
			var par = Host.Add<ggFramePropertyParameters>(doc);
			Host.Set(par, "Color", Color.FromArgb(10, 20, 30));
			var sd = Host.Add<ggCreateFrameSectionDesignerProperty>(doc);
			Host.Wire(sd, "Shapes", shape, "SD Shape");
			Host.Wire(sd, "Shapes", poly, "Shape");
			Host.Set(sd, "Name", "SD");
			Host.Wire(sd, "Material", Steel(doc), "Material");
			Host.Wire(sd, "Frame Prop Params", par, "Frame Property Params");
			var sap = Bake(doc);

			// n is reused: it holds first the frame property count, then the number of shapes in
			// SD.
			int n = 0, design = 0, color = 0; string[] names = null; int[] types = null; string mat = "", notes = "", guid = "";
			sap.PropFrame.GetNameList(ref n, ref names);
			// Only SD is a frame property; neither shape became one of its own.
			Assert.Equal(new[] { "SD" }, names);
			Assert.Equal(0, sap.PropFrame.GetSDSection("SD", ref mat, ref n, ref names, ref types, ref design, ref color, ref notes, ref guid));
			Assert.Equal(new[] { "I", "P" }, names);
			// The colour comes back packed as red + green × 256 + blue × 65536: 10 + 5120 +
			// 1966080.
			Assert.Equal(10 + 20 * 256 + 30 * 65536, color);
			// The I-profile, turned a quarter about its centre and moved 0.1 along X, as its outline.
			Assert.Equal(new[] { 0.3, -0.1, 0.1, -0.1 }, new[] { Saved(sap, "PropFrame\tSD", "Shape.I.X"), Saved(sap, "PropFrame\tSD", "Shape.I.Y") }
				.SelectMany(a => new[] { a.Max(), a.Min() }).Select(v => Math.Round(v, 9)));
			// The bounds checked above follow from the 0.4 by 0.2 profile. A quarter turn lays 0.4
			// along X and 0.2 along Y, so X spans 0.1 ± 0.2, from -0.1 to 0.3, and Y spans ±0.1.
			// The I's outline is saved as twelve corners.
			Assert.Equal(12, Saved(sap, "PropFrame\tSD", "Shape.I.X").Length);
			Assert.Equal(x.Select(v => v / 1000), Saved(sap, "PropFrame\tSD", "Shape.P.X").Select(v => Math.Round(v, 9)));
			Assert.Equal(y.Select(v => v / 1000), Saved(sap, "PropFrame\tSD", "Shape.P.Y").Select(v => Math.Round(v, 9)));
		}

		[Fact]
		public void TubePipeDoubleAngleAndCatalogueShapesKeepTheirKind()
		{
			// The section file: the program's model holding an I frame property W14X90, saved.
			var lib = Host.NewDocument();
			var prop = Host.Add<ggCreatePropFrame>(lib);
			Host.Wire(prop, "Profile", IProfile(lib), "Profile");
			Host.Set(prop, "Name", "W14X90");
			Host.Wire(prop, "Material", Steel(lib), "Material");
			// The saved file sits under a fixed name in the temp folder, and the W shape reads it
			// through its FileName input.
			string file = Path.Combine(Path.GetTempPath(), "t28sections.pro");
			Assert.Equal(0, Bake(lib).File.Save(file));

			var doc = Host.NewDocument();
			var sd = Host.Add<ggCreateFrameSectionDesignerProperty>(doc);
			Host.Set(sd, "Name", "SD");
			Host.Wire(sd, "Material", Steel(doc), "Material");
			// Three shapes are given as profile text whose numbers come back unchanged in the
			// Dims; W names the section saved above.
			foreach (var (name, profile) in new[] { ("T", "StructRHSProperties 0.25 0.15 0.008 0.012"), ("P", "StructCHSProperties 0.168 0.007"),
				("A", "StructAngleDoubleProperties 0.1 0.075 0.008 0.01 0.012"), ("W", "W14X90") })
			{
				var shape = Host.Add<ggCreateFrameSectionDesignerShape>(doc);
				Host.Set(shape, "Profile", profile);
				Host.Set(shape, "Name", name);
				Host.Set(shape, "X Centre", 100.0);
				Host.Set(shape, "Rotation", 90.0);
				// Only the catalogue shape needs the file.
				if (name == "W")
					Host.Set(shape, "FileName", file);
				Host.Wire(sd, "Shapes", shape, "SD Shape");
			}
			var sap = Bake(doc);
			// Dims rounds to 9 places so that exact decimal arrays can be compared.
			double[] Dims(string shape) => Saved(sap, "PropFrame\tSD", "Shape." + shape + ".Dims").Select(v => Math.Round(v, 9)).ToArray();

			// Centre, then H, W, Tf, Tw (the double angle's W both angles and the gap, then the gap), then rotation; the pipe has none.
			Assert.Equal(new[] { 0.1, 0, 0.25, 0.15, 0.012, 0.008, 90 }, Dims("T"));
			Assert.Equal(new[] { 0.1, 0, 0.168, 0.007 }, Dims("P"));
			// The width 0.162 is 2 × 0.075 + 0.012. The text's 0.01 and 0.008 land as Tf and Tw,
			// and its 0.012 ends as the gap.
			Assert.Equal(new[] { 0.1, 0, 0.1, 0.162, 0.01, 0.008, 0.012, 90 }, Dims("A"));
			// The catalogue shape takes the imported W14X90's H, Bf, Tf, Tw, Bfb and Tfb.
			Assert.Equal("W14X90", SavedText(sap, "PropFrame\tSD", "Shape.W.PropName"));
			// These are IProfile's 400, 200, 16 and 10 mm in metres, with the bottom flange
			// repeating the top.
			Assert.Equal(new[] { 0.1, 0, 0.4, 0.2, 0.016, 0.01, 0.2, 0.016, 90 }, Dims("W"));
		}

		[Fact]
		public void AFramePropertysColourReachesTheProgram()
		{
			var doc = Host.NewDocument();
			var par = Host.Add<ggFramePropertyParameters>(doc);
			Host.Set(par, "Color", Color.FromArgb(10, 20, 30));
			var prop = Host.Add<ggCreatePropFrame>(doc);
			Host.Wire(prop, "Profile", IProfile(doc), "Profile");
			Host.Set(prop, "Name", "B");
			Host.Wire(prop, "Material", Steel(doc), "Material");
			Host.Wire(prop, "Frame Prop Params", par, "Frame Property Params");
			var sap = Bake(doc);

			// GetISection fills every ref, but only the colour is checked here.
			string file = "", mat = "", notes = "", guid = ""; double t3 = 0, t2 = 0, tf = 0, tw = 0, t2b = 0, tfb = 0; int color = 0;
			Assert.Equal(0, sap.PropFrame.GetISection("B", ref file, ref mat, ref t3, ref t2, ref tf, ref tw, ref t2b, ref tfb, ref color, ref notes, ref guid));
			Assert.Equal(10 + 20 * 256 + 30 * 65536, color);
		}

		[Fact]
		public void AnUnnamedFramePropertyIsNamedAndUsedByItsFrames()
		{
			var doc = Host.NewDocument();
			var prop = Host.Add<ggCreatePropFrame>(doc);
			Host.Wire(prop, "Profile", IProfile(doc), "Profile");
			Host.Wire(prop, "Material", Steel(doc), "Material");
			var frame = Host.Add<ggCreateFrame>(doc);
			Host.Wire(frame, "Frame Prop", prop, "Frame Prop");
			Host.Set(frame, "Node/CL", new Point3d(0, 0, 0));
			Host.Set(frame, "Node 2", new Point3d(5000, 0, 0));
			var sap = Bake(doc);

			// names receives the frame objects and props the frame properties; each call
			// overwrites n.
			int n = 0; string[] names = null, props = null; string section = "", auto = "";
			sap.FrameObj.GetNameList(ref n, ref names);
			sap.PropFrame.GetNameList(ref n, ref props);
			// Single fails unless the bake made exactly one frame.
			Assert.Equal(0, sap.FrameObj.GetSection(names.Single(), ref section, ref auto));
			Assert.NotEqual("", section);
			// The frame's section is a non-empty generated name, and it is the only frame property
			// in the model.
			Assert.Equal(new[] { section }, props);
		}

		[Fact]
		public void AShellDesignPickedInTwoDirectionsSendsThatLayoutWithItsCovers()
		{
			var doc = Host.NewDocument();
			var design = Host.Add<ggShellDesign>(doc);
			Host.Wire(design, "Material", Steel(doc), "Material");
			// The layout is picked the way a user would pick it: the Layout input's context menu
			// is built into a fresh menu, and the CoveredInTwoDirections item is clicked.
			var menu = new ToolStripDropDownMenu();
			((GH_DocumentObject)Host.Input(design, "Layout")).AppendAdditionalMenuItems(menu);
			menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "CoveredInTwoDirections").PerformClick();
			// The covers are given in millimetres and saved in metres, in the order Top1, Top2,
			// Bot1, Bot2.
			foreach (var (c, v) in new[] { ("CoverTop1", 30.0), ("CoverTop2", 40.0), ("CoverBot1", 35.0), ("CoverBot2", 45.0) })
				Host.Set(design, c, v);
			var shell = Host.Add<ggCreatePropShell>(doc);
			Host.Set(shell, "Name", "Slab");
			Host.Set(shell, "Thickness", 200.0);
			Host.Wire(shell, "Material", Steel(doc), "Material");
			Host.Wire(shell, "Design", design, "Shell Design");
			var sap = Bake(doc);

			// Picking CoveredInTwoDirections saves DesignLayout as 2.
			Assert.Equal(new[] { 2.0 }, Saved(sap, "PropArea\tSlab", "DesignLayout"));
			Assert.Equal(new[] { 0.03, 0.04, 0.035, 0.045 }, Saved(sap, "PropArea\tSlab", "DesignCovers").Select(v => Math.Round(v, 9)));
		}

		[Fact]
		public void ATaperedSectionTakesItsParameters()
		{
			var doc = Host.NewDocument();
			var a = Host.Add<ggCreatePropFrame>(doc);
			Host.Wire(a, "Profile", IProfile(doc), "Profile");
			Host.Set(a, "Name", "A");
			Host.Wire(a, "Material", Steel(doc), "Material");
			var size = Host.Add<fensaNoTimeDependentNotionalSizeUser>(doc);
			Host.Set(size, "Size", 0.25);
			var par = Host.Add<ggFramePropertyParameters>(doc);
			Host.Wire(par, "NotionalSize", size, "NotionalSize");
			Host.Set(par, "Notes", "n");
			Host.Set(par, "GUID", "b484cf34-0e27-446f-9145-77298afe87cf");
			Host.Set(par, "Color", Color.FromArgb(10, 20, 30));
			var np = Host.Add<ggCreateSectionPropNonPrismatic>(doc);
			Host.Set(np, "Name", "Taper");
			// Both ends use the same property A, with a single segment length of 1.
			Host.Wire(np, "Start Frame Properties", a, "Frame Prop");
			Host.Wire(np, "End Frame Properties", a, "Frame Prop");
			Host.Set(np, "Segment Lengths", 1.0);
			Host.Wire(np, "Frame Property Params", par, "Frame Property Params");
			var sap = Bake(doc);

			int n = 0, color = 0; string[] s = null, e = null; double[] l = null; int[] t = null, e33 = null, e22 = null; string notes = "", guid = "";
			// Notes, GUID and colour come back from GetNonPrismatic, while the notional size is
			// read from the saved text.
			Assert.Equal(0, sap.PropFrame.GetNonPrismatic("Taper", ref n, ref s, ref e, ref l, ref t, ref e33, ref e22, ref color, ref notes, ref guid));
			Assert.Equal(("n", "b484cf34-0e27-446f-9145-77298afe87cf", 10 + 20 * 256 + 30 * 65536), (notes, guid, color));
			// The 0.25 passed through the NotionalSize component reaches the taper's saved record
			// as NotionalValue.
			Assert.Equal(new[] { 0.25 }, Saved(sap, "PropFrame\tTaper", "NotionalValue"));
		}
	}
}
