using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Xunit;
using ZenviNia.GH.Structure;

namespace ZenviNia.Tests
{
	public class ResultAndDesignOptionTests
	{
		static T Decompose<T>(Baked m, fensaNoSolve solve) where T : GH_Component, new()
		{
			var d = Host.Add<T>(m.Doc);
			Host.Wire(d, d.Params.Input[0].Name, solve, "Results");
			m.Doc.NewSolution(false);
			return d;
		}

		[Fact]
		public void NodeResultMaxAndMinAreVectors()
		{
			var m = new Baked();
			var q = Host.Add<ggQueryNodeDisp>(m.Doc);
			Host.Wire(q, "Nodes", m.Points, "Point");
			Host.Wire(q, "Case", m.Case, "Static Load Case");
			var d = Decompose<ggResultNodeDecompose>(m, m.Solve(q));

			Assert.Empty(d.RuntimeMessages(GH_RuntimeMessageLevel.Error));
			Assert.Equal(new object[] { Vector3d.Zero }, Host.Values(d, "Max"));
			Assert.Equal(new object[] { Vector3d.Zero }, Host.Values(d, "Min"));
		}
	}
}
