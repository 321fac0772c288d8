using System.Linq;
using SAP2000v1;
using Xunit;
using ZenviNia.GH.Structure;

namespace ZenviNia.Tests
{
	public class GridBakeTests
	{
		[Fact]
		public void ACartesianGridReachesANewModel()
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
			var sap = Host.Bake(doc);

			Assert.Equal(1, Records(sap, "Coordinate Systems"));
			Assert.Equal(7, Records(sap, "Grid Lines"));
		}

		// The rows a database table of the program holds.
		internal static int Records(cSapModel sap, string table)
		{
			int version = 0, n = 0; string[] fields = null, data = null;
			sap.DatabaseTables.GetTableForEditingArray(table, "", ref version, ref fields, ref n, ref data);
			return n;
		}
	}
}
