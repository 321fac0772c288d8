/*
 * Checks what the hosts get from the plug-in. It covers the decompose components' outputs for a
 * grid and an area, and opening a baked, saved model as a Rhino document. It also checks that
 * Rhino finds the loaded plug-in by its id. Host.PlugIn loads the plug-in once per process, and
 * the bake and open run under a lease from Host.Licensed.
 */
using System.IO;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using Xunit;
using ZenviNia.GH.Structure;

namespace ZenviNia.Tests
{
	/// <summary>What the hosts do with the plug-in's data: output conversions, opening a model with answers, the plug-in's id.</summary>
	public class HostStandInTests
	{
		[Fact]
		public void DecomposeOutputsGiveTheGridsLabelsAndCastGridLinesToCurvesAndPlanesToNormals()
		{
			var doc = Host.NewDocument();
			var grid = Host.Add<ggCreateGridCartesianSystem>(doc);
			Host.Set(grid, "Name", "GRID");
			Host.Set(grid, "Lables X", "A", "B", "C");
			Host.Set(grid, "Grids X Ords", 0.0, 6000.0, 12000.0);
			Host.Set(grid, "Lables Y", "1", "2");
			Host.Set(grid, "Grids Y Ords", 0.0, 8000.0);
			Host.Set(grid, "Lables Z", "L0", "L1");
			Host.Set(grid, "Grids Z Ords", 0.0, 3500.0);
			var dec = Host.Add<ggDecomposeGridSystem>(doc);
			Host.Wire(dec, "Grid Axis System", grid, "Grid Axis");
			var area = Host.Add<fensaNoCreateArea>(doc);
			Host.Set(area, "Perimeter", new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(4000, 0, 0), new Point3d(4000, 3000, 0), new Point3d(0, 3000, 0), new Point3d(0, 0, 0) }));
			var decA = Host.Add<fensaNoDecomposeArea>(doc);
			Host.Wire(decA, "Area Element", area, "Structure Area");
			doc.NewSolution(false);

			Assert.Empty(dec.RuntimeMessages(GH_RuntimeMessageLevel.Error));
			Assert.Equal("GRID", Host.Output(dec, "Name").Single().ToString());
			Assert.Equal(new[] { "A", "B", "C" }, Host.Output(dec, "Lables X").Select(g => g.ToString()));
			// The Y labels come under Y.
			Assert.Equal(new[] { "1", "2" }, Host.Output(dec, "Lables Y").Select(g => g.ToString()));
			// Each X line runs over the Y range 0 to 8000, so all three have length 8000.
			Assert.Equal(new[] { 8000.0, 8000.0, 8000.0 }, Host.Output(dec, "Grids X").Select(g => ((GH_Curve)g).Value.GetLength()));
			Assert.Equal(2, Host.Output(dec, "Grids Y").Cast<GH_Curve>().Count());
			Assert.Empty(decA.RuntimeMessages(GH_RuntimeMessageLevel.Error));
			// The rectangle lies in the XY plane, so its normal is the Z axis.
			Assert.Equal(Vector3d.ZAxis, Host.Value<Vector3d>(decA, "Orientation"));
		}

		[Fact]
		public void OpeningABakedModelWithAnAnswerDrawsItsPointsAndFrames()
		{
			// The path has no extension, because the bake appends .sdb when saving.
			string path = Path.Combine(Path.GetTempPath(), "zenvinia-open-answer");
			var doc = Host.NewDocument();
			var frame = Host.Add<ggCreateFrame>(doc);
			Host.Set(frame, "Frame Prop", 1);
			Host.Set(frame, "Node/CL", new Point3d(0, 0, 0), new Point3d(5000, 0, 0));
			Host.Set(frame, "Node 2", new Point3d(5000, 0, 0), new Point3d(5000, 0, 3000));
			var bake = Host.Add<fensaNoBakeModel>(doc);
			Host.Set(bake, "Enabled", true);
			Host.Set(bake, "Save File", true);
			Host.Set(bake, "Save Path", path);
			// The plug-in is loaded before the open script runs.
			Host.PlugIn();
			using (Host.Licensed())
			{
				doc.NewSolution(false);
				// The bake saves under the program's extension (.sdb); the plug-in opens its text form (.s2k), which the stand-in's file is.
				File.Copy(path + ".sdb", path + ".s2k", true);
				Assert.True(RhinoApp.RunScript("_-Open \"" + path + ".s2k\" Enter", false));
			}
			var drawn = RhinoDoc.ActiveDoc.Objects.Select(o => o.Geometry).ToList();
			// The two frames share the node at (5000,0,0), so three points and two curves are
			// drawn.
			Assert.Equal(3, drawn.OfType<Rhino.Geometry.Point>().Count());
			Assert.Equal(2, drawn.OfType<Curve>().Count());
		}

		[Fact]
		public void RhinoFindsTheLoadedPlugInByItsId()
		{
			Host.PlugIn();
			// GetPlugInInfo may give null; with ?. and == true, a null fails the assertion instead
			// of throwing.
			Assert.True(Rhino.PlugIns.PlugIn.GetPlugInInfo(ggPluginBasic.mPlugInID)?.IsLoaded == true);
		}
	}
}
