/*
 * Unpacks a modal frequency result set arriving on a single generic input into separate
 * Grasshopper outputs, one per property of ResultSetModalFreq. Each SolveInstance reads the
 * wrapper, writes the case name as one string, and writes each per-mode list after wrapping its
 * elements in Grasshopper goo types. Output indices must therefore follow the order the outputs
 * are registered in. The visible component also emits mode shapes as a data tree scaled into CAD
 * units. The hidden variant shares the first six outputs and the same logic, without the others.
 */
using ZenviNia.Structure;
using ZenviNia.Structure.Results;
using Grasshopper.Kernel;
using System;
using System.Runtime.InteropServices;

namespace ZenviNia.GH.Structure
{
	/// <summary>
	/// Visible decomposer. Output slots 0 to 13 carry the case and the per-mode scalar and vector
	/// lists, and slot 14 carries the mode shape tree.
	/// </summary>
	public class ggResultModalFreqDecompose : GH_Component
	{
		public ggResultModalFreqDecompose() : base(ggGH.mPref + "DecomposeResultSetModalFreq", "ggRDMF", "Decompose Modal Frequency Result Set", ggGH.mGHCat, ggGH.mGHSubCat + "Solver")
		{ }
		/// <summary>
		/// Septenary places the component in the seventh toolbar group of its subcategory.
		/// </summary>
		public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			// Declared generic so any value can be wired in; the real type check happens in
			// SolveInstance through GetData<GH_ResultSetModalFreqs>.
			pManager.AddGenericParameter("Result Set ", "R", "Modal Frequency Result Set", GH_ParamAccess.item);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.item);
			pManager.AddIntegerParameter("Modes", "M", "Modes", GH_ParamAccess.list);
			pManager.AddNumberParameter("Periods", "P", "Periods", GH_ParamAccess.list);
			pManager.AddNumberParameter("Frequencies", "F", "Frequencies", GH_ParamAccess.list);
			pManager.AddNumberParameter("Circular Frequencies", "C", "Circular Frequencies", GH_ParamAccess.list);
			pManager.AddNumberParameter("Eigen Values", "E", "Eigen Values", GH_ParamAccess.list);
			pManager.AddNumberParameter("Modal Mass", "M", "Modal Mass", GH_ParamAccess.list);
			pManager.AddNumberParameter("Modal Stiffness", "S", "Modal Stiffness", GH_ParamAccess.list);
			pManager.AddVectorParameter("Transl Part Factors", "T", "Modal Translation Participation Factors", GH_ParamAccess.list);
			pManager.AddVectorParameter("Rotatn Part Factors", "R", "Modal Rotation Participation Factors", GH_ParamAccess.list);
			pManager.AddVectorParameter("Transl Part Mass Ratios", "T", "Modal Translation Participation Mass Ratios", GH_ParamAccess.list);
			pManager.AddVectorParameter("Transl Accumulative Part Mass Ratios", "T", "Modal Translation Accumulative Participation Mass Ratios", GH_ParamAccess.list);
			pManager.AddVectorParameter("Rotatn Part Mass Ratios", "R", "Modal Rotation Participation Mass Ratios", GH_ParamAccess.list);
			pManager.AddVectorParameter("Rotatn Accumulative Part Mass Ratios", "R", "Modal Rotation Accumulative Participation Mass Ratios", GH_ParamAccess.list);
			// Tree access lets each mode keep its own branch of points, built at the end of
			// SolveInstance.
			pManager.AddPointParameter("Mode Shapes", "M", "Mode Shapes. XXX Not Enabled for ETABS", GH_ParamAccess.tree);

		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// Read on every solve so the mode shape points follow the current CAD scaling factor;
			// only the points are scaled, and every numeric and vector list is passed through
			// unchanged.
			double scale = GGRhino.GGRhino.mScaleToCAD;
			GH_ResultSetModalFreqs wrapper = null;
			// When the input is empty or cannot be converted to the wrapper, the method returns
			// before any SetData call, so all outputs stay empty for this iteration.
			if (!DA.GetData<GH_ResultSetModalFreqs>(0, ref wrapper))
				return;

			ResultSetModalFreq resultSet = wrapper.Value;
			DA.SetData(0, new Grasshopper.Kernel.Types.GH_String(resultSet.mCase));
			// ConvertAll builds a new list of wrapped values, so the result set's own lists are
			// not handed to downstream components.
			DA.SetDataList(1, resultSet.mModes.ConvertAll<Grasshopper.Kernel.Types.GH_Integer>(x => new Grasshopper.Kernel.Types.GH_Integer(x)));
			DA.SetDataList(2, resultSet.mPeriods.ConvertAll<Grasshopper.Kernel.Types.GH_Number>(x => new Grasshopper.Kernel.Types.GH_Number(x)));
			DA.SetDataList(3, resultSet.mFreqs.ConvertAll<Grasshopper.Kernel.Types.GH_Number>(x => new Grasshopper.Kernel.Types.GH_Number(x)));
			DA.SetDataList(4, resultSet.mCircFreqs.ConvertAll<Grasshopper.Kernel.Types.GH_Number>(x => new Grasshopper.Kernel.Types.GH_Number(x)));
			DA.SetDataList(5, resultSet.mEigens.ConvertAll<Grasshopper.Kernel.Types.GH_Number>(x => new Grasshopper.Kernel.Types.GH_Number(x)));
			DA.SetDataList(6, resultSet.mModalMass.ConvertAll<Grasshopper.Kernel.Types.GH_Number>(x => new Grasshopper.Kernel.Types.GH_Number(x)));
			DA.SetDataList(7, resultSet.mModalStiff.ConvertAll<Grasshopper.Kernel.Types.GH_Number>(x => new Grasshopper.Kernel.Types.GH_Number(x)));
			// One GH_Vector per mode; slots 8 to 13 follow the same pattern as the numeric lists,
			// each bound to a fixed output index.
			DA.SetDataList(8, resultSet.mTranslationParticipationFactors.ConvertAll<Grasshopper.Kernel.Types.GH_Vector>(x => new Grasshopper.Kernel.Types.GH_Vector(x)));
			DA.SetDataList(9, resultSet.mRotationParticipationFactors.ConvertAll<Grasshopper.Kernel.Types.GH_Vector>(x => new Grasshopper.Kernel.Types.GH_Vector(x)));
			DA.SetDataList(10, resultSet.mTranslationMassParticipatingRatios.ConvertAll<Grasshopper.Kernel.Types.GH_Vector>(x => new Grasshopper.Kernel.Types.GH_Vector(x)));
			DA.SetDataList(11, resultSet.mTranslationMassAccumulativeParticipatingRatios.ConvertAll<Grasshopper.Kernel.Types.GH_Vector>(x => new Grasshopper.Kernel.Types.GH_Vector(x)));
			DA.SetDataList(12, resultSet.mRotationMassParticipatingRatios.ConvertAll<Grasshopper.Kernel.Types.GH_Vector>(x => new Grasshopper.Kernel.Types.GH_Vector(x)));
			DA.SetDataList(13, resultSet.mRotationMassAccumalativeParticipatingRatios.ConvertAll<Grasshopper.Kernel.Types.GH_Vector>(x => new Grasshopper.Kernel.Types.GH_Vector(x)));


			Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_Point> points = new Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_Point>();
			// The base path is the input's target path, so mode branches sit under the branch that
			// fed this solve; for input path {0} and three modes the branches become {0;0}, {0;1}
			// and {0;2}.
			Grasshopper.Kernel.Data.GH_Path path = DA.ParameterTargetPath(0);
			for (int i = 0; i < resultSet.mModeShapes.Count; i++)
				points.AppendRange(resultSet.mModeShapes[i].ConvertAll<Grasshopper.Kernel.Types.GH_Point>(x => new Grasshopper.Kernel.Types.GH_Point(scale * x)), path.AppendElement(i));
			DA.SetDataTree(14, points);

		}
		public override bool Write(GH_IO.Serialization.GH_IWriter writer)
		{
			// Delegates to the base serializer; the component declares no fields of its own to
			// store.
			return base.Write(writer);
		}
		/// <summary>
		/// Grasshopper identifies saved instances by this GUID, so changing it detaches existing
		/// definitions from the component.
		/// </summary>
		public override Guid ComponentGuid { get { return new Guid("{09546200-68BF-4ACB-BF49-7C45DEA4F1C6}"); } }
		protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
	}

	/// <summary>
	/// Hidden from the toolbar but still resolvable by its own GUID. It exposes only the case,
	/// modes, periods, frequencies, circular frequencies and eigenvalues.
	/// </summary>
	public class ggResultModalFreqDecomposeSS : GH_Component
	{
		public ggResultModalFreqDecomposeSS() : base(ggGH.mPref + "DecomposeResultSetModalFreq", "ggResModalFreqDecompose", "Result ModalFreqDecompose", ggGH.mGHCat, ggGH.mGHSubCat + "Solver")
		{ }
		public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Set Results Modal Frequencies", "R", "Set Results Modal Frequencies", GH_ParamAccess.item);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.item);
			pManager.AddIntegerParameter("Modes", "M", "Modes", GH_ParamAccess.list);
			pManager.AddNumberParameter("Periods", "P", "Periods", GH_ParamAccess.list);
			pManager.AddNumberParameter("Frequencies", "F", "Frequencies", GH_ParamAccess.list);
			pManager.AddNumberParameter("Circular Frequencies", "C", "Circular Frequencies", GH_ParamAccess.list);
			pManager.AddNumberParameter("Eigen Values", "E", "Eigen Values", GH_ParamAccess.list);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_ResultSetModalFreqs wrapper = null;
			// Same early return as the visible component: with no result set, no outputs are
			// written.
			if (!DA.GetData<GH_ResultSetModalFreqs>(0, ref wrapper))
				return;
			ResultSetModalFreq resultSet = wrapper.Value;
			DA.SetData(0, new Grasshopper.Kernel.Types.GH_String(resultSet.mCase));
			DA.SetDataList(1, resultSet.mModes.ConvertAll<Grasshopper.Kernel.Types.GH_Integer>(x => new Grasshopper.Kernel.Types.GH_Integer(x)));
			DA.SetDataList(2, resultSet.mPeriods.ConvertAll<Grasshopper.Kernel.Types.GH_Number>(x => new Grasshopper.Kernel.Types.GH_Number(x)));
			DA.SetDataList(3, resultSet.mFreqs.ConvertAll<Grasshopper.Kernel.Types.GH_Number>(x => new Grasshopper.Kernel.Types.GH_Number(x)));
			DA.SetDataList(4, resultSet.mCircFreqs.ConvertAll<Grasshopper.Kernel.Types.GH_Number>(x => new Grasshopper.Kernel.Types.GH_Number(x)));
			DA.SetDataList(5, resultSet.mEigens.ConvertAll<Grasshopper.Kernel.Types.GH_Number>(x => new Grasshopper.Kernel.Types.GH_Number(x)));
		}

		public override bool Write(GH_IO.Serialization.GH_IWriter writer)
		{
			return base.Write(writer);
		}
		/// <summary>
		/// This GUID is distinct from the visible component's, so the two are loaded as separate
		/// components.
		/// </summary>
		public override Guid ComponentGuid { get { return new Guid("{DBC0114C-8112-4b07-935F-999A173886AF}"); } }
		protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
	}
}
