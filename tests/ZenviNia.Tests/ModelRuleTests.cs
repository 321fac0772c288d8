/*
 * Checks how pelnoVan allocates and releases nodes and materials in the active model, and how
 * StructureAnalysisModel turns each unit system into length and force factors. Each allocation
 * test first calls Host.NewDocument, which loads the plug-in and adds a Grasshopper document,
 * before it touches pelnoVan. The unit test walks every UNITS value and compares its factors with
 * tables keyed by parts of the enum name.
 */
using System;
using System.Linq;
using Rhino.Geometry;
using SAP2000v1;
using Xunit;
using ZenviNia.Structure;

namespace ZenviNia.Tests
{
	/// <summary>
	/// The rules of the model's tables and unit factors, through the first commit's callers.
	/// </summary>
	public class ModelRuleTests
	{
		/// <summary>
		/// Every node lies on the X axis, so only x decides whether two requests fall on one point;
		/// the tolerance defaults to 0.001.
		/// </summary>
		static StructNode Node(double x, int loID, double tol = 0.001, StructNodeAttributes atts = null) => pelnoVan.allocateNode(new Point3d(x, 0, 0), atts, loID, tol, false);

		[Fact]
		public void NodeIdsStartFromTheGivenLevelAndAReleasedIdIsTakenAgain()
		{
			Host.NewDocument();
			// Two nodes at level 5 take ids 5 and then 6. A node at level 0 takes 1.
			Assert.Equal(new[] { 5, 6, 1 }, new[] { Node(0, 5).ID, Node(1, 5).ID, Node(2, 0).ID });
			pelnoVan.releaseNode(5);
			Assert.Null(pelnoVan.Node(5));
			// After 5 is released, the next request at level 5 takes 5 again instead of 7, while
			// node 6 keeps its point at x = 1.
			var again = Node(3, 5);
			Assert.Equal(5, again.ID);
			Assert.Same(again, pelnoVan.RetrieveNode(5));
			Assert.Equal(1.0, pelnoVan.RetrieveNode(6).Point.X);
		}

		[Fact]
		public void AZeroToleranceMergesWithinHalfAMillimetreAndCountsEachCaller()
		{
			Host.NewDocument();
			var first = Node(10, 1, 0);
			// With zero tolerance, points 0.0004 apart give the same node, and each merge adds one
			// to ReferenceCount, so two callers give 2; points 0.0006 apart give a new node.
			Assert.Same(first, Node(10.0004, 1, 0));
			Assert.Equal(2, ((SapNode)first).ReferenceCount);
			Assert.NotSame(first, Node(10.0006, 1, 0));
		}

		[Fact]
		public void InADisabledModelASecondNodeOfATakenNameCarriesItsId()
		{
			Host.NewDocument();
			// In a disabled model, a clashing name is prefixed with the new node's id, for example
			// "7_A". The first node keeps "A", and getByName still finds it. Asking again at x = 0
			// returns that same node with its name unchanged.
			pelnoVan.ActiveModel.IsEnabled = false;
			var a = Node(0, 1, atts: new StructNodeAttributes { Name = "A" });
			var b = Node(1, 1, atts: new StructNodeAttributes { Name = "A" });
			Assert.Equal("A", a.Name);
			Assert.Equal(b.ID + "_A", b.Name);
			Assert.Same(a, pelnoVan.ActiveModel.AnalysisData.mNodes.getByName("A"));
			Assert.Same(a, Node(0, 1, atts: new StructNodeAttributes { Name = "A" }));
			Assert.Equal("A", a.Name);
		}

		[Fact]
		public void AReleasedMaterialIdIsReusedAndTheOthersKeepTheirs()
		{
			Host.NewDocument();
			using (Host.Licensed())
			{
				// Ids follow allocation order, 1 to 3. Releasing 2 leaves a null slot, the next
				// material fills it, and M1 and M3 keep 1 and 3.
				var ids = new[] { "M1", "M2", "M3" }.Select(n => pelnoVan.allocateMaterial(new StructMaterial(0, n))).ToArray();
				Assert.Equal(new[] { 1, 2, 3 }, ids);
				pelnoVan.releaseMaterial(2);
				var materials = pelnoVan.ActiveModel.AnalysisData.mMaterials;
				Assert.Null(materials[2]);
				Assert.Equal(2, pelnoVan.allocateMaterial(new StructMaterial(0, "M4")));
				Assert.Equal(new[] { "M1", "M4", "M3" }, new[] { 1, 2, 3 }.Select(i => materials[i].Name));
			}
		}

		// Each of the model's unit systems: length units per metre and force units per newton.
		[Fact]
		public void EveryUnitSystemGivesTheFactorsOfItsName()
		{
			// Length units per metre and force units per newton. For example, the inch gives
			// 1/0.0254 ≈ 39.37 and the kgf gives 1/9.80665 ≈ 0.102.
			var length = new (string, double)[] { ("_mm_", 1000), ("_cm_", 100), ("_m_", 1), ("_in_", 1 / 0.0254), ("_ft_", 1 / 0.3048) };
			var force = new (string, double)[] { ("kN_", 1e-3), ("kgf_", 1 / 9.80665), ("Ton_", 1 / 9806.65), ("kip_", 1 / 4448.2216), ("lb_", 1 / 4.4482216), ("N_", 1) };
			foreach (StructureAnalysisModel.UNITS u in Enum.GetValues(typeof(StructureAnalysisModel.UNITS)))
			{
				Assert.True(StructureAnalysisModel.setFactors(u, out double l, out double f), u.ToString());
				string name = u.ToString();
				// Length is found by a substring between underscores, so "_mm_" never matches
				// "_m_". Force is found by the name's prefix.
				Assert.Equal(length.First(p => name.Contains(p.Item1)).Item2, l, 2);
				// Force is compared as a ratio to 4 places, because the factors range from about
				// 1e-4 up to 1.
				Assert.Equal(1.0, f / force.First(p => name.StartsWith(p.Item1)).Item2, 4);
				// The factors a model read from the program in these units is scaled by.
				var sf = StructureAnalysisModel.GetScaleFactors((eUnits)((int)u + 1));
				// The program's eUnits value is the UNITS value plus one. Its length scale must
				// match l, and its moment scale divided by f must be 1.
				Assert.Equal((System.Math.Round(l, 2), 1.0), (System.Math.Round(sf.ScaleLength, 2), System.Math.Round(sf.ScaleMoment / f, 4)));
			}
			// For tonf with mm, the moment scale equals the force factor 1/9806.65, so multiplying
			// by 9806.65 gives 1.
			Assert.Equal(1.0, StructureAnalysisModel.GetScaleFactors(eForce.tonf, eLength.mm, eTemperature.C).ScaleMoment * 9806.65, 4);
			// eUnits 0 lies below every value produced by adding one, and GetConversionFactors
			// returns false for it.
			Assert.False(StructureAnalysisModel.GetConversionFactors((eUnits)0, out _, out _));
		}
	}
}
