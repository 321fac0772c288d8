/*
 * Builds a small analysis model in memory, writes it to an IFC4 file, parses that file into a
 * fresh model and checks what survives the trip: the load patterns, the slab area with its shell
 * property and material, and the node, frame and area loads. The order matters: ConvertToIFC and
 * WriteFile first, then reopening the file, then extractStructureAnalysis on the parsed project.
 * Loads are matched back by their type, the name of their pattern and the locations of the nodes
 * they sit on. That way the checks do not depend on ids being kept.
 */
using System.IO;
using System.Linq;
using Rhino.Geometry;
using Xunit;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Tests
{
	public class IfcLoadTests
	{
		// A 5 m steel frame along the edge of a 5 x 4 m concrete slab, a node load in DEAD, a frame
		// and an area load in LIVE, written to IFC and read back.
		[Fact]
		public void LoadPatternsLoadsAndAreasComeBackFromIfc()
		{
			var model = new StructureAnalysisModel();
			AnalysisData ad = model.AnalysisData;
			// Two materials are added so the slab's material can be told apart by name after the
			// read; only the steel gets a yield stress.
			var steel = new SapMaterial(1, "S355", 2e11, 0.3, 8e10, 7850, 1.2e-5, 0) { mFy = 355e6 };
			var concrete = new SapMaterial(2, "C30", 3e10, 0.2, 1.25e10, 2400, 1e-5, 0);
			ad.mStructMaterials.Add(steel);
			ad.mStructMaterials.Add(concrete);
			ad.mFrameSections.Add(new SAPSect(1, "C100", steel) { StructProperty = new StructCProperties("C100", 0.1, 0.05, 0.015, 0.002, 0.003) });
			// The shell names its material "C30" and also points at it through mMatIndex 2; the
			// read-back check follows the index.
			ad.mAreaProps.Add(new SAPShell(1, "Slab200", ShellType.Shell, false, "C30", 0, 0.2, 0.2, System.Drawing.Color.Empty, null) { mMatIndex = 2 });
			int level = 1;
			var points = new[] { new Point3d(0, 0, 0), new Point3d(5, 0, 0), new Point3d(5, 4, 0), new Point3d(0, 4, 0) };
			// allocateNode places each corner within a 0.001 tolerance and updates level by
			// reference; the found flag is not needed because the four corners are metres apart.
			var nodes = points.Select(p => ad.allocateNode(p, ref level, 0.001, out bool found)).ToArray();
			nodes[0].structRestraint = new StructNodeRestraint(true, true, true, true, true, true);
			ad.addFrame(new SAPFrame(1, 1, nodes[0].mId, nodes[1].mId));
			// The area takes the four corner ids in order, so its outline is the 5 x 4 rectangle.
			ad.addArea(new SAPArea(1, 1, nodes.Select(n => n.mId).ToArray()));
			ad.mLoadPatterns.Add(new SAPLoadPattern(1, "DEAD", SAPLoadPattern.LOADTYPE.DEAD, 1));
			// LIVE uses a different type and a zero self-weight multiplier, so each pattern has
			// its own pair in the check below.
			ad.mLoadPatterns.Add(new SAPLoadPattern(2, "LIVE", SAPLoadPattern.LOADTYPE.OTHER, 0));
			// The checks below expect the node load in DEAD, and the UDL and the area pressure in
			// LIVE; explicit mIds 1 to 3 keep the three loads distinct.
			ad.mStructLoads.Add(new StructLoadNode(1, nodes[2].mId, new Vector3d(0, 0, -10000), new Vector3d(0, 500, 0)) { mId = 1 });
			ad.mStructLoads.Add(new StructLoadBeamUDL(1, ad.mLoadPatterns[2], AxisReference.GLOBAL, false, DIRECTION.Z, -2.5) { mId = 2 });
			ad.mStructLoads.Add(new SAPLoadAreaUniform(1, 2, 3000, AxisReference.LOCAL, false, CARTAXIS.Z) { mId = 3 });

			string path = Path.Combine(Path.GetTempPath(), "zenvinia-loads.ifc");
			Assert.True(model.ConvertToIFC(ModelView.Ifc4, new StructureAnalysisModel.ConvertToIfcOptions()).WriteFile(path));
			var db = new DatabaseIfc(path);
			var back = new StructureAnalysisModel();
			(db.Context as IfcProject).extractStructureAnalysis(back, new IfcStructuralAnalysisModel.ConvertFromIfcOptions(db.ScaleSI));
			AnalysisData bd = back.AnalysisData;

			var patterns = bd.mLoadPatterns.Cast<SAPLoadPattern>().ToList();
			Assert.Equal(new[] { "DEAD", "LIVE" }, patterns.Select(p => p.Name).OrderBy(n => n));
			// Multipliers are rounded to 9 places so small round-off in the file text cannot fail
			// the exact tuple comparison.
			Assert.Equal(new[] { (SAPLoadPattern.LOADTYPE.DEAD, 1.0), (SAPLoadPattern.LOADTYPE.OTHER, 0.0) }, patterns.OrderBy(p => p.Name).Select(p => (p.mLoadType, System.Math.Round(p.mSelfWeightMltpr, 9))));
			// These local helpers give a load's pattern name through its LoadCaseIndex and a node
			// id's location in the read model.
			string pattern(StructLoad l) => bd.mLoadPatterns[l.LoadCaseIndex].Name;
			Point3d at(int id) => bd.mSapNodes[id].m_Location;

			var area = bd.mSapAreas.Cast<SAPArea>().Single();
			// Sorting by X*10+Y puts both corner lists in one order: (0,0) gives 0, (0,4) gives 4,
			// (5,0) gives 50 and (5,4) gives 54. This makes the check independent of node order in
			// the read area.
			Assert.Equal(points.OrderBy(p => p.X * 10 + p.Y), area.mNodeIds.Select(at).OrderBy(p => p.X * 10 + p.Y));
			var shell = bd.mAreaProps[area.mPropId];
			Assert.Equal(0.2, shell.mThickness, 9);
			Assert.Equal("C30", bd.mStructMaterials[shell.mMatIndex].Name);

			var loads = bd.mStructLoads.Cast<StructLoad>().ToList();
			Assert.Equal(3, loads.Count);
			var node = Assert.Single(loads.OfType<StructLoadNode>());
			// The node load must sit on the node at (5,4,0), keep its force and moment, and come
			// back flagged as global.
			Assert.Equal(("DEAD", points[2], new Vector3d(0, 0, -10000), new Vector3d(0, 500, 0), true), (pattern(node), at(node.mAppliedTo), node.mForce, node.mMoment, node.mGlobal));
			var udl = Assert.Single(loads.OfType<StructLoadBeamUDL>());
			// The frame is found through the UDL's mAppliedTo; its end nodes must be the edge from
			// (0,0,0) to (5,0,0).
			var frame = bd.mFrames[udl.mAppliedTo];
			Assert.Equal(("LIVE", points[0], points[1], DIRECTION.Z, AxisReference.GLOBAL, false), (pattern(udl), at(frame.mNodeIds[0]), at(frame.mNodeIds[1]), udl.mDir, udl.mAxisRef, udl.mProjected));
			Assert.Equal(-2.5, udl.mLoad, 9);
			var pressure = Assert.Single(loads.OfType<SAPLoadAreaUniform>());
			// The pressure must point at the read area's own id. Its CARTAXIS.Z input comes back
			// as DIRECTION.Z with the local axis kept.
			Assert.Equal(("LIVE", area.mId, DIRECTION.Z, AxisReference.LOCAL, false), (pattern(pressure), pressure.mAppliedTo, pressure.mDir, pressure.mAxisRef, pressure.mProjected));
			Assert.Equal(3000, pressure.mLoad, 9);
		}
	}
}
