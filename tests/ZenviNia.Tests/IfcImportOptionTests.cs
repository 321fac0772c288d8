using System.IO;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using SAP2000v1;
using Xunit;
using ZenviNia.GH;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;

namespace ZenviNia.Tests
{
	/// <summary>The class filters of the convert-from-IFC options, applied to the members the import reads.</summary>
	public class IfcImportOptionTests
	{
		readonly GH_Document doc = Host.NewDocument();
		T Add<T>() where T : GH_Component, new() => Host.Add<T>(doc);

		// Frames 1 (5 m) and 2 (3 m) written to IFC and converted back with the options from a
		// class filter on the given input of the options component (plan seek in the file's metres);
		// the frames and points baked.
		(int frames, int points) Convert(string filterInput, string name)
		{
			var frame = Add<ggCreateFrame>();
			Host.Set(frame, "Frame Prop", 1);
			Host.Set(frame, "Node/CL", new Point3d(0, 0, 0), new Point3d(5000, 0, 0));
			Host.Set(frame, "Node 2", new Point3d(5000, 0, 0), new Point3d(5000, 0, 3000));
			string ifc = Path.Combine(Path.GetTempPath(), "zenvinia-filtered.ifc");
			File.Delete(ifc);
			var stream = Add<ggStreamBakeIfc>();
			Host.Set(stream, "Enabled", true);
			Host.Set(stream, "Path", ifc);
			var filter = Add<ggConvertIfcFilter>();
			Host.Set(filter, "Ifc Class", "IfcStructuralMember");
			Host.Set(filter, "Name Contains", name);
			var options = Add<ggConvertIfcOptions>();
			Host.Set(options, "Plan Node Seek", 0.01);
			Host.Wire(options, filterInput, filter, "Ifc Filter");
			var convert = Add<ggConvertFromIfc>();
			Host.Set(convert, "Enabled", true);
			Host.Wire(convert, "Ifc", stream, "Path");
			Host.Wire(convert, "Options", options, "Options");
			using (Host.Licensed())
				doc.NewSolution(false);

			Assert.Equal(new[] { "Succeeded" }, Host.Output(convert, "Log").Select(g => g.ToString()));
			int frames = 0, points = 0; string[] names = null;
			cSapModel sap = StructureAnalysisModel.SapObject.SapModel;
			sap.FrameObj.GetNameList(ref frames, ref names);
			sap.PointObj.GetNameList(ref points, ref names);
			return (frames, points);
		}

		[Fact]
		public void AnIncludedFilterTakesInOnlyTheMembersOfItsClassItMatches()
		{
			Assert.Equal((1, 2), Convert("Include Ifc Class Filter", "1"));
		}

		[Fact]
		public void AnExcludedFilterLeavesOutTheMembersItMatchesAndTheNodesOnlyTheyUse()
		{
			Assert.Equal((1, 2), Convert("Exclude Ifc Class Filter", "2"));
		}
	}
}
