using System.Linq;
using System.Runtime.Remoting.Messaging;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using static ZenviNia.Tests.AnalysisCaseJobTests;

namespace ZenviNia.Tests
{
	public class ResultAndDesignOptionTests
	{
		/// <summary>Passes calls to the analysis program on; its result getters' number arrays then hold fill(array name), as the stand-in's results are zeros.</summary>
		sealed class Fed : System.Runtime.Remoting.Proxies.RealProxy, System.IDisposable
		{
			readonly object mReal;
			readonly System.Func<string, double> mFill;
			Fed(System.Type type, object real, System.Func<string, double> fill) : base(type) { mReal = real; mFill = fill; }
			/// <summary>
			/// Puts its own proxy in place of the program object; Dispose puts the real one back.
			/// Tests wrap it in using so later tests get the real object.
			/// </summary>
			internal Fed(System.Func<string, double> fill) : this(typeof(SAP2000v1.cOAPI), StructureAnalysisModel.SapObject, fill) { StructureAnalysisModel.SapObject = (SAP2000v1.cOAPI)GetTransparentProxy(); }
			public void Dispose() { StructureAnalysisModel.SapObject = (SAP2000v1.cOAPI)mReal; }
			public override IMessage Invoke(IMessage msg)
			{
				var call = (IMethodCallMessage)msg;
				object[] args = call.Args;
				// Runs the call on the real object with the caller's args array. ref and out
				// values land in args, which the results branch below rewrites.
				object ret = call.MethodBase.Invoke(mReal, args);
				// Wraps the model and results objects too, so calls reached through them are
				// intercepted. Only calls on the results object have their arrays rewritten.
				if (ret is SAP2000v1.cSapModel || ret is SAP2000v1.cAnalysisResults)
					ret = new Fed(((System.Reflection.MethodInfo)call.MethodBase).ReturnType, ret, mFill).GetTransparentProxy();
				else if (mReal is SAP2000v1.cAnalysisResults)
					foreach (var p in call.MethodBase.GetParameters())
						if (args[p.Position] is double[] a)
							args[p.Position] = a.Select(v => mFill(p.Name)).ToArray();
				// args goes back as the out arguments, so the rewritten arrays reach the caller's
				// ref parameters.
				return new ReturnMessage(ret, args, args.Length, call.LogicalCallContext, call);
			}
		}

		/// <summary>
		/// Joins the output's strings with commas, e.g. two cases give "LC1,LC2".
		/// </summary>
		internal static string Text(GH_Component c, string output) => string.Join(",", Host.Output(c, output).Select(g => ((GH_String)g).Value));

		// A horizontal 4 x 5 m slab at the given height (document in millimetres).
		static GH_Component Slab(Baked m, double z) => Quad(m, new Point3d(0, 0, z), new Point3d(4000, 0, z), new Point3d(4000, 5000, z), new Point3d(0, 5000, z));

		/// <summary>
		/// Takes the first four points only: the first goes to "Node", the rest to "Node 2" to
		/// "Node 4". Fewer than four throws.
		/// </summary>
		internal static GH_Component Quad(Baked m, params Point3d[] nodes)
		{
			var a = Host.Add<ggCreateFE>(m.Doc);
			Host.Set(a, "Prop", 1);
			for (int i = 0; i < 4; i++)
				Host.Set(a, i == 0 ? "Node" : "Node " + (i + 1), nodes[i]);
			return a;
		}

		/// <summary>
		/// Feeds the first input of T from solve's "Results" and runs a full solution, so T's
		/// outputs can be read straight away.
		/// </summary>
		internal static T Decompose<T>(Baked m, fensaNoSolve solve) where T : GH_Component, new()
		{
			var d = Host.Add<T>(m.Doc);
			Host.Wire(d, d.Params.Input[0].Name, solve, "Results");
			m.Doc.NewSolution(false);
			return d;
		}

		// Bakes; until disposed, the program's results then hold fill(array name).
		static System.IDisposable Feed(Baked m, System.Func<string, double> fill)
		{
			// Solves before the proxy is in place. Baking therefore talks to the real program, and
			// only later result reads see fill.
			m.Doc.NewSolution(false);
			return new Fed(fill);
		}

		[Fact]
		public void NodeResultMaxAndMinAreVectors()
		{
			var m = new Baked();
			var q = Host.Add<ggQueryNodeDisp>(m.Doc);
			Host.Wire(q, "Nodes", m.Points, "Point");
			Host.Wire(q, "Case", m.Case, "Static Load Case");
			// Node by node (each read gives the next of its pair): U1 1 then 4, U2 -2 then 3, U3 -5.
			int u1 = 0, u2 = 0;
			// fill runs once per element per array, so with two nodes U1 reads 1, 4 and U2 reads
			// -2, 3.
			using (Feed(m, n => n == "U1" ? (u1++ % 2 == 0 ? 1 : 4) : n == "U2" ? (u2++ % 2 == 0 ? -2 : 3) : n == "U3" ? -5 : 0))
			{
				var d = Decompose<ggResultNodeDecompose>(m, m.Solve(q));

				Assert.Empty(d.RuntimeMessages(GH_RuntimeMessageLevel.Error));
				// Max and Min are taken per component: U1 max 4, min 1; U2 max 3, min -2; U3 -5
				// both ways.
				Assert.Equal(new object[] { new Vector3d(4, 3, -5) }, Host.Values(d, "Max"));
				Assert.Equal(new object[] { new Vector3d(1, -2, -5) }, Host.Values(d, "Min"));
			}
		}

		[Fact]
		public void FrameAndAreaSetsMaxAndMinAreTheLargestAndSmallestOfTheirValuesAndAreaSetsKeepTheirOwnBranches()
		{
			var m = new Baked();
			var q = Host.Add<ggQuery1dForce>(m.Doc);
			Host.Wire(q, "Curve Elements", m.Frame, "Frame Element");
			Host.Wire(q, "Load Case", m.Case, "Static Load Case");
			Host.Set(q, "P", true);
			Host.Set(q, "Absolute Values", true);
			// Every value is -3; with Absolute Values set, both ends give 3.
			using (Feed(m, n => -3))
			{
				var d = Decompose<ggResult1dDecompose>(m, m.Solve(q));
				Assert.Equal(new object[] { 3.0 }, Host.Values(d, "Max"));
				Assert.Equal(new object[] { 3.0 }, Host.Values(d, "Min"));
			}

			m = new Baked();
			var slab = Slab(m, 0);
			var s = Host.Add<fensaNoResult2dProjStress>(m.Doc);
			Host.Wire(s, s.Params.Input[0].Name, slab, "Structure Area");
			Host.Wire(s, s.Params.Input[1].Name, m.Case, "Static Load Case");
			Host.Set(s, "S11", true);
			Host.Set(s, "S22", true);
			// One set per ticked result (S11, S22). Each set's values are all equal, so its max
			// and min are the same number.
			using (Feed(m, n => n == "S11Top" ? 1 : n == "S22Top" ? -2 : 0))
			{
				var d = Decompose<ggResult2dDecompose>(m, m.Solve(s));
				Assert.Equal(new object[] { 1.0, -2.0 }, Host.Values(d, "Max"));
				Assert.Equal(new object[] { 1.0, -2.0 }, Host.Values(d, "Min"));

				// Strips the closing brace, so a child path can be compared as its parent's text
				// plus ";0".
				System.Func<string, string[]> paths = name => d.Params.Output.First(p => p.Name == name).VolatileData.Paths.Select(p => p.ToString().TrimEnd('}')).ToArray();
				// Set k's nodes and values lie under the branch of its element IDs.
				string[] sets = paths("Element IDs");
				Assert.Equal(2, sets.Length);
				Assert.Equal(sets.Select(p => p + ";0"), paths("Nodes"));
				Assert.Equal(sets.Select(p => p + ";0"), paths("Values"));
			}
		}

		[Fact]
		public void PrincipalStressLiesInTheSlabAtItsNodesOnTheFaceAndInTheUnitAsked()
		{
			var m = new Baked();
			var slab = Slab(m, 3000);
			var opts = Host.Add<fensaNoResult2dOptions>(m.Doc);
			Host.Set(opts, "Top Layer", false);
			var q = Host.Add<ggQueryResult2dPrincipalStress>(m.Doc);
			Host.Wire(q, "Finite Elements", slab, "Structure Area");
			Host.Wire(q, "Load Case", m.Case, "Static Load Case");
			Host.Wire(q, "Options", opts, "Options 2d Result");
			var s = Host.Add<fensaNoResult2dProjStress>(m.Doc);
			Host.Wire(s, s.Params.Input[0].Name, slab, "Structure Area");
			Host.Wire(s, s.Params.Input[1].Name, m.Case, "Static Load Case");
			Host.Set(s, "S11", true);
			// Top Layer is off, so the bottom face is read. SMaxBot 2 rather than SMaxTop 1 at all
			// four nodes shows that.
			using (Feed(m, n => n == "SMaxBot" ? 2 : n == "SMaxTop" ? 1 : 0))
			{
				var solve = m.Solve(q, s);
				var d = Decompose<ggResult2dPrincipalDecompose>(m, solve);

				Assert.All(Host.Values(d, "Location").Cast<Point3d>(), p => Assert.Equal(3000, p.Z));
				// Directions lie in the horizontal slab, so Z is 0 to nine places.
				Assert.All(Host.Values(d, "Max Stress Direction").Concat(Host.Values(d, "Min Stress Direction")).Cast<Vector3d>(), v => Assert.Equal(0, v.Z, 9));
				Assert.Equal(new object[] { 2.0, 2.0, 2.0, 2.0 }, Host.Values(d, "Max Stress Magnitude"));
				// The unit must match the one the projected stress decomposer gives from the same
				// solve.
				Assert.Equal(Text(Decompose<ggResult2dDecompose>(m, solve), "Unit"), Text(d, "Unit"));
			}
		}

		// The concave quad of the orientation tests: its first three nodes turn clockwise, the whole polygon anticlockwise.
		[Fact]
		public void PrincipalDirectionsTurnAboutTheAreasOwnNormal()
		{
			var m = new Baked();
			var quad = Quad(m, new Point3d(0, 0, 0), new Point3d(2000, 1000, 0), new Point3d(4000, 0, 0), new Point3d(2000, 4000, 0));
			Host.Set(quad, "Angle", 30.0);
			var q = Host.Add<ggQueryResult2dPrincipalStress>(m.Doc);
			Host.Wire(q, "Finite Elements", quad, "Structure Area");
			Host.Wire(q, "Load Case", m.Case, "Static Load Case");
			var d = Decompose<ggResult2dPrincipalDecompose>(m, m.Solve(q));

			// Adding 0 turns a rounded -0 into 0, so "-0" never shows in the text. Distinct gives
			// one entry when all nodes share a direction.
			System.Func<string, string[]> dirs = o => Host.Values(d, o).Cast<Vector3d>().Select(v => $"{System.Math.Round(v.X, 3) + 0} {System.Math.Round(v.Y, 3) + 0} {System.Math.Round(v.Z, 3) + 0}").Distinct().ToArray();
			Assert.Equal(new[] { "0.551 0.835 0" }, dirs("Max Stress Direction"));
			// Min is Max turned 90 degrees anticlockwise about +Z; their dot product is
			// 0.551*-0.835 + 0.835*0.551 = 0.
			Assert.Equal(new[] { "-0.835 0.551 0" }, dirs("Min Stress Direction"));
		}

		[Fact]
		public void FrameForcesAreAbsoluteWhenAsked()
		{
			var m = new Baked();
			var q = Host.Add<ggQuery1dForces>(m.Doc);
			Host.Wire(q, "Curve Elements", m.Frame, "Frame Element");
			Host.Wire(q, "Load Case", m.Case, "Static Load Case");
			Host.Set(q, "Absolute Values", true);
			using (Feed(m, n => -3))
			{
				var d = Decompose<ggResult1dForcesDecompose>(m, m.Solve(q));
				// Without intermediate values there are two rows, one per frame end.
				Assert.Equal(new object[] { 3.0, 3.0 }, Host.Values(d, "P"));
			}
		}

		[Fact]
		public void AreaResultsWithoutOptionsAreOfTheTopFace()
		{
			var m = new Baked();
			var slab = Slab(m, 0);
			var s = Host.Add<fensaNoResult2dProjStress>(m.Doc);
			Host.Wire(s, s.Params.Input[0].Name, slab, "Structure Area");
			Host.Wire(s, s.Params.Input[1].Name, m.Case, "Static Load Case");
			Host.Set(s, "S11", true);
			// Every array but S11Top reads 2, so four values of 1 show the top face is used.
			using (Feed(m, n => n == "S11Top" ? 1 : 2))
			{
				var d = Decompose<ggResult2dDecompose>(m, m.Solve(s));
				Assert.Equal(new object[] { 1.0, 1.0, 1.0, 1.0 }, Host.Values(d, "Values"));
			}
		}

		[Fact]
		public void BeamDesignCoversReachTheProgramTopAndBottom()
		{
			var m = new Baked();
			var mat = Host.Add<ggMaterialLibrary>(m.Doc);
			Host.Set(mat, "Name", "A992Fy50");
			var atts = Host.Add<ggConcreteBeamDesignAtts>(m.Doc);
			Host.Wire(atts, "Rebar Material Longitudinal", mat, mat.Params.Output[0].Name);
			Host.Wire(atts, "Rebar Material Confinement", mat, mat.Params.Output[0].Name);
			Host.Set(atts, "D Top", 50.0);
			Host.Set(atts, "D Bot", 70.0);
			var par = Host.Add<ggFramePropertyParameters>(m.Doc);
			Host.Wire(par, "Concrete Design Atts", atts, "Design Atts");
			var prop = Host.Add<ggCreatePropFrame>(m.Doc);
			var c = Host.Add<ggGenerateColdFormedC>(m.Doc);
			foreach (var (n, v) in new[] { ("Depth", 100.0), ("Breadth", 50.0), ("LipDepth", 15.0), ("Thickness", 2.0), ("RootRadius", 3.0) })
				Host.Set(c, n, v);
			Host.Wire(prop, "Profile", c, "C Profile");
			Host.Set(prop, "Name", "B");
			Host.Wire(prop, "Material", mat, mat.Params.Output[0].Name);
			Host.Wire(prop, "Frame Prop Params", par, "Frame Property Params");
			Host.Wire(m.Frame, "Frame Prop", prop, "Frame Prop");
			using (Host.Licensed())
				m.Doc.NewSolution(false);

			// The cover inputs of 50 and 70 (millimetres) are saved as 0.05 and 0.07.
			Assert.Matches(@"RebarBeam\tD\t6\t0\.05\t0\.07\t", Host.Saved(Baked.Sap));
		}

		// Designs the baked model with the code (one combination of LC1), after seed has acted on the program, and gives the
		// preferences the program holds for the code's key.
		static double[] Prefs(Baked m, GH_Component code, string key, System.Action<SAP2000v1.cSapModel> seed = null)
		{
			var combo = Host.Add<ggLoadCombination>(m.Doc);
			Host.Set(combo, "Name", "C1");
			Host.Wire(combo, "Cases or Combinations", m.Case, "Static Load Case");
			Host.Set(combo, "Factors", 1.2);
			// The design component is chosen by the code's first output description: steel if it
			// mentions "Steel", otherwise concrete frame.
			bool steel = code.Params.Output[0].Description.Contains("Steel");
			GH_Component d = steel ? Host.Add<ggSteelDesign>(m.Doc) : (GH_Component)Host.Add<ggConcreteFrameDesign>(m.Doc);
			Host.Set(d, "Enabled", true);
			// When seed is given, it acts on the baked model before the design runs.
			Host.Wire(d, "Model", seed == null ? m.Bake : Seed.Add(m.Doc, m.Bake, seed), "Model");
			Host.Wire(d, "Design Code", code, "Design Code");
			Host.Wire(d, steel ? "Strength Combos" : "Strength Combinations", combo, "CaseCombination");
			m.Doc.NewSolution(false);
			// Exactly one model out means the design ran.
			Assert.Single(Host.Output(d, "Model"));
			// Captures the tab-separated values after the key's "Pref\tD\t<digits>\t" line. Index
			// i holds preference item i + 1.
			var prefs = System.Text.RegularExpressions.Regex.Match(Host.Saved(Baked.Sap), "Design\t" + key + "\n\tPref\tD\t\\d+\t([^\n]*)").Groups[1].Value;
			// Parses with the invariant culture, so the decimal point does not depend on the
			// machine. If the key is missing, the capture is empty and Parse throws.
			return prefs.Split('\t').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		}

		[Fact]
		public void PreferencesGoToTheVersionChosen()
		{
			var m = new Baked();
			var aci = Add<fensaNoDesignConcreteACI318>(m.Doc, "Version", (int)ZenviNia.Structure.Design.SAPDesignConcreteACI318.Version.year2019, "Utilization Factor Limit", 0.87);
			// Found under the 2019 key, so the limit went to the version picked.
			Assert.Contains(0.87, Prefs(m, aci, "Concrete.ACI318_19"));
			m = new Baked();
			var aisc = Add<fensaNoDesignSteelAISC360>(m.Doc, "Version", (int)ZenviNia.Structure.Design.SAPDesignSteelAISC360.Version.AISC_360_05, "DemandCapacityRatioLimit", 0.87);
			Assert.Contains(0.87, Prefs(m, aisc, "Steel.AISC360_05"));
		}

		[Fact]
		public void NumbersLeftAtTheirNotGivenDefaultsAreNotSent()
		{
			var m = new Baked();
			// The program's own Phi Bending (15) stays: the component's 0 for it is not sent.
			var prefs = Prefs(m, Add<fensaNoDesignSteelAISC360>(m.Doc), "Steel.AISC360_16", sap => sap.DesignSteel.AISC360_16.SetPreference(15, 0.5));
			// Item 15 sits at index 14.
			Assert.Equal(0.5, prefs[14]);
			Assert.DoesNotContain(-1.0, prefs);
			// The last item sent is Consider Deflection (27); the limits, live-load factor and D/C limit after it are left at 0 or -1.
			Assert.Equal(27, prefs.Length);
		}

		[Fact]
		public void AZeroGivenToACodeWithRealDefaultsReachesTheProgram()
		{
			var m = new Baked();
			// Item 16 is seeded to 0.5 first, so 0 at index 15 can only come from the component.
			var prefs = Prefs(m, Add<fensaNoDesignSteelAS4100>(m.Doc, "PatternLiveLoadFactor", 0.0), "Steel.AS_4100_1998", sap => sap.DesignSteel.AS_4100_1998.SetPreference(16, 0.5));
			Assert.Equal(0, prefs[15]);
			m = new Baked();
			// Item 14 is seeded likewise; the 0 shows at index 13.
			prefs = Prefs(m, Add<fensaNoDesignConcreteEurocode2>(m.Doc, "Pattern LL Factor", 0.0), "Concrete.Eurocode_2_2004", sap => sap.DesignConcrete.Eurocode_2_2004.SetPreference(14, 0.5));
			Assert.Equal(0, prefs[13]);
		}
	}
}
