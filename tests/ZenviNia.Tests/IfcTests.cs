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
	public class IfcTests
	{
		[Fact]
		public void AModelWrittenToIfcAndReadBackKeepsItsNodesMembersAndProperties()
		{
			var model = new StructureAnalysisModel();
			AnalysisData ad = model.AnalysisData;
			var steel = new SapMaterial(1, "S355", 2e11, 0.3, 8e10, 7850, 1.2e-5, 0) { mFy = 355e6 };
			ad.ctm.Add(steel);
			ad.csw.Add(new SAPSect(1, "C100", steel) { StructProperty = new StructCProperties("C100", 0.1, 0.05, 0.015, 0.002, 0.003) });
			bool found;
			int level = 1;
			SapNode n1 = ad.allocateNode(new Point3d(0, 0, 0), ref level, 0.001, out found);
			SapNode n2 = ad.allocateNode(new Point3d(5, 0, 0), ref level, 0.001, out found);
			SapNode n3 = ad.allocateNode(new Point3d(5, 0, 3), ref level, 0.001, out found);
			n1.structRestraint = new StructNodeRestraint(true, true, true, true, true, true);
			ad.addFrame(new SAPFrame(1, 1, n1.cyc, n2.cyc));
			ad.addFrame(new SAPFrame(2, 1, n2.cyc, n3.cyc));

			string path = Path.Combine(Path.GetTempPath(), "zenvinia-roundtrip.ifc");
			Assert.True(model.ConvertToIFC(ModelView.Ifc4, new StructureAnalysisModel.ConvertToIfcOptions()).WriteFile(path));
			var db = new DatabaseIfc(path);
			var back = new StructureAnalysisModel();
			(db.Context as IfcProject).extractStructureAnalysis(back, new IfcStructuralAnalysisModel.ConvertFromIfcOptions(db.ScaleSI));

			var nodes = back.AnalysisData.ctf.Cast<SapNode>().ToList();
			Assert.Equal(new[] { n1.m_Location, n2.m_Location, n3.m_Location }.OrderBy(p => p.X + p.Z), nodes.Select(n => n.m_Location).OrderBy(p => p.X + p.Z));
			var fixedNode = nodes.Single(n => n.m_Location.DistanceTo(Point3d.Origin) < 1e-9);
			Assert.True(fixedNode.structRestraint.X && fixedNode.structRestraint.ZZ);
			var frames = back.AnalysisData.ctb.Cast<SAPFrame>().ToList();
			Assert.Equal(2, frames.Count);
			Assert.Equal(5.0 + 3.0, frames.Sum(f => back.AnalysisData.ctf[f.die[0]].m_Location.DistanceTo(back.AnalysisData.ctf[f.die[1]].m_Location)), 9);
			var section = back.AnalysisData.csw.Cast<SAPSect>().Single();
			Assert.Equal("C100", section.Name);
			var profile = Assert.IsType<StructCProperties>(section.StructProperty);
			Assert.Equal(new[] { 0.1, 0.05, 0.015, 0.002 }, new[] { profile.h, profile.b, profile.Girth, profile.tw }.Select(v => System.Math.Round(v, 9)));
			var material = back.AnalysisData.ctm.Cast<StructMaterial>().Single();
			Assert.Equal(2e11, material.E, 3);
		}
	}
}
