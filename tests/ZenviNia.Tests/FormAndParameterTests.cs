/*
 * Drives the custom parameters' menu editors through reflection. Editor invokes
 * Menu_CustomSingleValueItem and takes the control hosted in the first drop-down entry, Press
 * raises OnKeyDown on it, and Tick flips a named check-box field. Enter is expected to commit the
 * editor's state into PersistentData, and Escape to restore the value stored when the editor
 * opened. RoundTrip writes a parameter to a GH_Archive file, reads it into a new instance and
 * returns it, so persisted data can be compared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Xunit;
using ZenviNia.GH;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;

namespace ZenviNia.Tests
{
	/// <summary>
	/// The editors the custom parameters open from their menu (WinForms, under xvfb), and the
	/// parameters' data through a GH_IO archive written to a file and read back.
	/// </summary>
	public class FormAndParameterTests
	{
		/// <summary>
		/// Finds instance members whatever their access, which each reflective lookup in this class
		/// relies on.
		/// </summary>
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// Opens the parameter's single-value editor as its menu does.
		internal static Control Editor(IGH_Param p)
		{
			var item = (ToolStripMenuItem)p.GetType().GetMethod("Menu_CustomSingleValueItem", Any).Invoke(p, null);
			// The cast assumes the first drop-down entry hosts the editor control; any other
			// layout throws InvalidCastException.
			return ((ToolStripControlHost)item.DropDown.Items[0]).Control;
		}

		/// <summary>
		/// Control.OnKeyDown is protected, so it is called by reflection to send a key without a
		/// focused window.
		/// </summary>
		internal static void Press(Control c, Keys key) => typeof(Control).GetMethod("OnKeyDown", Any).Invoke(c, new object[] { new KeyEventArgs(key) });

		/// <summary>
		/// Toggles the box instead of setting it, so the result depends on the state the editor
		/// loaded from the stored value.
		/// </summary>
		static void Tick(Control c, string box) => ((CheckBox)c.GetType().GetField(box, Any).GetValue(c)).Checked ^= true;

		/// <summary>
		/// Read as object, because PersistentData's type depends on each parameter's goo type.
		/// </summary>
		static object Data(IGH_Param p) => p.GetType().GetProperty("PersistentData").GetValue(p);

		static T RoundTrip<T>(T p) where T : IGH_Param, new()
		{
			var archive = new GH_Archive();
			Assert.True(p.Write(archive.GetRootNode));
			// Every call reuses one fixed path; the assembly turns off parallel test runs, so
			// calls do not overlap.
			string path = Path.Combine(Path.GetTempPath(), "zenvinia-param.ghx");
			archive.WriteToFile(path, true, false);
			var back = new GH_Archive();
			Assert.True(back.ReadFromFile(path));
			var q = new T();
			// A fresh instance reads the archive's root node, so nothing carries over from p
			// except through the file.
			Assert.True(q.Read(back.GetRootNode));
			return q;
		}

		[Fact]
		public void TheRestraintEditorStartsFromTheStoredValueAndEnterKeepsTheEdit()
		{
			var p = new ggParamNodeRestraint();
			// The stored value is RFRFFR. Ticking boxes 2 and 6 makes the second R and the sixth
			// F, so Enter commits RRRFFF.
			p.PersistentData.Append(new GH_NodeRestraint(new StructNodeRestraint(true, false, true, false, false, true)));
			var ui = Editor(p);
			Tick(ui, "checkBox2");
			Tick(ui, "checkBox6");
			Press(ui, Keys.Enter);
			Assert.Equal("RRRFFF", p.PersistentData.Single().Value.ToString());
		}

		[Fact]
		public void TheReleaseEditorStartsFromTheStoredValueAndEscapeRestoresIt()
		{
			var p = new ggParamBeamRelease();
			p.PersistentData.Append(new GH_ElemRelease(new StructElementRelease(false, true, false, false, false, true)));
			var ui = Editor(p);
			// Ticking box 1 turns FRFFFR into RRFFFR, and Enter commits it.
			Tick(ui, "checkBox1");
			Press(ui, Keys.Enter);
			Assert.Equal("RRFFFR", p.PersistentData.Single().ToString());
			// Box 3 then gives RRRFFR without committing. Escape is expected to go back to FRFFFR,
			// the value when the editor opened, not to the RRFFFR committed by Enter.
			Tick(ui, "checkBox3");
			Press(ui, Keys.Escape);
			Assert.Equal("FRFFFR", p.PersistentData.Single().ToString());
		}

		// Escape after the editor's menu has closed and opened again restores what was stored then.
		[Fact]
		public void EscapeAfterTheEditorReopensKeepsTheStoredValue()
		{
			var nature = new ParamSolveNatureType();
			nature.PersistentData.Append(new GH_SolveNatureType(ZenviNia.Structure.SAP.SAPSolverOptions.Nature.StaticLinear));
			var concrete = new ParamStructStandardConcrete();
			concrete.PersistentData.Append(new GH_StdConcrete(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete._3000Psi));
			var release = new ggParamBeamRelease();
			release.PersistentData.Append(new GH_ElemRelease(new StructElementRelease(false, true, false, false, false, true)));
			foreach (IGH_Param p in new IGH_Param[] { nature, concrete, release })
			{
				var item = (ToolStripMenuItem)p.GetType().GetMethod("Menu_CustomSingleValueItem", Any).Invoke(p, null);
				// Closing and showing the drop-down through its protected handlers mimics the menu
				// closing and opening again before Escape is pressed.
				typeof(ToolStripDropDownItem).GetMethod("OnDropDownClosed", Any).Invoke(item, new object[] { EventArgs.Empty });
				typeof(ToolStripDropDownItem).GetMethod("OnDropDownShow", Any).Invoke(item, new object[] { EventArgs.Empty });
				Press(((ToolStripControlHost)item.DropDown.Items[0]).Control, Keys.Escape);
			}
			Assert.Equal(ZenviNia.Structure.SAP.SAPSolverOptions.Nature.StaticLinear, nature.PersistentData.Single().Value);
			Assert.Equal(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete._3000Psi, concrete.PersistentData.Single().Value);
			Assert.Equal("FRFFFR", release.PersistentData.Single().ToString());
		}

		// Every parameter whose editor is a list of an enum's names gives back each value it was given.
		[Fact]
		public void EveryEnumPickerGivesBackEachValueItWasGiven()
		{
			// Keeps concrete types that declare their own Menu_CustomSingleValueItem, and leaves
			// out the two check-box editors tested above.
			var pickers = typeof(pelnoVan).Assembly.GetTypes().Where(t => !t.IsAbstract && t.GetMethod("Menu_CustomSingleValueItem", Any)?.DeclaringType == t
				&& t != typeof(ggParamNodeRestraint) && t != typeof(ggParamBeamRelease)).ToList();
			// The count is fixed, so adding or removing a picker makes this fail until the number
			// is changed.
			Assert.Equal(16, pickers.Count);
			var wrong = new List<string>();
			foreach (var type in pickers)
			{
				// The goo type is the first generic argument of the parameter's base type, and the
				// enum type is that goo's Value property type.
				Type goo = type.BaseType.GetGenericArguments()[0], kind = goo.GetProperty("Value").PropertyType;
				// Distinct drops repeated boxed values that Enum.GetValues returns for names
				// sharing a value.
				foreach (var v in Enum.GetValues(kind).Cast<object>().Distinct())
				{
					var p = (IGH_Param)Activator.CreateInstance(type);
					var data = Data(p);
					// Builds the goo through whichever constructor takes the value, whatever its
					// access, and appends it through the Append overload for that goo type.
					data.GetType().GetMethod("Append", new[] { goo }).Invoke(data, new[] { Activator.CreateInstance(goo, Any, null, new[] { v }, null) });
					object back;
					try
					{
						Press(Editor(p), Keys.Enter);
						back = goo.GetProperty("Value").GetValue(((System.Collections.IEnumerable)Data(p)).Cast<object>().Single());
					}
					catch (TargetInvocationException e) { back = e.InnerException.GetType().Name; }
					if (!v.Equals(back))
						wrong.Add(type.Name + ": " + v + " came back as " + back);
				}
			}
			// All mismatches are gathered first, so one failure lists every picker and value that
			// came back wrong.
			Assert.Empty(wrong);
		}

		[Fact]
		public void RestraintsAndReleasesSurviveTheArchive()
		{
			var r = new ggParamNodeRestraint();
			r.PersistentData.Append(new GH_NodeRestraint(new StructNodeRestraint(true, false, true, false, false, true)));
			// A default restraint is expected to write FFFFFF.
			r.PersistentData.Append(new GH_NodeRestraint());
			Assert.Equal(new[] { "RFRFFR", "FFFFFF" }, RoundTrip(r).PersistentData.Select(g => g.ToString()));
			var b = new ggParamBeamRelease();
			b.PersistentData.Append(new GH_ElemRelease(new StructElementRelease(false, true, false, false, false, true)));
			Assert.Equal("FRFFFR", RoundTrip(b).PersistentData.Single().ToString());
		}

		[Fact]
		public void EnumParametersKeepEveryValueThroughTheArchive()
		{
			var face = new ParamAreaFace();
			// The values are reversed, so the check shows that order is kept as appended rather
			// than sorted.
			var faces = Enum.GetValues(typeof(ZenviNia.Structure.SAP.AreaFace)).Cast<ZenviNia.Structure.SAP.AreaFace>().Reverse().ToList();
			foreach (var f in faces)
				face.PersistentData.Append(new GH_SAPAreaFace(f));
			Assert.Equal(faces, RoundTrip(face).PersistentData.Select(g => g.Value));

			var force = new ParameterForceUnit();
			force.PersistentData.Append(new GH_Integer((int)Units.Force.kip));
			// The second value sits on path {1}, so the two-path count checks that the tree's
			// branching survives the archive.
			force.PersistentData.Append(new GH_Integer((int)Units.Force.N), new Grasshopper.Kernel.Data.GH_Path(1));
			var back = RoundTrip(force).PersistentData;
			Assert.Equal(new[] { (int)Units.Force.kip, (int)Units.Force.N }, back.Select(g => g.Value));
			Assert.Equal(2, back.Paths.Count);
		}
	}
}
