/*
 * Bakes grid systems into the analysis program through Host.Bake and counts the rows in its
 * database tables. Each grid is expected to add one coordinate system and one row per grid line.
 */
using Grasshopper.Kernel;
using Rhino.Geometry;
using SAP2000v1;
using Xunit;
using ZenviNia.GH.Structure;

namespace ZenviNia.Tests
{
	public class GridBakeTests
	{
		// A document holding a Cartesian grid of 3 X, 2 Y and 2 Z lines.
		static GH_Document CartesianGrid()
		{
			var doc = Host.NewDocument();
			var grid = Host.Add<ggCreateGridCartesianSystem>(doc);
			Host.Set(grid, "Name", "G1");
			Host.Set(grid, "Lables X", "A", "B", "C");
			Host.Set(grid, "Grids X Ords", 0.0, 5000.0, 10000.0);
			Host.Set(grid, "Lables Y", "1", "2");
			Host.Set(grid, "Grids Y Ords", 0.0, 6000.0);
			Host.Set(grid, "Lables Z", "Z1", "Z2");
			Host.Set(grid, "Grids Z Ords", 0.0, 3000.0);
			return doc;
		}

		// The rows a database table of the program holds.
		static int Records(cSapModel sap, string table)
		{
			int version = 0, n = 0; string[] fields = null, data = null;
			// The returned status is not checked; n stays 0 if the call fills nothing.
			sap.DatabaseTables.GetTableForEditingArray(table, "", ref version, ref fields, ref n, ref data);
			return n;
		}

		[Fact]
		public void ACartesianGridReachesANewModel()
		{
			var sap = Host.Bake(CartesianGrid());

			Assert.Equal(1, Records(sap, "Coordinate Systems"));
			// 3 X lines, 2 Y lines and 2 Z lines make 7 rows.
			Assert.Equal(7, Records(sap, "Grid Lines"));
		}

		[Fact]
		public void CartesianAndGeneralGridLinesBothReachTheProgram()
		{
			var doc = CartesianGrid();
			var general = Host.Add<ggCreateGridGeneralSystem>(doc);
			Host.Set(general, "Name", "G2");
			Host.Set(general, "Lables G", "D1", "D2");
			Host.Set(general, "General Grids", new LineCurve(new Point3d(0, 0, 0), new Point3d(5000, 6000, 0)), new LineCurve(new Point3d(5000, 0, 0), new Point3d(10000, 6000, 0)));
			var sap = Host.Bake(doc);

			Assert.Equal(2, Records(sap, "Coordinate Systems"));
			Assert.Equal(7, Records(sap, "Grid Lines"));
			// The general grid adds a second system and its two lines in a separate table, leaving
			// Grid Lines at 7.
			Assert.Equal(2, Records(sap, "Grid Lines - General"));
		}
	}
}
