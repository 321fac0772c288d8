/*
 * Builds, wires and solves Grasshopper components in documents made through Host, then reads
 * outputs with Host's value helpers. One test carries unit settings from one document through a
 * serialized chunk into a later document. Another passes areas through a group and a decompose
 * step before taking their orientation planes. The last copies a frame by a translation. xUnit
 * builds a new class instance per fact, so the doc field is a fresh document for each test.
 */
using System;
using System.Linq;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using Xunit;
using ZenviNia.GH;
using ZenviNia.GH.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Tests
{
	/// <summary>Decompose components, transformed copies and the document's unit settings.</summary>
	public class DecomposeAndSettingsTests
	{
		readonly GH_Document doc = Host.NewDocument();
		T Add<T>() where T : GH_Component, new() => Host.Add<T>(doc);

		[Fact]
		public void SettingsReadWithASavedDefinitionReachItsDocument()
		{
			// The saved definition's settings (units Feet), written from a first document.
			var written = ggGHSettingsDocObject.EnsureSettings(doc);
			// Feet is set before Write, so the chunk that Read replays carries it.
			written.DocumentUnits = UnitSystem.Feet;
			var chunk = new GH_IO.Serialization.GH_Chunk("Object");
			written.Write(chunk);
			// Opening it: read while the second document is not yet open (the settings are held as pending), then the document comes.
			ggGHSettingsDocObject.FindSettings(null).Read(chunk);
			var opened = new GH_Document();
			try
			{
				// The second document is registered and solved only after the settings were read,
				// so they must reach it afterwards.
				Instances.DocumentServer.AddDocument(opened);
				var point = Host.Add<ggCreateOrFindPoint>(opened);
				Host.Set(point, "Location", new Point3d(10, 0, 0));
				opened.NewSolution(false);

				Assert.Equal(UnitSystem.Feet, ggGHSettingsDocObject.FindSettings(opened).DocumentUnits);
				// A location of 10 read in feet is expected as 3.048 (10 × 0.3048), so node
				// coordinates are held in metres.
				Assert.Equal(3.048, Host.Value<SapNode>(point, "Point").m_Location.X, 9);
			}
			finally { GGRhino.GGRhino.setScales(UnitSystem.Millimeters); }
		}

		// A horizontal and a vertical area given through a group, with two frames in the model too.
		[Fact]
		public void ElementOrientationGivesTheAreasOwnPlanes()
		{
			var frame = Add<ggCreateFrame>();
			Host.Set(frame, "Frame Prop", 1);
			// Two values per input make two frames: (0,0,0) to (5000,0,0) and (5000,0,0) to
			// (5000,0,3000).
			Host.Set(frame, "Node/CL", new Point3d(0, 0, 0), new Point3d(5000, 0, 0));
			Host.Set(frame, "Node 2", new Point3d(5000, 0, 0), new Point3d(5000, 0, 3000));
			var area = Add<fensaNoCreateArea>();
			// The first perimeter lies in the XY plane and the second in the XZ plane. Each closes
			// back on its start point.
			Host.Set(area, "Perimeter", new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(4000, 0, 0), new Point3d(4000, 3000, 0), new Point3d(0, 0, 0) }),
				new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(4000, 0, 0), new Point3d(4000, 0, 3000), new Point3d(0, 0, 0) }));
			var group = Add<ggCreateList>();
			Host.Wire(group, "StructObj", area, "Structure Area");
			Host.Set(group, "Name", "A");
			var dec = Add<ggDecomposeGroup>();
			Host.Wire(dec, "Group", group, "Group");
			var orient = Add<ggElementOrientation>();
			Host.Wire(orient, "Elements", dec, "Areas");
			doc.NewSolution(false);

			var areas = Host.Values(area, "Structure Area").Cast<SAPArea>().ToArray();
			// The areas are expected as ids 1 and 2 even though two frames were made, so area ids
			// do not continue the frames' count.
			Assert.Equal(new[] { 1, 2 }, areas.Select(a => a.ID));
			// The planes must match each area's own OrientationPlane, in the same order as the
			// areas.
			Assert.Equal(areas.Select(a => a.OrientationPlane()), Host.Values(orient, "Orientation Planes").Cast<Plane>());
		}

		[Fact]
		public void TransformedFrameKeepsItsAttributesWithAGuidOfItsOwn()
		{
			var rel = Add<ggBeamRelease>();
			Host.Set(rel, "Release zz", true);
			var atts = Add<fensaNoFrameAtts>();
			Host.Wire(atts, "Release A", rel, "Release");
			var frame = Add<ggCreateFrame>();
			Host.Set(frame, "Frame Prop", 1);
			Host.Set(frame, "Node/CL", new Point3d(0, 0, 0));
			Host.Set(frame, "Node 2", new Point3d(5000, 0, 0));
			// Cardinal 2 is read back as BOTRIGHT, as checked below.
			Host.Set(frame, "Cardinal", 2);
			Host.Set(frame, "Name", "B1");
			Host.Set(frame, "Guid", Guid.NewGuid().ToString());
			Host.Wire(frame, "Frame Atts", atts, "Frame Atts");
			var move = Add<ggTransformStructure>();
			// The copy is moved 3000 along X.
			Host.Set(move, "Transform", Transform.Translation(new Vector3d(3000, 0, 0)));
			Host.Wire(move, "Structure", frame, "Frame Element");
			doc.NewSolution(false);

			var f = Host.Value<SAPFrame>(frame, "Frame Element");
			var copy = Host.Value<SAPFrame>(move, "Transformed Structure");
			Assert.Equal("B1", copy.Name);
			Assert.Equal(f.CardinalPoint, copy.CardinalPoint);
			Assert.Equal(SAPSect.Cardinal.BOTRIGHT, copy.CardinalPoint);
			// Only end A was given the zz release, so index 0 is released and index 1 is not.
			Assert.True(copy.mEndRelease[0].zz && !copy.mEndRelease[1].zz);
			Assert.NotEqual(Guid.Empty, copy.Guid);
			// The copy gets a non-empty Guid that differs from the source frame's, while name,
			// cardinal point and releases carry over.
			Assert.NotEqual(f.Guid, copy.Guid);
		}
	}
}
