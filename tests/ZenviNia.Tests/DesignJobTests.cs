/*
 * Tests the design components against one baked model and one strength combination. The model has
 * two frames, B1 and B2, one dead-load pattern and its static case, and a combination C1 with
 * factor 1.2. Design wires a design component to the bake's model, a code component and the
 * combination. Run solves, asserts that there were no errors and that one model came out, and
 * returns the program's saved text. Prefs and Overwrite then look for the code, its preferences or
 * its overwrite lines in that text. Other tests check the overwrite components' error path and the
 * concrete design attributes.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using ZenviNia.Structure.Design;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Tests
{
	/// <summary>Design: run, codes, overwrites, summaries — on two baked frames with one strength combination.</summary>
	public class DesignJobTests
	{
		/// <summary>
		/// xUnit builds a new instance of this class for every test, so each test gets its own
		/// document and graph.
		/// </summary>
		readonly GH_Document doc = Host.NewDocument();
		readonly fensaNoBakeModel bake;
		readonly ggCreateFrame frame;
		readonly ggLoadCombination combo;

		public DesignJobTests()
		{
			// A saved definition: the analysis program's model is saved beside it.
			doc.FilePath = Path.Combine(Path.GetTempPath(), "zenvinia-design.gh");
			frame = Add<ggCreateFrame>();
			Host.Set(frame, "Frame Prop", 1);
			Host.Set(frame, "Node/CL", new Point3d(0, 0, 0), new Point3d(5000, 0, 0));
			Host.Set(frame, "Node 2", new Point3d(5000, 0, 0), new Point3d(5000, 0, 3000));
			// The two names go one to each frame, in order.
			Host.Set(frame, "Name", "B1", "B2");
			var lp = Add<fensaNoLoadPattern>();
			Host.Set(lp, "Name", "DL");
			var lc = Add<fensaNoLoadCaseStatic>();
			Host.Set(lc, "Name", "DL");
			Host.Wire(lc, "Struct Load Patterns", lp, "LoadPattern");
			combo = Add<ggLoadCombination>();
			Host.Set(combo, "Name", "C1");
			Host.Wire(combo, "Cases or Combinations", lc, "Static Load Case");
			Host.Set(combo, "Factors", 1.2);
			bake = Add<fensaNoBakeModel>();
			Host.Set(bake, "Enabled", true);
		}

		T Add<T>() where T : GH_Component, new() => Host.Add<T>(doc);

		// The design run on the baked model with the given code and design queries.
		GH_Component Design(GH_Component code, params GH_Component[] queries)
		{
			// A code counts as steel when its first output's description mentions Steel or
			// ColdFormed. Any other code gets the concrete design component.
			bool steel = code.Params.Output[0].Description.Contains("Steel") || code.Params.Output[0].Description.Contains("ColdFormed");
			GH_Component d = steel ? Add<ggSteelDesign>() : (GH_Component)Add<ggConcreteFrameDesign>();
			Host.Set(d, "Enabled", true);
			Host.Wire(d, "Model", bake, "Model");
			Host.Wire(d, "Design Code", code, "Design Code");
			// The two design components name their combination input differently, so the name
			// follows the kind.
			Host.Wire(d, steel ? "Strength Combos" : "Strength Combinations", combo, "CaseCombination");
			foreach (var q in queries)
				Host.Wire(d, "Design Result Queries", q, "Result Query");
			return d;
		}

		// Designs with the code and gives the analysis program's model as saved text.
		string Run(GH_Component code)
		{
			var d = Design(code);
			doc.NewSolution(false);
			Assert.Empty(d.RuntimeMessages(GH_RuntimeMessageLevel.Error));
			Assert.Single(Host.Output(d, "Model"));
			return Host.Saved(StructureAnalysisModel.SapObject.SapModel);
		}

		// Checks the code and the values among its preferences in the saved text; gives the preferences in their order.
		static string[] Prefs(string text, string code, string codeKey, params double[] values)
		{
			Assert.Matches("Code\ts\t" + Regex.Escape(code), text);
			// The pattern captures the rest of the "\tPref\tD\t<count>\t" line under
			// "Design\t<key>", split into tab fields. With no match, the result is a single empty
			// field and the value checks fail.
			var prefs = Regex.Match(text, "Design\t" + Regex.Escape(codeKey) + "\n\tPref\tD\t\\d+\t([^\n]*)").Groups[1].Value.Split('\t');
			// Values are written in the invariant culture, so 0.87 is looked for as "0.87". It
			// must match a whole field exactly.
			Assert.All(values, v => Assert.Contains(v.ToString(System.Globalization.CultureInfo.InvariantCulture), prefs));
			return prefs;
		}

		static double[] Numbers(System.Collections.Generic.IEnumerable<string> prefs) => prefs.Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();

		// An overwrite of each frame, fed into the code; the frames' records after the design run.
		string[] Overwritten<TOW>(GH_Component code, string output, int nature, double value) where TOW : GH_Component, new()
		{
			var ow = Add<TOW>();
			// The overwrite takes both frames from the frame component's output.
			Host.Wire(ow, "Element", frame, "Frame Element");
			Host.Set(ow, "OverWrite", nature);
			Host.Set(ow, "Value", value);
			Host.Wire(code, "DesignOverWrites", ow, output);
			// Splitting on "\nFrame\t" and skipping the first piece gives one piece per frame
			// record. The last piece also runs on past it.
			return Regex.Split(Run(code), "\nFrame\t").Skip(1).ToArray();
		}

		static void Overwrite(string[] frames, string key, int item, double value) =>
			Assert.Equal(2, frames.Count(f => f.Contains("\tOverwrite." + key + "." + item + "\td\t" + value.ToString(System.Globalization.CultureInfo.InvariantCulture))));

		[Fact]
		public void SteelDesignRunsTheCodeOnTheBakedModelAndGivesOneSummaryRowPerFrame()
		{
			var code = Add<fensaNoDesignSteelAISC360>();
			var query = Add<ggQuerySteelUtilisationSummary>();
			Host.Wire(query, "Frames", frame, "Frame Element");
			var design = Design(code, query);
			var dec = Add<ggResultSetSteelUtilisationSummaryDecompose>();
			Host.Wire(dec, "Result", design, "Design Results");
			doc.NewSolution(false);

			Assert.Empty(design.RuntimeMessages(GH_RuntimeMessageLevel.Error));
			Assert.Single(Host.Output(design, "Model"));
			// The summary must list the frames' IDs in the same order as the frame component gives
			// them.
			var ids = Host.Output(frame, "Frame Element").Cast<GH_Beam>().Select(b => b.Value.ID);
			Assert.Equal(ids, Host.Output(dec, "Element IDs").Cast<GH_Integer>().Select(i => i.Value));
			Assert.Equal(new[] { 0.0, 0.0 }, Host.Output(dec, "Ratio").Cast<GH_Number>().Select(n => n.Value));
			Assert.Equal(new[] { "C1", "C1" }, Host.Output(dec, "Load Aggregate").Select(g => g.ToString()));
		}

		[Fact]
		public void DesignNeedsACombination()
		{
			var code = Add<fensaNoDesignSteelAISC360>();
			// The steel code goes into a concrete design directly, without Design, so no
			// combination is wired.
			var noCombo = Add<ggConcreteFrameDesign>();
			Host.Set(noCombo, "Enabled", true);
			Host.Wire(noCombo, "Model", bake, "Model");
			Host.Wire(noCombo, "Design Code", code, "Design Code");
			doc.NewSolution(false);

			Assert.Contains("No Load Combinations to Design against", noCombo.RuntimeMessages(GH_RuntimeMessageLevel.Error));
			Assert.Empty(Host.Output(noCombo, "Model"));
		}

		[Fact]
		public void ConcreteDesignRunsTheCodeAndGivesBeamAndColumnSummaries()
		{
			var code = Add<fensaNoDesignConcreteEurocode2>();
			var beams = Add<ggQueryConcBeamUtilisationSummary>();
			Host.Wire(beams, "Frame Elements", frame, "Frame Element");
			var columns = Add<ggQueryConcColumnUtilisationSummary>();
			Host.Wire(columns, "Frame Elements", frame, "Frame Element");
			var design = Design(code, beams, columns);
			var decB = Add<ggResultSetConcBeamUtilisationSummaryDecompose>();
			Host.Wire(decB, "Result Set", design, "Design Results");
			var decC = Add<ggResultSetConcColumnUtilisationSummaryDecompose>();
			Host.Wire(decC, "Result Set", design, "Design Results");
			doc.NewSolution(false);

			Assert.Empty(design.RuntimeMessages(GH_RuntimeMessageLevel.Error));
			var ids = Host.Output(frame, "Frame Element").Cast<GH_Beam>().Select(b => (object)b.Value.ID).ToArray();
			Assert.Equal(ids, Host.Output(decB, "Element IDs").Select(g => (object)((GH_Integer)g).Value));
			Assert.Equal(ids, Host.Output(decC, "Element IDs").Select(g => (object)((GH_Integer)g).Value));
			Assert.Equal(new[] { "C1", "C1" }, Host.Output(decB, "Top Combo").Select(g => g.ToString()));
		}

		[Fact]
		public void ColdFormedDesignGivesItsSummary()
		{
			var code = Add<fensaNoDesignColdFormedEurocode3>();
			var query = Add<ggQueryColdFormedUtilisationSummary>();
			Host.Wire(query, "Frames", frame, "Frame Element");
			var design = Design(code, query);
			var dec = Add<ggResultSetSteelUtilisationSummaryDecompose>();
			Host.Wire(dec, "Result", design, "Design Results");
			doc.NewSolution(false);

			Assert.Equal(2, Host.Output(dec, "Element IDs").Length);
		}

		[Fact]
		public void AISC360CodeSendsItsVersionAndPreferences()
		{
			var code = Add<fensaNoDesignSteelAISC360>();
			// Version AISC_360_10 is expected to appear as the code "AISC 360-10" under the key
			// "Steel.AISC360_10".
			Host.Set(code, "Version", (int)SAPDesignSteelAISC360.Version.AISC_360_10);
			Host.Set(code, "DemandCapacityRatioLimit", 0.87);
			Prefs(Run(code), "AISC 360-10", "Steel.AISC360_10", 0.87);
		}

		[Fact]
		public void AS4100CodeSendsItsPreferences()
		{
			var code = Add<fensaNoDesignSteelAS4100>();
			Host.Set(code, "DemandCapacityRatioLimit", 0.87);
			Prefs(Run(code), "AS 4100-1998", "Steel.AS_4100_1998", 0.87);
		}

		[Fact]
		public void CSACodeSendsItsPreferences()
		{
			var code = Add<fensaNoDesignSteelCSA>();
			Host.Set(code, "DemandCapacityRatioLimit", 0.87);
			Prefs(Run(code), "CSA S16-09", "Steel.CSA_S16_09", 0.87);
		}

		[Fact]
		public void CodeVersionsNotTakenGiveNoCode()
		{
			var csa = Add<fensaNoDesignSteelCSA>();
			// CSA S16-14 and EN 1993-1-1:1993 are chosen here. The CSA component must report an
			// error and the Eurocode 3 component a warning, and neither may output a code.
			Host.Set(csa, "Version", (int)SAPDesignSteelCSA.Version.CSA_S16_14);
			var ec3 = Add<fensaNoDesignSteelEurocode3>();
			Host.Set(ec3, "Version", (int)SAPDesignSteelEurocode.Version.EN1993_1_1_1993);
			doc.NewSolution(false);

			Assert.NotEmpty(csa.RuntimeMessages(GH_RuntimeMessageLevel.Error));
			Assert.NotEmpty(ec3.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
			Assert.Empty(Host.Output(csa, "Design Code").Concat(Host.Output(ec3, "Design Code")));
		}

		[Fact]
		public void Eurocode3CodeSendsItsPreferences()
		{
			var code = Add<fensaNoDesignSteelEurocode3>();
			Host.Set(code, "GammaM1", 1.1);
			Prefs(Run(code), "Eurocode 3-2005", "Steel.Eurocode_3_2005", 1.1);
		}

		[Fact]
		public void NZ3404CodeSendsItsPreferences()
		{
			var code = Add<fensaNoDesignSteelNZ3404>();
			Host.Set(code, "DemandCapacityRatioLimit", 0.87);
			Prefs(Run(code), "NZS 3404-1997", "Steel.NZS_3404_1997", 0.87);
		}

		[Fact]
		public void ColdFormedEurocode3CodeSendsItsPreferences()
		{
			var code = Add<fensaNoDesignColdFormedEurocode3>();
			Host.Set(code, "DemandCapacity", 0.87);
			Prefs(Run(code), "Eurocode 3-2005", "ColdFormed.Eurocode_3_2005", 0.87);
		}

		[Fact]
		public void ACI318CodeSendsItsPreferencesUnderTheirOwnItems()
		{
			var code = Add<fensaNoDesignConcreteACI318>();
			Host.Set(code, "Utilization Factor Limit", 0.87);
			Host.Set(code, "No Interaction Curves", 12);
			Host.Set(code, "No Interaction Points", 7);
			Host.Set(code, "Consider Min Ecc", false);
			Host.Set(code, "DesignForBCCapacityRatio", true);
			var prefs = Prefs(Run(code), "ACI 318-14", "Concrete.ACI318_14", 0.87);
			// The first four preferences are expected to be 12 curves, 7 points, minimum
			// eccentricity off written as 0, and the BC capacity ratio on written as 1.
			Assert.Equal(new[] { 12.0, 7, 0, 1 }, Numbers(prefs.Take(4)));
			// The default version is built but reported as not taken by the program.
			Assert.NotEmpty(code.RuntimeMessages(GH_RuntimeMessageLevel.Error));
		}

		[Fact]
		public void ObsoleteACI318CodeSendsItsInteractionCurvesAndPoints()
		{
			var code = Add<fensaNoDesignConcreteACI318_OBSOLETE>();
			Host.Set(code, "No Interaction Curves", 12);
			Host.Set(code, "No Interaction Points", 7);
			Assert.Equal(new[] { 12.0, 7 }, Numbers(Prefs(Run(code), "ACI 318-14", "Concrete.ACI318_14").Take(2)));
		}

		[Fact]
		public void ACI350CodeSendsItsPreferences()
		{
			var code = Add<fensaNoDesignConcreteACI350>();
			Host.Set(code, "Cot(theta)", 1.5);
			Prefs(Run(code), "ACI 350-06", "Concrete.ACI350_06", 1.5);
		}

		[Fact]
		public void Eurocode2CodeSendsItsPreferencesUnderTheirOwnItems()
		{
			var code = Add<fensaNoDesignConcreteEurocode2>();
			Host.Set(code, "GammaC", 1.4);
			Host.Set(code, "No Interaction Curves", 12);
			Host.Set(code, "No Interaction Points", 7);
			Host.Set(code, "Consider Min Ecc", false);
			Host.Set(code, "Theta", 0.004);
			var prefs = Prefs(Run(code), "Eurocode 2-2004", "Concrete.Eurocode_2_2004", 1.4);
			// Items 4 to 7 hold 12, 7, 0 for the minimum eccentricity that is off, and the Theta
			// value 0.004.
			Assert.Equal(new[] { 12.0, 7, 0, 0.004 }, Numbers(prefs.Skip(3).Take(4)));
			// AlphaCT (item 11) left at its default: Eurocode 2's recommended 1.
			Assert.Equal(1.0, Numbers(prefs.Skip(10).Take(1)).Single());
		}

		[Fact]
		public void AISC360OverwriteReachesEachFrame() =>
			Overwrite(Overwritten<fensaNoDesignSteelAISC360OverWrite>(Add<fensaNoDesignSteelAISC360>(), "Steel Design OW", (int)SAPDesignSteelAISC360.DesignOverWrite.OverWriteNature.ResistancePhiBending, 0.8), "Steel.AISC360_16", 3, 0.8);

		[Fact]
		public void AS4100OverwriteReachesEachFrame() =>
			Overwrite(Overwritten<fensaNoDesignSteelAS4100OverWrite>(Add<fensaNoDesignSteelAS4100>(), "Steel Design OW", (int)SAPDesignSteelAS4100.DesignOverWrite.OverWriteNature.RUCP, 0.8), "Steel.AS_4100_1998", 3, 0.8);

		[Fact]
		public void CSAOverwriteReachesEachFrame() =>
			Overwrite(Overwritten<fensaNoDesignSteelCSAOverWrite>(Add<fensaNoDesignSteelCSA>(), "Steel Design OW", (int)SAPDesignSteelCSA.DesignOverWrite.OverWriteNature.RUCP, 0.8), "Steel.CSA_S16_09", 3, 0.8);

		[Fact]
		public void Eurocode3OverwriteReachesEachFrame() =>
			Overwrite(Overwritten<fensaNoDesignSteelEurocode3OverWrite>(Add<fensaNoDesignSteelEurocode3>(), "Steel Design OW", (int)SAPDesignSteelEurocode.DesignOverWrite.OverWriteNature.ResistanceGammaM0, 1.05), "Steel.Eurocode_3_2005", 3, 1.05);

		[Fact]
		public void NZ3403OverwriteReachesEachFrame() =>
			Overwrite(Overwritten<fensaNoDesignSteelNZ3403OverWrite>(Add<fensaNoDesignSteelNZ3404>(), "Steel Design OW", (int)SAPDesignSteelNZ3404.DesignOverWrite.OverWriteNature.RUCP, 0.8), "Steel.NZS_3404_1997", 3, 0.8);

		[Fact]
		public void ColdFormedEurocode3OverwriteReachesEachFrame() =>
			Overwrite(Overwritten<fensaNoDesignColdFormedEurocode3OverWrite>(Add<fensaNoDesignColdFormedEurocode3>(), "ColdFormed Design OW", (int)SAPDesignColdFormedEurocode.DesignOverWrite.OverWriteNature.Omega, 0.8), "ColdFormed.Eurocode_3_2005", 3, 0.8);

		[Fact]
		public void ACI318OverwriteReachesEachFrame() =>
			Overwrite(Overwritten<fensaNoDesignConcreteACI318OverWrite>(Add<fensaNoDesignConcreteACI318>(), "Steel Design OW", (int)SAPDesignConcreteACI318.DesignOverWrite.OverWriteNature.LiveLoadReductionFactor, 0.8), "Concrete.ACI318_14", 3, 0.8);

		[Fact]
		public void ACI350OverwriteReachesEachFrame() =>
			Overwrite(Overwritten<fensaNoDesignConcreteACI350OverWrite>(Add<fensaNoDesignConcreteACI350>(), "Steel Design OW", (int)SAPDesignConcreteACI350.DesignOverWrite.OverWriteNature.UnbracedLengthRatioMajor, 0.8), "Concrete.ACI350_06", 3, 0.8);

		[Fact]
		public void Eurocode2OverwriteReachesEachFrame() =>
			Overwrite(Overwritten<fensaNoDesignConcreteEurocode2OverWrite>(Add<fensaNoDesignConcreteEurocode2>(), "Design OW", (int)SAPDesignConcreteEurocode.DesignOverWrite.OverWriteNature.FramingType, 2), "Concrete.Eurocode_2_2004", 3, 2);

		[Fact]
		public void AnOverwriteOfAnUnrecognisedElementIsAnError()
		{
			var ow = Add<fensaNoDesignSteelAISC360OverWrite>();
			// A number fed to the Element input is not a frame, so the component must raise an
			// error and output nothing.
			Host.Set(ow, "Element", 5.0);
			doc.NewSolution(false);

			Assert.Contains("Unrecognized Element", ow.RuntimeMessages(GH_RuntimeMessageLevel.Error));
			Assert.Empty(Host.Output(ow, "Steel Design OW"));
		}

		/// <summary>
		/// The material is built directly with a name and fixed values; only its name is checked
		/// downstream.
		/// </summary>
		static GH_StructMaterial Rebar(string name) => new GH_StructMaterial(new SapMaterial(1, name, 2e11, 0.3, 8e10, 7850, 1.2e-5, 0));

		[Fact]
		public void ConcreteBeamAttsTakeRebarNamesAndModelUnits()
		{
			var atts = Add<ggConcreteBeamDesignAtts>();
			Host.Set(atts, "Rebar Material Longitudinal", Rebar("A615"));
			Host.Set(atts, "Rebar Material Confinement", Rebar("A706"));
			Host.Set(atts, "D Top", 50.0);
			Host.Set(atts, "Top Left Area", 500.0);
			doc.NewSolution(false);

			var a = (SAPDesignConcreteBeamAtts)Host.Output(atts, "Design Atts").Cast<GH_FramePropConcreteDesignAtts>().Single().Value;
			Assert.Equal(("A615", "A706"), (a.mLongitudinalRebarMaterial, a.mConfinementRebarMaterial));
			// Millimetres in the document, metres in the model.
			Assert.Equal(0.05, a.mCoverTop, 9);
			// An area scales by the square of the length factor, so 500 mm² becomes 500 × 10⁻⁶ =
			// 0.0005 m².
			Assert.Equal(0.0005, a.mSteelTopLeft, 12);
		}

		[Fact]
		public void ConcreteColumnAttsTakeRebarNamesBarsAndModelUnits()
		{
			var atts = Add<ggConcreteColumnDesignAtts>();
			Host.Set(atts, "Rebar Material Longitudinal", Rebar("A615"));
			Host.Set(atts, "Rebar Material Confinement", Rebar("A706"));
			Host.Set(atts, "Confine Type", 1);
			Host.Set(atts, "Cover", 40.0);
			Host.Set(atts, "No R3 Bars", 4);
			Host.Set(atts, "Rebar Size", "#8");
			Host.Set(atts, "Tie Size", "#4");
			doc.NewSolution(false);

			var a = (SAPDesignConcreteColumnAtts)Host.Output(atts, "Design Atts").Cast<GH_FramePropConcreteDesignAtts>().Single().Value;
			// Confine Type 1 is expected to come out as Spiral, and the counts and bar size to
			// pass through unchanged.
			Assert.Equal(("A615", "A706", SAPDesignConcreteColumnAtts.ConfineType.Spiral, 4, "#8"), (a.mLongitudinalRebarMaterial, a.mConfinementRebarMaterial, a.mConfinementType, a.mNumberR3Bars, a.mRebarSize));
			// 40 mm becomes 0.04 m.
			Assert.Equal(0.04, a.mCover, 9);
		}

		[Fact]
		public void ConcreteAttsRejectAnInputThatIsNotAMaterial()
		{
			var atts = Add<ggConcreteBeamDesignAtts>();
			// A plain string in a material input must give the "Invalid Material!" error and no
			// attributes.
			Host.Set(atts, "Rebar Material Longitudinal", "A615");
			Host.Set(atts, "Rebar Material Confinement", Rebar("A706"));
			doc.NewSolution(false);

			Assert.Contains("Invalid Material!", atts.RuntimeMessages(GH_RuntimeMessageLevel.Error));
			Assert.Empty(Host.Output(atts, "Design Atts"));
		}
	}
}
