/*
 * Drives the material components through a fresh Grasshopper document in each test: inputs are set
 * by name, the document is solved, and the outputs are read back through Host. The library,
 * isotropic and orthotropic tests solve inside a Host.Licensed scope. They also check that the
 * output is the very object stored under its id in the active model's material table. The concrete
 * and rebar parameter tests solve without that scope. Stress inputs come back multiplied by 1e6,
 * and the steel weight by 1000.
 */
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using static ZenviNia.Tests.Host;

namespace ZenviNia.Tests
{
	public class MaterialJobTests
	{
		[Fact]
		public void TakesAGradeFromTheLibraryByRegionAndName()
		{
			var doc = Host.NewDocument();
			var lib = Host.Add<ggMaterialLibrary>(doc);
			Host.Set(lib, "Region", "Concrete");
			Host.Set(lib, "Name", "3000Psi");
			// With nothing set, the name is S355, a steel grade.
			var byDefault = Host.Add<ggMaterialLibrary>(doc);
			// A name the library lacks must give no output at all and raise an error; it must not
			// fall back to the default grade.
			var unknown = Host.Add<ggMaterialLibrary>(doc);
			Host.Set(unknown, "Name", "NoSuchGrade");
			using (Host.Licensed())
				doc.NewSolution(false);

			var m = Value<StructMaterial>(lib, "Material");
			Assert.Equal("3000Psi", m.Name);
			Assert.Equal(StructMaterial.MaterialTypes.CONCRETE, m.mMaterialType);
			// Same, not Equal: the component must register the very object it outputs, keyed by
			// its mId.
			Assert.Same(m, pelnoVan.ActiveModel.AnalysisData.mMaterials[m.mId]);
			Assert.Equal(StructMaterial.MaterialTypes.STEEL, Value<StructMaterial>(byDefault, "Material").mMaterialType);
			Assert.Empty(Host.Output(unknown, "Material"));
			Assert.NotEmpty(unknown.RuntimeMessages(GH_RuntimeMessageLevel.Error));
		}

		[Fact]
		public void CreatesAnElasticIsotropicMaterialWithSteelParamsInPascal()
		{
			var doc = Host.NewDocument();
			var steel = Host.Add<ggMaterialParametersSteel>(doc);
			Host.Set(steel, "Fy", 355.0);
			Host.Set(steel, "Set by Weight", true);
			Host.Set(steel, "Weight", 77.0);
			var mat = Host.Add<ggCreateEIMaterial>(doc);
			Host.Set(mat, "Name", "S355");
			Host.Set(mat, "Elastic Modulus", 2.0e11);
			Host.Set(mat, "Poisson's Ratio", 0.25);
			Host.Wire(mat, "Material Params", steel, "Material Params");
			using (Host.Licensed())
				doc.NewSolution(false);

			var m = Value<SapMaterial>(mat, "Material");
			Assert.Equal("S355", m.Name);
			// A shear modulus left at 0 is worked out from E and ν.
			Assert.Equal(2.0e11 / 2.5, m.G, 3);
			var p = Assert.IsType<SapMaterialParamsSteel>(m.mParams);
			// 355 in, 355e6 out; the weight of 77 comes back as 77000.
			Assert.Equal(355e6, p.mFy, 3);
			Assert.Equal(77000, p.mWeight, 3);
			Assert.Same(m, pelnoVan.ActiveModel.AnalysisData.mMaterials[m.mId]);
		}

		[Fact]
		public void CreatesAnOrthotropicMaterialWorkingOutEachShearModulus()
		{
			var doc = Host.NewDocument();
			var mat = Host.Add<ggCreateOrthotropicMaterial>(doc);
			Host.Set(mat, "Name", "Timber");
			Host.Set(mat, "Elastic Modulus Pa", new Vector3d(1.2e10, 4e8, 4e8));
			Host.Set(mat, "Poisson's Ratio", new Vector3d(0.5, 0.25, 0.25));
			Host.Set(mat, "Shear Modulus Pa", new Vector3d(0, 7e8, 0));
			using (Host.Licensed())
				doc.NewSolution(false);

			// The output is read under its name as it stands, "Othotropic Material".
			var m = Value<SapMaterialOrtho>(mat, "Othotropic Material");
			// Only the zero entries are derived, each from its own E and ν: 1.2e10 / (2 × 1.5) for
			// the first and 4e8 / (2 × 1.25) for the third. The given 7e8 is kept.
			Assert.Equal(new[] { 1.2e10 / 3, 7e8, 4e8 / 2.5 }, m.mGs);
			Assert.Equal(new[] { 1.2e10, 4e8, 4e8 }, m.mE);
			Assert.Same(m, pelnoVan.ActiveModel.AnalysisData.mMaterials[m.mId]);
		}

		[Fact]
		public void ConcreteParamsConvertFcAndRejectAnAngleOutOfRange()
		{
			var doc = Host.NewDocument();
			var c = Host.Add<ggMaterialParametersConcrete>(doc);
			Host.Set(c, "Fc", 40.0);
			Host.Set(c, "Fcs Factor", 0.75);
			Host.Set(c, "Friction Angle", 30.0);
			// 95 lies outside the accepted range, so the dilation angle falls to 0 and exactly one
			// warning is raised; the friction angle of 30 passes unchanged.
			Host.Set(c, "Dilation Angle", 95.0);
			doc.NewSolution(false);

			var p = Value<SapMaterialParamsConcrete>(c, "Material Params");
			Assert.Equal(40e6, p.mFc, 3);
			Assert.Equal(0.75, p.mFcsFactor);
			Assert.Equal(30, p.mFrictionAngle);
			Assert.Equal(0, p.mDilationAngle);
			Assert.Single(c.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
		}

		[Fact]
		public void RebarParamsConvertStressesAndTakeCurveTypes()
		{
			var doc = Host.NewDocument();
			var r = Host.Add<ggMaterialParametersReBar>(doc);
			Host.Set(r, "Fy", 500.0);
			Host.Set(r, "HysS Curve Type", 2);
			Host.Set(r, "UseCaltransSSDefaults", true);
			doc.NewSolution(false);

			var p = Value<SapMaterialParamsRebar>(r, "Material Params");
			Assert.Equal(500e6, p.mFy, 3);
			// Fu was never set, yet it comes back as 620e6, so the component fills it in; the
			// weight must also differ from 78500.
			Assert.Equal(620e6, p.mFu, 3);
			Assert.NotEqual(78500, p.mWeight);
			// HysS Curve Type 2 arrives as the enum value 2.
			Assert.Equal(2, (int)p.mHysType);
			Assert.True(p.mUseCaltransSSDefaults);
		}
	}
}
