/*
 * Checks the frame-creation component. It must take existing points as its end nodes and record
 * the frame in the active model's frame table. Without a property it makes nothing. After being
 * read back from a saved chunk it must write the same id string again.
 */
using System.Linq;
using Rhino.Geometry;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;

namespace ZenviNia.Tests
{
	public class FrameJobTests
	{
		[Fact]
		public void CreatesAFrameBetweenTwoPointsWithItsProperty()
		{
			var doc = Host.NewDocument();
			var points = Host.Add<ggCreateOrFindPoint>(doc);
			Host.Set(points, "Location", new Point3d(0, 0, 0), new Point3d(0, 0, 3000));
			var frame = Host.Add<ggCreateFrame>(doc);
			Host.Set(frame, "Frame Prop", 7);
			Host.Set(frame, "Node/CL", new Point3d(0, 0, 0));
			Host.Set(frame, "Node 2", new Point3d(0, 0, 3000));
			Host.Set(frame, "Angle", 90.0);
			doc.NewSolution(false);

			var beam = Host.Output(frame, "Frame Element").Cast<GH_Beam>().Single().Value;
			var ends = Host.Output(points, "Point").Cast<GH_Node>().Select(n => n.Value.ID).ToArray();
			// The frame's ends are found among the existing points, not created again.
			Assert.Equal(ends, new[] { beam.NodeA, beam.NodeB });
			Assert.Equal(7, beam.PropID);
			// The output must be the very object stored in the active model under the frame's ID.
			Assert.Same(beam, pelnoVan.ActiveModel.AnalysisData.mFrames[beam.ID]);
		}

		[Fact]
		public void WithoutAPropertyNoFrameIsMade()
		{
			var doc = Host.NewDocument();
			var frame = Host.Add<ggCreateFrame>(doc);
			Host.Set(frame, "Node/CL", new Point3d(0, 0, 0));
			Host.Set(frame, "Node 2", new Point3d(0, 0, 3000));
			doc.NewSolution(false);

			Assert.Empty(Host.Output(frame, "Frame Element"));
		}

		[Fact]
		public void AReopenedFrameWritesItsStableIdsAgain()
		{
			var doc = Host.NewDocument();
			var frame = Host.Add<ggCreateFrame>(doc);
			Host.Set(frame, "Frame Prop", 7);
			Host.Set(frame, "Node/CL", new Point3d(0, 0, 0));
			Host.Set(frame, "Node 2", new Point3d(0, 0, 3000));
			doc.NewSolution(false);
			// Ids are minimized before the write, so ggIds holds the values the reopened copy must
			// reproduce.
			ZenviNia.GH.ggGuidComp.MinimizeUniqueIds(doc);
			var saved = new GH_IO.Serialization.GH_Chunk("Object");
			frame.Write(saved);

			var reopened = new ggCreateFrame();
			reopened.Read(saved);
			var again = new GH_IO.Serialization.GH_Chunk("Object");
			reopened.Write(again);
			// With ?., a missing SAP chunk after the reread fails the comparison instead of
			// throwing.
			Assert.Equal(saved.FindChunk("SAP").GetString("ggIds"), again.FindChunk("SAP")?.GetString("ggIds"));
		}
	}
}
