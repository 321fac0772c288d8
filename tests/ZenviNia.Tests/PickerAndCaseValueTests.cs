/*
 * Checks that integer choices made on components reach the analysis model as the expected codes,
 * whether picked from a parameter editor's list or read from the numbers an input's description
 * shows. Pick drives the editor the way a user would, and Number reads the number beside a named
 * option. NonLinear and Monitored build and read back static nonlinear cases. Each test makes a
 * fresh document with a load pattern "G", wires the components, bakes it, and compares values from
 * cSapModel getters or from the saved text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Rhino.Geometry;
using SAP2000v1;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure.StructLists;
using static ZenviNia.Tests.AnalysisCaseJobTests;
using static ZenviNia.Tests.FormAndParameterTests;
using static ZenviNia.Tests.Host;
using static ZenviNia.Tests.LoadPatternJobTests;

namespace ZenviNia.Tests
{
	/// <summary>
	/// Values picked by a parameter editor's row or by the number an input's description shows,
	/// as the analysis program gets them.
	/// </summary>
	public class PickerAndCaseValueTests
	{
		// Opens the parameter's editor as its menu does, selects the row named so and presses Enter.
		static void Pick(IGH_Param p, string row)
		{
			// Reaches the editor's private field listBox1 by reflection, using the binding flags
			// Any.
			var ui = Editor(p);
			var list = (ListBox)ui.GetType().GetField("listBox1", Any).GetValue(ui);
			// Selects the item whose text equals the row. IndexOf returns -1 for an unknown row,
			// which leaves nothing selected, before Enter commits the choice.
			list.SelectedIndex = list.Items.Cast<object>().Select(x => x.ToString()).ToList().IndexOf(row);
			Press(ui, Keys.Enter);
		}

		// The number the input's description gives for a name, e.g. 5 for "(… 5=NONE)".
		static int Number(GH_Component c, string input, string name) => int.Parse(Regex.Match(Input(c, input).Description, @"(\d+)=" + name + @"\b").Groups[1].Value);

		/// <summary>
		/// Adds a static nonlinear case with the given name, wired to the load pattern's output.
		/// </summary>
		static GH_Component NonLinear(GH_Document doc, string name, GH_Component pattern)
		{
			var c = Add<fensaNoAnalysisNonLinear>(doc, "Name", name);
			Wire(c, "Struct Load Patterns", pattern, "LoadPattern");
			return c;
		}

		static (int monitor, int dof) Monitored(cSapModel sap, string name)
		{
			int lc = 0, dt = 0, monitor = 0, dof = 0; double d = 0; string point = null, gd = null;
			// The getter returns the load control, displacement type, displacement, monitor, DOF,
			// point and generalized displacement; 0 means the call succeeded, and only the monitor
			// and DOF are kept.
			Assert.Equal(0, sap.LoadCases.StaticNonlinear.GetLoadApplication(name, ref lc, ref dt, ref d, ref monitor, ref dof, ref point, ref gd));
			return (monitor, dof);
		}

		[Fact]
		public void LoadApplicationControlsMonitorAPointWithTheDofInItsOwnSlot()
		{
			var doc = NewDocument();
			var g = Pattern(doc, "G");
			var node = Add<ggCreateOrFindPoint>(doc, "Location", new Point3d(0, 0, 3000));
			var full = Host.Add<ssiFullLoadApplicationControl>(doc);
			var disp = Add<ssiDisplacementLoadApplicationControl>(doc, "Conjugate Displacement", false);
			// Each control has its own row to pick and its own output name. Its last input is the
			// degree-of-freedom picker that Pick drives.
			foreach (var (control, row, output) in new[] { (full, "UZ", "Full Load Application Control"), (disp, "RY", "Displacment Load Application Control") })
			{
				Wire(control, "Node", node, "Point");
				Pick(control.Params.Input.Last(), row);
				// The case is named after the row, so Monitored can find it by that name.
				Wire(NonLinear(doc, row, g), "Load Application Control", control, output);
			}
			var sap = Bake(doc);

			// UZ is the third degree of freedom and RY the fifth. Both controls monitor a point,
			// which shows as 1.
			Assert.Equal((1, 3), Monitored(sap, "UZ"));
			Assert.Equal((1, 5), Monitored(sap, "RY"));
		}

		[Fact]
		public void EachRowOfTheDofPickerSendsItsOwnDof()
		{
			var doc = NewDocument();
			var g = Pattern(doc, "G");
			var rows = new[] { "UX", "UY", "UZ", "RX", "RY", "RZ" };
			foreach (var row in rows)
			{
				var control = Host.Add<ssiFullLoadApplicationControl>(doc);
				// Each row gets its own control and its own point component at the same location.
				Wire(control, "Node", Add<ggCreateOrFindPoint>(doc, "Location", new Point3d(0, 0, 3000)), "Point");
				Pick(Input(control, "Degree of Freedom"), row);
				Wire(NonLinear(doc, row, g), "Load Application Control", control, "Full Load Application Control");
			}
			var sap = Bake(doc);

			// The rows UX to RZ, in order, come out as DOF codes 1 to 6.
			Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, rows.Select(r => Monitored(sap, r).dof));
		}

		[Fact]
		public void HingeUnloadingByNumberOrPickerRowSendsItsOwnMethod()
		{
			var doc = NewDocument();
			var g = Pattern(doc, "G");
			var byNumber = NonLinear(doc, "N", g);
			// Sets the input to the number its description gives for OriginalStiffness. The second
			// case uses the picker row on fensaNoAnalysisNonLinear_OBSOLETE, and both must read
			// back as 3.
			Set(byNumber, "HingeUnloading", Number(byNumber, "HingeUnloading", "OriginalStiffness"));
			var byRow = Add<fensaNoAnalysisNonLinear_OBSOLETE>(doc, "Name", "P");
			Wire(byRow, "Struct Load Patterns", g, "LoadPattern");
			Pick(Input(byRow, "Hinge Unloading"), "OriginalStiffness");
			var sap = Bake(doc);

			int n = 0, p = 0;
			sap.LoadCases.StaticNonlinear.GetHingeUnloading("N", ref n);
			sap.LoadCases.StaticNonlinear.GetHingeUnloading("P", ref p);
			Assert.Equal((3, 3), (n, p));
		}

		[Fact]
		public void StagedOperationsAndResultsSavedSendTheirOwnCodes()
		{
			var doc = NewDocument();
			var g = Pattern(doc, "G");
			// One StructList with id 1, named "SLAB", and three empty lists serves as the group
			// for both stage operations.
			var group = new GH_List(new StructList(1, "SLAB", new List<int>(), new List<int>(), new List<int>()));
			var add = Add<ggCreateStageOpAdd>(doc, "Group", group, "Load if New", true);
			var load = Add<ggCreateStageOpLoad>(doc, "Group", group, "Load if New", true);
			var stage = Add<ggCreateStage>(doc, "Name", "S1");
			foreach (var op in new[] { add, load })
			{
				Wire(op, "Load Patterns", g, "LoadPattern");
				Wire(stage, "Operations", op, "Stage Operations");
			}
			var c = Add<fensaNoAnalysisNonLinearStaged>(doc, "Name", "STG");
			// Results Saved gets the number shown for MultipleStep, which appears in the saved
			// text as StagedSaveOption 2.
			Set(c, "Results Saved", Number(c, "Results Saved", "MultipleStep"));
			Wire(c, "Stages", stage, "Stage");
			var sap = Bake(doc);

			string saved = Saved(sap);
			// Add structure, then load objects if new from either component.
			Assert.Matches(@"Stage1\.Operation\tI\t3\t1\t3\t3\n", saved);
			// Each staged record gives the operation count (3) followed by one field per
			// operation.
			Assert.Matches(@"Stage1\.ObjectType\tS\t3\tGroup\tGroup\tGroup\n", saved);
			Assert.Matches(@"Stage1\.MyType\tS\t3\t\tLoad\tLoad\n", saved);
			Assert.Matches(@"StagedSaveOption\ti\t2\n", saved);
		}

		[Fact]
		public void TheCombinationTypeNumbersAreTheTypesSent()
		{
			var doc = NewDocument();
			var lc = Add<fensaNoLoadCaseStatic>(doc, "Name", "CG");
			Wire(lc, "Struct Load Patterns", Pattern(doc, "G"), "LoadPattern");
			var combo = Add<ggLoadCombination>(doc, "Name", "ULS");
			Wire(combo, "Cases or Combinations", lc, "Static Load Case");
			// The number beside NONE in the description must come back from GetTypeOAPI as type 0.
			Set(combo, "Load Combo Type", Number(combo, "Load Combo Type", "NONE"));
			var sap = Bake(doc);

			int type = -1;
			Assert.Equal(0, sap.RespCombo.GetTypeOAPI("ULS", ref type));
			Assert.Equal(0, type);
		}

		[Fact]
		public void TheShellTypeNumbersAreTheTypesSent()
		{
			var doc = NewDocument();
			var m = Add<ggMaterialLibrary>(doc, "Name", "A992Fy50");
			foreach (var type in new[] { "Shell", "ShellLayered" })
			{
				var shell = Add<ggCreatePropShell>(doc, "Name", type, "Thickness", 200.0);
				Wire(shell, "Material", m, "Material");
				// The \b in Number's pattern keeps "Shell" from matching inside "ShellLayered". In
				// a description such as "1=Shell 2=ShellLayered", "Shell" gives 1 because
				// "2=ShellLayered" has no word boundary after "Shell".
				Set(shell, "Shell Type", Number(shell, "Shell Type", type));
			}
			cSapModel sap;
			using (Licensed())
				sap = Bake(doc);

			int st = 0, col = 0; bool drill = false; double ang = 0, t = 0, bt = 0; string mat = "", notes = "", guid = "";
			// GetShell_1 returns 0 on success and puts the shell type in st; the plain shell reads
			// back as type 1.
			Assert.Equal(0, sap.PropArea.GetShell_1("Shell", ref st, ref drill, ref mat, ref ang, ref t, ref bt, ref col, ref notes, ref guid));
			Assert.Equal(1, st);
			// A layered shell needs its layers, from its own component: none is made here.
			Assert.NotEqual(0, sap.PropArea.GetShell_1("ShellLayered", ref st, ref drill, ref mat, ref ang, ref t, ref bt, ref col, ref notes, ref guid));
		}
	}
}
