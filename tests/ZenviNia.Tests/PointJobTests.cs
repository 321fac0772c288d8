/*
 * Checks ggCreateOrFindPoint: the nodes it creates, their names, restraints and units, and that
 * they are registered in the active model. It also checks that a nearby existing node is found
 * again unless a negative tolerance forces a new one, and that an empty component gives nothing
 * but a warning. Nodes reads its output as StructNode values.
 */
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;

namespace ZenviNia.Tests
{
	public class PointJobTests
	{
		/// <summary>
		/// Unwraps each GH_Node on the "Point" output to its StructNode.
		/// </summary>
		static StructNode[] Nodes(GH_Component c) => Host.Output(c, "Point").Cast<GH_Node>().Select(n => n.Value).ToArray();

		[Fact]
		public void CreatesRestrainedNamedPointsInTheDocumentsModel()
		{
			var doc = Host.NewDocument();
			var restraint = Host.Add<ggNodeRestraint>(doc);
			Host.Set(restraint, "Restraint X", true);
			Host.Set(restraint, "Restraint Y", true);
			Host.Set(restraint, "Restraint Z", true);
			var atts = Host.Add<ggPointAtts>(doc);
			// Two names pair with the two locations given below.
			Host.Set(atts, "Name", "N1", "N2");
			Host.Wire(atts, "Restraint", restraint, "Restraint");
			var point = Host.Add<ggCreateOrFindPoint>(doc);
			Host.Set(point, "Location", new Point3d(0, 0, 0), new Point3d(5000, 0, 0));
			Host.Wire(point, "Point Atts", atts, "Point Atts");
			doc.NewSolution(false);

			var nodes = Nodes(point);
			// In an enabled model a node's name carries its id before the given name.
			Assert.Equal(new[] { "Element" + nodes[0].ID + "_N1", "Element" + nodes[1].ID + "_N2" }, nodes.Select(n => n.Name));
			// Grasshopper works in the document's millimetres, the model in metres.
			Assert.Equal(5.0, nodes[1].Point.DistanceTo(nodes[0].Point), 9);
			// Only the three translations are restrained; rotation about X stays free.
			Assert.All(nodes, n => Assert.True(n.Restraint.X && n.Restraint.Y && n.Restraint.Z && !n.Restraint.XX));
			// The output node is the very instance the active model stores under its ID.
			Assert.Same(nodes[1], pelnoVan.ActiveModel.AnalysisData.mNodes[nodes[1].ID]);
		}

		[Fact]
		public void FindsAnExistingPointWithinToleranceAndCreatesOneWhenForced()
		{
			var doc = Host.NewDocument();
			var first = Host.Add<ggCreateOrFindPoint>(doc);
			Host.Set(first, "Location", new Point3d(1000, 2000, 0));
			var near = Host.Add<ggCreateOrFindPoint>(doc);
			// A point 0.2 mm away is found again, so it shares the first node's ID.
			Host.Set(near, "Location", new Point3d(1000.2, 2000, 0));
			var forced = Host.Add<ggCreateOrFindPoint>(doc);
			Host.Set(forced, "Location", new Point3d(1000, 2000, 0));
			// A tolerance of -1 makes the component create a node even where one already exists.
			Host.Set(forced, "Detect Tol", -1.0);
			doc.NewSolution(false);

			Assert.Equal(Nodes(first)[0].ID, Nodes(near)[0].ID);
			Assert.NotEqual(Nodes(first)[0].ID, Nodes(forced)[0].ID);
		}

		[Fact]
		public void AnInputLeftEmptyGivesNoPoint()
		{
			var doc = Host.NewDocument();
			var point = Host.Add<ggCreateOrFindPoint>(doc);
			doc.NewSolution(false);

			Assert.Empty(Host.Output(point, "Point"));
			// With no location there is no node, only a warning.
			Assert.NotEmpty(point.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
		}
	}
}
