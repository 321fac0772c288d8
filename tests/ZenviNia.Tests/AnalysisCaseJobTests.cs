/*
 * Tests the components that build analysis load cases. A test creates a document, adds components
 * through Add<T> with name/value input pairs, wires outputs into inputs with Host.Wire, and then
 * either bakes with Bake or only solves with doc.NewSolution(false). Results are checked in two
 * places: the component's output value, which Kept also matches against the active model's load
 * case table, and the baked model, read back through the LoadCases getters. Tests of invalid
 * wiring expect an empty output and at least one error message instead.
 */
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using SAP2000v1;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLists;
using static ZenviNia.Tests.Host;
using static ZenviNia.Tests.LoadPatternJobTests;

namespace ZenviNia.Tests
{
	/// <summary>Analysis (load) cases, applied loads and case options.</summary>
	public class AnalysisCaseJobTests
	{
		/// <summary>
		/// Adds a component and sets its inputs from alternating name/value arguments. An object[]
		/// value is spread into a list, and any other value becomes a one-item list, so
		/// Add&lt;X&gt;(doc, "Name", new object[] { "A", "B" }) sets two names. An odd count of
		/// arguments makes inputs[i + 1] run past the end and throw.
		/// </summary>
		internal static GH_Component Add<T>(GH_Document doc, params object[] inputs) where T : GH_Component, new()
		{
			var c = Host.Add<T>(doc);
			// The step of 2 pairs each input name at i with its value at i + 1.
			for (int i = 0; i < inputs.Length; i += 2)
				Host.Set(c, (string)inputs[i], inputs[i + 1] is object[] a ? a : new[] { inputs[i + 1] });
			return c;
		}

		/// <summary>
		/// Passes the case through unchanged after asserting that the active model holds this same
		/// instance, not an equal copy, under the case's ID.
		/// </summary>
		static T Kept<T>(T lc) where T : SAPLoadCase
		{
			Assert.Same(lc, pelnoVan.ActiveModel.AnalysisData.loadCases[lc.ID]);
			return lc;
		}

		/// <summary>
		/// Reads back the type the model stores for a named case. GetTypeOAPI returns 0 on success,
		/// so a case that was never created fails here; the subtype is read but ignored.
		/// </summary>
		static eLoadCaseType TypeOf(cSapModel sap, string name)
		{
			eLoadCaseType t = 0; int sub = 0;
			Assert.Equal(0, sap.LoadCases.GetTypeOAPI(name, ref t, ref sub));
			return t;
		}

		static GH_Component Static(GH_Document doc, string name, GH_Component pattern)
		{
			var c = Add<fensaNoLoadCaseStatic>(doc, "Name", name);
			Host.Wire(c, "Struct Load Patterns", pattern, "LoadPattern");
			return c;
		}

		/// <summary>
		/// Every modal case built by this helper asks for at most 6 modes; tests that need other
		/// mode counts build the component themselves.
		/// </summary>
		static GH_Component Eigen(GH_Document doc, string name) => Add<fensaNoAnalysisModalEigen>(doc, "Name", name, "Max Modes", 6);

		/// <summary>
		/// A group that has only a name and ID 1, with its three member lists empty; stage
		/// operations use only the name.
		/// </summary>
		static GH_List Group(string name) => new GH_List(new StructList(1, name, new List<int>(), new List<int>(), new List<int>()));

		[Fact]
		public void StaticCaseBakesItsPatternsWithTheirFactors()
		{
			var doc = Host.NewDocument();
			var g = Pattern(doc, "G");
			var q = Pattern(doc, "Q");
			// The helper wires pattern G, and the next line wires Q as a second pattern on the
			// same input, so the baked case gets both in wiring order.
			var c = Static(doc, "GQ", g);
			Host.Wire(c, "Struct Load Patterns", q, "LoadPattern");
			// Only one factor is given for two patterns, so it goes to the first pattern, G.
			Host.Set(c, "Load Factors", 1.2);
			var sap = Bake(doc);

			Kept(Value<SAPLoadCaseStatic>(c, "Static Load Case"));
			int n = 0; string[] types = null, names = null; double[] sf = null;
			// GetLoads returns 0 on success, and it fills the pattern names and their scale
			// factors as parallel arrays.
			Assert.Equal(0, sap.LoadCases.StaticLinear.GetLoads("GQ", ref n, ref types, ref names, ref sf));
			Assert.Equal(new[] { "G", "Q" }, names);
			// A pattern without a factor of its own takes 1.
			Assert.Equal(new[] { 1.2, 1 }, sf);
		}

		[Fact]
		public void MultiStepStaticCaseTakesItsAppliedLoads()
		{
			var doc = Host.NewDocument();
			var g = Pattern(doc, "G");
			// The first applied load is fully specified: factor 2.0 on steps 1 to 5.
			var steps = Add<fensaNoMultiStepStaticLoadApplied>(doc, "Load Factor", 2.0, "First Step", 1, "Last Step", 5);
			Host.Wire(steps, "Struct Load Pattern", g, "LoadPattern");
			// The second applied load sets only its last step, so its factor and first step fall
			// back to their defaults.
			var lastOnly = Add<fensaNoMultiStepStaticLoadApplied>(doc, "Last Step", 5);
			Host.Wire(lastOnly, "Struct Load Pattern", g, "LoadPattern");
			var c = Add<fensaNoLoadCaseMultiStepStatic>(doc, "Name", "MS");
			Host.Wire(c, "Applied Loads", steps, "AppliedLoad");
			Host.Wire(c, "Applied Loads", lastOnly, "AppliedLoad");
			var sap = Bake(doc);

			var loads = Kept(Value<SAPLoadCaseMultiStepStatic>(c, "MultiStepStaticLoadCase")).Loads;
			// 2.0 comes from the first load; the second had no factor given and gets 1.
			Assert.Equal(new[] { 2.0, 1 }, loads.Select(l => l.mFactor));
			Assert.Equal((1, 5), (loads[0].mFirstStep, loads[0].mLastStep));
			// A last step without a first step means all steps.
			Assert.Equal((-1, -1), (loads[1].mFirstStep, loads[1].mLastStep));
			Assert.Equal(eLoadCaseType.LinearStaticMultiStep, TypeOf(sap, "MS"));
		}

		[Fact]
		public void HyperStaticCaseRestsOnALinearStaticCaseOnly()
		{
			var doc = Host.NewDocument();
			var g = Pattern(doc, "G");
			var hyper = Add<fensaNoLoadCaseHyperStatic>(doc, "Name", "HY");
			// The base case is a linear static case built on pattern G, which is the valid input.
			Host.Wire(hyper, "Base Case", Static(doc, "BASE", g), "Static Load Case");
			var wrong = Add<fensaNoLoadCaseHyperStatic>(doc, "Name", "HY2");
			// A modal case is wired into the base case input to check that the component rejects
			// it.
			Host.Wire(wrong, "Base Case", Eigen(doc, "MOD"), "Modal Load Case");
			var sap = Bake(doc);

			Assert.Equal("BASE", Kept(Value<SAPLoadCaseHyperStatic>(hyper, "Load Case")).BaseCase);
			Assert.Equal(eLoadCaseType.HyperStatic, TypeOf(sap, "HY"));
			// The rejected case gives no output, and the component reports an error rather than
			// baking a case without a base.
			Assert.Empty(Host.Output(wrong, "Load Case"));
			Assert.NotEmpty(wrong.RuntimeMessages(GH_RuntimeMessageLevel.Error));
		}

		[Fact]
		public void NonLinearCaseBakesItsControlOptions()
		{
			var doc = Host.NewDocument();
			var g = Pattern(doc, "G");
			// The node is placed at (0, 0, 3000) so the test can later compare the monitored point
			// name with the name of this node.
			var node = Add<ggCreateOrFindPoint>(doc, "Location", new Point3d(0, 0, 3000));
			var control = Host.Add<ssiFullLoadApplicationControl>(doc);
			Host.Wire(control, "Node", node, "Point");
			var sol = Add<fensaNoNonLinearSolOptions>(doc, "Maximum Total Steps per Stage", 300);
			var target = Add<fensaNoTargetForceOptions>(doc, "Maximum Iterations per Stage", 7);
			var saved = Add<fensaNoResultsSavedOptions>(doc, "Save Multiple Steps", true, "Max Saved States", 40);
			var ms = Add<ggMassSource>(doc, "Name", "MSNL");
			// The hinge unloading option is passed as the integer value of the enum, the same way
			// the other option inputs are passed.
			var c = Add<fensaNoAnalysisNonLinear>(doc, "Name", "NL", "HingeUnloading", (int)SAPHingeUnloading.OriginalStiffness);
			Host.Wire(c, "Struct Load Patterns", g, "LoadPattern");
			Host.Wire(c, "Load Application Control", control, "Full Load Application Control");
			Host.Wire(c, "Solution Contol", sol, "SolutionControl");
			Host.Wire(c, "Target Force Iteration", target, "Target Force Options");
			Host.Wire(c, "Mass Source", ms, "MassSource");
			Host.Wire(c, "Results Saved Options", saved, "Results Saved Opts");
			var sap = Bake(doc);

			var lc = Kept(Value<SAPLoadCaseNonLinear>(c, "Non Linear Static Load Case"));
			// These two checks read the case object itself: the saved-results options and the mass
			// source, which is matched by its name, MSNL.
			Assert.Equal(40, lc.mResultsSaved.mMaxSavedStates);
			Assert.Equal("MSNL", lc.MassSource.Name);
			var nl = sap.LoadCases.StaticNonlinear;
			// Scratch variables for the getters. d and the i variables are reused for values the
			// test never checks.
			int lcType = 0, dispType = 0, monitor = 0, dof = 0, steps = 0, i1 = 0, i2 = 0, i3 = 0, i4 = 0, iter = 0; double d = 0, tol = 0, acc = 0; string point = null, gd = null; bool b = false;
			nl.GetLoadApplication("NL", ref lcType, ref dispType, ref d, ref monitor, ref dof, ref point, ref gd);
			// With the full-load control wired, the load application type reads back as 1, and the
			// monitored point is the baked name of the node created above.
			Assert.Equal((1, Value<ZenviNia.Structure.StructNode>(node, "Point").Name), (lcType, point));
			// Only the maximum total steps, set to 300, is checked. The same d is passed for
			// several ref outputs because their values are discarded.
			nl.GetSolControlParameters("NL", ref steps, ref i1, ref i2, ref i3, ref tol, ref b, ref d, ref i4, ref d, ref d);
			Assert.Equal(300, steps);
			nl.GetTargetForceParameters("NL", ref tol, ref iter, ref acc, ref b);
			Assert.Equal(7, iter);
			int n = 0; string[] types = null, names = null; double[] sf = null;
			nl.GetLoads("NL", ref n, ref types, ref names, ref sf);
			Assert.Equal(new[] { "G" }, names);
		}

		[Fact]
		public void NonLinearCaseMayStartFromTheCaseItMadeBefore()
		{
			var doc = Host.NewDocument();
			var g = Pattern(doc, "G");
			// Two names build two cases from one component; with Previous as Initial on, each case
			// after the first starts from the case made just before it.
			var c = Add<fensaNoAnalysisNonLinear>(doc, "Name", new object[] { "A", "B" }, "Previous as Initial", true);
			Host.Wire(c, "Struct Load Patterns", g, "LoadPattern");
			// The document is solved but not baked, so the cases are read only from the component
			// output.
			doc.NewSolution(false);

			// The output goes through the GH_AnalysisCaseNL wrapper; the order of the cases
			// follows the order of the names, A then B.
			var cases = Host.Output(c, "Non Linear Static Load Case").Select(x => ((GH_AnalysisCaseNL)x).Value as SAPLoadCaseNonLinear).ToArray();
			Assert.Null(cases[0].InitialCase);
			// The second case must hold the first case's instance, not a copy of it, as its
			// initial case.
			Assert.Same(cases[0], cases[1].InitialCase);
			// A wrapper built empty, whose value is a plain aggregate, duplicates too.
			Assert.IsType<GH_AnalysisCaseNL>(new GH_AnalysisCaseNL().Duplicate());
		}

		[Fact]
		public void DisplacementControlIsBakedOnItsNode()
		{
			var doc = Host.NewDocument();
			var g = Pattern(doc, "G");
			var node = Add<ggCreateOrFindPoint>(doc, "Location", new Point3d(0, 0, 3000));
			// Conjugate displacement is off, and the monitored magnitude, 0.05, is the value the
			// test expects to read back as d.
			var control = Add<ssiDisplacementLoadApplicationControl>(doc, "Conjugate Displacement", false, "Monitored Displacment Magnitude", 0.05);
			Host.Wire(control, "Node", node, "Point");
			var c = Add<fensaNoAnalysisNonLinear>(doc, "Name", "NLD");
			Host.Wire(c, "Struct Load Patterns", g, "LoadPattern");
			Host.Wire(c, "Load Application Control", control, "Displacment Load Application Control");
			var sap = Bake(doc);

			int lcType = 0, dispType = 0, monitor = 0, dof = 0; double d = 0; string point = null, gd = null;
			sap.LoadCases.StaticNonlinear.GetLoadApplication("NLD", ref lcType, ref dispType, ref d, ref monitor, ref dof, ref point, ref gd);
			// With a displacement control, the load application type reads 2 instead of the 1 seen
			// with the full-load control, and d carries the monitored magnitude.
			Assert.Equal((2, 2, 0.05), (lcType, dispType, d));
			Assert.Equal(Value<ZenviNia.Structure.StructNode>(node, "Point").Name, point);
		}

		[Fact]
		public void StagedCaseIsBuiltFromStagesOfOperations()
		{
			var doc = Host.NewDocument();
			var g = Pattern(doc, "G");
			// The add operation also takes a load pattern, which is why it yields two operations
			// in the stage.
			var add = Add<ggCreateStageOpAdd>(doc, "Group", Group("ALLNEW"), "Age", 7.0);
			Host.Wire(add, "Load Patterns", g, "LoadPattern");
			var remove = Add<ggCreateStageOpRemove>(doc, "Group", Group("OLD"));
			var load = Add<ggCreateStageOpLoad>(doc, "Group", Group("SLAB"), "Scale Factors", 0.5);
			Host.Wire(load, "Load Patterns", g, "LoadPattern");
			// The frame property is wrapped in GH_StructPropSec with ID 1, and the age of 28.0
			// goes with the property change.
			var prop = Add<ggCreateStageOpChangeFrameProp>(doc, "Group", Group("COLS"), "Frame Prop", new GH_StructPropSec(new StructPropSec(1, "C300")), "Age", 28.0);
			var stage = Add<ggCreateStage>(doc, "Name", "S1", "Duration", 14.0);
			foreach (var op in new[] { add, remove, load, prop })
				Host.Wire(stage, "Operations", op, "Stage Operations");
			var c = Add<fensaNoAnalysisNonLinearStaged>(doc, "Name", "STG");
			Host.Wire(c, "Stages", stage, "Stage");
			var sap = Bake(doc);

			var s = Kept(Value<SAPLoadCaseStagedConstruction>(c, "Non Linear Static Load Case")).Stages.Single();
			Assert.Equal(14.0, s.duration);
			// Four operations expand into five entries. The add operation becomes ADD followed by
			// LOAD_ADD, and each of the other three gives one entry.
			Assert.Equal(new[] { SAPStageOperationType.ADD, SAPStageOperationType.LOAD_ADD, SAPStageOperationType.RemoveObjects, SAPStageOperationType.LoadUniform, SAPStageOperationType.ChangeFramePropertyWithAge }.Select(t => (int)t),
				s.operations.Select(o => (int)o.mOperationType));
			// Both entries from the add operation carry the group name ALLNEW.
			Assert.Equal(new[] { "ALLNEW", "ALLNEW", "OLD", "SLAB", "COLS" }, s.operations.Select(o => o.objectName));
			// Index 3 is the uniform load entry from the load operation, so it holds that
			// operation's factor of 0.5.
			Assert.Equal(0.5, s.operations[3].scaleFactor);
			// A staged case is stored in the model as a nonlinear static case.
			Assert.Equal(eLoadCaseType.NonlinearStatic, TypeOf(sap, "STG"));
		}

		[Fact]
		public void BucklingCaseBakesItsModesAndLoads()
		{
			var doc = Host.NewDocument();
			var g = Pattern(doc, "G");
			// Three modes and a single load factor of 2.0 for the one wired pattern.
			var c = Add<ggAnalysisBuckling>(doc, "Name", "BK", "Num Modes", 3, "Load Factors", 2.0);
			Host.Wire(c, "Struct Load Patterns", g, "LoadPattern");
			// The initial case, PRE, is a static case built on the same pattern G.
			Host.Wire(c, "Initial Load Case", Static(doc, "PRE", g), "Static Load Case");
			var sap = Bake(doc);

			Kept(Value<SAPLoadCaseBuckling>(c, "Buckling Load Case"));
			int modes = 0, n = 0; double tol = 0; string init = null; string[] types = null, names = null; double[] sf = null;
			sap.LoadCases.Buckling.GetParameters("BK", ref modes, ref tol);
			sap.LoadCases.Buckling.GetInitialCase("BK", ref init);
			sap.LoadCases.Buckling.GetLoads("BK", ref n, ref types, ref names, ref sf);
			Assert.Equal((3, "PRE"), (modes, init));
			Assert.Equal(new[] { 2.0 }, sf);
		}

		[Fact]
		public void ModalEigenCaseBakesItsModesAndAppliedLoads()
		{
			var doc = Host.NewDocument();
			var g = Pattern(doc, "G");
			// An acceleration load in direction U2 with a target dynamic participation of 95.
			var accel = Add<ggAppliedLoadModalAcceleration>(doc, "Load Name Dir", (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U2, "Target Dyn Par", 95.0);
			// A pattern load with static correction off and no target of its own.
			var byPattern = Add<ggAppliedLoadModal>(doc, "Static Correction", false);
			Host.Wire(byPattern, "Load Pattern", g, "LoadPattern");
			// The mode range is 2 to 20, and the test reads both values back.
			var c = Add<fensaNoAnalysisModalEigen>(doc, "Name", "EIG", "Max Modes", 20, "Min Modes", 2);
			Host.Wire(c, "Loads Applied", accel, "Modal Applied Load");
			Host.Wire(c, "Loads Applied", byPattern, "Modal Applied Load");
			var sap = Bake(doc);

			Kept(Value<SAPLoadCaseModalEigen>(c, "Modal Load Case"));
			var e = sap.LoadCases.ModalEigen;
			int max = 0, min = 0, n = 0; string[] types = null, names = null; double[] target = null; bool[] corr = null;
			e.GetNumberModes("EIG", ref max, ref min);
			Assert.Equal((20, 2), (max, min));
			e.GetLoads("EIG", ref n, ref types, ref names, ref target, ref corr);
			// The loads come back in wiring order: the acceleration first, then the pattern load.
			Assert.Equal(new[] { "Accel", "Load" }, types);
			Assert.Equal("G", names[1]);
			// The acceleration load keeps its 95; the pattern load was given no target and reads
			// back 99.
			Assert.Equal(new[] { 95.0, 99 }, target);
			// An acceleration load has no static correction; a pattern load has it as set.
			Assert.Equal(new[] { false, false }, corr);
		}

		[Fact]
		public void ModalRitzCaseBakesItsCycles()
		{
			var doc = Host.NewDocument();
			// Only the maximum number of cycles is set on this acceleration load; the test checks
			// that it reaches the model as 4.
			var accel = Add<ggAppliedLoadModalAcceleration>(doc, "Max Cycles", 4);
			var c = Add<fensaNoAnalysisModalRitz>(doc, "Name", "RITZ", "Max Modes", 9);
			Host.Wire(c, "Loads Applied", accel, "Modal Applied Load");
			var sap = Bake(doc);

			Kept(Value<SAPLoadCaseModalRitz>(c, "Modal Load Case"));
			int max = 0, min = 0, n = 0; string[] types = null, names = null; int[] cyc = null; double[] target = null;
			sap.LoadCases.ModalRitz.GetNumberModes("RITZ", ref max, ref min);
			sap.LoadCases.ModalRitz.GetLoads("RITZ", ref n, ref types, ref names, ref cyc, ref target);
			Assert.Equal(9, max);
			Assert.Equal(new[] { 4 }, cyc);
		}

		[Fact]
		public void ResponseSpectrumCaseBakesItsSpectrumLoadsInModelUnits()
		{
			var doc = Host.NewDocument();
			// A user spectrum with two points: period 0.0 gives 1.0 and period 1.0 gives 0.5.
			var fn = Add<ggResponseSpectraUserDefined>(doc, "Name", "RSF", "Periods", new object[] { 0.0, 1.0 }, "Values", new object[] { 1.0, 0.5 });
			// A spectrum load in U1 with a scale of 9810 given in document units.
			var load = Add<ggAppliedLoadResponseSpectrum>(doc, "Load Name Dir", (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U1, "Scale Factor", 9810.0);
			Host.Wire(load, "Function", fn, "Response Spectra");
			var opts = Add<fensaNoResponseSpectrumOptions>(doc, "Modal Combination Type", (int)SAPResponseSpectrumModalCombOptions.ModalCombType.SRSS);
			var c = Add<fensaNoAnalysisResponseSpectrum>(doc, "Name", "RSX", "Ecc", 0.05);
			Host.Wire(c, "Modal Load Case", Eigen(doc, "MODRS"), "Modal Load Case");
			Host.Wire(c, "Applied Spectrum Loads", load, "Spectrum Applied Load");
			Host.Wire(c, "Options", opts, "Analysis Options");
			var sap = Bake(doc);

			Kept(Value<SAPLoadCaseResponseSpectrum>(c, "Load Case"));
			var rs = sap.LoadCases.ResponseSpectrum;
			string modal = null; int n = 0, comb = 0; double ecc = 0, f = 0; string[] names = null, funcs = null, csys = null; double[] sf = null, ang = null;
			rs.GetModalCase("RSX", ref modal);
			rs.GetEccentricity("RSX", ref ecc);
			// Only the combination type is checked. f takes the three numeric outputs, which are
			// discarded.
			rs.GetModalComb("RSX", ref comb, ref f, ref f, ref f);
			// SRSS, set as the combination type, reads back as 2.
			Assert.Equal(("MODRS", 0.05, 2), (modal, ecc, comb));
			rs.GetLoads("RSX", ref n, ref names, ref funcs, ref sf, ref csys, ref ang);
			Assert.Equal(new[] { "U1" }, names);
			Assert.Equal(new[] { "RSF" }, funcs);
			// mm/s² in the document, m/s² in the model.
			Assert.Equal(9.81, sf.Single(), 9);
		}

		[Fact]
		public void ResponseSpectrumCaseNeedsAModalCase()
		{
			var doc = Host.NewDocument();
			var fn = Add<ggResponseSpectraUserDefined>(doc, "Name", "RSF", "Periods", new object[] { 0.0, 1.0 }, "Values", new object[] { 1.0, 0.5 });
			var load = Host.Add<ggAppliedLoadResponseSpectrum>(doc);
			Host.Wire(load, "Function", fn, "Response Spectra");
			var c = Add<fensaNoAnalysisResponseSpectrum>(doc, "Name", "RSX");
			// A static case is wired into the modal case input, so the component must refuse it.
			Host.Wire(c, "Modal Load Case", Static(doc, "ST", Pattern(doc, "G")), "Static Load Case");
			Host.Wire(c, "Applied Spectrum Loads", load, "Spectrum Applied Load");
			doc.NewSolution(false);

			// Without a modal case the component outputs nothing and reports an error.
			Assert.Empty(Host.Output(c, "Load Case"));
			Assert.NotEmpty(c.RuntimeMessages(GH_RuntimeMessageLevel.Error));
		}

		[Fact]
		public void ModalTimeHistoryCaseHoldsItsLoadsAndDamping()
		{
			var doc = Host.NewDocument();
			var g = Pattern(doc, "G");
			// A time-history load with a scale of 3.0 and an arrival time of 0.5, driven by the
			// user function THF.
			var load = Add<ggAppliedLoadTimeHistory>(doc, "Scale Factor", 3.0, "Arrival Time", 0.5);
			Host.Wire(load, "Function", UserFunction<fensaNoFunctionTimeHistoryUser>(doc, "THF", "Times", 1, 2), "Function");
			Host.Wire(load, "Load Pattern", g, "LoadPattern");
			// Constant damping overrides: mode 1 gets 0.02 and mode 2 gets 0.03.
			var over = Add<ggSAPTHDampingOverrides>(doc, "Mode List", new object[] { 1, 2 }, "Damp List", new object[] { 0.02, 0.03 });
			// Interpolated damping given against frequency or period values of 0.1 and 1.0.
			var interp = Add<ggSAPTHInterpolatedDampData>(doc, "Freq or Period List", new object[] { 0.1, 1.0 }, "Damp List", new object[] { 0.05, 0.04 });
			var c = Add<fensaNoAnalysisModalTimeHistoryLinear>(doc, "Name", "THC", "No Time Steps", 50);
			Host.Wire(c, "Initial Case", Static(doc, "PRE", g), "Static Load Case");
			Host.Wire(c, "Modal Case", Eigen(doc, "MODTH"), "Modal Load Case");
			Host.Wire(c, "Applied Loads", load, "Applied Load");
			Host.Wire(c, "Constant Damp Override", over, "TH Damp Overrides");
			Host.Wire(c, "Interpolated or Proportional Damp", interp, "TH Interpolated Damp");
			var sap = Bake(doc);

			var lc = Kept(Value<SAPLoadCaseModalTimeHistoryLinear>(c, "Load Case"));
			// The modal case, the initial case and the number of steps are stored as given.
			Assert.Equal(("MODTH", "PRE", 50), (lc.ModalCase, lc.InitialCase, lc.NumberSteps));
			var l = lc.AppliedLoads.Single();
			// A pattern load keeps its scale factor as given.
			Assert.Equal(("THF", "G", 3.0, 0.5), (l.mFunction, l.mLoadPattern, l.mScaleFactor, l.mArrivalTime));
			// The overrides and the interpolated data are read from the case object, not from the
			// baked model.
			Assert.Equal(new[] { 1, 2 }, lc.Overrides.Modes);
			Assert.Equal(new[] { 0.1, 1.0 }, lc.Interpolated.Abscissa);
			Assert.Equal(eLoadCaseType.LinearModalHistory, TypeOf(sap, "THC"));
		}

		[Fact]
		public void ModalTimeHistoryCaseTakesProportionalDamping()
		{
			var doc = Host.NewDocument();
			var load = Host.Add<ggAppliedLoadTimeHistory>(doc);
			Host.Wire(load, "Function", UserFunction<fensaNoFunctionTimeHistoryUser>(doc, "THF", "Times", 1, 2), "Function");
			// Proportional damping with coefficients a = 0.1 and b = 0.002, wired into the same
			// input that takes interpolated damping.
			var prop = Add<ggSAPTHProportionalDampData>(doc, "Damp a", 0.1, "Damp b", 0.002);
			var c = Add<fensaNoAnalysisModalTimeHistoryLinear>(doc, "Name", "THP");
			Host.Wire(c, "Initial Case", Static(doc, "PRE", Pattern(doc, "G")), "Static Load Case");
			Host.Wire(c, "Modal Case", Eigen(doc, "MODTH"), "Modal Load Case");
			Host.Wire(c, "Applied Loads", load, "Applied Load");
			Host.Wire(c, "Interpolated or Proportional Damp", prop, "TH Proportional Damp");
			// The document is only solved, yet Kept still passes below, so solving alone is enough
			// for the active model to hold the case.
			doc.NewSolution(false);

			var lc = Kept(Value<SAPLoadCaseModalTimeHistoryLinear>(c, "Load Case"));
			Assert.Equal((0.1, 0.002), (lc.Proportional.A, lc.Proportional.B));
			// With proportional damping wired, the interpolated data stays null.
			Assert.Null(lc.Interpolated);
		}

		[Fact]
		public void PowerSpectralDensityCaseHoldsItsFrequenciesAndDamping()
		{
			var doc = Host.NewDocument();
			// A PSD load in direction U3 with a scale of 2000 in document units.
			var load = Add<ggAppliedLoadPSD>(doc, "Load Name Dir", (int)SAPResponseAnalysisAppliedLoad.DIRECTION.U3, "Scale Factor", 2000.0);
			Host.Wire(load, "Function", UserFunction<fensaNoFunctionPSDUser>(doc, "PSDF", "Frequencies", 1, 2), "Function");
			// Frequencies from 0.5 to 20.0 in 40 increments, with modal frequencies added from the
			// modal case MODP.
			var freq = Add<fensaNoFreqData>(doc, "First Freq", 0.5, "Last Freq", 20.0, "No. Increments", 40, "Add Modal Freq", true);
			Host.Wire(freq, "Modal Case", Eigen(doc, "MODP"), "Modal Load Case");
			// The stiffness coefficients come from the "Mass Stiff List" input. The test later
			// casts the damping to interpolated data to read them.
			var damp = Add<fensaNoInterpolatedDampData>(doc, "Freq List", new object[] { 1.0, 10.0 }, "Mass Damp List", new object[] { 0.0, 0.0 }, "Mass Stiff List", new object[] { 0.04, 0.06 });
			var c = Add<fensaNoAnalysisPSD>(doc, "Name", "PSD");
			Host.Wire(c, "Applied Loads", load, "Applied Load");
			Host.Wire(c, "Frequency Data", freq, "Frequency Data");
			Host.Wire(c, "Damping", damp, "Damping");
			var sap = Bake(doc);

			var lc = Kept(Value<SAPLoadCasePSD>(c, "Load Case"));
			Assert.Equal((0.5, 20.0, 40, "MODP", true), (lc.FrequencyData.FirstFreq, lc.FrequencyData.LastFreq, lc.FrequencyData.NumIncs, lc.FrequencyData.ModalCase, lc.FrequencyData.AddModal));
			Assert.Equal(new[] { 0.04, 0.06 }, ((SAPResponseAnalysisInterpolatedData)lc.Damping).StiffCoeffs);
			// A translational acceleration is converted from mm to m.
			Assert.Equal(2.0, lc.AppliedLoads.Single().mScaleFactor, 9);
			Assert.Equal(eLoadCaseType.PowerSpectralDensity, TypeOf(sap, "PSD"));
		}

		[Fact]
		public void SteadyStateCaseHoldsItsConstantDamping()
		{
			var doc = Host.NewDocument();
			var g = Pattern(doc, "G");
			var load = Add<ggAppliedLoadSteadyState>(doc, "Phase Angle", 30.0);
			Host.Wire(load, "Function", UserFunction<fensaNoFunctionSteadyStateUser>(doc, "SSF", "Frequencies", 1, 2), "Function");
			Host.Wire(load, "Load Pattern", g, "LoadPattern");
			// Mass and stiffness proportional coefficients of 0.01 and 0.02 become constant
			// damping on the case.
			var c = Add<fensaNoAnalysisSteadyState>(doc, "Name", "SST", "Mass Prop Coeff", 0.01, "Stiff Prop Coeff", 0.02);
			Host.Wire(c, "Initial Case", Static(doc, "PRE", g), "Static Load Case");
			Host.Wire(c, "Applied Loads", load, "Applied Load");
			var sap = Bake(doc);

			var lc = Kept(Value<SAPLoadCaseSteadyState>(c, "Load Case"));
			// This cast fails if the damping was built as any type other than constant damping.
			var d = (SAPResponseAnalysisConstantDamping)lc.Damping;
			Assert.Equal((0.01, 0.02), (d.MassCoeff, d.StiffCoeff));
			Assert.Equal(("PRE", 30.0), (lc.InitialCase, lc.AppliedLoads.Single().mPhaseAngle));
			Assert.Equal(eLoadCaseType.SteadyState, TypeOf(sap, "SST"));
		}

		[Fact]
		public void AppliedLoadsRefuseAFunctionOfAnotherKind()
		{
			var doc = Host.NewDocument();
			// A time-history function that is wired below into a PSD load, which needs a function
			// of another kind.
			var th = UserFunction<fensaNoFunctionTimeHistoryUser>(doc, "THF", "Times", 1, 2);
			var psd = Host.Add<ggAppliedLoadPSD>(doc);
			Host.Wire(psd, "Function", th, "Function");
			doc.NewSolution(false);

			// The wrong kind of function yields no applied load and an error message.
			Assert.Empty(Host.Output(psd, "Applied Load"));
			Assert.NotEmpty(psd.RuntimeMessages(GH_RuntimeMessageLevel.Error));
		}

		[Fact]
		public void InterpolatedDampingWithUnequalListsIsReported()
		{
			var doc = Host.NewDocument();
			// The frequency list has two values but the two damping lists have one each, so the
			// lists do not line up.
			var damp = Add<fensaNoInterpolatedDampData>(doc, "Freq List", new object[] { 1.0, 10.0 }, "Mass Damp List", 0.0, "Mass Stiff List", 0.04);
			doc.NewSolution(false);

			Assert.NotEmpty(damp.RuntimeMessages(GH_RuntimeMessageLevel.Error));
		}

		[Fact]
		public void MovingLoadCaseHoldsItsVehiclesAndPaths()
		{
			var doc = Host.NewDocument();
			// A vehicle with no loads and a path with no segments are enough for building the
			// case; both are passed in directly as values.
			var vehicle = new SAPVehicle("HS20", false, new SAPVehicleLoad[0]);
			var path = new SAPMovingLoadPath("LANE1", new List<SAPMovingLoadPathSegment>(), 0, true, 10);
			// Only Max is given, so the minimum number of paths falls back to its default.
			var applied = Add<fensaNoLoadCaseMovingAppliedLoad>(doc, "Vehicle", new GH_Vehicle(vehicle), "LoadedPaths", new GH_MovingLoadPath(path), "Scale Factor", 0.9, "Max", 2);
			var c = Add<fensaNoLoadCaseMoving>(doc, "Name", "MOV", "Scale Factors", new object[] { 1.0, 0.9 });
			Host.Wire(c, "Applied Loads", applied, "AppliedLoad");
			var sap = Bake(doc);

			var lc = Kept(Value<SAPLoadCaseMoving>(c, "MovingLoadCase"));
			var a = lc.AppliedLoads.Single();
			// The case holds the same vehicle instance that was passed in.
			Assert.Same(vehicle, a.Vehicle);
			// The minimum number of paths reads back as 1, next to the maximum of 2 that was
			// given.
			Assert.Equal((0.9, 1, 2), (a.ScaleFactor, a.MinPaths, a.MaxPaths));
			// The multi-path scale factors are kept as the list given, 1.0 then 0.9.
			Assert.Equal(new[] { 1.0, 0.9 }, lc.MultiPathScaleFactors);
			Assert.Equal(eLoadCaseType.MovingLoad, TypeOf(sap, "MOV"));
		}

		[Fact]
		public void FrequencyDataNeedsNoModalCase()
		{
			var doc = Host.NewDocument();
			// No modal case is wired, and the data must still be built.
			var freq = Add<fensaNoFreqData>(doc, "First Freq", 0.5, "Last Freq", 20.0, "No. Increments", 40);
			doc.NewSolution(false);

			var f = Value<SAPResponseAnalysisFrequencyData>(freq, "Frequency Data");
			// With no modal case wired, ModalCase reads back as an empty string while the three
			// given values are kept.
			Assert.Equal((0.5, 20.0, 40, ""), (f.FirstFreq, f.LastFreq, f.NumIncs, f.ModalCase));
		}
	}
}
