using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using static ZenviNia.Tests.ElementAttributeJobTests;
using static ZenviNia.Tests.Host;

namespace ZenviNia.Tests
{
	/// <summary>Jobs that create points, frame-type elements, areas and solids, with their point, mesh and spring attributes.</summary>
	public class ElementJobTests
	{
		/// <summary>
		/// Read from the active model on every use, so each assertion sees the model's current
		/// elements.
		/// </summary>
		static AnalysisData Model => pelnoVan.ActiveModel.AnalysisData;

		// ---- Points

		[Fact]
		public void ASupportAndAMassGivenAsPointAttributesReachThePoint()
		{
			var doc = Host.NewDocument();
			var support = Host.Add<ggNodeSupport>(doc);
			// The support value comes through unscaled, unlike lengths.
			Host.Set(support, "Support Z", 2000.0);
			var mass = Host.Add<fensaNoPointMass>(doc);
			Host.Set(mass, "Mass1", 3.0);
			Host.Set(mass, "Inertia3", 0.5);
			var atts = Host.Add<ggPointAtts>(doc);
			Host.Wire(atts, "Support", support, "Support");
			Host.Wire(atts, "Mass", mass, "Mass");
			var point = Host.Add<ggCreateOrFindPoint>(doc);
			Host.Set(point, "Location", new Point3d(0, 0, 0));
			Host.Wire(point, "Point Atts", atts, "Point Atts");
			doc.NewSolution(false);

			// The node is looked up in the model by the ID the output carries.
			var node = Model.mNodes[Value<StructNode>(point, "Point").ID];
			Assert.Equal(new[] { 0, 0, 2000.0, 0, 0, 0 }, new[] { node.mSupport.X, node.mSupport.Y, node.mSupport.Z, node.mSupport.XX, node.mSupport.YY, node.mSupport.ZZ });
			// One mass given fills all three directions; inertias only where given.
			var m = node.PointMass;
			Assert.Equal(new[] { 3.0, 3, 3, 0, 0, 0.5 }, new[] { m.MassTranslation1, m.MassTranslation2, m.MassTranslation3, m.MassMomentInertia1, m.MassMomentInertia2, m.MassMomentInertia3 });
			Assert.False(m.LocalCoordinates);
		}

		[Fact]
		public void PointAttributesSetTheLocalAxisMergeNumberAndLowestId()
		{
			var doc = Host.NewDocument();
			var atts = Host.Add<ggPointAtts>(doc);
			// The YZ plane's normal is the world X axis, so the node's local Z becomes X.
			Host.Set(atts, "Local Axis", Plane.WorldYZ);
			Host.Set(atts, "LocalSupport", true);
			// The node's ID is no lower than 100.
			Host.Set(atts, "Low Node ID", 100);
			Host.Set(atts, "Merge Number", 3);
			var point = Host.Add<ggCreateOrFindPoint>(doc);
			Host.Set(point, "Location", new Point3d(0, 0, 0));
			Host.Wire(point, "Point Atts", atts, "Point Atts");
			doc.NewSolution(false);

			var node = Model.mNodes[Value<StructNode>(point, "Point").ID];
			Assert.True(node.ID >= 100);
			Assert.Equal((Vector3d.XAxis, true, 3), (node.local.ZAxis, node.mLocalAxisSupport, node.MergeNumber));
		}

		[Fact]
		public void WithoutAFirstMassNoPointMassIsMade()
		{
			var doc = Host.NewDocument();
			var mass = Host.Add<fensaNoPointMass>(doc);
			Host.Set(mass, "Mass2", 3.0);
			doc.NewSolution(false);

			Assert.Empty(Host.Output(mass, "Mass"));
		}

		// ---- Frame-type elements

		[Fact]
		public void CreatesANamedLinkWithALinkPropertyAndBakesItAsALink()
		{
			using (Host.Licensed())
			{
				var doc = Host.NewDocument();
				var prop = Host.Add<fensaNoPropLinkByRef>(doc);
				Host.Set(prop, "Name Ref", "Gap");
				var link = Host.Add<fensaNoCreateLink>(doc);
				Host.Wire(link, "Link Prop", prop, "Prop");
				Host.Set(link, "Name", "L1");
				Host.Set(link, "Point 1/CL", new Point3d(0, 0, 0));
				Host.Set(link, "Point 2", new Point3d(0, 0, 500));
				// The 500 mm link's middle is at z 0.25 m, and (0, 5, 0) normalises to (0, 1, 0),
				// which gives (0, 1, 0.25).
				Host.Set(link, "Orientation", new Vector3d(0, 5, 0));
				// Bake gives the program's model, which is read back below for its links.
				var sap = Bake(doc);

				var l = Assert.IsType<SAPLink>(Value<SAPFrame>(link, "Link"));
				Assert.Equal(Value<StructObj>(prop, "Prop").ID, l.PropID);
				Assert.EndsWith("L1", l.Name);
				// The 500 mm height is 0.5 m.
				Assert.Equal(0.5, Model.mNodes[l.NodeB].Point.Z, 9);
				// The orientation point lies one metre along the unit vector from the link's middle.
				Assert.Equal(new Vector3d(0, 1, 0.25), l.mOrientationVector);
				int count = 0;
				string[] names = null;
				// The program must hold exactly one link, under the element's full name.
				sap.LinkObj.GetNameList(ref count, ref names);
				Assert.Equal(new[] { l.Name }, names);
			}
		}

		[Fact]
		public void CreatesACableAlongACurveWithItsPropertyAndAttributes()
		{
			using (Host.Licensed())
			{
				var doc = Host.NewDocument();
				var prop = Host.Add<fensaNoCreatePropCable>(doc);
				Host.Set(prop, "Name", "C20");
				Host.Set(prop, "Diameter", 20.0);
				Host.Wire(prop, "Material", ByRef<fensaNoMaterialByRef>(doc, "S355"), "Material");
				var atts = Host.Add<fensaNoCableAtts>(doc);
				Host.Set(atts, "Num Segments", 7);
				var cable = Host.Add<fensaNoCreateCable>(doc);
				Host.Wire(cable, "Cable Prop", prop, "Cable Prop");
				Host.Wire(cable, "Cable Atts", atts, "Cable Atts");
				// A 10000 mm line puts the end nodes 10 m apart.
				Host.Set(cable, "Node/CL", new LineCurve(new Point3d(0, 0, 0), new Point3d(10000, 0, 0)));
				doc.NewSolution(false);

				var c = Value<SAPCable>(cable, "Cable");
				Assert.Equal(Value<StructObj>(prop, "Cable Prop").ID, c.PropID);
				Assert.Equal(10.0, Model.mNodes[c.NodeA].Point.DistanceTo(Model.mNodes[c.NodeB].Point), 9);
				Assert.Equal(7, c.numSegments);
			}
		}

		[Fact]
		public void CreatesATendonThroughItsLayoutPoints()
		{
			using (Host.Licensed())
			{
				var doc = Host.NewDocument();
				var prop = Host.Add<fensaNoCreatePropTendon>(doc);
				Host.Set(prop, "Name", "T1");
				Host.Set(prop, "Area", 100.0);
				Host.Wire(prop, "Material", ByRef<fensaNoMaterialByRef>(doc, "Strand"), "Material");
				var layout = Host.Add<fensaNoTendonLayoutPoint>(doc);
				Host.Set(layout, "Point", new Point3d(0, 0, 0), new Point3d(3000, 0, -200), new Point3d(6000, 0, 0));
				// Point type 1 is LINEAR_SEGMENT_PRIOR, and it applies to all three points.
				Host.Set(layout, "Point Type", 1);
				var tendon = Host.Add<fensaNoCreateTendon>(doc);
				Host.Wire(tendon, "Tendon Prop", prop, "Prop");
				Host.Set(tendon, "Node/CL", new Point3d(0, 0, 0));
				Host.Set(tendon, "Node 2", new Point3d(6000, 0, 0));
				Host.Wire(tendon, "Layout Pts", layout, "Point");
				doc.NewSolution(false);

				var t = Value<SAPTendon>(tendon, "Tendon Element");
				Assert.Equal(Value<StructObj>(prop, "Prop").ID, t.PropID);
				// Layout points come in model metres.
				Assert.Equal(new[] { 0, 3.0, 6 }, t.mLayoutPoints.Select(p => p.mPoint.X));
				// -200 mm is -0.2 m.
				Assert.Equal(-0.2, t.mLayoutPoints[1].mPoint.Z, 9);
				Assert.All(t.mLayoutPoints, p => Assert.Equal(SAPTendonLayoutPoint.TENDONPOINTTYPE.LINEAR_SEGMENT_PRIOR, p.mPointType));
				// The tendon is kept among the frames, under its own ID.
				Assert.Same(t, Model.mFrames[t.ID]);
			}
		}

		// ---- Areas and solids

		[Fact]
		public void CreatesAnAreaOnAPolylinePerimeterWithMeshOptionsAndSprings()
		{
			var doc = Host.NewDocument();
			var mesh = Host.Add<ggAreaMeshMaxArea>(doc);
			Host.Set(mesh, "Size1", 500.0);
			var spring = Host.Add<ggAreaNormalSpringSimple>(doc);
			Host.Set(spring, "Stiffness", 10.0);
			var area = Host.Add<fensaNoCreateArea>(doc);
			// A 4000 × 3000 mm rectangle closed by repeating its first vertex; the repeat gives no
			// fifth node.
			Host.Set(area, "Perimeter", new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(4000, 0, 0), new Point3d(4000, 3000, 0), new Point3d(0, 3000, 0), new Point3d(0, 0, 0) }));
			Host.Set(area, "Name", "Slab");
			Host.Wire(area, "Mesh Options", mesh, "Mesh Options");
			Host.Wire(area, "Springs", spring, "Area Spring");
			doc.NewSolution(false);

			var a = Value<SAPArea>(area, "Structure Area");
			Assert.Equal(4, Host.Output(area, "Structure Model Nodes").Length);
			Assert.Equal(a.Nodes(), Values(area, "Structure Model Nodes").Cast<StructNode>().Select(n => n.ID));
			// The third node is the corner (4000, 3000) in metres.
			Assert.Equal(new Point3d(4, 3, 0), Model.mNodes[a.NodeC].Point);
			Assert.Same(a, Model.mSapAreas[a.ID]);
			// One spring, with its stiffness of 10 unscaled.
			Assert.Equal(10.0, a.mAreaSprings.Single().stiffness);
		}

		[Fact]
		public void SolvingAgainReplacesTheElementsMadeBefore()
		{
			var doc = Host.NewDocument();
			var link = Host.Add<fensaNoCreateLink>(doc);
			// The link property is given as the number 1.
			Host.Set(link, "Link Prop", 1);
			Host.Set(link, "Point 1/CL", new Point3d(0, 0, 0));
			Host.Set(link, "Point 2", new Point3d(0, 0, 500));
			var area = Host.Add<fensaNoCreateArea>(doc);
			Host.Set(area, "Perimeter", new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(3000, 0, 0), new Point3d(0, 3000, 0), new Point3d(0, 0, 0) }));
			// Solving again with expiry must replace the link and area from the first solution,
			// not add to them.
			doc.NewSolution(false);
			doc.NewSolution(true);

			Assert.Equal((1, 1), (Model.mFrames.Count(), Model.mSapAreas.Count()));
			Assert.Same(Model.mFrames.Single(), Value<SAPFrame>(link, "Link"));
		}

		[Fact]
		public void AreaJointOffsetsAreTakenOnlyOnePerJoint()
		{
			var doc = Host.NewDocument();
			// A triangle: three joints, one offset each.
			var perimeter = new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(3000, 0, 0), new Point3d(0, 3000, 0), new Point3d(0, 0, 0) });
			var three = Host.Add<fensaNoCreateArea>(doc);
			Host.Set(three, "Perimeter", perimeter);
			Host.Set(three, "Offsets", 100.0, 200.0, 300.0);
			var two = Host.Add<fensaNoCreateArea>(doc);
			Host.Set(two, "Perimeter", perimeter);
			// Two offsets for three joints are refused; the area is still made, with no offsets.
			Host.Set(two, "Offsets", 100.0, 200.0);
			doc.NewSolution(false);

			// The values are rounded to 9 places because 100 mm × 0.001 need not give exactly 0.1
			// in floating point.
			Assert.Equal(new[] { 0.1, 0.2, 0.3 }, Value<SAPArea>(three, "Structure Area").JointOffsets.Select(o => System.Math.Round(o, 9)));
			Assert.Empty(Value<SAPArea>(two, "Structure Area").JointOffsets);
			Assert.NotEmpty(two.RuntimeMessages(GH_RuntimeMessageLevel.Error));
		}

		[Fact]
		public void AnAreaPerimeterThatIsNotAPolylineIsRefused()
		{
			var doc = Host.NewDocument();
			var area = Host.Add<fensaNoCreateArea>(doc);
			// A full circle, which has no polyline form.
			Host.Set(area, "Perimeter", new ArcCurve(new Circle(Plane.WorldXY, 1000)));
			doc.NewSolution(false);

			Assert.Empty(Host.Output(area, "Structure Area"));
			Assert.NotEmpty(area.RuntimeMessages(GH_RuntimeMessageLevel.Error));
		}

		[Fact]
		public void CreatesAQuadAreaOnExistingPointsWithAShellProperty()
		{
			using (Host.Licensed())
			{
				var doc = Host.NewDocument();
				var shell = Host.Add<fensaNoPropShellByRef>(doc);
				Host.Set(shell, "Name Ref", "Slab200");
				var points = Host.Add<ggCreateOrFindPoint>(doc);
				// The four points are made first; the element must reuse them at the same
				// locations rather than add new ones.
				Host.Set(points, "Location", new Point3d(0, 0, 0), new Point3d(2000, 0, 0), new Point3d(2000, 2000, 0), new Point3d(0, 2000, 0));
				var fe = Host.Add<ggCreateFE>(doc);
				Host.Wire(fe, "Prop", shell, "Prop");
				Host.Set(fe, "Node", new Point3d(0, 0, 0));
				Host.Set(fe, "Node 2", new Point3d(2000, 0, 0));
				Host.Set(fe, "Node 3", new Point3d(2000, 2000, 0));
				Host.Set(fe, "Node 4", new Point3d(0, 2000, 0));
				doc.NewSolution(false);

				var a = Value<SAPArea>(fe, "Structure Area");
				Assert.Equal(Values(points, "Point").Cast<StructNode>().Select(n => n.ID), a.Nodes());
				Assert.Equal(Value<StructObj>(shell, "Prop").ID, a.PropID);
			}
		}

		[Fact]
		public void ConvertsAMeshToOneAreaPerFaceOnSharedNodes()
		{
			using (Host.Licensed())
			{
				var doc = Host.NewDocument();
				var shell = Host.Add<fensaNoPropShellByRef>(doc);
				Host.Set(shell, "Name Ref", "Wall");
				var m = new Mesh();
				foreach (var p in new[] { new Point3d(0, 0, 0), new Point3d(1000, 0, 0), new Point3d(1000, 1000, 0), new Point3d(0, 1000, 0) })
					m.Vertices.Add(p);
				// Two triangles share the diagonal 0–2, so the two areas share two nodes and four
				// vertices give four nodes.
				m.Faces.AddFace(0, 1, 2); m.Faces.AddFace(0, 2, 3);
				var conv = Host.Add<ggFEConvMesh>(doc);
				Host.Wire(conv, "Prop", shell, "Prop");
				Host.Set(conv, "Mesh", m);
				// Constraints are asked on each area's edges.
				Host.Set(conv, "Constraints", true);
				doc.NewSolution(false);

				var areas = Values(conv, "Structure Model Areas").Cast<SAPArea>().ToArray();
				Assert.Equal(2, areas.Length);
				Assert.Equal(4, Host.Output(conv, "Structure Model Nodes").Length);
				Assert.All(areas, a => Assert.True(a.mGenerateEdgeConstraint && a.Nodes().Count == 3));
				Assert.Equal(2, areas[0].Nodes().Intersect(areas[1].Nodes()).Count());
			}
		}

		[Fact]
		public void MeshesAPlanarBrepIntoElementsNoLongerThanTheSize()
		{
			using (Host.Licensed())
			{
				var doc = Host.NewDocument();
				var shell = Host.Add<fensaNoPropShellByRef>(doc);
				Host.Set(shell, "Name Ref", "Plate");
				var options = Host.Add<ggFEGenOptions>(doc);
				Host.Set(options, "Tolerance", 1.0);
				var brep = Host.Add<ggFEMeshBrep>(doc);
				Host.Wire(brep, "Prop", shell, "Prop");
				// A 2000 mm square meshed at 1500 mm: every triangle edge must be at most 1.5 m,
				// with 1e-9 slack.
				Host.Set(brep, "Brep", Brep.CreatePlanarBreps(new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(2000, 0, 0), new Point3d(2000, 2000, 0), new Point3d(0, 2000, 0), new Point3d(0, 0, 0) }), 0.01)[0]);
				Host.Set(brep, "Size", 1500.0);
				Host.Wire(brep, "Options", options, "Finite Element generation options");
				doc.NewSolution(false);

				var areas = Values(brep, "Structure Model Areas").Cast<SAPArea>().ToArray();
				Assert.NotEmpty(areas);
				Assert.All(areas, a => Assert.Equal(Value<StructObj>(shell, "Prop").ID, a.PropID));
				var nodes = Values(brep, "Structure Model Nodes").Cast<StructNode>().ToArray();
				// No two nodes share an ID.
				Assert.Equal(nodes.Length, nodes.Select(n => n.ID).Distinct().Count());
				// Only three edges per area are checked, so the elements are taken as triangles.
				Assert.All(areas.SelectMany(a => new[] { (a.NodeA, a.NodeB), (a.NodeB, a.NodeC), (a.NodeC, a.NodeA) }),
					e => Assert.True(Model.mNodes[e.Item1].Point.DistanceTo(Model.mNodes[e.Item2].Point) <= 1.5 + 1e-9));
			}
		}

		[Fact]
		public void CreatesASolidOnEightPointsWithItsPropertyAndSpring()
		{
			using (Host.Licensed())
			{
				var doc = Host.NewDocument();
				var prop = Host.Add<ggCreateProp3d>(doc);
				Host.Set(prop, "Prop", "Block");
				Host.Set(prop, "Material", "C30");
				var spring = Host.Add<ggSolidSpringSimple>(doc);
				Host.Set(spring, "Stiffness", 5.0);
				Host.Set(spring, "Face", 6);
				var solid = Host.Add<ggCreateSolid>(doc);
				Host.Wire(solid, "Prop", prop, "Structure Solid Property");
				string[] inputs = { "Node", "Node 2", "Node 3", "Node 4", "Node 5", "Node 6", "Node 7", "Node 8" };
				// The base corners are (0,0), (1000,0), (1000,1000) and (0,1000), at z 0 for i < 4
				// and z 1000 after. Index 6 is therefore (1000, 1000, 1000).
				for (int i = 0; i < 8; i++)
					Host.Set(solid, inputs[i], new Point3d(i % 4 == 1 || i % 4 == 2 ? 1000 : 0, i % 4 >= 2 ? 1000 : 0, i < 4 ? 0 : 1000));
				Host.Wire(solid, "Spring", spring, "Solid Spring");
				doc.NewSolution(false);

				// The solid job outputs an ID, which is looked up in the model.
				var s = Model.mSolids[Value<int>(solid, "Structure Solid")];
				Assert.Equal(Value<int>(prop, "Structure Solid Property"), s.PropID);
				Assert.Equal(8, s.mNodeIds.Distinct().Count());
				// (1000, 1000, 1000) mm is (1, 1, 1) m.
				Assert.Equal(new Point3d(1, 1, 1), Model.mNodes[s.mNodeIds[6]].Point);
				Assert.Equal(6, s.mSolidSpring.faceIndex);
			}
		}

		[Fact]
		public void MeshOptionsCarryTheirKindAndSizesInModelUnits()
		{
			var doc = Host.NewDocument();
			var divide = Host.Add<ggAreaMeshGeneralDivide>(doc);
			// 800 and 200 mm become 0.8 and 0.2 m.
			Host.Set(divide, "Size", 800.0);
			Host.Set(divide, "SubMeshSize", 200.0);
			var max = Host.Add<ggAreaMeshMaxArea>(doc);
			Host.Set(max, "Size1", 500.0);
			Host.Set(max, "Size2", 250.0);
			Host.Set(max, "Local Axes for added Points Face", true);
			var cut = Host.Add<ggAreaMeshCookieCutLines>(doc);
			Host.Set(cut, "Extend", true);
			var perim = Host.Add<ggAreaMeshPerimPoints>(doc);
			Host.Set(perim, "PointOnEdgeFromPoint", true);
			Host.Set(perim, "Restraint/Constraint for added Points Edge", true);
			doc.NewSolution(false);

			var d = Value<SAPMeshOptions>(divide, "Mesh Options");
			Assert.Equal((SAPMeshOptions.MeshType.GENDIVIDE, 0.8, 0.2), (d.meshType, d.mMaxSizeGeneral, d.mSubMeshSize));
			var m = Value<SAPMeshOptions>(max, "Mesh Options");
			Assert.Equal((SAPMeshOptions.MeshType.MAXAREA, 0.5, 0.25, true), (m.meshType, m.mMaxSize1, m.mMaxSize2, m.mLocalAxesOnFace));
			var c = Value<SAPMeshOptions>(cut, "Mesh Options");
			// Cookie-cut options read a sub-mesh size of -0.001 when none is given.
			Assert.Equal((SAPMeshOptions.MeshType.COOKIECUTPERIMLINES, true, -0.001), (c.meshType, c.mExtendCookieCutLines, c.mSubMeshSize));
			var p = Value<SAPMeshOptions>(perim, "Mesh Options");
			// Edge points from lines stay off when only points from points are asked for.
			Assert.Equal((SAPMeshOptions.MeshType.PERIMPOINTS, false, true, true), (p.meshType, p.mPointOnEdgeFromLine, p.mPointOnEdgeFromPoint, p.mRestraintsOnEdge));
		}

		[Fact]
		public void AreaAndSolidSpringsCarryStiffnessTypeAndFace()
		{
			var doc = Host.NewDocument();
			var normal = Host.Add<ggAreaNormalSpringSimple>(doc);
			Host.Set(normal, "Stiffness", 12.0);
			// Spring type 2 is TENSION_ONLY. With no face given, the index is -2, normal to the
			// face.
			Host.Set(normal, "Spring Type", 2);
			Host.Set(normal, "Outward", false);
			var axis = Host.Add<ggAreaAxisSpringSimple>(doc);
			Host.Set(axis, "Stiffness", 8.0);
			// Axis -2 is local axis 2 reversed, so Y taken negative.
			Host.Set(axis, "Axis", -2);
			Host.Set(axis, "Face", -1);
			var solid = Host.Add<ggSolidSpringSimple>(doc);
			Host.Set(solid, "Stiffness", 3.0);
			doc.NewSolution(false);

			var n = Value<SAPAreaSpring>(normal, "Area Spring");
			Assert.Equal((12.0, SAPSpring.SIMPLESPRINGTYPE.TENSION_ONLY, -2, false, SAPAreaSpring.SPRINGLOCALONETYPE.NORMAL_AREA_FACE), (n.stiffness, n.springType, n.faceIndex, n.outwardFacing, n.localAxisType));
			var a = Value<SAPAreaSpring>(axis, "Area Spring");
			// A negative axis is the local axis taken the other way.
			Assert.Equal((8.0, CARTAXIS.Y, true, -1, SAPAreaSpring.SPRINGLOCALONETYPE.PARALLEL_AREA_LOCAL_AXIS), (a.stiffness, a.direction, a.directionNegative, a.faceIndex, a.localAxisType));
			var s = Value<SAPSolidSpring>(solid, "Solid Spring");
			// A solid spring with no face given uses face 1, facing outward.
			Assert.Equal((3.0, 1, true), (s.stiffness, s.faceIndex, s.outwardFacing));
		}

		[Fact]
		public void AnAreaSpringOnAnAxisOutsideOneToThreeIsRefused()
		{
			var doc = Host.NewDocument();
			var axis = Host.Add<ggAreaAxisSpringSimple>(doc);
			Host.Set(axis, "Stiffness", 8.0);
			// Axis 4 lies outside the range 1 to 3.
			Host.Set(axis, "Axis", 4);
			doc.NewSolution(false);

			Assert.Empty(Host.Output(axis, "Area Spring"));
			Assert.NotEmpty(axis.RuntimeMessages(GH_RuntimeMessageLevel.Error));
		}

		[Fact]
		public void AnAreaSpringWithoutAnAxisIsNormalToItsFace()
		{
			var doc = Host.NewDocument();
			var axis = Host.Add<ggAreaAxisSpringSimple>(doc);
			Host.Set(axis, "Stiffness", 8.0);
			doc.NewSolution(false);

			var a = Value<SAPAreaSpring>(axis, "Area Spring");
			// With no axis given, the face is -2 and the spring faces outward.
			Assert.Equal((8.0, -2, true, SAPAreaSpring.SPRINGLOCALONETYPE.NORMAL_AREA_FACE), (a.stiffness, a.faceIndex, a.outwardFacing, a.localAxisType));
		}

		[Fact]
		public void ALinkAlongACentrelineNeedsNoSecondPoint()
		{
			var doc = Host.NewDocument();
			var link = Host.Add<fensaNoCreateLink>(doc);
			Host.Set(link, "Link Prop", 1);
			// A line curve alone gives both ends of the link.
			Host.Set(link, "Point 1/CL", new LineCurve(new Point3d(0, 0, 0), new Point3d(0, 0, 500)));
			doc.NewSolution(false);

			Assert.Same(Model.mFrames.Single(), Value<SAPFrame>(link, "Link"));
		}
	}
}
