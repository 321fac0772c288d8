/*
 * Checks the components that build constraints, local axes, grids, groups and section cuts, and
 * the components that refer to existing model objects by name. Most tests solve a fresh
 * Grasshopper document and inspect the single output. Many also assert that the output is the same
 * object stored under its ID in the active model's AnalysisData tables. Group builds a shared
 * group of three points. Constrain and Solve wrap the set-up for components created by type
 * through Activator, setting inputs from alternating name and value arguments. Lengths given in
 * millimetres come back in metres, and one test bakes into the analysis program to read the group
 * and its constraint back.
 */
using System;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using SAP2000v1;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Tests
{
	/// <summary>Constraints; grids, axes, groups and section cuts; model objects referenced by name.</summary>
	public class ModelObjectJobTests
	{
		/// <summary>
		/// The three points share Z = 3000 mm. The returned component's first output is the group,
		/// which Constrain wires by index.
		/// </summary>
		static GH_Component Group(GH_Document doc, string name)
		{
			var points = Host.Add<ggCreateOrFindPoint>(doc);
			Host.Set(points, "Location", new Point3d(0, 0, 3000), new Point3d(5000, 0, 3000), new Point3d(5000, 4000, 3000));
			var group = Host.Add<ggCreateList>(doc);
			Host.Wire(group, "StructObj", points, "Point");
			Host.Set(group, "Name", name);
			return group;
		}

		// The component's single output, after a solve with the group wired to its second input.
		static T Constrain<T>(Type type, out StructList list, params object[] inputs) where T : class
		{
			var doc = Host.NewDocument();
			var group = Group(doc, "G");
			// The component is created by reflection so that one Theory covers many types, and
			// each type passed in takes the group at input index 1.
			var c = (GH_Component)Activator.CreateInstance(type);
			doc.AddObject(c, false);
			c.Params.Input[1].AddSource(group.Params.Output[0]);
			// The arguments are read in pairs: inputs[i] names the input and inputs[i + 1] is its
			// value.
			for (int i = 0; i < inputs.Length; i += 2)
				Host.Set(c, (string)inputs[i], inputs[i + 1]);
			doc.NewSolution(false);
			list = Host.Value<StructList>(group, "Group");
			// Single throws unless the first output holds exactly one value. The as-cast yields
			// null for any other type, which the later IsType checks reject.
			return Host.Values(c, c.Params.Output[0].Name).Single() as T;
		}

		[Theory]
		[InlineData(typeof(ggCreateConstraintLocal), typeof(SAPConstraintLocal))]
		[InlineData(typeof(ggCreateConstraintBody), typeof(SAPConstraintBody))]
		[InlineData(typeof(ggCreateConstraintEqual), typeof(SAPConstraintEqual))]
		[InlineData(typeof(ggCreateConstraintLine), typeof(SAPConstraintLine))]
		[InlineData(typeof(ggCreateConstraintWeld), typeof(SAPConstraintWeld))]
		public void ConstrainsTheChosenDirectionsOfAGroupOfPoints(Type component, Type kind)
		{
			// Only X and ZZ are switched on.
			var c = Constrain<SAPConstraintBasis>(component, out var list, "Name", "C1", "Constraint X", true, "Constraint ZZ", true);

			Assert.IsType(kind, c);
			Assert.Equal(3, list.mPointIds.Count);
			Assert.Equal(list.ID, c.listId);
			// mConstraint is private, so it is read by reflection. X sets the first of its six
			// flags and ZZ the last, and all the others stay false.
			Assert.Equal(new[] { true, false, false, false, false, true }, typeof(SAPConstraintBasis).GetField("mConstraint", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(c));
			Assert.Same(c, pelnoVan.ActiveModel.AnalysisData.constraints[c.ID]);
		}

		[Theory]
		[InlineData(typeof(ggCreateConstraintPlate), typeof(SAPConstraintPlate), SAPConstraintAxis.AXIS.X)]
		[InlineData(typeof(ggCreateConstraintBeam), typeof(SAPConstraintBeam), SAPConstraintAxis.AXIS.X)]
		[InlineData(typeof(ggCreateConstraintRod), typeof(SAPConstraintRod), SAPConstraintAxis.AXIS.X)]
		[InlineData(typeof(ggCreateConstraintDiaphragm), typeof(SAPConstraintDiaphragm), SAPConstraintAxis.AXIS.Z)]
		[InlineData(typeof(ggCreateConstraintDiaphragmSemiRigid), typeof(SAPConstraintDiaphragm), SAPConstraintAxis.AXIS.Z)]
		public void ConstrainsAGroupOfPointsAboutAnAxis(Type component, Type kind, SAPConstraintAxis.AXIS axis)
		{
			// Diaphragm components get no inputs, and the rest get an Axis and Replace Existing
			// false. So replaceExisting must be true exactly when nothing was set.
			var inputs = component.Name.StartsWith("ggCreateConstraintDiaphragm") ? new object[0] : new object[] { "Axis", (int)axis, "Replace Existing Constraint", false };
			var c = Constrain<SAPConstraintAxis>(component, out var list, inputs);

			Assert.IsType(kind, c);
			Assert.Equal(list.ID, c.listId);
			// For the diaphragms no axis was set, so Z comes from the component's own default.
			Assert.Equal(axis, c.axis);
			Assert.Equal(inputs.Length == 0, c.replaceExisting);
			// Only the semi-rigid diaphragm sets diaphragmFlag; for non-diaphragm types the
			// as-cast gives null and the check expects false.
			Assert.Equal(component == typeof(ggCreateConstraintDiaphragmSemiRigid), (c as SAPConstraintDiaphragm)?.diaphragmFlag ?? false);
		}

		[Fact]
		public void WithoutAGroupNoConstraintIsMade()
		{
			var doc = Host.NewDocument();
			var c = Host.Add<ggCreateConstraintBody>(doc);
			doc.NewSolution(false);

			Assert.Empty(Host.Output(c, "Body Constraint"));
			// No constraint is registered either, a check that relies on each new document
			// starting with an empty constraints table.
			Assert.Empty(pelnoVan.ActiveModel.AnalysisData.constraints);
		}

		[Fact]
		public void CreatesALocalAxisFromAPlaneInMetres()
		{
			var doc = Host.NewDocument();
			var axis = Host.Add<ggCreateAxis>(doc);
			// The plane's origin is in millimetres, and its X axis points along world Y.
			Host.Set(axis, "Plane Axis", new Plane(new Point3d(1000, 2000, 0), Vector3d.YAxis, -Vector3d.XAxis));
			Host.Set(axis, "Name", "A1");
			doc.NewSolution(false);

			var a = Host.Value<StructAxis>(axis, "Structure Local Axis");
			Assert.Equal(STRUCTAXISTYPE.Local, a.mType);
			// 1000 and 2000 mm become 1 and 2 m, while the axis direction stays unchanged.
			Assert.Equal(new Point3d(1, 2, 0), a.Axis.Origin);
			Assert.Equal(Vector3d.YAxis, a.Axis.XAxis);
			Assert.Same(a, pelnoVan.ActiveModel.AnalysisData.mGridAxes[a.ID]);
		}

		[Fact]
		public void CreatesACartesianGridWithOneLinePerLabelledOrdinate()
		{
			var doc = Host.NewDocument();
			var grid = Host.Add<ggCreateGridCartesianSystem>(doc);
			Host.Set(grid, "Name", "GRID");
			Host.Set(grid, "Lables X", "A", "B", "C");
			Host.Set(grid, "Grids X Ords", 0.0, 6000.0, 12000.0);
			Host.Set(grid, "Lables Y", "1", "2");
			Host.Set(grid, "Grids Y Ords", 0.0, 8000.0);
			// One Z label too few: an error, and only the matched line.
			Host.Set(grid, "Lables Z", "L0");
			Host.Set(grid, "Grids Z Ords", 0.0, 3500.0);
			doc.NewSolution(false);

			var axis = Host.Value<SAPGridAxis>(grid, "Grid Axis");
			var xs = Host.Values(grid, "Grids X").Cast<SAPGridLine>().ToArray();
			Assert.Equal(new[] { "A", "B", "C" }, xs.Select(g => g.Name));
			// Ordinates of 0, 6000 and 12000 mm become 0, 6 and 12 m.
			Assert.Equal(new[] { 0, 6.0, 12.0 }, xs.Select(g => g.Ordinate));
			Assert.All(xs, g => Assert.Equal(axis.ID, g.mAxisID));
			// X grid lines run across the Y ordinates' span.
			Assert.Equal(8.0, xs[1].mCurve.GetLength(), 9);
			Assert.Equal(2, Host.Output(grid, "Grids Y").Length);
			Assert.Single(Host.Output(grid, "Grids Z"));
			// The Z mismatch yields exactly one error, while the output keeps the one labelled
			// line.
			Assert.Single(grid.RuntimeMessages(GH_RuntimeMessageLevel.Error));
		}

		[Fact]
		public void CreatesAGeneralGridFromCurvesInMetres()
		{
			var doc = Host.NewDocument();
			var grid = Host.Add<ggCreateGridGeneralSystem>(doc);
			Host.Set(grid, "Name", "GEN");
			Host.Set(grid, "Lables G", "G1");
			Host.Set(grid, "General Grids", new LineCurve(new Point3d(0, 0, 0), new Point3d(3000, 4000, 0)));
			doc.NewSolution(false);

			var axis = Host.Value<SAPGridAxis>(grid, "Grid Axis");
			var g = Host.Value<SAPGridLine>(grid, "Grids G");
			Assert.True(axis.General);
			Assert.Equal(SAPGridLine.GRIDLINETYPE.General, g.mGridLineType);
			// The line from the origin to (3000, 4000) mm is 5000 mm long, or 5 m.
			Assert.Equal(5.0, g.mCurve.GetLength(), 9);
		}

		[Fact]
		public void GroupsPointsAndFramesWithItsOptions()
		{
			var doc = Host.NewDocument();
			var points = Host.Add<ggCreateOrFindPoint>(doc);
			Host.Set(points, "Location", new Point3d(0, 0, 0), new Point3d(0, 0, 3000));
			var frame = Host.Add<ggCreateFrame>(doc);
			// The frame property is given as the number 1 rather than wired from a component.
			Host.Set(frame, "Frame Prop", 1);
			Host.Set(frame, "Node/CL", new Point3d(0, 0, 0));
			Host.Set(frame, "Node 2", new Point3d(0, 0, 3000));
			var options = Host.Add<ggGroupOptions>(doc);
			Host.Set(options, "Selection", false);
			Host.Set(options, "Auto Wind Output", true);
			var group = Host.Add<ggCreateList>(doc);
			Host.Wire(group, "StructObj", points, "Point");
			Host.Wire(group, "StructObj", frame, "Frame Element");
			Host.Wire(group, "Options", options, "Group Options");
			Host.Set(group, "Name", "COLUMN");
			doc.NewSolution(false);

			var list = Host.Value<StructList>(group, "Group");
			Assert.Equal("COLUMN", list.Name);
			// Point IDs must follow the point component's output order.
			Assert.Equal(Host.Output(points, "Point").Select(n => ((GH_Node)n).Value.ID), list.mPointIds);
			Assert.Equal(new[] { ((GH_Beam)Host.Output(frame, "Frame Element").Single()).Value.ID }, list.mFrameIds);
			Assert.False(list.mOptions.mSelection);
			// Auto Wind Output was set by the test; section cut true and auto seismic false come
			// from the options' defaults.
			Assert.True(list.mOptions.mAutoWindOutput && list.mOptions.mSectionCut && !list.mOptions.mAutoSeismicOutput);
			Assert.Same(list, pelnoVan.ActiveModel.AnalysisData.mStructLists[list.ID]);
		}

		[Fact]
		public void CutsAGroupByAPlaneInMetres()
		{
			var doc = Host.NewDocument();
			var group = Group(doc, "G");
			var cut = Host.Add<ggCreateSectionCut>(doc);
			Host.Set(cut, "Name", "CUT1");
			Host.Wire(cut, "Group", group, "Group");
			Host.Set(cut, "Plane or Brep", new Plane(new Point3d(0, 0, 1500), Vector3d.ZAxis));
			// Side 2 must reach ResultSide unchanged.
			Host.Set(cut, "Side", 2);
			doc.NewSolution(false);

			var c = Host.Value<SAPSectionCut>(cut, "Section Cut");
			Assert.Equal("CUT1", c.Name);
			// The 1500 mm origin height becomes 1.5 m.
			Assert.Equal(1.5, c.localAxis.Origin.Z, 9);
			Assert.Equal(2, c.ResultSide);
			Assert.Same(c, pelnoVan.ActiveModel.AnalysisData.mSectionCuts[c.ID]);
			// Baked into Rhino as a surface, with its id.
			var baked = (IGH_BakeAwareData)Host.Output(cut, "Section Cut").Single();
			// BakeGeometry writes into Rhino's active document and must hand back a non-empty
			// object id.
			Assert.True(baked.BakeGeometry(Rhino.RhinoDoc.ActiveDoc, new Rhino.DocObjects.ObjectAttributes(), out Guid id));
			Assert.NotEqual(Guid.Empty, id);
		}

		[Fact]
		public void CutsAGroupByAFourCorneredBrepInMetres()
		{
			var doc = Host.NewDocument();
			var group = Group(doc, "G");
			var cut = Host.Add<ggCreateSectionCut>(doc);
			Host.Set(cut, "Name", "CUT2");
			Host.Wire(cut, "Group", group, "Group");
			// This is a vertical rectangle in the plane X = 2500 mm, spanning Y -1000 to 5000 and
			// Z 0 to 6000; 0.01 is the planar brep tolerance.
			Host.Set(cut, "Plane or Brep", Brep.CreatePlanarBreps(new PolylineCurve(new[] { new Point3d(2500, -1000, 0), new Point3d(2500, 5000, 0), new Point3d(2500, 5000, 6000), new Point3d(2500, -1000, 6000), new Point3d(2500, -1000, 0) }), 0.01)[0]);
			doc.NewSolution(false);

			// A planar brep converts to its plane; its four corners bound the cut.
			var c = Host.Value<SAPSectionCut>(cut, "Section Cut");
			// The corners come back in metres: every X is 2.5 and the highest Z is 6.
			Assert.Equal(4, c.mQuadCut.Count);
			Assert.All(c.mQuadCut, p => Assert.Equal(2.5, p.X, 9));
			Assert.Equal(6.0, c.mQuadCut.Max(p => p.Z), 9);
		}

		[Fact]
		public void ASectionCutThroughNeitherPlaneNorBrepIsRefused()
		{
			var doc = Host.NewDocument();
			var group = Group(doc, "G");
			var cut = Host.Add<ggCreateSectionCut>(doc);
			Host.Set(cut, "Name", "CUT1");
			Host.Wire(cut, "Group", group, "Group");
			// A point is neither a plane nor a brep.
			Host.Set(cut, "Plane or Brep", new Point3d(0, 0, 1500));
			doc.NewSolution(false);

			Assert.Empty(Host.Output(cut, "Section Cut"));
			Assert.NotEmpty(cut.RuntimeMessages(GH_RuntimeMessageLevel.Error));
		}

		/// <summary>
		/// Unlike Constrain, this wires nothing. SingleOrDefault gives null when the first output
		/// is empty and throws on more than one value.
		/// </summary>
		static object Solve(GH_Component c, params object[] inputs)
		{
			var doc = Host.NewDocument();
			doc.AddObject(c, false);
			for (int i = 0; i < inputs.Length; i += 2)
				Host.Set(c, (string)inputs[i], inputs[i + 1]);
			doc.NewSolution(false);
			return Host.Values(c, c.Params.Output[0].Name).SingleOrDefault();
		}

		[Theory]
		[InlineData(typeof(fensaNoMaterialByRef))]
		[InlineData(typeof(fensaNoPropFrameByRef))]
		[InlineData(typeof(fensaNoPropLinkByRef))]
		[InlineData(typeof(fensaNoPropHingeByRef))]
		[InlineData(typeof(fensaNoPropShellByRef))]
		public void RefersToAPropertyOfTheExistingModelByName(Type component)
		{
			using (Host.Licensed())
			{
				// Each type in the Theory takes the name through an input called Name Ref, and its
				// output is read as a StructObj.
				var prop = (StructObj)Solve((GH_Component)Activator.CreateInstance(component), "Name Ref", "EXISTING");
				Assert.Equal("EXISTING", prop.Name);
				// The analysis program already holds it: the bake leaves it as it is.
				Assert.Equal(StructObj.STATUS.EXTERNAL, prop.Status);
			}
		}

		[Fact]
		public void RefersToALoadPatternByNameWithItsComposition()
		{
			// Composition is passed as the LOADTYPE value cast to int.
			var p = (SAPLoadPattern)Solve(new fensaNoLoadPatternByRef(), "Name", "LIVE", "Composition", (int)SAPLoadPattern.LOADTYPE.WIND, "Self Weight Multiplier", 1.0);
			Assert.Equal("LIVE", p.Name);
			Assert.Equal(SAPLoadPattern.LOADTYPE.WIND, p.mLoadType);
			Assert.Equal(1.0, p.mSelfWeightMltpr);
			Assert.Same(p, pelnoVan.ActiveModel.AnalysisData.mLoadPatterns[p.ID]);
		}

		[Fact]
		public void RefersToALoadCaseByName()
		{
			// A load case referred to by name must come out as a SAPLoadCaseNonLinear, or else the
			// cast throws.
			var c = (SAPLoadCaseNonLinear)Solve(new fensaNoLoadCaseByRef(), "Name Ref", "PUSH");
			Assert.Equal("PUSH", c.Name);
			Assert.Same(c, pelnoVan.ActiveModel.AnalysisData.loadCases[c.ID]);
		}

		[Fact]
		public void RefersToALoadCombinationByName()
		{
			var c = (StructLoadCaseCombination)Solve(new fensaNoLoadComboByRef(), "Name", "ULS");
			Assert.Equal("ULS", c.Name);
			Assert.Same(c, pelnoVan.ActiveModel.AnalysisData.mLoadCombos[c.ID]);
		}

		[Fact]
		public void RefersToADesignCodeByNameAndMaterial()
		{
			// Code Design Type 2 selects the Concrete material.
			var c = (ZenviNia.Structure.Design.SAPDesignCode)Solve(new fensaNoDesignCodeByRef(), "Name Ref", "AISC 360-16", "Code Design Type", 2);
			Assert.Equal("AISC 360-16", c.mCodeName);
			Assert.Equal(ZenviNia.Structure.Design.SAPDesignCode.Material.Concrete, c.DesignType);
		}

		[Fact]
		public void BakesTheGroupAndItsConstraintIntoTheAnalysisProgram()
		{
			var doc = Host.NewDocument();
			var group = Group(doc, "FLOOR");
			var body = Host.Add<ggCreateConstraintBody>(doc);
			Host.Wire(body, "Group of SAP Points", group, "Group");
			Host.Set(body, "Name", "RIGID");
			Host.Set(body, "Constraint X", true);
			cSapModel sap = Host.Bake(doc);
			int n = 0;
			int[] types = null;
			string[] names = null;
			// FLOOR's assignments must be exactly the three grouped points.
			Assert.Equal(0, sap.GroupDef.GetAssignments("FLOOR", ref n, ref types, ref names));
			Assert.Equal(3, n);
			sap.ConstraintDef.GetNameList(ref n, ref names);
			// Names are matched by their ending, so the baked constraint name may carry text
			// before RIGID; exactly one name must match.
			Assert.Single(names, x => x.EndsWith("RIGID"));
		}

		[Fact]
		public void GroupsNumberedFromTheSuffixStart()
		{
			var doc = Host.NewDocument();
			var points = Host.Add<ggCreateOrFindPoint>(doc);
			Host.Set(points, "Location", new Point3d(0, 0, 0));
			var group = Host.Add<ggCreateList>(doc);
			Host.Wire(group, "StructObj", points, "Point");
			// Two names and one point: each name makes its own group.
			Host.Set(group, "Name", "A", "B");
			Host.Set(group, "Increment Suffix Start", 1);
			doc.NewSolution(false);

			// A suffix start of 1 gives A1, and the suffix rises by one for the next name, giving
			// B2.
			Assert.Equal(new[] { "A1", "B2" }, Host.Values(group, "Group").Cast<ZenviNia.Structure.StructLists.StructList>().Select(l => l.Name));
		}
	}
}
