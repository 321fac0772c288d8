/*
 * Bakes small Grasshopper documents into the analysis program and reads the loads back through its
 * API or its saved text. The checks cover directions, coordinate systems, unit conversions and
 * default positions. Model builds a document with a LIVE pattern and a 5 m frame and wires load
 * components to the pattern and to a target's first output. Other tests use Baked and Modify from
 * SolveJobTests to append point, frame point and distributed loads to a model that is already
 * baked or saved. Those tests check that the open model and its units are kept.
 */
using System.IO;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using SAP2000v1;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using static ZenviNia.Tests.SolveJobTests;

namespace ZenviNia.Tests
{
	/// <summary>Load directions, units and positions as baked, and modifications of a baked or saved model.</summary>
	public class LoadUnitsAndModifyTests
	{
		// A document with a load pattern LIVE and a 5 m frame.
		sealed class Model
		{
			/// <summary>
			/// Each Model starts its own document.
			/// </summary>
			public GH_Document Doc = Host.NewDocument();
			public GH_Component Pattern, Frame;
			public Model()
			{
				Pattern = Host.Add<fensaNoLoadPattern>(Doc);
				Host.Set(Pattern, "Name", "LIVE");
				Frame = Host.Add<ggCreateFrame>(Doc);
				Host.Set(Frame, "Frame Prop", 1);
				Host.Set(Frame, "Node/CL", new Point3d(0, 0, 0));
				// The endpoints are in document millimetres, 5000 apart, so the frame is 5 m long.
				Host.Set(Frame, "Node 2", new Point3d(5000, 0, 0));
			}
			// A load component fed by the pattern and the target's first output, with its inputs set.
			public TC Load<TC>(GH_Component target, params object[] inputs) where TC : GH_Component, new()
			{
				var c = Host.Add<TC>(Doc);
				// Input 0 takes the pattern and input 1 the target's first output; every load
				// component used here is expected to take them in that order.
				c.Params.Input[0].AddSource(Pattern.Params.Output[0]);
				c.Params.Input[1].AddSource(target.Params.Output[0]);
				// inputs alternate names and values, for example "Load Intensity", 2.0,
				// "Direction", 1.
				for (int i = 0; i < inputs.Length; i += 2)
					Host.Set(c, (string)inputs[i], inputs[i + 1]);
				return c;
			}
			// A 4 m x 5 m triangle of slab.
			public GH_Component Area()
			{
				var area = Host.Add<ggCreateFE>(Doc);
				Host.Set(area, "Prop", "SLAB");
				Host.Set(area, "Node", new Point3d(0, 0, 3000));
				Host.Set(area, "Node 2", new Point3d(4000, 0, 3000));
				Host.Set(area, "Node 3", new Point3d(4000, 5000, 3000));
				return area;
			}
			public cSapModel Bake()
			{
				// The bake runs inside the Host.Licensed block, which is disposed once the bake
				// returns.
				using (Host.Licensed())
					return Host.Bake(Doc);
			}
		}

		// The program's distributed frame loads: direction, coordinate system, relative start and end.
		static (int[] dir, string[] cs, double[] d1, double[] d2) Distributed(cSapModel sap)
		{
			int n = 0; string[] frames = null, pats = null, cs = null; int[] types = null, dirs = null; double[] rd1 = null, rd2 = null, d1 = null, d2 = null, v1 = null, v2 = null;
			// All distributed loads of the ALL group are read; of the many out arrays, only the
			// directions, coordinate systems and relative distances are returned.
			sap.FrameObj.GetLoadDistributed("ALL", ref n, ref frames, ref pats, ref types, ref cs, ref dirs, ref rd1, ref rd2, ref d1, ref d2, ref v1, ref v2, eItemType.Group);
			return (dirs, cs, rd1, rd2);
		}

		[Fact]
		public void AFrameLoadGoesInTheLocalOrProjectedDirectionAsked()
		{
			var m = new Model();
			m.Load<ggLoadBeamUDL>(m.Frame, "Load Intensity", 2.0, "Direction", (int)DIRECTION.Y, "Local Axis", true);
			// The two loads differ only in their flag: the first uses the local axis and the
			// second is projected.
			m.Load<ggLoadBeamUDL>(m.Frame, "Load Intensity", 3.0, "Direction", (int)DIRECTION.Y, "Projected", true);
			var d = Distributed(m.Bake());

			// Local 2, then projected global Y.
			Assert.Equal(new[] { 2, 8 }, d.dir);
			// The local load must read back in the Local system and the projected one in Global.
			Assert.Equal(new[] { "Local", "Global" }, d.cs);
		}

		[Fact]
		public void AnOmittedPointForceOrMomentIsZero()
		{
			var m = new Model();
			var points = Host.Add<ggCreateOrFindPoint>(m.Doc);
			Host.Set(points, "Location", new Point3d(0, 0, 0));
			m.Load<ggLoadPoint>(points, "Load Direction and Magnitude", new Vector3d(0, 0, -10), "Units", (int)Units.Force.kN);
			// One load gives only a force and the other only a moment, so each omitted vector must
			// read back as zero.
			m.Load<ggLoadPoint>(points, "Moment Direction and Magnitude", new Vector3d(0, 5, 0), "Units", (int)Units.Force.kN);
			var sap = m.Bake();

			int n = 0; string[] names = null, pats = null, cs = null; int[] steps = null; double[] f1 = null, f2 = null, f3 = null, m1 = null, m2 = null, m3 = null;
			sap.PointObj.GetLoadForce("ALL", ref n, ref names, ref pats, ref steps, ref cs, ref f1, ref f2, ref f3, ref m1, ref m2, ref m3, eItemType.Group);
			// Force Z for each load is -10 and then 0; moment about Y is 0 and then 5.
			Assert.Equal(new[] { -10.0, 0 }, f3);
			Assert.Equal(new[] { 0, 5.0 }, m2);
		}

		[Fact]
		public void StressesInNewtonsPerSquareMillimetreAreConverted()
		{
			var m = new Model();
			var area = m.Area();
			m.Load<ggLoadAreaUniform>(area, "Load Pressure", 0.005, "Pressure Unit", (int)Units.Stress.N_mm2);
			// Both the area uniform load and the area-to-frame load are given 0.005 N/mm2.
			m.Load<ggLoadAreaToFrame>(area, "Load Pressure", 0.005, "Pressure Unit", (int)Units.Stress.N_mm2);
			var sap = m.Bake();

			// 5000 Pa in the model's kN/m2.
			int n = 0; string[] names = null, pats = null, cs = null; int[] dirs = null; double[] v = null;
			sap.AreaObj.GetLoadUniform("ALL", ref n, ref names, ref pats, ref cs, ref dirs, ref v, eItemType.Group);
			Assert.Equal(new[] { 5.0 }, v);
			// The uniform-to-frame load is checked in the saved text, where its record must hold a
			// Value line of 5.
			Assert.Matches("LoadAreaUniformToFrame\t1\n(\t.*\n)*?\tValue\td\t5\n", Host.Saved(sap));

			// 2 kN/m2 asked in N/mm2.
			m = new Model();
			var parts = Host.Add<ggDecomposeLoadAreaUniform>(m.Doc);
			// The decompose component takes the area load; 2 kN/m2 is 2000 Pa, which is 0.002
			// N/mm2.
			Host.Wire(parts, "Load", m.Load<ggLoadAreaUniform>(m.Area(), "Load Pressure", 2.0), "Face Loads");
			Host.Set(parts, "Output Units", (int)Units.Stress.N_mm2);
			using (Host.Licensed())
				m.Doc.NewSolution(false);
			Assert.Equal(0.002, Host.Value<double>(parts, "Load Pressure"), 12);
		}

		[Fact]
		public void ACableGetsItsTargetForce()
		{
			var m = new Model();
			var mat = Host.Add<fensaNoMaterialByRef>(m.Doc);
			// The material is referred to by name only.
			Host.Set(mat, "Name Ref", "S355");
			var prop = Host.Add<fensaNoCreatePropCable>(m.Doc);
			Host.Set(prop, "Name", "C20");
			Host.Set(prop, "Diameter", 20.0);
			Host.Wire(prop, "Material", mat, "Material");
			var cable = Host.Add<fensaNoCreateCable>(m.Doc);
			Host.Wire(cable, "Cable Prop", prop, "Cable Prop");
			Host.Set(cable, "Node/CL", new LineCurve(new Point3d(0, 0, 3000), new Point3d(5000, 0, 3000)));
			// The cable gets 20 kN at a relative distance of 0.25 along its length.
			m.Load<ggLoadTargetForce>(cable, "Target Force", 20.0, "Load Units", (int)Units.Force.kN, "Relative Dist", 0.25);

			// The saved record must hold P of 20 and RD of 0.25.
			Assert.Matches("LoadCableTargetForce\t1\n(\t.*\n)*?\tP\td\t20\n\tRD\td\t0.25\n", Host.Saved(m.Bake()));
		}

		[Fact]
		public void AFrameLoadReadFromAModelFileKeepsItsSize()
		{
			var m = new Model();
			// One solve bakes and saves to the .sdb file, and the converter reads that same path
			// to write the IFC file.
			m.Load<ggLoadBeamUDL>(m.Frame, "Load Intensity", -2.5);
			var bake = Host.Add<fensaNoBakeModel>(m.Doc);
			Host.Set(bake, "Enabled", true);
			Host.Set(bake, "Save Path", Path.Combine(Path.GetTempPath(), "t19udl.sdb"));
			Host.Set(bake, "Save File", true);
			var convert = Host.Add<ggConvertToIfc>(m.Doc);
			Host.Set(convert, "Enabled", true);
			Host.Set(convert, "Source", Path.Combine(Path.GetTempPath(), "t19udl.sdb"));
			Host.Set(convert, "Path", Path.Combine(Path.GetTempPath(), "t19udl.ifc"));
			using (Host.Licensed())
				m.Doc.NewSolution(false);

			// -2.5 kN/m as N/m.
			Assert.Contains("IFCSTRUCTURALLOADLINEARFORCE($,0.,0.,-2500.,", File.ReadAllText(Path.Combine(Path.GetTempPath(), "t19udl.ifc")));
		}

		[Fact]
		public void ASecondBakeKeepsTheOpenModelWhenNotNew()
		{
			// A first model with its frame is baked and left open.
			new Model().Bake();
			var doc = Host.NewDocument();
			var point = Host.Add<ggCreateOrFindPoint>(doc);
			Host.Set(point, "Location", new Point3d(0, 0, 9000));
			var bake = Host.Add<fensaNoBakeModel>(doc);
			Host.Set(bake, "Enabled", true);
			// With New Model false, the bake adds to the open model instead of starting a new one.
			Host.Set(bake, "New Model", false);
			using (Host.Licensed())
				doc.NewSolution(false);

			// The frame baked before is still there.
			int n = 0; string[] names = null;
			Baked.Sap.FrameObj.GetNameList(ref n, ref names);
			// The second document adds only a point, so a single frame means the earlier one was
			// kept.
			Assert.Equal(1, n);
		}

		/// <summary>
		/// Adds a point force modification for every point of group ALL in pattern DEAD, with the
		/// force unit passed as an int.
		/// </summary>
		static GH_Component PointForce(GH_Document doc, Vector3d force, Units.Force unit)
		{
			var n = Host.Add<fensaNoModifyAppendPointForce>(doc);
			Host.Set(n, "Pattern", "DEAD");
			Host.Set(n, "Name", "ALL");
			Host.Set(n, "Goup", true);
			Host.Set(n, "Force", force);
			Host.Set(n, "Units", (int)unit);
			return n;
		}
		/// <summary>
		/// Returns the global Z force of every point load in group ALL.
		/// </summary>
		static double[] PointForcesZ(cSapModel sap)
		{
			int n = 0; string[] names = null, pats = null, cs = null; int[] steps = null; double[] f1 = null, f2 = null, f3 = null, m1 = null, m2 = null, m3 = null;
			sap.PointObj.GetLoadForce("ALL", ref n, ref names, ref pats, ref steps, ref cs, ref f1, ref f2, ref f3, ref m1, ref m2, ref m3, eItemType.Group);
			return f3;
		}

		[Fact]
		public void AModifiedModelKeepsItsUnitsAndGetsTheAppendedPointForce()
		{
			// A model saved in kN and metres is opened and given a 5 kN force after a bake in pounds and inches.
			new Baked().Doc.NewSolution(false);
			// The second Baked document is baked again in pounds and inches to a different path,
			// so the model at Baked.Path is left as saved.
			var b = new Baked();
			Host.Set(b.Bake, "Units", (int)StructureAnalysisModel.UNITS.lb_in_F);
			Host.Set(b.Bake, "Save Path", Path.Combine(Path.GetTempPath(), "t19lb.sdb"));
			b.Doc.NewSolution(false);
			var doc = Host.NewDocument();
			var bake = Host.Add<fensaNoModifyBake>(doc);
			Host.Set(bake, "Model Path", Baked.Path);
			Host.Set(bake, "Save Path", Path.Combine(Path.GetTempPath(), "t19modified.sdb"));
			// The modification input takes the first output of a 5 kN downward point force.
			Host.Input(bake, "Modifications").AddSource(PointForce(doc, new Vector3d(0, 0, -5), Units.Force.kN).Params.Output[0]);
			Host.Set(bake, "Save File", false);
			Host.Set(bake, "Enabled", true);
			doc.NewSolution(false);
			Assert.Equal(new object[] { true }, Host.Values(bake, "Results"));
			// Both points must hold -5 in the opened model.
			Assert.Equal(new[] { -5.0, -5.0 }, PointForcesZ(Baked.Sap));
			// The opened model keeps kN_m_C although the last bake ran in lb_in_F.
			Assert.Equal(eUnits.kN_m_C, Baked.Sap.GetPresentUnits());
			// Not saved as, so the model given on is the opened one.
			Assert.Equal(Baked.Path, Host.Value<StructModelContainer>(bake, "Model").mBakeOptions.DocumentPath);

			// A model modified inline after its bake: a 10 kN force on each point of the pattern DEAD.
			b = new Baked();
			// Modify appends the 10 kN downward force to a freshly baked model.
			var sap = Modify(b, PointForce(b.Doc, new Vector3d(0, 0, -10), Units.Force.kN));
			Assert.Equal(eUnits.kN_m_C, sap.GetPresentUnits());
			int n = 0; string[] names = null, pats = null, cs = null; int[] steps = null; double[] f1 = null, f2 = null, f3 = null, m1 = null, m2 = null, m3 = null;
			sap.PointObj.GetLoadForce("ALL", ref n, ref names, ref pats, ref steps, ref cs, ref f1, ref f2, ref f3, ref m1, ref m2, ref m3, eItemType.Group);
			Assert.Equal(new[] { -10.0, -10.0 }, f3);
			Assert.Equal(new[] { "DEAD", "DEAD" }, pats);
		}

		[Fact]
		public void AppendedPointLoadsArriveInTheirDefaultUnit()
		{
			var b = new Baked();
			var n = Host.Add<fensaNoModifyAppendPointForce>(b.Doc);
			Host.Set(n, "Pattern", "DEAD");
			Host.Set(n, "Name", "ALL");
			Host.Set(n, "Goup", true);
			// Neither modification sets its Units, so each arrives in its default unit.
			Host.Set(n, "Force", new Vector3d(0, 0, -1));
			var f = Host.Add<fensaNoModifyAppendFramePointLoad>(b.Doc);
			Host.Set(f, "Pattern", "DEAD");
			Host.Set(f, "Name", "1");
			Host.Set(f, "Load Intensity", 1.0);
			var sap = Modify(b, n, f);

			// 1 ton each, in kN.
			Assert.Equal(new[] { -9.80665, -9.80665 }, PointForcesZ(sap).Select(x => System.Math.Round(x, 9)));
			int count = 0; string[] frames = null, pats = null, cs = null; int[] types = null, dirs = null; double[] rel = null, dist = null, val = null;
			// The frame point load on frame 1 is read by object; an intensity of 1 must arrive as
			// 9.80665.
			sap.FrameObj.GetLoadPoint("1", ref count, ref frames, ref pats, ref types, ref cs, ref dirs, ref rel, ref dist, ref val, eItemType.Objects);
			Assert.Equal(9.80665, val.Single(), 9);
		}

		[Fact]
		public void DefaultPatchPositionsLoadTheWholeFrame()
		{
			var m = new Model();
			// The patch load is given no positions.
			m.Load<ggLoadBeamPatch>(m.Frame, "Load Intensity", 3.0);
			var d = Distributed(m.Bake());
			// A relative start of 0 and end of 1 mean the load covers the whole length.
			Assert.Equal(new[] { 0.0, 1.0 }, d.d1.Concat(d.d2));

			var b = new Baked();
			var n = Host.Add<fensaNoModifyAppendFrameDistributedLoad>(b.Doc);
			Host.Set(n, "Pattern", "DEAD");
			Host.Set(n, "Name", "1");
			Host.Set(n, "Load Intensity", 2.0);
			// An appended distributed load with no positions must also cover the whole frame.
			d = Distributed(Modify(b, n));
			Assert.Equal(new[] { 0.0, 1.0 }, d.d1.Concat(d.d2));
		}
	}
}
