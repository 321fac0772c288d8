using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rhino.Geometry;
using Xunit;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Tests
{
	public class IfcReviewTests
	{
		[Fact]
		public void AMaterialMappingLineWithASemicolonMapsTheMaterial()
		{
			var model = new StructureAnalysisModel();
			AnalysisData ad = model.AnalysisData;
			var steel = new SapMaterial(1, "S355", 2e11, 0.3, 8e10, 7850, 1.2e-5, 0);
			ad.ctm.Add(steel);
			ad.csw.Add(new SAPSect(1, "C100", steel) { StructProperty = new StructCProperties("C100", 0.1, 0.05, 0.015, 0.002, 0.003) });
			bool found;
			int level = 1;
			SapNode n1 = ad.allocateNode(new Point3d(0, 0, 0), ref level, 0.001, out found);
			SapNode n2 = ad.allocateNode(new Point3d(5, 0, 0), ref level, 0.001, out found);
			ad.addFrame(new SAPFrame(1, 1, n1.cyc, n2.cyc));
			string path = Path.Combine(Path.GetTempPath(), "zenvinia-review-map.ifc"), map = Path.Combine(Path.GetTempPath(), "zenvinia-review-map.txt");
			Assert.True(model.ConvertToIFC(ModelView.Ifc4, new StructureAnalysisModel.ConvertToIfcOptions()).WriteFile(path));
			// The Karamba export's mapping lines are ';' delimited.
			File.WriteAllLines(map, new[] { "S355;A992Fy50" });

			var db = new DatabaseIfc(path);
			var back = new StructureAnalysisModel();
			(db.Context as IfcProject).extractStructureAnalysis(back, new IfcStructuralAnalysisModel.ConvertFromIfcOptions(db.ScaleSI) { MappingMaterialsFilename = map });

			var material = back.AnalysisData.ctm.Cast<StructMaterial>().Single();
			Assert.Equal("A992Fy50", material.Name);
			Assert.Equal(StructObj.STATUS.EXTERNAL, material.Status);
		}

		[Fact]
		public void AnIfc2x3MaterialWritesNoPropertyValues()
		{
			var db = new DatabaseIfc(false, ReleaseVersion.IFC2x3);
			var ids = new List<int>();
			new IfcMaterial(db, "S355").SetMechanical(0, 2e11, 8e10, 0.3, 1.2e-5, 7850, ids);
			string path = Path.Combine(Path.GetTempPath(), "zenvinia-review-2x3.ifc");
			Assert.True(db.WriteFile(path));

			Assert.Empty(ids);
			Assert.DoesNotContain("IFCPROPERTYSINGLEVALUE", File.ReadAllText(path));
		}
	}
}
