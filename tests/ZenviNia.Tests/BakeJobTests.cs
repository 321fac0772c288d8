/*
 * Runs the bake component in three situations and checks the outcome of each. In the first, a
 * small frame model is baked and the program's object counts are compared. In the second, a bake
 * is stopped before transfer by a working folder that is too long, and the shared number format
 * must be restored afterwards. In the third, a bake button is pressed on and released off it, and
 * the next solution must not bake.
 */
using System.Linq;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using SAP2000v1;
using Xunit;
using ZenviNia.GH.Structure;

namespace ZenviNia.Tests
{
	public class BakeJobTests
	{
		[Fact]
		public void BakesPointsAndFramesIntoTheAnalysisProgram()
		{
			var doc = Host.NewDocument();
			var points = Host.Add<ggCreateOrFindPoint>(doc);
			// The two frames share (5000, 0, 0), so three points are expected, not four.
			Host.Set(points, "Location", new Point3d(0, 0, 0), new Point3d(5000, 0, 0), new Point3d(5000, 0, 3000));
			var frame = Host.Add<ggCreateFrame>(doc);
			Host.Set(frame, "Frame Prop", 1);
			Host.Set(frame, "Node/CL", new Point3d(0, 0, 0), new Point3d(5000, 0, 0));
			Host.Set(frame, "Node 2", new Point3d(5000, 0, 0), new Point3d(5000, 0, 3000));
			var bake = Host.Add<fensaNoBakeModel>(doc);
			Host.Set(bake, "Enabled", true);
			doc.NewSolution(false);

			Assert.Equal(new object[] { true }, Host.Output(bake, "Succeeded").Select(g => (object)((GH_Boolean)g).Value));
			Assert.Single(Host.Output(bake, "Model"));
			// The program's model is read from the static SapObject of StructureAnalysisModel.
			cSapModel sap = ZenviNia.Structure.StructureAnalysisModel.SapObject.SapModel;
			int count = 0;
			string[] names = null;
			sap.FrameObj.GetNameList(ref count, ref names);
			Assert.Equal(2, count);
			sap.PointObj.GetNameList(ref count, ref names);
			Assert.Equal(3, count);
		}

		[Fact]
		public void ABakeStoppedByTheFolderCheckPutsTheNumberFormatBack()
		{
			var doc = Host.NewDocument();
			// The private settings dictionary is reached through reflection, using the binding
			// flags from FormAndParameterTests.Any.
			var settings = (System.Collections.Generic.Dictionary<string, string>)typeof(GGRhinoUtil).GetField("mSettings", FormAndParameterTests.Any).GetValue(GGRhinoUtil.Instance);
			string comma = ZenviNia.Structure.StructureAnalysisModel.ProductName + StringTable.Get(59105), cwd = System.IO.Directory.GetCurrentDirectory();
			// A working folder longer than 200 characters fails the check that comes before the transfer.
			var deep = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), new string('d', 120), new string('e', 120)));
			var bake = Host.Add<fensaNoBakeModel>(doc);
			Host.Set(bake, "Enabled", true);
			// The setting has the bake write numbers with a decimal comma until it puts the format back.
			settings[comma] = "True";
			// The finally block restores the working folder and removes the setting even when the
			// solve throws. This keeps them from reaching other tests.
			try
			{
				System.IO.Directory.SetCurrentDirectory(deep.FullName);
				doc.NewSolution(false);
			}
			finally { System.IO.Directory.SetCurrentDirectory(cwd); settings.Remove(comma); }

			Assert.Equal(new object[] { false }, Host.Values(bake, "Succeeded"));
			// The shared number format must end up with "." again, even though the bake stopped
			// early.
			Assert.Equal(".", ggBasic.ni.NumberDecimalSeparator);
		}

		[Fact]
		public void ABakeButtonPressedAndReleasedOffItDoesNotBakeOnTheNextSolution()
		{
			var doc = Host.NewDocument();
			var frame = Host.Add<ggCreateFrame>(doc);
			Host.Set(frame, "Frame Prop", 1);
			Host.Set(frame, "Node/CL", new Point3d(0, 0, 0));
			Host.Set(frame, "Node 2", new Point3d(5000, 0, 0));
			var bake = Host.Add<fensaNoBakeModel>(doc);
			doc.NewSolution(false);
			var button = (ZenviNia.GH.ggGHButtonComponent_Attributes)bake.Attributes;
			// Fixed bounds and a layout put the button at a known place, so the canvas points can
			// be aimed at it.
			button.Bounds = new System.Drawing.RectangleF(0, 0, 100, 50);
			button.PerformLayout();
			var canvas = new Grasshopper.GUI.Canvas.GH_Canvas();
			// GH_CanvasMouseEvent has no public constructor here, so it is built through its
			// non-public one with a left button and a point.
			System.Func<float, float, Grasshopper.GUI.GH_CanvasMouseEvent> mouse = (x, y) => (Grasshopper.GUI.GH_CanvasMouseEvent)System.Activator.CreateInstance(typeof(Grasshopper.GUI.GH_CanvasMouseEvent),
				System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new object[] { System.Windows.Forms.MouseButtons.Left, new System.Drawing.PointF(x, y) }, null);
			// Pressed on the button (the strip below the body), released well away from it.
			button.RespondToMouseDown(canvas, mouse(50, 60));
			button.RespondToMouseUp(canvas, mouse(500, 500));
			// NewSolution(true) expires every component. An empty Succeeded output means no bake
			// ran.
			doc.NewSolution(true);

			Assert.Empty(Host.Output(bake, "Succeeded"));
		}
	}
}
