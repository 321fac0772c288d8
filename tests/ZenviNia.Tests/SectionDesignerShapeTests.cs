using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Grasshopper.Kernel;
using SAP2000v1;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;

namespace ZenviNia.Tests
{
	/// <summary>Section designer shapes of hollow, double and catalogue profiles as they reach the analysis program.</summary>
	public class SectionDesignerShapeTests
	{
		static cSapModel Bake(GH_Document doc)
		{
			var bake = Host.Add<fensaNoBakeModel>(doc);
			Host.Set(bake, "Enabled", true);
			Host.Set(bake, "Units", (int)StructureAnalysisModel.UNITS.kN_m_C);
			using (Host.Licensed())
				doc.NewSolution(false);
			Assert.Equal(new object[] { true }, Host.Values(bake, "Succeeded"));
			return StructureAnalysisModel.SapObject.SapModel;
		}

		// The text of a key of the saved model's record, e.g. "Shape.T.Dims" of a section designer section.
		static string Saved(cSapModel sap, string record, string key)
		{
			string path = Path.Combine(Path.GetTempPath(), "t28model.sdb");
			Assert.Equal(0, sap.File.Save(path));
			var m = Regex.Match(File.ReadAllText(path), "\n" + record + "\n(\t.*\n)*?\t" + Regex.Escape(key) + "\t(s|D\t\\d+)\t(.*)\n");
			Assert.True(m.Success, key);
			return m.Groups[3].Value;
		}

		static double[] Dims(cSapModel sap, string shape) =>
			Saved(sap, "PropFrame\tSD", "Shape." + shape + ".Dims").Split('\t').Select(v => Math.Round(double.Parse(v, System.Globalization.CultureInfo.InvariantCulture), 9)).ToArray();

		static GH_Component Steel(GH_Document doc)
		{
			var m = Host.Add<ggMaterialLibrary>(doc);
			Host.Set(m, "Name", "A992Fy50");
			return m;
		}

		[Fact]
		public void TubePipeDoubleAngleAndCatalogueShapesKeepTheirKind()
		{
			// The section file: the program's model holding an I frame property W14X90, saved.
			var lib = Host.NewDocument();
			var i = Host.Add<fensaNoGenerateIProfile>(lib);
			Host.Set(i, "Depth", 400.0); Host.Set(i, "Top Flange Width", 200.0);
			Host.Set(i, "Top Flange Thickness", 16.0); Host.Set(i, "Web", 10.0);
			var prop = Host.Add<ggCreatePropFrame>(lib);
			Host.Wire(prop, "Profile", i, "Profile");
			Host.Set(prop, "Name", "W14X90");
			Host.Wire(prop, "Material", Steel(lib), "Material");
			string file = Path.Combine(Path.GetTempPath(), "t28sections.pro");
			Assert.Equal(0, Bake(lib).File.Save(file));

			var doc = Host.NewDocument();
			var sd = Host.Add<ggCreateFrameSectionDesignerProperty>(doc);
			Host.Set(sd, "Name", "SD");
			Host.Wire(sd, "Material", Steel(doc), "Material");
			foreach (var (name, profile) in new[] { ("T", "StructRHSProperties 0.25 0.15 0.008 0.012"), ("P", "StructCHSProperties 0.168 0.007"),
				("A", "StructAngleDoubleProperties 0.1 0.075 0.008 0.01 0.012"), ("W", "W14X90") })
			{
				var shape = Host.Add<ggCreateFrameSectionDesignerShape>(doc);
				Host.Set(shape, "Profile", profile);
				Host.Set(shape, "Name", name);
				Host.Set(shape, "X Centre", 100.0);
				Host.Set(shape, "Rotation", 90.0);
				if (name == "W")
					Host.Set(shape, "FileName", file);
				Host.Wire(sd, "Shapes", shape, "SD Shape");
			}
			var sap = Bake(doc);

			// Centre, then H, W, Tf, Tw (the double angle's W both angles and the gap, then the gap), then rotation; the pipe has none.
			Assert.Equal(new[] { 0.1, 0, 0.25, 0.15, 0.012, 0.008, 90 }, Dims(sap, "T"));
			Assert.Equal(new[] { 0.1, 0, 0.168, 0.007 }, Dims(sap, "P"));
			Assert.Equal(new[] { 0.1, 0, 0.1, 0.162, 0.01, 0.008, 0.012, 90 }, Dims(sap, "A"));
			// The catalogue shape takes the imported W14X90's H, Bf, Tf, Tw, Bfb and Tfb.
			Assert.Equal("W14X90", Saved(sap, "PropFrame\tSD", "Shape.W.PropName"));
			Assert.Equal(new[] { 0.1, 0, 0.4, 0.2, 0.016, 0.01, 0.2, 0.016, 90 }, Dims(sap, "W"));
		}
	}
}
