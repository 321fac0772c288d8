/*
 * Checks each result query against a baked model: node, reaction, frame, modal, area, section-cut
 * and database-table results. Each test starts from Baked, which provides a document with points,
 * a frame and the static case LC1. It adds a query wired to those outputs, and m.Solve analyses
 * the model and runs the query. Decompose then wires the matching decompose component to the
 * results. The assertions compare element or node IDs, the case name, the result label and how
 * many rows each output has.
 */
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Xunit;
using ZenviNia.GH.Structure;
using static ZenviNia.Tests.ResultAndDesignOptionTests;

namespace ZenviNia.Tests
{
	public class ResultJobTests
	{
		/// <summary>
		/// Reads an output's items as GH_Integer values.
		/// </summary>
		static int[] Ints(GH_Component c, string output) => Host.Output(c, output).Select(g => ((GH_Integer)g).Value).ToArray();

		[Theory]
		[InlineData(typeof(ggQueryNodeDisp), "Displacement")]
		[InlineData(typeof(ggQueryNodeReactF), "ReactionForce")]
		[InlineData(typeof(ggQueryNodeReactM), "ReactionMoment")]
		[InlineData(typeof(ggQueryNodeVelocity), "Velocity")]
		[InlineData(typeof(ggQueryNodeAcceleration), "Acceleration")]
		public void NodeQueriesGiveAVectorPerNodeOfTheCase(System.Type query, string result)
		{
			var m = new Baked();
			// Each theory row names a query type, which is created by reflection and added to the
			// baked document.
			var q = (GH_Component)System.Activator.CreateInstance(query);
			m.Doc.AddObject(q, false);
			Host.Wire(q, "Nodes", m.Points, "Point");
			Host.Wire(q, "Case", m.Case, "Static Load Case");
			var d = Decompose<ggResultNodeDecompose>(m, m.Solve(q));

			// Node IDs must match, in order, the nodes of m.Points.
			Assert.Equal(Host.Output(m.Points, "Point").Cast<GH_Node>().Select(n => n.Value.ID), Ints(d, "Node IDs"));
			Assert.Equal("LC1", Text(d, "Case"));
			Assert.Equal(result, Text(d, "Result"));
			// One vector per node of m.Points.
			Assert.Equal(2, Host.Output(d, "Result as Vector").Length);
		}

		[Fact]
		public void GlobalReactionGivesTheCasesForceAndMoment()
		{
			var m = new Baked();
			var q = Host.Add<ggQueryGlobalReaction>(m.Doc);
			Host.Wire(q, "Case", m.Case, "Static Load Case");
			var d = Decompose<fensaNoResultGlobalReactionDecompose>(m, m.Solve(q));

			Assert.Equal("LC1", Text(d, "Case"));
			// The case gives a single global force, and it is zero.
			Assert.Equal(Vector3d.Zero, Host.Output(d, "Force").Cast<GH_Vector>().Single().Value);
			Assert.Single(Host.Output(d, "Moment"));
		}

		[Fact]
		public void FrameForceGivesTheChosenComponentAlongTheFrame()
		{
			var m = new Baked();
			var q = Host.Add<ggQuery1dForce>(m.Doc);
			Host.Wire(q, "Curve Elements", m.Frame, "Frame Element");
			Host.Wire(q, "Load Case", m.Case, "Static Load Case");
			Host.Set(q, "M3", true);
			Host.Set(q, "Intermediate Values", true);
			var d = Decompose<ggResult1dDecompose>(m, m.Solve(q));

			// Every row belongs to the model's single frame.
			Assert.Equal(new[] { Frame(m) }, Ints(d, "Element IDs").Distinct());
			Assert.Equal("LC1", Text(d, "Case"));
			// With M3 and intermediate values on, the frame gives three positions instead of only
			// its two ends.
			Assert.Equal(3, Host.Output(d, "Pos").Length);
		}

		[Fact]
		public void FrameForcesGiveAllSixAlongTheFrame()
		{
			var m = new Baked();
			var q = Host.Add<ggQuery1dForces>(m.Doc);
			Host.Wire(q, "Curve Elements", m.Frame, "Frame Element");
			Host.Wire(q, "Load Case", m.Case, "Static Load Case");
			var d = Decompose<ggResult1dForcesDecompose>(m, m.Solve(q));

			Assert.Equal(new[] { Frame(m) }, Ints(d, "Element IDs").Distinct());
			// Without intermediate values only the frame's ends are given.
			Assert.Equal(2, Host.Output(d, "P").Length);
			Assert.Equal(2, Host.Output(d, "M3").Length);
		}

		[Fact]
		public void ModalFrequenciesGiveOneRowPerMode()
		{
			var m = new Baked();
			var modal = Host.Add<fensaNoAnalysisModalEigen>(m.Doc);
			Host.Set(modal, "Name", "M1");
			Host.Set(modal, "Max Modes", 3);
			var q = Host.Add<ggQueryModalFreq>(m.Doc);
			Host.Wire(q, "Load Case", modal, "Modal Load Case");
			// Both the static and the modal case are solved. Max Modes 3 gives modes 1 to 3.
			var d = Decompose<ggResultModalFreqDecompose>(m, m.Solve(new GH_Component[] { m.Case, modal }, q));

			Assert.Equal("M1", Text(d, "Case"));
			Assert.Equal(new[] { 1, 2, 3 }, Ints(d, "Modes"));
		}

		[Fact]
		public void DatabaseTableQueriedFromTheAnalysedModelGivesItsFieldsAndRows()
		{
			var m = new Baked();
			// The stand-in displays only tables it was given.
			var seed = Seed.Add(m.Doc, m.Solve(), sap =>
			{
				// The data array is flattened row by row: two records of the two fields, (1,0) and
				// (2,0).
				string[] fields = { "Joint", "U1" }, data = { "1", "0", "2", "0" };
				int version = 1, fatal = 0, err = 0, warn = 0, info = 0; string log = "";
				// The 2 is the number of records; the edits take effect only when
				// ApplyEditedTables runs.
				sap.DatabaseTables.SetTableForEditingArray("Joint Displacements", ref version, ref fields, 2, ref data);
				sap.DatabaseTables.ApplyEditedTables(false, ref fatal, ref err, ref warn, ref info, ref log);
			});
			var q = Host.Add<fensaNoQueryDatabaseTable>(m.Doc);
			Host.Set(q, "Table Key", "Joint Displacements");
			Host.Wire(q, "Load Case or Combo", m.Case, "Static Load Case");
			var query = Host.Add<fensaNoQueryResults>(m.Doc);
			// The query runs on the seeded model, not on m's own, and only once Enabled is set.
			Host.Wire(query, "Model", seed, "Model");
			Host.Wire(query, "Result Queries", q, "Result Query");
			Host.Set(query, "Enabled", true);
			var d = Host.Add<fensaNoResultDatabaseTableDecompose>(m.Doc);
			Host.Wire(d, "Result Set", query, "Results");
			m.Doc.NewSolution(false);

			Assert.Equal("Joint Displacements", Text(d, "Table Key"));
			Assert.Equal("Joint,U1", Text(d, "Keys"));
			// Field keys and items come out joined by commas, in the order written.
			Assert.Equal("1,0,2,0", Text(d, "Items"));
		}

		[Fact]
		public void ATableTheProgramLacksIsReportedOnDecomposing()
		{
			var m = new Baked();
			var q = Host.Add<fensaNoQueryDatabaseTable>(m.Doc);
			Host.Set(q, "Table Key", "No Such Table");
			var d = Decompose<fensaNoResultDatabaseTableDecompose>(m, m.Solve(q));

			// An unknown table key gives no table key output and the error "Results not
			// available".
			Assert.Empty(Host.Output(d, "Table Key"));
			Assert.Contains("Results not available", d.RuntimeMessages(GH_RuntimeMessageLevel.Error));
		}

		// A horizontal 5 x 5 m area at the origin.
		static GH_Component Area(Baked m) => Quad(m, new Point3d(0, 0, 0), new Point3d(5000, 0, 0), new Point3d(5000, 5000, 0), new Point3d(0, 5000, 0));

		[Theory]
		[InlineData(typeof(fensaNoResult2dProjForces), "F11", "F11")]
		[InlineData(typeof(fensaNoResult2dProjStress), "S11", "S11")]
		[InlineData(typeof(fensaNoResult2dProjectedStrains), "E11", "E11")]
		[InlineData(typeof(fensaNoResult2dDerivedForces), "FMax", "fmax")]
		[InlineData(typeof(fensaNoResult2dDerivedStress), "SMax", "#7175")] // a hidden label
		[InlineData(typeof(fensaNoResult2dDerivedStrains), "EMax", "EMax")]
		public void AreaQueriesGiveTheChosenResultAtTheAreasNodes(System.Type query, string flag, string result)
		{
			var m = new Baked();
			var area = Area(m);
			var q = (GH_Component)System.Activator.CreateInstance(query);
			m.Doc.AddObject(q, false);
			// Inputs are wired by index: the first takes the area, the second the case.
			q.Params.Input[0].AddSource(area.Params.Output[0]);
			q.Params.Input[1].AddSource(m.Case.Params.Output[0]);
			// flag is the input that switches on the chosen result; result is the label the
			// decomposed output must show.
			Host.Set(q, flag, true);
			var d = Decompose<ggResult2dDecompose>(m, m.Solve(q));

			Assert.Equal(new[] { Host.Output(area, "Structure Area").Cast<GH_SAPArea>().Single().Value.ID }, Ints(d, "Element IDs").Distinct());
			Assert.Equal("LC1", Text(d, "Case"));
			Assert.Equal(result, Text(d, "Result"));
			// Four values, one per corner node of the quad.
			Assert.Equal(4, Host.Output(d, "Values").Length);
		}

		[Fact]
		public void PrincipalStressGivesMaxAndMinAtTheAreasNodes()
		{
			var m = new Baked();
			var area = Area(m);
			var opts = Host.Add<fensaNoResult2dOptions>(m.Doc);
			Host.Set(opts, "Absolute Values", true);
			var q = Host.Add<ggQueryResult2dPrincipalStress>(m.Doc);
			Host.Wire(q, "Finite Elements", area, "Structure Area");
			Host.Wire(q, "Load Case", m.Case, "Static Load Case");
			// The options with absolute values are wired into the query.
			Host.Wire(q, "Options", opts, "Options 2d Result");
			var d = Decompose<ggResult2dPrincipalDecompose>(m, m.Solve(q));

			Assert.Equal(new[] { Host.Output(area, "Structure Area").Cast<GH_SAPArea>().Single().Value.ID }, Ints(d, "Element IDs").Distinct());
			Assert.Equal("LC1", Text(d, "Case"));
			Assert.Equal(4, Host.Output(d, "Max Stress Magnitude").Length);
			Assert.Equal(4, Host.Output(d, "Min Stress Direction").Length);
		}

		[Fact]
		public void SectionCutForcesGiveARowPerCut()
		{
			var m = new Baked();
			var group = Host.Add<ggCreateList>(m.Doc);
			Host.Wire(group, "StructObj", m.Frame, "Frame Element");
			Host.Set(group, "Name", "G1");
			var cut = Host.Add<ggCreateSectionCut>(m.Doc);
			Host.Set(cut, "Name", "CUT1");
			Host.Wire(cut, "Group", group, "Group");
			// A plane at x = 2500 mm with its normal along X.
			Host.Set(cut, "Plane or Brep", new GH_Plane(new Plane(new Point3d(2500, 0, 0), Vector3d.XAxis)));
			var q = Host.Add<fensaNoQueryResultSectionCut>(m.Doc);
			Host.Wire(q, "Section Cut", cut, "Section Cut");
			Host.Wire(q, "Load Case", m.Case, "Static Load Case");
			var d = Decompose<fensaNoResultSectionCutForcesDecompose>(m, m.Solve(q));

			Assert.Equal("CUT1", Text(d, "Section Cut"));
			Assert.Equal("LC1", Text(d, "Case"));
			// A single cut gives a single F1 row.
			Assert.Single(Host.Output(d, "F1"));
		}

		/// <summary>
		/// ID of the model's one frame; Single throws if there is not exactly one.
		/// </summary>
		static int Frame(Baked m) => Host.Output(m.Frame, "Frame Element").Cast<GH_Beam>().Single().Value.ID;
	}
}
