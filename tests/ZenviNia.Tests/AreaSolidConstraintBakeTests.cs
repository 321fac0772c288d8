using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Rhino.Geometry;
using Xunit;
using ZenviNia.GH.Structure;

namespace ZenviNia.Tests
{
	public class AreaSolidConstraintBakeTests
	{
		// The records of a kind in the analysis program's saved text form: the name line, then a line per property.
		static string[] Saved(string kind)
		{
			string path = Path.Combine(Path.GetTempPath(), "t16state.sdb");
			Assert.Equal(0, Baked.Sap.File.Save(path));
			return Regex.Split(File.ReadAllText(path), "\n(?=\\S)").Where(r => r.StartsWith(kind + "\t")).ToArray();
		}

		[Fact]
		public void AConstraintWithNoNameReachesItsPoints()
		{
			var doc = Host.NewDocument();
			var points = Host.Add<ggCreateOrFindPoint>(doc);
			Host.Set(points, "Location", new Point3d(0, 0, 0), new Point3d(5000, 0, 0));
			var group = Host.Add<ggCreateList>(doc);
			Host.Wire(group, "StructObj", points, "Point");
			Host.Set(group, "Name", "G");
			var body = Host.Add<ggCreateConstraintBody>(doc);
			Host.Wire(body, "Group of SAP Points", group, "Group");
			Host.Set(body, "Constraint X", true);
			Host.Bake(doc);

			string name = Saved("Constraint").Single().Split('\t', '\n')[1];
			Assert.Equal(2, Saved("Point").Count(p => p.Split('\n').Contains("\t@Constraint\tS\t1\t" + name)));
		}
	}
}
