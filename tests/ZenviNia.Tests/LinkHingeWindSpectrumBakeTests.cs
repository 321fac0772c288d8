/*
 * Builds Grasshopper documents with hinge, link and response-spectrum components, bakes them
 * through MaterialSectionBakeTests.Bake and checks what reached the analysis program. The results
 * are read either through its editable database tables or from the saved text of the model. Field
 * pulls one record out of that text by kind and name and returns the numbers of one key, so each
 * assertion names the record it reads.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Grasshopper.Kernel;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using static ZenviNia.Tests.Host;

namespace ZenviNia.Tests
{
	/// <summary>What link and hinge properties and code spectra give the analysis program.</summary>
	public class LinkHingeWindSpectrumBakeTests
	{
		// The numbers of a saved record's value: a single value or the items of an array.
		static double[] Field(string saved, string kind, string name, string key)
		{
			// A record is a line holding the kind, a tab and the name, followed by every following
			// line that starts with a tab.
			string rec = Regex.Match(saved, kind + "\t" + name + "\n(\t[^\n]*\n)*").Value;
			// A key line holds a tab, the key, a tab, a single word character, a tab and then the
			// value text, which is split at tabs.
			var f = Regex.Match(rec, "\t" + Regex.Escape(key) + "\t\\w\t([^\n]*)").Groups[1].Value.Split('\t');
			// A single item is the value itself. With more items, the first is dropped: four items
			// give the last three as the array.
			return f.Skip(f.Length > 1 ? 1 : 0).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
		}

		static GH_Component Hinge(GH_Document doc, string name, GH_Component control)
		{
			// Each hinge is a named non-interacting user hinge, wired to the control component it
			// is given.
			var h = Add<fensaNoPropHingeUserNonInteracting>(doc);
			Set(h, "Name", name);
			Wire(h, "Hinge Control", control, "Hinge Control");
			return h;
		}

		[Fact]
		public void AForceControlledHingeReachesTheProgramBesideTheDeformationControlledOnes()
		{
			var doc = NewDocument();
			var force = Add<fensaNoPropHingeUserNonInteractingControlForce>(doc);
			Set(force, "User Specified", true);
			Set(force, "Is Symetric", false);
			Set(force, "Positive", 250.0);
			Set(force, "Negative", 200.0);
			Set(force, "Lose Cap at Max", true);
			Hinge(doc, "HF", force);
			var pts = Add<fensaNoPropHingeUserNonInteractingDeformationPoints>(doc);
			// The same deformation points feed two deformation-controlled hinges, one symmetric
			// (HS) and one not (HN).
			foreach (var sym in new[] { true, false })
			{
				var d = Add<fensaNoPropHingeUserNonInteractingControlDeformation>(doc);
				Wire(d, "Hinge Deform Pts", pts, "Hinge Deform Pts");
				Set(d, "Is Symetric", sym);
				Hinge(doc, sym ? "HS" : "HN", d);
			}
			var sap = MaterialSectionBakeTests.Bake(doc);

			int v = 0, n = 0; string[] fields = null, data = null;
			sap.DatabaseTables.GetTableForEditingArray("Hinge Property Assignments - Nonlinear Deformation Controls (Non-Interacting Hinges)", "", ref v, ref fields, ref n, ref data);
			// Table data is one flat array of rows, so the field of item i is fields[i %
			// fields.Length]; Where keeps the Type column of every row.
			Assert.Equal(new[] { "HS", "HN" }, data.Where((x, i) => fields[i % fields.Length] == "Type").Distinct());
			// The force-controlled table must be read without error (return 0) and hold exactly
			// one row, the HF hinge.
			Assert.Equal(0, sap.DatabaseTables.GetTableForEditingArray("Hinge Property Assignments - Nonlinear Force-Controlled Controls (Non-Interacting Hinges)", "", ref v, ref fields, ref n, ref data));
			Assert.Equal(1, n);
			// Field names are paired with the single row's values so the whole row is compared at
			// once.
			var row = fields.Zip(data, (f, x) => f + "=" + x).ToArray();
			Assert.Equal(new[] { "Type=HF", "UserSpecified=Yes", "Symmetric=No", "ForcePos=250", "ForceNeg=200", "LoseCapacityAtMax=Yes" }, row);
		}

		[Fact]
		public void LinkLengthsAreasAndCurvesReachTheProgramInTheBakeUnits()
		{
			var doc = NewDocument();
			var lin = Add<ggCreateLinkProperty>(doc);
			Set(lin, "Name", "LIN");
			Set(lin, "dj2", 100.0);
			Set(lin, "Length", 1000.0);
			Set(lin, "Area", 1e6);
			var open = Add<ggLinkPropDirParamsGap>(doc);
			Set(open, "Non Linear", true);
			Set(open, "Open", 20.0);
			var gap = Add<ggCreateLinkGapProperty>(doc);
			Set(gap, "Name", "GAP");
			Wire(gap, "U1", open, "LinkPropertyDir");
			foreach (var dof in new[] { "U2", "U3", "R1", "R2", "R3" })
				Set(gap, dof, false);
			var curve = Add<ggLinkPropDirParamsMultiLinear>(doc);
			Set(curve, "Effective Stiffness", 2.0);
			Set(curve, "Non Linear", true);
			Set(curve, "Force Points", -10.0, 0.0, 10.0);
			Set(curve, "Deformation Points", -5.0, 0.0, 5.0);
			var ml = Add<ggCreateLinkMultiLinearProperty>(doc);
			Set(ml, "Name", "ML");
			Wire(ml, "U1", curve, "Link Dir Params");
			// Millimetres in the document, a kN and mm model.
			string saved = Saved(MaterialSectionBakeTests.Bake(doc, (int)StructureAnalysisModel.UNITS.kN_mm_C));

			// DJ2, the spring length and the spring area are entered in millimetres and must read
			// back unchanged in the millimetre model, to 6 places.
			Assert.Equal(new[] { 100.0, 1000.0, 1e6 }, new[] { "DJ2", "SpringLength", "SpringArea" }.Select(k => System.Math.Round(Field(saved, "PropLink", "LIN", k)[0], 6)));
			Assert.Equal(20.0, Field(saved, "PropLink", "GAP", "Dis")[0], 6);
			// Forces and stiffness as given, in the model's force units; deformations from millimetres.
			Assert.Equal(new[] { -10.0, 0, 10 }, Field(saved, "PropLink", "ML", "Curve1.F"));
			Assert.Equal(new[] { -5.0, 0, 5 }, Field(saved, "PropLink", "ML", "Curve1.D").Select(x => System.Math.Round(x, 6)));
			Assert.Equal(2.0, Field(saved, "PropLink", "ML", "Ke")[0]);
		}

		[Fact]
		public void TheSpectrumPickedFromTheValueListIsTheOneSent()
		{
			var doc = NewDocument();
			// Value-list rows, numbered from 0: ELASTIC 0, DESIGN 1.
			var ec = Add<ggResponseSpectraEuroCode8>(doc);
			Set(ec, "Name", "EC");
			Set(ec, "Spectrum", 1);
			var nz = Add<ggResponseSpectraNZ1170>(doc);
			Set(nz, "Name", "NZ");
			Set(nz, "Spectrum", 0);
			string saved = Saved(MaterialSectionBakeTests.Bake(doc));

			// The program's codes: 1 elastic, 2 design.
			Assert.Equal(2, Field(saved, "Func", "EC", "Params")[3]);
			Assert.Equal(1, Field(saved, "Func", "NZ", "Params")[0]);
		}
	}
}
