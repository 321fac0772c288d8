/*
 * Builds Grasshopper documents of load patterns, load cases, combinations, a mass source and user
 * or code functions, then checks the object each component outputs. After a bake it also checks
 * what the analysis program holds. Kept and the ID lookups on pelnoVan.ActiveModel.AnalysisData
 * show that the output object is the very instance the active model stores. Tests needing no
 * program data only run NewSolution. Elevations entered in millimetres are expected in metres on
 * the kept pattern, and a refused input shows up as an empty output plus a warning.
 */
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using SAP2000v1;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLoads;
using static ZenviNia.Tests.Host;

namespace ZenviNia.Tests
{
	/// <summary>Load patterns, combinations and mass source; functions.</summary>
	public class LoadPatternJobTests
	{
		/// <summary>
		/// Adds a plain load pattern component; type goes to Composition as an int (3 by default)
		/// and selfWeight goes to the self-weight multiplier.
		/// </summary>
		internal static GH_Component Pattern(GH_Document doc, string name, int type = 3, double selfWeight = 0)
		{
			var p = Host.Add<fensaNoLoadPattern>(doc);
			Host.Set(p, "Name", name);
			Host.Set(p, "Composition", type);
			Host.Set(p, "Self Weight Multiplier", selfWeight);
			return p;
		}

		/// <summary>
		/// Looks the pattern up by its ID in the active model, so Assert.Same can show that the
		/// component output is the stored instance.
		/// </summary>
		static SAPLoadPattern Kept(SAPLoadPattern lp) => pelnoVan.ActiveModel.AnalysisData.LoadPatterns[lp.ID];

		[Fact]
		public void LoadPatternIsKeptAndBakedWithItsTypeAndSelfWeight()
		{
			var doc = Host.NewDocument();
			var p = Pattern(doc, "LIVE1", (int)SAPLoadPattern.LOADTYPE.WIND, 0.5);
			var sap = Bake(doc);

			var lp = Value<SAPLoadPattern>(p, "LoadPattern");
			Assert.Same(lp, Kept(lp));
			Assert.Equal(SAPLoadPattern.LOADTYPE.WIND, lp.mLoadType);
			eLoadPatternType t = 0; double sw = 0;
			Assert.Equal(0, sap.LoadPatterns.GetLoadType("LIVE1", ref t));
			// 6 is also the code asserted below for the user wind pattern.
			Assert.Equal(6, (int)t);
			sap.LoadPatterns.GetSelfWTMultiplier("LIVE1", ref sw);
			Assert.Equal(0.5, sw);
		}

		[Fact]
		public void ASolvedAgainPatternReplacesItsEarlierOne()
		{
			var doc = Host.NewDocument();
			var p = Pattern(doc, "P");
			doc.NewSolution(false);
			var first = Value<SAPLoadPattern>(p, "LoadPattern");
			// NewSolution(true) expires every object, so the pattern component is solved a second
			// time.
			doc.NewSolution(true);
			Assert.NotSame(first, Value<SAPLoadPattern>(p, "LoadPattern"));
			// Only one pattern named P may remain after the second solve; null slots in the list
			// are skipped.
			Assert.Single(pelnoVan.ActiveModel.AnalysisData.LoadPatterns.Where(x => x != null && x.Name == "P"));
		}

		[Fact]
		public void MovingLoadPatternHoldsItsVehicleData()
		{
			var doc = Host.NewDocument();
			// An empty lane path and a vehicle with no loads are enough to check that the vehicle
			// data is handed on.
			var path = new SAPMovingLoadPath("LANE1", new System.Collections.Generic.List<SAPMovingLoadPathSegment>(), 0, true, 10);
			var data = new SAPLoadPatternMoving.MovingLoadVehicleData(new SAPVehicle("HS20", false, new SAPVehicleLoad[0]), path, 1, 2, true, 10, 1);
			var p = Host.Add<fensaNoLoadPatternMoving>(doc);
			Host.Set(p, "Name", "MOV");
			Host.Set(p, "Duration", 20.0);
			Host.Set(p, "Discretize Load", 0.5);
			Host.Set(p, "VehicleData", new GH_PatternVehicleLoad(data));
			var sap = Bake(doc);
			int v = 0, n = 0; string[] fields = null, rows = null;
			// GetTableForEditingArray fills fields with the column names and rows with flat row
			// data, so the first row's Name sits at the index of the Name column.
			sap.DatabaseTables.GetTableForEditingArray("Load Pattern Definitions - Moving Load Basic", "", ref v, ref fields, ref n, ref rows);

			var lp = Value<SAPLoadPatternMoving>(p, "MovingLoadPattern");
			Assert.Same(lp, Kept(lp));
			// Single requires exactly one vehicle entry and checks that it is the very object set
			// as input.
			Assert.Same(data, lp.VehicleData.Single());
			// A moving pattern goes to the program through its table.
			Assert.Equal("MOV", rows[System.Array.IndexOf(fields, "Name")]);
		}

		[Fact]
		public void AutoSeismicAS1170TakesItsPeriodAndElevationsInModelUnits()
		{
			var doc = Host.NewDocument();
			var p = Host.Add<ggLoadPatternAutoSeismicAS1170>(doc);
			Host.Set(p, "Name", "EQX");
			Host.Set(p, "Period Flag", (int)SAPLoadPatternAutoSeismicAS1170.PeriodFlag.UserDefined);
			Host.Set(p, "UserT", 0.8);
			Host.Set(p, "UserZ", true);
			Host.Set(p, "TopZ", 9000.0);
			var sap = Bake(doc);

			var lp = Value<SAPLoadPatternAutoSeismicAS1170>(p, "LoadPattern");
			Assert.Same(lp, Kept(lp));
			Assert.Equal(0.8, lp.mUserT);
			// TopZ entered as 9000 mm must come back as 9.0 on the kept pattern.
			Assert.Equal(9.0, lp.mTopZ, 9);
			// A user period flag that comes with a period must not warn, unlike in the next test.
			Assert.Empty(p.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
			eLoadPatternType t = 0;
			sap.LoadPatterns.GetLoadType("EQX", ref t);
			Assert.Equal(5, (int)t);
		}

		[Fact]
		public void AutoSeismicWithAUserPeriodFlagButNoPeriodWarns()
		{
			var doc = Host.NewDocument();
			var a = Host.Add<ggLoadPatternAutoSeismicAS1170>(doc);
			Host.Set(a, "Name", "EQA");
			Host.Set(a, "Period Flag", (int)SAPLoadPatternAutoSeismicAS1170.PeriodFlag.UserDefined);
			var n = Host.Add<ggLoadPatternAutoSeismicNZ1170>(doc);
			Host.Set(n, "Name", "EQN");
			Host.Set(n, "Period Flag", (int)SAPLoadPatternAutoSeismicNZ1170.PeriodFlag.UserDefined);
			// Only the user period flag is set and no period is given, so both patterns must warn
			// on a plain solve without a bake.
			doc.NewSolution(false);

			Assert.NotEmpty(a.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
			Assert.NotEmpty(n.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
		}

		[Fact]
		public void AutoSeismicASCE716KeepsItsFactors()
		{
			var doc = Host.NewDocument();
			var p = Host.Add<ggLoadPatternAutoSeismicASCE716>(doc);
			Host.Set(p, "Name", "EQ716");
			Host.Set(p, "XDir", false);
			Host.Set(p, "R", 8.0);
			Host.Set(p, "Omega", 3.0);
			Host.Set(p, "Cd", 5.5);
			Host.Set(p, "I", 1.25);
			Host.Set(p, "BottomZ", 3000.0);
			doc.NewSolution(false);

			var lp = Value<SAPLoadPatternAutoSeismicASCE716>(p, "LoadPattern");
			Assert.Same(lp, Kept(lp));
			Assert.False(lp.XDir);
			// The four factors are kept as entered.
			Assert.Equal(new[] { 8.0, 3.0, 5.5, 1.25 }, new[] { lp.R, lp.Omega, lp.Cd, lp.I });
			// BottomZ entered as 3000 mm must come back as 3.0.
			Assert.Equal(3.0, lp.BottomZ, 9);
		}

		[Fact]
		public void AutoSeismicNBCC2005KeepsItsSpectralValues()
		{
			var doc = Host.NewDocument();
			var p = Host.Add<ggLoadPatternAutoSeismicNBCC2005>(doc);
			Host.Set(p, "Name", "EQNB");
			Host.Set(p, "PGA", 0.3);
			Host.Set(p, "S02", 0.6);
			Host.Set(p, "S05", 0.4);
			Host.Set(p, "S1", 0.2);
			Host.Set(p, "S2", 0.1);
			Host.Set(p, "TopZ", 12000.0);
			doc.NewSolution(false);

			var lp = Value<SAPLoadPatternAutoSeismicNBCC2005>(p, "LoadPattern");
			Assert.Same(lp, Kept(lp));
			Assert.Equal(new[] { 0.3, 0.6, 0.4, 0.2, 0.1 }, new[] { lp.PGA, lp.S02, lp.S05, lp.S1, lp.S2 });
			// TopZ entered as 12000 mm must come back as 12.0.
			Assert.Equal(12.0, lp.TopZ, 9);
		}

		[Fact]
		public void AutoSeismicNZ1170KeepsItsHazardAndElevation()
		{
			var doc = Host.NewDocument();
			var p = Host.Add<ggLoadPatternAutoSeismicNZ1170>(doc);
			Host.Set(p, "Name", "EQNZ");
			Host.Set(p, "Hazard Factor", 0.4);
			Host.Set(p, "Return Period", 1.3);
			Host.Set(p, "BottomZ", 1500.0);
			doc.NewSolution(false);

			var lp = Value<SAPLoadPatternAutoSeismicNZ1170>(p, "LoadPattern");
			Assert.Same(lp, Kept(lp));
			Assert.Equal(new[] { 0.4, 1.3 }, new[] { lp.mZ, lp.mR });
			// BottomZ entered as 1500 mm must come back as 1.5.
			Assert.Equal(1.5, lp.mBottomZ, 9);
		}

		[Fact]
		public void AutoWindEurocodeKeepsItsExposureAndSpeed()
		{
			var doc = Host.NewDocument();
			var p = Host.Add<ggLoadPatternAutoWindEurocode>(doc);
			Host.Set(p, "Name", "WEU");
			Host.Set(p, "Exposure", false);
			Host.Set(p, "WindSpeed", 45.0);
			Host.Set(p, "TopZ", 6000.0);
			doc.NewSolution(false);

			var lp = Value<SAPLoadPatternAutoWindEurocode>(p, "LoadPattern");
			Assert.Same(lp, Kept(lp));
			// Exposure set to false must select exposure from rigid diaphragms.
			Assert.Equal(SAPLoadPatternAutoWindEurocode.SourceWindExposure.ExposureFromRigidDiaphragms, lp.ExposureFrom);
			Assert.Equal(45.0, lp.WindSpeed);
			Assert.Equal(6.0, lp.TopZ, 9);
		}

		[Fact]
		public void AutoWindNBCCKeepsItsVersionAndPressure()
		{
			var doc = Host.NewDocument();
			var p = Host.Add<ggLoadPatternAutoWindNBCC>(doc);
			Host.Set(p, "Name", "WNB");
			Host.Set(p, "Version", (int)SAPLoadPatternAutoWindNBCC.Version.NBCC2010);
			Host.Set(p, "q", 0.55);
			doc.NewSolution(false);

			var lp = Value<SAPLoadPatternAutoWindNBCC>(p, "LoadPattern");
			Assert.Same(lp, Kept(lp));
			Assert.Equal(SAPLoadPatternAutoWindNBCC.Version.NBCC2010, lp.mVersion);
			// q is kept as entered, with no unit conversion.
			Assert.Equal(0.55, lp.q);
		}

		[Fact]
		public void UserWindLoadsMakeAUserWindPatternOfTheWindTypeThatItsCaseCarries()
		{
			var doc = Host.NewDocument();
			var load = Host.Add<ggLoadAutoWindUserLoad>(doc);
			// The diaphragm constraint is passed in directly; only its name D1 is checked on the
			// kept load.
			Host.Set(load, "Diaphram", new GH_Diaphragm(new SAPConstraintDiaphragm("D1", null, SAPConstraintAxis.AXIS.Z, null, false)));
			Host.Set(load, "Fx", 2.0);
			Host.Set(load, "Mz", 3.0);
			// The position is in millimetres; its Z of 99 is not checked.
			Host.Set(load, "Load Position", new Point3d(4000, 5000, 99));
			Host.Set(load, "Load Units", (int)Units.Force.kN);
			var p = Host.Add<ggLoadPatternAutoWindUser>(doc);
			Host.Set(p, "Name", "WU");
			Host.Wire(p, "Loads", load, "Load");
			var c = Host.Add<fensaNoLoadCaseStatic>(doc);
			Host.Set(c, "Name", "LCW");
			// A static case takes the user wind pattern at factor 1, so the case's load list can
			// confirm that the pattern reached the program by name.
			Host.Wire(c, "Struct Load Patterns", p, "LoadPattern");
			Host.Set(c, "Load Factors", 1.0);
			var sap = Bake(doc);
			int v = 0, n = 0; string[] fields = null, data = null;
			// The rows of the user coefficients table are scanned for their name column.
			sap.DatabaseTables.GetTableForEditingArray("Auto Wind - User Coefficients", "", ref v, ref fields, ref n, ref data);
			// The user wind pattern goes to the program through its table.
			Assert.Equal(new[] { "WU" }, data.Where((x, i) => fields[i % fields.Length] == "name"));
			eLoadPatternType t = 0;
			Assert.Equal(0, sap.LoadPatterns.GetLoadType("WU", ref t));
			// The program's code of a wind pattern.
			Assert.Equal(6, (int)t);
			string[] types = null, names = null; double[] sf = null;
			sap.LoadCases.StaticLinear.GetLoads("LCW", ref n, ref types, ref names, ref sf);
			Assert.Equal(new[] { "WU" }, names);

			var lp = Value<SAPLoadPatternAutoWindUser>(p, "LoadPattern");
			Assert.Same(lp, Kept(lp));
			// Fx of 2 kN becomes 2000. Mz of 3 becomes 3 x 1000 x 0.001 = 3, since the force and
			// length factors cancel. X 4000 and Y 5000 become 4 and 5.
			var l = lp.Loads.Single();
			// kN in, N kept; millimetres in, metres kept.
			Assert.Equal(new[] { 2000.0, 3.0 * 1000 * 0.001, 4.0, 5.0 }, new[] { l.Fx, l.Mz, l.X, l.Y }.Select(v => System.Math.Round(v, 9)));
			Assert.Equal("D1", l.Diaphragm);
		}

		[Fact]
		public void LoadCombinationBakesItsCasesWithTheirFactors()
		{
			var doc = Host.NewDocument();
			var p = Pattern(doc, "G");
			var c1 = Host.Add<fensaNoLoadCaseStatic>(doc);
			Host.Set(c1, "Name", "CG");
			Host.Wire(c1, "Struct Load Patterns", p, "LoadPattern");
			var combo = Host.Add<ggLoadCombination>(doc);
			Host.Set(combo, "Name", "ULS");
			// The case's Static Load Case output feeds the combination at factor 1.35; the
			// Envelope type is passed as an int.
			Host.Wire(combo, "Cases or Combinations", c1, "Static Load Case");
			Host.Set(combo, "Factors", 1.35);
			Host.Set(combo, "Load Combo Type", (int)StructLoadCaseCombination.Type.Envelope);
			var outer = Host.Add<ggLoadCombination>(doc);
			Host.Set(outer, "Name", "ALL");
			Host.Wire(outer, "Cases or Combinations", combo, "CaseCombination");
			var sap = Bake(doc);

			var slcc = Value<StructLoadCaseCombination>(combo, "CaseCombination");
			// The combination object must be the instance stored in mLoadCombos under its ID.
			Assert.Same(slcc, pelnoVan.ActiveModel.AnalysisData.mLoadCombos[slcc.ID]);
			int n = 0, type = 0; eCNameType[] ct = null; string[] names = null; double[] sf = null;
			sap.RespCombo.GetCaseList("ULS", ref n, ref ct, ref names, ref sf);
			Assert.Equal(new[] { "CG" }, names);
			Assert.Equal(new[] { 1.35 }, sf);
			sap.RespCombo.GetTypeOAPI("ULS", ref type);
			// The Envelope combination type must come back as type 1.
			Assert.Equal(1, type);
			sap.RespCombo.GetCaseList("ALL", ref n, ref ct, ref names, ref sf);
			// The outer combination must list ULS as a load combination and not as a case, so
			// combinations nest.
			Assert.Equal(new[] { eCNameType.LoadCombo }, ct);
			Assert.Equal(new[] { "ULS" }, names);
		}

		[Fact]
		public void ACombinationOfSomethingElseIsRefused()
		{
			var doc = Host.NewDocument();
			var p = Pattern(doc, "Q");
			var combo = Host.Add<ggLoadCombination>(doc);
			Host.Set(combo, "Name", "BAD");
			// A load pattern is wired where a case or a combination is expected.
			Host.Wire(combo, "Cases or Combinations", p, "LoadPattern");
			doc.NewSolution(false);

			Assert.Empty(Host.Output(combo, "CaseCombination"));
			Assert.NotEmpty(combo.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
		}

		[Fact]
		public void MassSourceBakesItsPatternsAndFactors()
		{
			var doc = Host.NewDocument();
			var p = Pattern(doc, "SDL");
			var ms = Host.Add<ggMassSource>(doc);
			Host.Set(ms, "Name", "MS2");
			// With element mass off and one pattern at 0.3, the mass source is built from loads
			// only.
			Host.Set(ms, "Elem Mass", false);
			Host.Wire(ms, "Struct Load Patterns", p, "LoadPattern");
			Host.Set(ms, "Load Factors", 0.3);
			var sap = Bake(doc);

			var src = Value<SAPMassSource>(ms, "MassSource");
			Assert.Same(src, pelnoVan.ActiveModel.AnalysisData.MassSources[src.ID]);
			Assert.True(src.FromLoads && !src.FromElements);
			Assert.Equal(0.3, src.Loads.Single().mFactor);
			int n = 0; string[] names = null;
			sap.SourceMass.GetNameList(ref n, ref names);
			Assert.Contains("MS2", names);
		}

		/// <summary>
		/// Reads a function from the program and checks its type code, its abscissae, and that its
		/// values are ten times the abscissae, as UserFunction sets them.
		/// </summary>
		static void Function(cSapModel sap, string name, int type, double[] x)
		{
			int n = 0, t = 0, add = 0; double[] xs = null, v = null;
			Assert.Equal(0, sap.Func.GetValues(name, ref n, ref xs, ref v));
			sap.Func.GetTypeOAPI(name, ref t, ref add);
			Assert.Equal(type, t);
			Assert.Equal(x, xs);
			Assert.Equal(x.Select(a => a * 10), v);
		}

		/// <summary>
		/// Adds a user function component of type T with the abscissae on the named input and
		/// values of ten times each; for example 0, 0.5 and 2 give 0, 5 and 20.
		/// </summary>
		internal static GH_Component UserFunction<T>(GH_Document doc, string name, string xInput, params double[] x) where T : GH_Component, new()
		{
			var f = Host.Add<T>(doc);
			Host.Set(f, "Name", name);
			Host.Set(f, xInput, x.Cast<object>().ToArray());
			Host.Set(f, "Values", x.Select(v => (object)(v * 10)).ToArray());
			return f;
		}

		[Fact]
		public void UserFunctionsAreBakedWithTheirValues()
		{
			var doc = Host.NewDocument();
			// Each function kind takes its abscissae on a differently named input.
			var rs = UserFunction<ggResponseSpectraUserDefined>(doc, "RS", "Periods", 0, 0.5, 2);
			UserFunction<fensaNoFunctionPSDUser>(doc, "PSD", "Frequencies", 1, 2);
			UserFunction<fensaNoFunctionTimeHistoryUser>(doc, "TH", "Times", 0, 1, 2, 3);
			UserFunction<fensaNoFunctionSteadyStateUser>(doc, "SS", "Frequencies", 1, 5);
			var sap = Bake(doc);

			var f = Value<ResponseSpectra>(rs, "Response Spectra");
			Assert.Same(f, pelnoVan.ActiveModel.AnalysisData.ResponseSpectra[f.ID]);
			// Type codes 1, 2, 3 and 4 are expected for the response spectrum, time history, PSD
			// and steady-state functions.
			Function(sap, "RS", 1, new[] { 0, 0.5, 2 });
			Function(sap, "PSD", 3, new[] { 1.0, 2 });
			Function(sap, "TH", 2, new[] { 0, 1.0, 2, 3 });
			Function(sap, "SS", 4, new[] { 1.0, 5 });
		}

		[Fact]
		public void AUserFunctionWithUnequalListsIsRefused()
		{
			var doc = Host.NewDocument();
			var f = UserFunction<fensaNoFunctionTimeHistoryUser>(doc, "TH", "Times", 0, 1);
			// Two times against one value make the lists unequal.
			Host.Set(f, "Values", 1.0);
			doc.NewSolution(false);

			// The refused function gives no output and raises a warning.
			Assert.Empty(Host.Output(f, "Function"));
			Assert.NotEmpty(f.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
		}

		[Fact]
		public void CodeSpectraAreBakedAsProgramSpectra()
		{
			var doc = Host.NewDocument();
			var ec = Host.Add<ggResponseSpectraEuroCode8>(doc);
			Host.Set(ec, "Name", "EC8");
			Host.Set(ec, "Agr", 0.25);
			var nz = Host.Add<ggResponseSpectraNZ1170>(doc);
			Host.Set(nz, "Name", "NZ");
			Host.Set(nz, "Hazard Factor", 0.3);
			var sap = Bake(doc);

			Assert.Equal(0.25, Value<SAPResponseSpectrumEuroCode8>(ec, "Response Spectra").mAg);
			Assert.Equal(0.3, Value<SAPResponseSpectrumNZ1170>(nz, "Response Spectra").mZ);
			int n = 0; string[] names = null;
			// GetNameList is filtered by function type 1, the type of the user spectrum above, and
			// both code spectra must appear in that list.
			sap.Func.GetNameList(ref n, ref names, 1);
			Assert.Contains("EC8", names);
			Assert.Contains("NZ", names);
		}
	}
}
