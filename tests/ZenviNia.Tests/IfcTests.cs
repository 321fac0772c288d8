/*
 * Checks an IFC4 round trip of a two-member steel frame: the nodes, the restraint at the origin,
 * the member lengths, the C100 profile and the material stiffness. A further case renames the
 * material through a mapping file. RoundTrip builds, writes, reopens and extracts in one call and
 * returns the original node locations beside the read data, so each test compares values and not
 * ids. A last test writes a single IFC2x3 material through SetMechanical and expects no property
 * values in the file.
 */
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
	public class IfcTests
	{
		// A steel C100 frame fixed at the origin, 5 m along and then 3 m up, written to IFC and read back
		// (through the material mapping file when given).
		static (Point3d[] points, AnalysisData back) RoundTrip(string name, string map = null)
		{
			var model = new StructureAnalysisModel();
			AnalysisData ad = model.AnalysisData;
			var steel = new SapMaterial(1, "S355", 2e11, 0.3, 8e10, 7850, 1.2e-5, 0) { mFy = 355e6 };
			ad.mStructMaterials.Add(steel);
			ad.mFrameSections.Add(new SAPSect(1, "C100", steel) { StructProperty = new StructCProperties("C100", 0.1, 0.05, 0.015, 0.002, 0.003) });
			int level = 1;
			// The three nodes make an L, 5 m along X and then 3 m up Z; the first node is then
			// fully fixed.
			var nodes = new[] { new Point3d(0, 0, 0), new Point3d(5, 0, 0), new Point3d(5, 0, 3) }.Select(p => ad.allocateNode(p, ref level, 0.001, out bool found)).ToArray();
			nodes[0].structRestraint = new StructNodeRestraint(true, true, true, true, true, true);
			ad.addFrame(new SAPFrame(1, 1, nodes[0].mId, nodes[1].mId));
			ad.addFrame(new SAPFrame(2, 1, nodes[1].mId, nodes[2].mId));

			string path = Path.Combine(Path.GetTempPath(), name);
			Assert.True(model.ConvertToIFC(ModelView.Ifc4, new StructureAnalysisModel.ConvertToIfcOptions()).WriteFile(path));
			var db = new DatabaseIfc(path);
			var back = new StructureAnalysisModel();
			(db.Context as IfcProject).extractStructureAnalysis(back, new IfcStructuralAnalysisModel.ConvertFromIfcOptions(db.ScaleSI) { MappingMaterialsFilename = map });
			// Locations come from the original nodes so callers can compare them with what was
			// read back.
			return (nodes.Select(n => n.m_Location).ToArray(), back.AnalysisData);
		}

		[Fact]
		public void AModelWrittenToIfcAndReadBackKeepsItsNodesMembersAndProperties()
		{
			var (points, back) = RoundTrip("zenvinia-roundtrip.ifc");

			var nodes = back.mSapNodes.Cast<SapNode>().ToList();
			// Sorting by X+Z orders the three locations as 0, 5 and 8, so both lists line up
			// however the read nodes are numbered.
			Assert.Equal(points.OrderBy(p => p.X + p.Z), nodes.Select(n => n.m_Location).OrderBy(p => p.X + p.Z));
			var fixedNode = nodes.Single(n => n.m_Location.DistanceTo(Point3d.Origin) < 1e-9);
			// One translation flag and one rotation flag are checked as a sample of the full
			// fixity.
			Assert.True(fixedNode.structRestraint.X && fixedNode.structRestraint.ZZ);
			var frames = back.mFrames.Cast<SAPFrame>().ToList();
			Assert.Equal(2, frames.Count);
			// The summed member lengths must be 8, the 5 m member plus the 3 m one, to 9 places.
			Assert.Equal(5.0 + 3.0, frames.Sum(f => back.mSapNodes[f.mNodeIds[0]].m_Location.DistanceTo(back.mSapNodes[f.mNodeIds[1]].m_Location)), 9);
			var section = back.mFrameSections.Cast<SAPSect>().Single();
			Assert.Equal("C100", section.Name);
			var profile = Assert.IsType<StructCProperties>(section.StructProperty);
			// The first four constructor values come back as h, b, Girth and tw; the fifth is not
			// checked.
			Assert.Equal(new[] { 0.1, 0.05, 0.015, 0.002 }, new[] { profile.h, profile.b, profile.Girth, profile.tw }.Select(v => System.Math.Round(v, 9)));
			var material = back.mStructMaterials.Cast<StructMaterial>().Single();
			Assert.Equal(2e11, material.E, 3);
		}

		[Fact]
		public void AMaterialMappingLineWithASemicolonMapsTheMaterial()
		{
			// The Karamba export's mapping lines are ';' delimited.
			string map = Path.Combine(Path.GetTempPath(), "zenvinia-review-map.txt");
			// The single mapping line maps S355, the name the model writes, to A992Fy50.
			File.WriteAllLines(map, new[] { "S355;A992Fy50" });
			var material = RoundTrip("zenvinia-review-map.ifc", map).back.mStructMaterials.Cast<StructMaterial>().Single();

			Assert.Equal("A992Fy50", material.Name);
			// A material that was mapped must come back marked EXTERNAL.
			Assert.Equal(StructObj.STATUS.EXTERNAL, material.Status);
		}

		[Fact]
		public void AnIfc2x3MaterialWritesNoPropertyValues()
		{
			var db = new DatabaseIfc(false, ReleaseVersion.IFC2x3);
			var ids = new List<int>();
			// SetMechanical reports any new entity ids through ids. An empty list and a file
			// without single-value properties show that nothing was written for IFC2x3.
			new IfcMaterial(db, "S355").SetMechanical(0, 2e11, 8e10, 0.3, 1.2e-5, 7850, ids);
			string path = Path.Combine(Path.GetTempPath(), "zenvinia-review-2x3.ifc");
			Assert.True(db.WriteFile(path));

			Assert.Empty(ids);
			Assert.DoesNotContain("IFCPROPERTYSINGLEVALUE", File.ReadAllText(path));
		}
	}
}
