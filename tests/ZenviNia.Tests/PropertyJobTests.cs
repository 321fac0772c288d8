/*
 * Drives the plug-in's property and section components through a real Grasshopper document. Each
 * test adds components with Host, sets persistent inputs or wires outputs, solves the document and
 * reads the wrapped values back. Created properties are registered in
 * pelnoVan.ActiveModel.AnalysisData, and the tests look them up by id to prove the output is the
 * stored object. A component given bad or incomplete input leaves its output empty and posts an
 * error message. Lengths entered as 200 come back as 0.2, a division by 1000 into model units, and
 * the last three tests bake into the analysis program and read names back.
 */
using System;
using System.Drawing;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;
using static ZenviNia.Tests.Host;
using static ZenviNia.Tests.MaterialSectionBakeTests;

namespace ZenviNia.Tests
{
	public class PropertyJobTests
	{
		/// <summary>
		/// True when the component holds at least one error-level runtime message. The tests pair
		/// it with an empty output to show that input was refused.
		/// </summary>
		static bool Errs(GH_Component c) => c.RuntimeMessages(GH_RuntimeMessageLevel.Error).Any();

		/// <summary>
		/// Solves the whole document under a lease and returns the named output's one value. Value
		/// uses Single, so an empty or multi-item output fails the test.
		/// </summary>
		static T Solve<T>(GH_Document doc, GH_Component c, string output)
		{
			// The lease covers only the solution. It is revoked as the using block ends, and
			// reading outputs afterwards needs none.
			using (Host.Licensed())
				doc.NewSolution(false);
			return Value<T>(c, output);
		}

		/// <summary>
		/// Each tube gets its own Steel material component. Flange 10 becomes a 0.01 wall, and
		/// breadth is left empty so that it follows depth.
		/// </summary>
		static ggCreateSectionTube Tube(GH_Document doc, string name, double depth)
		{
			var t = Host.Add<ggCreateSectionTube>(doc);
			Host.Set(t, "Name", name);
			Host.Wire(t, "Material", Steel(doc), "Material");
			Host.Set(t, "Depth", depth);
			Host.Set(t, "Flange", 10.0);
			return t;
		}

		// Frame section properties & profiles

		[Fact]
		public void CreatesAFramePropertyFromAGeneratedProfile()
		{
			var doc = Host.NewDocument();
			var prop = Host.Add<ggCreatePropFrame>(doc);
			// IProfile supplies a generated profile, which reads back with a depth of 0.4.
			Host.Wire(prop, "Profile", IProfile(doc), "Profile");
			Host.Set(prop, "Name", "B400");
			Host.Wire(prop, "Material", Steel(doc), "Material");
			var s = Solve<SAPSect>(doc, prop, "Frame Prop");

			var p = Assert.IsType<StructTapIProperties>(s.StructProperty);
			Assert.Equal(0.4, p.mh, 9);
			Assert.Equal("A992Fy50", s.mStrMaterial);
			// Frame sections are keyed by the section's ID. Assert.Same shows the output object is
			// the one held in the model.
			Assert.Same(s, pelnoVan.ActiveModel.AnalysisData.mFrameSections[s.ID]);
		}

		[Fact]
		public void AFramePropertyTakesACatalogueNameButRefusesAnythingElseAsMaterial()
		{
			var doc = Host.NewDocument();
			var named = Host.Add<ggCreatePropFrame>(doc);
			// A plain string profile is taken as a catalogue name, looked up in the FileName given
			// below.
			Host.Set(named, "Profile", "W14X90");
			Host.Set(named, "Name", "Col");
			Host.Wire(named, "Material", Steel(doc), "Material");
			Host.Set(named, "FileName", "Sections8.pro");
			var bad = Host.Add<ggCreatePropFrame>(doc);
			Host.Set(bad, "Profile", "W14X90");
			// A bare string where a material is expected must be refused. The bad component has no
			// wired material.
			Host.Set(bad, "Material", "steel");
			var s = Solve<SAPSect>(doc, named, "Frame Prop");

			Assert.Equal("W14X90", s.OriginalName);
			Assert.Equal("Sections8.pro", s.ImportFile);
			// NewSolution solves every component in the document, so bad has run too, though only
			// named is read through Solve.
			Assert.Empty(Host.Output(bad, "Frame Prop"));
			Assert.Contains(bad.RuntimeMessages(GH_RuntimeMessageLevel.Error), m => m.Contains("Invalid Material"));
		}

		[Fact]
		public void AGeneralSectionConvertsEachPropertyFromDocumentUnits()
		{
			var doc = Host.NewDocument();
			var g = Host.Add<ggCreateSectionGeneral>(doc);
			Host.Set(g, "Name", "G");
			Host.Wire(g, "Material", Steel(doc), "Material");
			// Take(16).Skip(2) sets inputs 2 to 15, fourteen in all, to 2.0, leaving Name and
			// Material as wired.
			foreach (var input in g.Params.Input.Take(16).Skip(2))
				Host.Set(g, input.Name, 2.0);
			var p = Assert.IsType<StructGeneralProperties>(Solve<SAPSect>(doc, g, "Frame Property").StructProperty);

			// Each value is scaled by its dimension: a length 2 becomes 2e-3, and a length-cubed 2
			// becomes 2 × (1e-3)³ = 2e-9.
			Assert.Equal(new[] { 2e-3, 2e-3 }, new[] { p.mh, p.mb });
			Assert.Equal(2e-9, p.S33, 15);
			Assert.Equal(2e-3, p.R22, 12);
		}

		[Fact]
		public void ATubeTakesItsBreadthFromDepthAndWallFromFlangeWhenLeftEmpty()
		{
			var doc = Host.NewDocument();
			var t = Tube(doc, "T", 200.0);
			var p = Assert.IsType<StructRHSProperties>(Solve<SAPSect>(doc, t, "Property").StructProperty);

			// Depth 200 gives 0.2 for both mh and mb. Flange 10 gives 0.01 for both tw and tf.
			Assert.Equal(new[] { 0.2, 0.2, 0.01, 0.01 }, new[] { p.mh, p.mb, p.tw, p.tf }.Select(x => Math.Round(x, 9)));
		}

		[Fact]
		public void AHybridUTakesThreeMaterials()
		{
			var doc = Host.NewDocument();
			var h = Host.Add<ggCreateSectionHybridU>(doc);
			Host.Set(h, "Name", "HU");
			foreach (var m in new[] { "WebMaterial", "TopFlangeMaterial", "BotFlangeMaterial" })
				Host.Wire(h, m, Steel(doc), "Material");
			// Inputs from index 4 onward, after Name and the three materials, get 110, 120, … 180.
			// The first, 110, is the depth and becomes 0.11.
			double v = 100;
			foreach (var input in h.Params.Input.Skip(4).Take(8))
				Host.Set(h, input.Name, v += 10);
			var s = Solve<SAPSect>(doc, h, "Property");

			var p = Assert.IsType<StructSAPHybridU>(s.StructProperty);
			// The dimensions are kept in the analysis program's order: depth first.
			Assert.Equal(0.11, p.Depth, 9);
			Assert.Same(s, pelnoVan.ActiveModel.AnalysisData.mFrameSections[s.ID]);
		}

		[Fact]
		public void ANonPrismaticSectionRunsBetweenStartAndEndSectionsOverEqualSegments()
		{
			var doc = Host.NewDocument();
			var a = Tube(doc, "A", 200.0);
			var b = Tube(doc, "B", 400.0);
			var np = Host.Add<ggCreateSectionPropNonPrismatic>(doc);
			Host.Set(np, "Name", "Taper");
			// One start section, one end section and a single segment length 1.0. Variation type 3
			// applies to EI33 only.
			Host.Wire(np, "Start Frame Properties", a, "Property");
			Host.Wire(np, "End Frame Properties", b, "Property");
			Host.Set(np, "Segment Lengths", 1.0);
			Host.Set(np, "Segment Variation Type 33", 3);
			Host.Wire(np, "Frame Property Params", Host.Add<ggFramePropertyParameters>(doc), "Frame Property Params");
			// bad has two start sections, one end section and two segment lengths, and must
			// produce nothing but an error.
			var bad = Host.Add<ggCreateSectionPropNonPrismatic>(doc);
			Host.Set(bad, "Name", "Bad");
			Host.Wire(bad, "Start Frame Properties", a, "Property");
			Host.Wire(bad, "Start Frame Properties", b, "Property");
			Host.Wire(bad, "End Frame Properties", b, "Property");
			Host.Set(bad, "Segment Lengths", 0.5, 0.5);
			Host.Wire(bad, "Frame Property Params", Host.Add<ggFramePropertyParameters>(doc), "Frame Property Params");
			var s = Solve<SapSectNonPrismatic>(doc, np, "Frame Property");

			Assert.Equal(new[] { Value<SAPSect>(a, "Property") }, s.mStart);
			Assert.Equal(new[] { Value<SAPSect>(b, "Property") }, s.mEnd);
			Assert.Equal(new[] { 1.0 }, s.mLengths);
			// Type 3 reads as Cubic, and EI22, left unset, reads as Uniform.
			Assert.Equal(new[] { SapSectNonPrismatic.Variation.Cubic }, s.mEI33.ToArray());
			Assert.Equal(new[] { SapSectNonPrismatic.Variation.Uniform }, s.mEI22.ToArray());
			Assert.Empty(Host.Output(bad, "Frame Property"));
			Assert.True(Errs(bad));
		}

		[Fact]
		public void ASectionDesignerShapeIsPlacedInSectionUnits()
		{
			var doc = Host.NewDocument();
			var c = Host.Add<ggGenerateColdFormedC>(doc);
			foreach (var (n, v) in new[] { ("Depth", 200.0), ("Breadth", 75.0), ("LipDepth", 20.0), ("Thickness", 2.0), ("RootRadius", 3.0) })
				Host.Set(c, n, v);
			var shape = Host.Add<ggCreateFrameSectionDesignerShape>(doc);
			Host.Wire(shape, "Profile", c, "C Profile");
			Host.Set(shape, "Name", "C1");
			// X Centre 100 becomes 0.1. Rotation 90 stays in degrees.
			Host.Set(shape, "X Centre", 100.0);
			Host.Set(shape, "Rotation", 90.0);
			var s = Solve<SAPSectDesignerShape>(doc, shape, "SD Shape");

			Assert.Equal(0.1, s.XCentre, 9);
			Assert.Equal(90, s.Rotation);
			var p = Assert.IsType<StructCProperties>(s.StructProperty);
			// Depth 200, breadth 75 and lip 20 become 0.2, 0.075 and 0.02. Girth reads back as the
			// lip depth.
			Assert.Equal(new[] { 0.2, 0.075, 0.02 }, new[] { p.mh, p.mb, p.Girth }.Select(x => Math.Round(x, 9)));
		}

		[Fact]
		public void ASectionDesignerPolygonShapeIsScaledToTheModel()
		{
			var doc = Host.NewDocument();
			var poly = Host.Add<ggCreateFrameSectionDesignerShapePolygon>(doc);
			// The closed polyline repeats its first point, and the perimeter keeps three points.
			// Its 100 by 200 extent in XY becomes mb 0.1 and mh 0.2.
			Host.Set(poly, "Polyline Profile", new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(100, 0, 0), new Point3d(0, 200, 0), new Point3d(0, 0, 0) }));
			Host.Set(poly, "Name", "Tri");
			var s = Solve<SAPSectDesignerShape>(doc, poly, "Shape");

			var p = Assert.IsType<StructGeoPerim>(s.StructProperty);
			// Drawn in XY, the outline is the section's width and depth in metres.
			Assert.Equal(3, p.mPerimeter.Count);
			Assert.Equal(new[] { 0.1, 0.2 }, new[] { p.mb, p.mh }.Select(x => Math.Round(x, 9)));
		}

		[Fact]
		public void ASectionDesignerPropertyGathersItsShapes()
		{
			var doc = Host.NewDocument();
			var shape = Host.Add<ggCreateFrameSectionDesignerShapePolygon>(doc);
			Host.Set(shape, "Polyline Profile", new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(100, 0, 0), new Point3d(0, 100, 0), new Point3d(0, 0, 0) }));
			var sd = Host.Add<ggCreateFrameSectionDesignerProperty>(doc);
			Host.Wire(sd, "Shapes", shape, "Shape");
			Host.Set(sd, "Name", "SD");
			Host.Wire(sd, "Material", Steel(doc), "Material");
			// Design type 1 reads as GeneralSteel.
			Host.Set(sd, "Design Type", 1);
			var s = Solve<SAPSectDesignerProp>(doc, sd, "Frame Prop");

			Assert.Equal(new[] { Value<SAPSectDesignerShape>(shape, "Shape") }, s.mShapes);
			Assert.Equal(SAPSectDesignerProp.DesignType.GeneralSteel, s.mDesignType);
		}

		[Fact]
		public void AnAsymmetricIProfileCopiesTheTopFlangeToTheBottomWhenLeftEmpty()
		{
			var doc = Host.NewDocument();
			var i = Host.Add<fensaNoGenerateIProfile>(doc);
			Host.Set(i, "Depth", 300.0); Host.Set(i, "Top Flange Width", 150.0);
			Host.Set(i, "Top Flange Thickness", 12.0); Host.Set(i, "Web", 8.0);
			Host.Set(i, "Bot Flange Width", 250.0);
			// Solved without Host.Licensed; the profile generator still gives its output.
			doc.NewSolution(false);

			var p = Value<StructTapIProperties>(i, "Profile");
			// Bottom flange thickness was left empty and copies the top's 12 → 0.012. Bottom width
			// 250 → 0.25, and web 8 → twTop 0.008.
			Assert.Equal(new[] { 0.3, 0.15, 0.25, 0.008, 0.012, 0.012 }, new[] { p.mh, p.mb, p.bBottom, p.twTop, p.tfTop, p.tfBottom }.Select(x => Math.Round(x, 9)));
		}

		[Fact]
		public void ColdFormedProfilesNeedAPositiveDepth()
		{
			var doc = Host.NewDocument();
			var z = Host.Add<ggGenerateColdFormedZ>(doc);
			foreach (var (n, v) in new[] { ("Depth", 200.0), ("Breadth", 70.0), ("LipDepth", 20.0), ("Thickness", 2.0), ("RootRadius", 3.0), ("LipAngle", 45.0) })
				Host.Set(z, n, v);
			var flat = Host.Add<ggGenerateColdFormedC>(doc);
			foreach (var (n, v) in new[] { ("Depth", 0.0), ("Breadth", 75.0), ("LipDepth", 20.0), ("Thickness", 2.0), ("RootRadius", 3.0) })
				Host.Set(flat, n, v);
			doc.NewSolution(false);

			var p = Value<StructColdZProperties>(z, "Z Profile");
			// Dims come in the order depth, breadth, thickness, radius, lip, angle. The lip angle
			// of 45 is not converted.
			Assert.Equal(new[] { 0.2, 0.07, 0.002, 0.003, 0.02, 45 }, p.Dims.Select(x => Math.Round(x, 9)));
			// A C profile with depth 0 gives no profile.
			Assert.Empty(Host.Output(flat, "C Profile"));
		}

		[Fact]
		public void FramePropertyParametersCarryModifiersNotionalSizeAndGuid()
		{
			var doc = Host.NewDocument();
			var mod = Host.Add<fensaNoPropSecMod>(doc);
			// Only torsion and weight are set. The asserted array shows every other modifier
			// staying at 1, with torsion in the fourth slot and weight in the eighth.
			Host.Set(mod, "Torsional Modifier", 0.1);
			Host.Set(mod, "Weight Modifier", 0.5);
			var size = Host.Add<fensaNoTimeDependentNotionalSizeUser>(doc);
			Host.Set(size, "Size", 0.25);
			var par = Host.Add<ggFramePropertyParameters>(doc);
			Host.Wire(par, "Property Section Modifier", mod, "Property Section Modifier");
			Host.Wire(par, "NotionalSize", size, "NotionalSize");
			Host.Set(par, "Notes", "n");
			// The GUID string is parsed into the section's Guid.
			Host.Set(par, "GUID", "b484cf34-0e27-446f-9145-77298afe87cf");
			var prop = Host.Add<ggCreatePropFrame>(doc);
			Host.Set(prop, "Profile", "W14X90");
			Host.Wire(prop, "Material", Steel(doc), "Material");
			Host.Wire(prop, "Frame Prop Params", par, "Frame Property Params");
			var s = Solve<SAPSect>(doc, prop, "Frame Prop");

			var p = Value<StructPropSec.Parameters>(par, "Frame Property Params");
			Assert.Equal(new Guid("b484cf34-0e27-446f-9145-77298afe87cf"), s.Guid);
			Assert.Equal("n", s.Notes);
			// The notional size 0.25 passes through unconverted, unlike the lengths.
			Assert.Equal(0.25, Assert.IsType<TimeDependentNotionalSizeUser>(s.NotionalSize).Size);
			Assert.Equal(new[] { 1, 1, 1, 0.1, 1, 1, 1, 0.5 }, new[] { p.mSectionAnalysis.ModAreaAxial, p.mSectionAnalysis.ModShear2, p.mSectionAnalysis.ModShear3, p.mSectionAnalysis.ModSTorsion, p.mSectionAnalysis.ModInertia2, p.mSectionAnalysis.ModInertia3, p.mSectionAnalysis.ModMass, p.mSectionAnalysis.ModWeight });
		}

		[Fact]
		public void ANotionalSizeCanBeScaledAutomatically()
		{
			var doc = Host.NewDocument();
			var size = Host.Add<fensaNoTimeDependentNotionalSizeScale>(doc);
			Host.Set(size, "Scale", 1.5);
			doc.NewSolution(false);

			// The scale 1.5 is kept as given.
			Assert.Equal(1.5, Value<TimeDependentNotionalSizeAutoScale>(size, "NotionalSize").Scale);
		}

		[Fact]
		public void AnAutoSelectionSetNeedsTwoSectionsAndAnIndexInRange()
		{
			var doc = Host.NewDocument();
			var a = Tube(doc, "A", 200.0);
			var b = Tube(doc, "B", 300.0);
			var set = Host.Add<fensaNoAutoSelect>(doc);
			Host.Set(set, "Name", "Auto");
			Host.Wire(set, "Frame Props", a, "Property");
			Host.Wire(set, "Frame Props", b, "Property");
			// Index 1 is kept as the start index. "one" has a single section, and "past" asks for
			// index 2 of two sections; both must report errors.
			Host.Set(set, "Index of Initial Property", 1);
			var one = Host.Add<fensaNoAutoSelect>(doc);
			Host.Set(one, "Name", "One");
			Host.Wire(one, "Frame Props", a, "Property");
			var past = Host.Add<fensaNoAutoSelect>(doc);
			Host.Set(past, "Name", "Past");
			Host.Wire(past, "Frame Props", a, "Property");
			Host.Wire(past, "Frame Props", b, "Property");
			Host.Set(past, "Index of Initial Property", 2);
			// The component's output is typed StructObj, so the SAPAutoSelect type is asserted
			// explicitly.
			var s = Assert.IsType<SAPAutoSelect>(Solve<StructObj>(doc, set, "Auto Selection Set"));

			Assert.Equal(new[] { "A", "B" }, s.mSections.Select(x => x.Name));
			Assert.Equal(1, s.mStartIndex);
			Assert.Same(s, pelnoVan.ActiveModel.AnalysisData.mFrameSections[s.ID]);
			Assert.True(Errs(one) && Errs(past));
			Assert.Empty(Host.Output(past, "Auto Selection Set"));
		}

		[Fact]
		public void CableAndTendonPropertiesConvertDiameterAndArea()
		{
			var doc = Host.NewDocument();
			var cable = Host.Add<fensaNoCreatePropCable>(doc);
			Host.Set(cable, "Name", "Cable");
			// Diameter 50 → 0.05. The tendon's area 1000 → 1e-3, a division by 1000².
			Host.Set(cable, "Diameter", 50.0);
			Host.Wire(cable, "Material", Steel(doc), "Material");
			Host.Set(cable, "Mass Modifier", 2.0);
			var tendon = Host.Add<fensaNoCreatePropTendon>(doc);
			Host.Set(tendon, "Name", "Tendon");
			Host.Set(tendon, "Area", 1000.0);
			Host.Wire(tendon, "Material", Steel(doc), "Material");
			Host.Set(tendon, "Model as Loads", true);
			var c = Solve<SAPPropCable>(doc, cable, "Cable Prop");

			Assert.Equal(0.05, c.mDiameter, 9);
			// The mass modifier is a plain factor, kept as 2.
			Assert.Equal(2, c.mModMass);
			// The tendon was solved in the same NewSolution, so its "Prop" output is read without
			// another solve.
			var t = Value<SAPPropTendon>(tendon, "Prop");
			Assert.Equal(1e-3, t.mArea, 12);
			Assert.True(t.mModelAsLoads);
			// Tendons are stored among the frame sections.
			Assert.Same(t, pelnoVan.ActiveModel.AnalysisData.mFrameSections[t.ID]);
		}

		[Fact]
		public void FindsAFramePropertyByName()
		{
			var doc = Host.NewDocument();
			var t = Tube(doc, "Found", 200.0);
			var find = Host.Add<ggFindSectionProperty>(doc);
			// "Found" matches the tube's name and returns that very object. "Nowhere" matches
			// nothing and must raise an error.
			Host.Set(find, "Name", "Found");
			var none = Host.Add<ggFindSectionProperty>(doc);
			Host.Set(none, "Name", "Nowhere");
			var s = Solve<SAPSect>(doc, find, "Frame Property");

			Assert.Same(Value<SAPSect>(t, "Property"), s);
			Assert.True(Errs(none));
		}

		[Fact]
		public void WithoutALicenceNoSectionIsMade()
		{
			var doc = Host.NewDocument();
			var prop = Host.Add<ggCreatePropFrame>(doc);
			Host.Set(prop, "Profile", "W14X90");
			// The material arrives as goo wrapping a SapMaterial, and the document is solved
			// without a lease. The assertions require no output, an error and an empty
			// mFrameSections.
			Host.Set(prop, "Material", new GH_StructMaterial(new SapMaterial(0, "M", 2e11, 0.3, 0, 7850, 0, 0)));
			doc.NewSolution(false);

			Assert.Empty(Host.Output(prop, "Frame Prop"));
			Assert.True(Errs(prop));
			Assert.Empty(pelnoVan.ActiveModel.AnalysisData.mFrameSections);
		}

		// Shell / solid properties

		[Fact]
		public void CreatesAShellPropertyWithModifiersAndDesign()
		{
			var doc = Host.NewDocument();
			var mod = Host.Add<ggShellPropMod>(doc);
			Host.Set(mod, "Bending m11 Modifier", 0.35);
			var design = Host.Add<ggShellDesign>(doc);
			Host.Wire(design, "Material", Steel(doc), "Material");
			var shell = Host.Add<ggCreatePropShell>(doc);
			Host.Set(shell, "Name", "Slab");
			// Thickness 200 → 0.2. Bending thickness left empty takes the same value.
			Host.Set(shell, "Thickness", 200.0);
			Host.Wire(shell, "Material", Steel(doc), "Material");
			Host.Set(shell, "Material Angle", 30.0);
			Host.Wire(shell, "Modifiers", mod, "Shell Property Modifier");
			Host.Wire(shell, "Design", design, "Shell Design");
			var s = Solve<SAPShell>(doc, shell, "Shell Property");

			// Bending thickness is the thickness when left empty.
			Assert.Equal(new[] { 0.2, 0.2 }, new[] { s.mThickness, s.mBendingThickness }.Select(x => Math.Round(x, 9)));
			// Unset, the type reads as Shell with drilling DOF on. The material angle 30 stays in
			// degrees.
			Assert.Equal(("A992Fy50", 30.0, ShellType.Shell, true), (s.MaterialName(), s.mMaterialAngle, s.mType, s.mDrillingDOF));
			Assert.Equal(0.35, s.mModifier.mBendingXM);
			// An unset membrane modifier stays 1. Only bending m11 took 0.35.
			Assert.Equal(1, s.mModifier.mMembraneXF);
			// An unset layout reads as Default.
			Assert.Equal(("A992Fy50", SAPShell.ShellDesign.LayoutOptions.Default), (s.mShellDesign.Material, s.mShellDesign.Layout));
			// Shell properties live in mProp2Ds, keyed by mId rather than ID.
			Assert.Same(s, pelnoVan.ActiveModel.AnalysisData.mProp2Ds[s.mId]);
		}

		[Fact]
		public void AShellPropertyTakesAMaterialByNameButNotTheLayeredType()
		{
			var doc = Host.NewDocument();
			var named = Host.Add<ggCreatePropShell>(doc);
			Host.Set(named, "Name", "Wall");
			Host.Set(named, "Thickness", 150.0);
			// A material given only by name, "C30", is accepted here, without a wired material
			// component.
			Host.Set(named, "Material", "C30");
			var layered = Host.Add<ggCreatePropShell>(doc);
			Host.Set(layered, "Name", "L");
			Host.Set(layered, "Thickness", 150.0);
			Host.Set(layered, "Material", "C30");
			// The same name with the layered shell type must be refused by ggCreatePropShell.
			Host.Set(layered, "Shell Type", (int)ShellType.ShellLayered);
			var s = Solve<SAPShell>(doc, named, "Shell Property");

			Assert.Equal("C30", s.MaterialName());
			Assert.Empty(Host.Output(layered, "Shell Property"));
			Assert.True(Errs(layered));
		}

		/// <summary>
		/// A layer is 100 thick (0.1) with material "C30" by name, placed at the given distance.
		/// </summary>
		static ggCreateShellPropLayer Layer(GH_Document doc, string name, double distance)
		{
			var l = Host.Add<ggCreateShellPropLayer>(doc);
			Host.Set(l, "Name", name);
			Host.Set(l, "Distance", distance);
			Host.Set(l, "Thickness", 100.0);
			Host.Set(l, "Material", "C30");
			return l;
		}

		[Fact]
		public void AShellMaterialLayerIsPlacedInModelUnits()
		{
			var doc = Host.NewDocument();
			var l = Layer(doc, "Top", 50.0);
			// Three integration points. S22 given 1 reads as Nonlinear while S11, unset, reads as
			// Linear. Shell type 1 reads as Plate.
			Host.Set(l, "IntegrationPoints", 3);
			Host.Set(l, "S22", 1);
			Host.Set(l, "Directional", false);
			Host.Set(l, "Shell Type", 1);
			doc.NewSolution(false);

			var layer = Value<SapShellMaterialLayer>(l, "Shell Material Layer");
			Assert.Equal((0.05, 0.1, "C30", 3), (Math.Round(layer.Distance, 9), Math.Round(layer.Thickness, 9), layer.Material, layer.NumIntegrationPoints));
			Assert.Equal(SapShellMaterialLayer.ShellType.Plate, layer.Type);
			Assert.Equal((SapShellMaterialLayer.MaterialBehaviour.Linear, SapShellMaterialLayer.MaterialBehaviour.Nonlinear, false), (layer.S11, layer.S22, layer.Directional));
		}

		[Fact]
		public void ALayeredShellSumsItsLayersAndNeedsUniqueNames()
		{
			// Two 100-thick layers, at +50 and −50, sum to a thickness of 0.2.
			var doc = Host.NewDocument();
			var top = Layer(doc, "Top", 50.0);
			var bottom = Layer(doc, "Bottom", -50.0);
			var shell = Host.Add<ggCreateProp2dLayers>(doc);
			Host.Set(shell, "Name", "Layered");
			Host.Wire(shell, "ShellLayers", top, "Shell Material Layer");
			Host.Wire(shell, "ShellLayers", bottom, "Shell Material Layer");
			var twice = Host.Add<ggCreateProp2dLayers>(doc);
			Host.Set(twice, "Name", "Twice");
			Host.Wire(twice, "ShellLayers", top, "Shell Material Layer");
			// A second layer also named "Top", at distance 0, makes twice refuse its layers.
			Host.Wire(twice, "ShellLayers", Layer(doc, "Top", 0.0), "Shell Material Layer");
			var s = Solve<SAPShell>(doc, shell, "Shell Property");

			Assert.Equal(ShellType.ShellLayered, s.mType);
			// Layers keep their wiring order.
			Assert.Equal(new[] { "Top", "Bottom" }, s.mLayers.Select(x => x.Name));
			Assert.Equal(0.2, s.mThickness, 9);
			Assert.Same(s, pelnoVan.ActiveModel.AnalysisData.mProp2Ds[s.mId]);
			Assert.Empty(Host.Output(twice, "Shell Property"));
			Assert.True(Errs(twice));
		}

		[Fact]
		public void AShellPropertyModifierKeepsEachFactorInItsPlace()
		{
			var doc = Host.NewDocument();
			var mod = Host.Add<ggShellPropMod>(doc);
			// Inputs get 1, 2, 3 … in list order. The assertion shows each value landing in the
			// field of its place.
			int i = 0;
			foreach (var input in mod.Params.Input)
				Host.Set(mod, input.Name, (double)++i);
			doc.NewSolution(false);

			var m = Value<SAPShell.PROP_SHELL_MOD>(mod, "Shell Property Modifier");
			Assert.Equal(new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, new[] { m.mMembraneXF, m.mMembraneYF, m.mMembraneXYF, m.mBendingXM, m.mBendingYM, m.mBendingXYM, m.mShearXV, m.mShearYV, m.mMassPerArea, m.mWeightPerArea });
		}

		[Fact]
		public void AShellDesignCoveredInTwoDirectionsNeedsAllFourCovers()
		{
			var doc = Host.NewDocument();
			var design = Host.Add<ggShellDesign>(doc);
			Host.Wire(design, "Material", Steel(doc), "Material");
			// Layout 1 reads as CoveredInTwoDirections, which needs all four covers. 30, 40, 35
			// and 45 become 0.03 to 0.045.
			Host.Set(design, "Layout", 1);
			foreach (var (n, v) in new[] { ("CoverTop1", 30.0), ("CoverTop2", 40.0), ("CoverBot1", 35.0), ("CoverBot2", 45.0) })
				Host.Set(design, n, v);
			var partial = Host.Add<ggShellDesign>(doc);
			Host.Wire(partial, "Material", Steel(doc), "Material");
			Host.Set(partial, "Layout", 1);
			// partial sets only one cover under the same layout, so it must give no output and an
			// error.
			Host.Set(partial, "CoverTop1", 30.0);
			var d = Solve<SAPShell.ShellDesign>(doc, design, "Shell Design");

			Assert.Equal(SAPShell.ShellDesign.LayoutOptions.CoveredInTwoDirections, d.Layout);
			Assert.Equal(new[] { 0.03, 0.04, 0.035, 0.045 }, new[] { d.CoverTop1, d.CoverTop2, d.CoverBot1, d.CoverBot2 }.Select(x => Math.Round(x, 9)));
			Assert.Empty(Host.Output(partial, "Shell Design"));
			Assert.True(Errs(partial));
		}

		[Fact]
		public void CreatesASolidPropertyInTheModel()
		{
			var doc = Host.NewDocument();
			var solid = Host.Add<ggCreateProp3d>(doc);
			Host.Set(solid, "Prop", "Soil");
			Host.Wire(solid, "Material", Steel(doc), "Material");
			// Angle B 15 stays in degrees.
			Host.Set(solid, "Material Angle B", 15.0);
			Host.Set(solid, "Incompatible", false);
			// This output is an int id into mProp3Ds rather than the property itself.
			int id = Solve<int>(doc, solid, "Structure Solid Property");

			var p = pelnoVan.ActiveModel.AnalysisData.mProp3Ds[id];
			Assert.Equal(("Soil", "A992Fy50", 15.0, false), (p.Name, p.mMaterial, p.mAngleB, p.mIncompatible));
		}

		// Link & hinge properties

		[Fact]
		public void ALinearLinkReadsZeroAsFreeOneAsRigidAndElseAsStiffness()
		{
			var doc = Host.NewDocument();
			var link = Host.Add<ggCreateLinkProperty>(doc);
			Host.Set(link, "Name", "L1");
			// U2 0 frees that direction, and U3 5000 links it with stiffness 5000. The unset U1
			// and R3 come out linked and fixed as a 1 would, while R1 and R2 come out free.
			Host.Set(link, "U2", 0.0);
			Host.Set(link, "U3", 5000.0);
			// dj2 100 → 0.1, and area 1000 → 1e-3.
			Host.Set(link, "dj2", 100.0);
			Host.Set(link, "Area", 1000.0);
			// The output name carries a trailing space, and Host matches names exactly.
			var s = Solve<SAPSectLink>(doc, link, "Link Property ");

			Assert.Equal(new[] { true, false, true, false, false, true }, s.mDOF);
			Assert.Equal(new[] { true, false, false, false, false, true }, s.mFixed);
			Assert.Equal(new double[] { 0, 0, 5000, 0, 0, 0 }, s.mKe);
			Assert.Equal((0.1, 1e-3), (Math.Round(s.mDj2, 9), Math.Round(s.mArea, 12)));
			Assert.Same(s, pelnoVan.ActiveModel.AnalysisData.mFrameSections[s.ID]);
		}

		[Fact]
		public void AGapLinkTakesDirectionParametersOrBooleansPerDegreeOfFreedom()
		{
			var doc = Host.NewDocument();
			var dir = Host.Add<ggLinkPropDirParamsGap>(doc);
			Host.Set(dir, "Effective Stiffness", 1000.0);
			Host.Set(dir, "Non Linear", true);
			Host.Set(dir, "Stiffness", 2e6);
			// Opening 5 → 0.005. Stiffness and effective stiffness are kept as given.
			Host.Set(dir, "Open", 5.0);
			var gap = Host.Add<ggCreateLinkGapProperty>(doc);
			Host.Set(gap, "Name", "Gap");
			Host.Wire(gap, "U1", dir, "LinkPropertyDir");
			// U2 true is linked and fixed, and the false directions are not linked. Slot 0 of each
			// array belongs to U1, which is wired with parameters.
			foreach (var (n, v) in new[] { ("U2", true), ("U3", false), ("R1", false), ("R2", false), ("R3", false) })
				Host.Set(gap, n, v);
			var s = Solve<SAPSectGapLink>(doc, gap, "Link Property ");

			Assert.Equal(new[] { true, true, false, false, false, false }, s.mDOF);
			// A direction with parameters is linked but not fixed; a true one is fixed.
			Assert.Equal(new[] { false, true, false, false, false, false }, s.mFixed);
			Assert.Equal((1000.0, 2e6, true), (s.mKe[0], s.mK[0], s.mNonLinear[0]));
			Assert.Equal(0.005, s.mOpening[0], 9);
		}

		[Fact]
		public void AMultiLinearLinkKeepsTheCurvesOfItsDirections()
		{
			var doc = Host.NewDocument();
			var dir = Host.Add<ggLinkPropDirParamsMultiLinear>(doc);
			Host.Set(dir, "Effective Stiffness", 100.0);
			// Three force points match three deformation points.
			Host.Set(dir, "Force Points", -10.0, 0.0, 10.0);
			Host.Set(dir, "Deformation Points", -1.0, 0.0, 1.0);
			// Plastic type 2 becomes Pivot.
			Host.Set(dir, "Plastic Type", 2);
			var opts = Host.Add<ggLinkPropStiffnessOptions>(doc);
			// LinearModal 2 reads as EffectiveStiffness, and the factor 0.5 becomes the damping
			// factor.
			Host.Set(opts, "LinearModal", 2);
			Host.Set(opts, "Factor", 0.5);
			var link = Host.Add<ggCreateLinkMultiLinearProperty>(doc);
			Host.Set(link, "Name", "ML");
			Host.Set(link, "Plastic", true);
			Host.Wire(link, "U2", dir, "Link Dir Params");
			// U1 true links U1 without a curve. Only the wired U2 has a curve, recorded under the
			// number 2.
			Host.Set(link, "U1", true);
			Host.Wire(link, "Stiffness Opts", opts, "StiffnessOptions");
			var s = Solve<SAPSectMultiLinearLink>(doc, link, "Link Property ");

			Assert.True(s.mPlastic);
			Assert.Equal(new[] { true, true, false, false, false, false }, s.mDOF);
			Assert.Equal(new[] { 2 }, s.mCurveDOFs);
			var curve = s.mCurves.Single();
			Assert.Equal(new[] { -10.0, 0, 10 }, curve.forceDeformationDefinition.Force);
			// The type is chosen by its place in the component's list.
			Assert.Equal(SAPSectMultiLinearLink.MultiLinearDirParameters.MyType.Pivot, curve.Type);
			Assert.Equal((SAPSectLink.StiffnessOptions.StiffnessLinearModalLoadCases.EffectiveStiffness, 0.5), (s.mStiffnessOptions.mStiffnessLinearModalLoadCases, s.mStiffnessOptions.mDampingFactor));
		}

		[Fact]
		public void MultiLinearDirectionParamsReportForceAndDeformationCountsThatDiffer()
		{
			var doc = Host.NewDocument();
			var dir = Host.Add<ggLinkPropDirParamsMultiLinear>(doc);
			// Two force points against one deformation point must raise an error.
			Host.Set(dir, "Force Points", 0.0, 10.0);
			Host.Set(dir, "Deformation Points", 0.0);
			doc.NewSolution(false);

			Assert.True(Errs(dir));
		}

		[Fact]
		public void FiberHingesTakeTheirFibersInModelUnits()
		{
			var doc = Host.NewDocument();
			var fiber = Host.Add<fensaNoHingeFiberData>(doc);
			// The fiber area stays 0.01, while the coordinates 100 and −50 become 0.1 and −0.05.
			Host.Set(fiber, "Area", 0.01);
			Host.Set(fiber, "Coord3", 100.0);
			Host.Set(fiber, "Coord2", -50.0);
			Host.Set(fiber, "Material", "C30");
			var hinge = Host.Add<fensaNoPropHingeFiber>(doc);
			Host.Set(hinge, "Name", "F");
			// The absolute length 500 → 0.5.
			Host.Set(hinge, "Length", 500.0);
			Host.Wire(hinge, "FiberData", fiber, "FiberData");
			var deform = Host.Add<fensaNoPropHingeFiberDeformation>(doc);
			Host.Set(deform, "Name", "FD");
			// Type 2 reads as P_M3. The relative length 0.1 is kept unconverted.
			Host.Set(deform, "Type", 2);
			Host.Set(deform, "Relative", true);
			Host.Set(deform, "Length", 0.1);
			Host.Wire(deform, "FiberData", fiber, "FiberData");
			var h = Solve<SAPHingeDefinitionFiber>(doc, hinge, "Hinge");

			var f = h.mFibers.Single();
			Assert.Equal((0.01, 0.1, -0.05, "C30"), (f.Area, Math.Round(f.Coord3, 9), Math.Round(f.Coord2, 9), f.Material));
			// An absolute length is converted; a relative one is not.
			Assert.Equal((false, 0.5), (h.mRelativeLength, Math.Round(h.mHingeLength, 9)));
			var d = Value<SAPHingeDefinitionFiberDeformation>(deform, "Hinge");
			Assert.Equal((SAPHingeDefinitionFiberDeformation.DOFType.P_M3, true, 0.1), (d.mDOF, d.mRelativeLength, d.mHingeLength));
			Assert.Same(d, pelnoVan.ActiveModel.AnalysisData.mFrameSections[d.ID]);
		}

		[Fact]
		public void ANonInteractingHingeUnderForceControlTakesItsAcceptanceCriteria()
		{
			var doc = Host.NewDocument();
			var ac = Host.Add<fensaNoPropHingeUserAcceptanceCriteria>(doc);
			// Only life safety positive is set, to 0.7. Immediate occupancy positive reads back as
			// 0.5.
			Host.Set(ac, "Life Safety Pos", 0.7);
			var force = Host.Add<fensaNoPropHingeUserNonInteractingControlForce>(doc);
			Host.Set(force, "User Specified", true);
			Host.Set(force, "Positive", 250.0);
			Host.Wire(force, "Acceptance Criteria", ac, "Acceptance Criteria");
			var hinge = Host.Add<fensaNoPropHingeUserNonInteracting>(doc);
			Host.Set(hinge, "Name", "H");
			Host.Wire(hinge, "Hinge Control", force, "Hinge Control");
			// The DOF type is passed as its int value.
			Host.Set(hinge, "Type", (int)SAPHingeNonInteracting.DOFTYPE.P);
			var h = Solve<SAPHingeNonInteracting>(doc, hinge, "Hinge");

			Assert.Equal(SAPHingeNonInteracting.DOFTYPE.P, h.mDOF);
			var c = Assert.IsType<SAPNonInteractingHingeForceControl>(h.mHingeControl);
			Assert.Equal((true, 250.0, 0.7, 0.5), (c.mUserSpecifiedForce, c.mPositive, c.mLifeSafetyPos, c.mImmediateOccupancyPos));
			Assert.Same(h, pelnoVan.ActiveModel.AnalysisData.mFrameSections[h.ID]);
		}

		[Fact]
		public void ADeformationControlTakesItsPointsScalingAndHingeLength()
		{
			var doc = Host.NewDocument();
			var pts = Host.Add<fensaNoPropHingeUserNonInteractingDeformationPoints>(doc);
			Host.Set(pts, "Pos C", new Point3d(2, 5, 0));
			var sf = Host.Add<fensaNoPropHingeUserNonInteractingDeformScalingParams>(doc);
			Host.Set(sf, "Use Yield Force", true);
			Host.Set(sf, "Disp SF Pos", 0.02);
			var ctrl = Host.Add<fensaNoPropHingeUserNonInteractingControlDeformation>(doc);
			Host.Wire(ctrl, "Hinge Deform Pts", pts, "Hinge Deform Pts");
			// Hinge length 300 → 0.3, and hysteresis type 2 reads as Takeda. The input names are
			// spelled as the components define them.
			Host.Set(ctrl, "Hinge Length", 300.0);
			Host.Set(ctrl, "Hyteresis Type", 2);
			Host.Wire(ctrl, "Deform SF Params", sf, "Deform SF Parms");
			doc.NewSolution(false);

			var c = Value<SAPNonInteractingHingeDeformationControl>(ctrl, "Hinge Control");
			Assert.Equal(new Point3d(2, 5, 0), c.mPoints.mPosC);
			// Symmetric: the negative side mirrors the positive one.
			Assert.Equal(new Point2d(2, -2), c.Deformations["C"]);
			Assert.Equal((false, 0.3), (c.mRelativeLength, Math.Round(c.mHingeLength, 9)));
			Assert.Equal(SAPNonInteractingHingeDeformationControl.HYTERESISTYPE.Takeda, c.mHyteresisType);
			Assert.Equal((true, false, 0.02), (c.mScaling.mUseYieldForce, c.mScaling.mUseYieldDisplacement, c.mScaling.mFDPosDisSF));
		}

		static string[] Names(Func<SAP2000v1.cSapModel, (int, string[])> list)
		{
			// Runs a name-list call on the program's model and keeps only as many names as the
			// call reports.
			var (n, names) = list(StructureAnalysisModel.SapObject.SapModel);
			return names.Take(n).ToArray();
		}

		[Fact]
		public void BakesMaterialsAndPropertiesIntoTheAnalysisProgram()
		{
			var doc = Host.NewDocument();
			var tube = Tube(doc, "T200", 200.0);
			var shell = Host.Add<ggCreatePropShell>(doc);
			Host.Set(shell, "Name", "Slab");
			Host.Set(shell, "Thickness", 200.0);
			Host.Wire(shell, "Material", Steel(doc), "Material");
			var link = Host.Add<ggCreateLinkProperty>(doc);
			Host.Set(link, "Name", "L1");
			var steel = Host.Add<ggCreateEIMaterial>(doc);
			Host.Set(steel, "Name", "S355");
			var pars = Host.Add<ggMaterialParametersSteel>(doc);
			Host.Wire(steel, "Material Params", pars, "Material Params");
			var timber = Host.Add<ggCreateOrthotropicMaterial>(doc);
			Host.Set(timber, "Name", "Timber");
			// Bake adds a fensaNoBakeModel, solves and asserts that it succeeded, all under this
			// lease.
			using (Host.Licensed())
				Bake(doc);

			// Each lambda passes a count and an array by ref and returns both for Names.
			var materials = Names(m => { int n = 0; string[] s = null; m.PropMaterial.GetNameList(ref n, ref s, 0); return (n, s); });
			// xUnit's Subset takes the superset first, so all three names must be among the
			// program's materials.
			Assert.Subset(new System.Collections.Generic.HashSet<string>(materials), new System.Collections.Generic.HashSet<string> { "A992Fy50", "S355", "Timber" });
			Assert.Contains("T200", Names(m => { int n = 0; string[] s = null; m.PropFrame.GetNameList(ref n, ref s); return (n, s); }));
			Assert.Contains("Slab", Names(m => { int n = 0; string[] s = null; m.PropArea.GetNameList(ref n, ref s); return (n, s); }));
			var sap = StructureAnalysisModel.SapObject.SapModel;
			// ref arguments need starting values; the calls overwrite them.
			double fy = 0, fu = 0, efy = 0, efu = 0, h = 0, sm = 0, sr = 0, fs = 0, t = 0, bt = 0, ang = 0; int ss = 0, hys = 0, st = 0, col = 0; bool drill = false; string mat = "", notes = "", guid = "";
			// The program's calls return 0 on success.
			Assert.Equal(0, sap.PropMaterial.GetOSteel_1("S355", ref fy, ref fu, ref efy, ref efu, ref ss, ref hys, ref h, ref sm, ref sr, ref fs, 0));
			Assert.Equal(0, sap.PropArea.GetShell_1("Slab", ref st, ref drill, ref mat, ref ang, ref t, ref bt, ref col, ref notes, ref guid));
			// The program works in kN and m: 248 MPa is 248000 kN/m2.
			Assert.Equal(248000, fy, 6);
			// The shell's thickness comes back in metres, 0.2, with its steel material.
			Assert.Equal((0.2, "A992Fy50"), (Math.Round(t, 9), mat));
			Assert.Contains("L1", Names(m => { int n = 0; string[] s = null; m.PropLink.GetNameList(ref n, ref s, 0); return (n, s); }));
		}

		[Fact]
		public void BakesEveryKindOfSectionIntoTheAnalysisProgram()
		{
			var doc = Host.NewDocument();
			var a = Tube(doc, "A", 200.0);
			var b = Tube(doc, "B", 300.0);
			var np = Host.Add<ggCreateSectionPropNonPrismatic>(doc);
			Host.Set(np, "Name", "Taper");
			Host.Wire(np, "Start Frame Properties", a, "Property");
			Host.Wire(np, "End Frame Properties", b, "Property");
			Host.Set(np, "Segment Lengths", 1.0);
			Host.Wire(np, "Frame Property Params", Host.Add<ggFramePropertyParameters>(doc), "Frame Property Params");
			var auto = Host.Add<fensaNoAutoSelect>(doc);
			Host.Set(auto, "Name", "Auto");
			Host.Wire(auto, "Frame Props", a, "Property");
			Host.Wire(auto, "Frame Props", b, "Property");
			var shape = Host.Add<ggCreateFrameSectionDesignerShapePolygon>(doc);
			Host.Set(shape, "Polyline Profile", new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(100, 0, 0), new Point3d(0, 100, 0), new Point3d(0, 0, 0) }));
			var sd = Host.Add<ggCreateFrameSectionDesignerProperty>(doc);
			Host.Wire(sd, "Shapes", shape, "Shape");
			Host.Set(sd, "Name", "SD");
			Host.Wire(sd, "Material", Steel(doc), "Material");
			var cable = Host.Add<fensaNoCreatePropCable>(doc);
			Host.Set(cable, "Name", "Cable");
			Host.Set(cable, "Diameter", 50.0);
			Host.Wire(cable, "Material", Steel(doc), "Material");
			using (Host.Licensed())
				Bake(doc);

			var frames = Names(m => { int n = 0; string[] s = null; m.PropFrame.GetNameList(ref n, ref s); return (n, s); });
			// Every listed section kind must appear among the program's frame properties. The
			// cable is not among the required names.
			Assert.Subset(new System.Collections.Generic.HashSet<string>(frames), new System.Collections.Generic.HashSet<string> { "A", "B", "Taper", "Auto", "SD" });
		}

		[Fact]
		public void BakesLayeredShellsSolidsLinksAndHingesIntoTheAnalysisProgram()
		{
			var doc = Host.NewDocument();
			var shell = Host.Add<ggCreateProp2dLayers>(doc);
			Host.Set(shell, "Name", "Layered");
			Host.Wire(shell, "ShellLayers", Layer(doc, "Top", 50.0), "Shell Material Layer");
			var solid = Host.Add<ggCreateProp3d>(doc);
			Host.Set(solid, "Prop", "Soil");
			Host.Set(solid, "Material", "C30");
			var dir = Host.Add<ggLinkPropDirParamsMultiLinear>(doc);
			Host.Set(dir, "Force Points", -10.0, 0.0, 10.0);
			Host.Set(dir, "Deformation Points", -1.0, 0.0, 1.0);
			var ml = Host.Add<ggCreateLinkMultiLinearProperty>(doc);
			Host.Set(ml, "Name", "ML");
			Host.Wire(ml, "U1", dir, "Link Dir Params");
			var gap = Host.Add<ggCreateLinkGapProperty>(doc);
			Host.Set(gap, "Name", "Gap");
			foreach (var n in new[] { "U1", "U2", "U3", "R1", "R2", "R3" })
				Host.Set(gap, n, n == "U1");
			var hinge = Host.Add<fensaNoPropHingeUserNonInteracting>(doc);
			Host.Set(hinge, "Name", "H");
			// The force control is wired with all of its inputs left unset.
			Host.Wire(hinge, "Hinge Control", Host.Add<fensaNoPropHingeUserNonInteractingControlForce>(doc), "Hinge Control");
			using (Host.Licensed())
				Bake(doc);

			Assert.Contains("Layered", Names(m => { int n = 0; string[] s = null; m.PropArea.GetNameList(ref n, ref s); return (n, s); }));
			var links = Names(m => { int n = 0; string[] s = null; m.PropLink.GetNameList(ref n, ref s, 0); return (n, s); });
			Assert.Subset(new System.Collections.Generic.HashSet<string>(links), new System.Collections.Generic.HashSet<string> { "ML", "Gap" });
		}
	}
}
