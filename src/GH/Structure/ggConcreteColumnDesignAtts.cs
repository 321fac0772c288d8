/*
 * Grasshopper component that packages concrete column design parameters into a
 * SAPDesignConcreteColumnAtts. These are the rebar materials, confinement type, cover, bar counts,
 * bar names, tie spacing and the design-or-check flag. SolveInstance reads the inputs by fixed
 * index, so the input order in RegisterInputParams and the GetData indices must change together.
 * Both materials are required. Lengths are entered in CAD units and scaled back by mScaleFromCAD
 * before they are stored.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using System.Drawing;

using ZenviNia.Structure.SAP;
using Design = ZenviNia.Structure.Design;
using Rhino.Geometry;
namespace ZenviNia.GH.Structure
{
	public class ggConcreteColumnDesignAtts : ggGHCompStructureDesign
	{
		public ggConcreteColumnDesignAtts() : base(ggGH.mPref + "ConcreteColumnDesignSectionAtts", "ggCDB", "Assign Concrete Design Section Parameters to a Frame Section Property") {}
		public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			// Length defaults are multiplied by the to-CAD scale so they appear in document units,
			// and SolveInstance reverses this with mScaleFromCAD. For example, with factors 1000
			// and 0.001 the cover default 0.038 shows as 38 and is stored as 0.038 again.
			double sqFct = GGRhino.GGRhino.mScaleToCAD;
			pManager.AddGenericParameter("Rebar Material Longitudinal", "M", "Rebar material property for the longitudinal rebar", GH_ParamAccess.item);
			pManager.AddGenericParameter("Rebar Material Confinement", "M", "Rebar material property for the confinement rebar", GH_ParamAccess.item);
			string[] confineSummary = Enum.GetNames(typeof(Design.SAPDesignConcreteColumnAtts.ConfineType));
			pManager.AddIntegerParameter("Confine Type", "T", "Confine Type:" + ggGHBasic.summarizeEnum(confineSummary) + "This item applies for Circular Columns. " +
				"For Rectangular the confinement bar type is assumed to be ties.", GH_ParamAccess.item, 0);
			// Index 2 is the Confine Type input, which gets the enum names attached here.
			ggGHBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, confineSummary);
			pManager.AddNumberParameter("Cover", "C", "The clear cover for the confinement steel (ties). In the case of circular reinforcement in a rectangular column, this is the minimum clear cover. [L]", GH_ParamAccess.item, 0.038 * sqFct);
			pManager.AddIntegerParameter("No C Bars", "B", "This item applies for Circular Columns. It is the total number of longitudinal reinforcing bars in the column.", GH_ParamAccess.item, 6);
			pManager.AddIntegerParameter("No R3 Bars", "R3", "This item applies to a rectangular rebar configuration, Pattern = 1. It is the number of longitudinal bars (including the corner bar) on each face of the column that is parallel to the local 3-axis of the column.", GH_ParamAccess.item, 4);
			pManager.AddIntegerParameter("No R2 Bars", "R2", "This item applies to a rectangular rebar configuration. It is the number of longitudinal bars (including the corner bar) on each face of the column that is parallel to the local 2-axis of the column.", GH_ParamAccess.item, 4);
			pManager.AddTextParameter("Rebar Size", "R", "The rebar name for the longitudinal rebar in the column.", GH_ParamAccess.item);
			pManager.AddTextParameter("Tie Size", "T", "The rebar name for the confinement rebar in the column.", GH_ParamAccess.item);

			pManager.AddNumberParameter("Tie Spacing Longit", "SL", "The longitudinal spacing of the confinement bars (ties). [L]", GH_ParamAccess.item, 0.2 * sqFct);
			pManager.AddIntegerParameter("No 2Axis Tie Bars", "T2", "This item applies to a rectangular reinforcing configuration. It is the number of confinement bars (tie legs) running in the local 2-axis direction of the column.", GH_ParamAccess.item, 3);
			pManager.AddIntegerParameter("No 2Axis Tie Bars", "T3", "This item applies to a rectangular reinforcing configuration. It is the number of confinement bars (tie legs) running in the local 3-axis direction of the column.", GH_ParamAccess.item, 3);

			pManager.AddBooleanParameter("Designed", "D", "If this item is True, the column longitudinal rebar is to be designed; otherwise it is to be checked. Checked by Default", GH_ParamAccess.item, false);


		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Design Atts", "A", "Design Attributes for Concrete Column Design", GH_ParamAccess.item); }

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			int confine = 0, nC = 0, nR3 = 0, nR2 = 0, nT2 = 0, nT3 = 0;
			string sLong = "", sConfine = "";
			double sLongit = 0, cover = 0;
			bool designed = false;

			IGH_Goo tmpGoo = null;
			string matLongitudinalName = "", matConfinementName = "";
			// A missing longitudinal material stops the solve silently, while a value that is not
			// a GH_StructMaterial raises an error.
			if (!DA.GetData(0, ref tmpGoo)) return;
			GH_StructMaterial tmpP = tmpGoo as GH_StructMaterial;
			ZenviNia.Structure.SAP.SapMaterial mLong = null, mConfine = null;
			// A material of another type is still accepted, with only a remark, because the type
			// check is advisory. If the wrapped value is not a SapMaterial, the name stays empty
			// and no message is shown.
			if (tmpP != null)
			{
				mLong = tmpP.Value as ZenviNia.Structure.SAP.SapMaterial;
				if (mLong != null)
				{
					if (mLong.mSAPMaterialType != SAPMaterialType.Rebar)
						AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "Ensure Material is appropriate for Longitudinal Rebar");
					matLongitudinalName = mLong.Name;
				}
			}
			else
			{
				AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid Material!");
				return;
			}
			// tmpGoo is reused for the confinement material, which follows the same rules as the
			// longitudinal one.
			if (!DA.GetData(1, ref tmpGoo)) return;
			tmpP = tmpGoo as GH_StructMaterial;
			if (tmpP != null)
			{
				mConfine = tmpP.Value as ZenviNia.Structure.SAP.SapMaterial;
				if (mConfine != null)
				{
					if (mConfine.mSAPMaterialType != SAPMaterialType.Rebar)
						AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "Ensure Material is appropriate for Confinement Rebar");
					matConfinementName = mConfine.Name;
				}
			}
			else
			{
				AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid Material!");
				return;
			}

			// ctype stays at enum value 0 when the input has no value.
			Design.SAPDesignConcreteColumnAtts.ConfineType ctype = 0;
			if (DA.GetData(2, ref confine))
			{
				try { ctype = (Design.SAPDesignConcreteColumnAtts.ConfineType)confine; }
				catch (Exception) { }
			}
			// All remaining inputs have defaults except the two rebar names, which stay empty
			// strings when unset.
			DA.GetData(3, ref cover);
			DA.GetData(4, ref nC);

			DA.GetData(5, ref nR3);
			DA.GetData(6, ref nR2);

			DA.GetData(7, ref sLong);
			DA.GetData(8, ref sConfine);

			DA.GetData(9, ref sLongit);

			DA.GetData(10, ref nT2);
			DA.GetData(11, ref nT3);

			DA.GetData(12, ref designed);

			// Only cover and tie spacing are lengths, so only they are converted; counts, names
			// and the flag pass through unchanged.
			double cadCorrection = GGRhino.GGRhino.mScaleFromCAD;
			Design.SAPDesignConcreteColumnAtts att = new Design.SAPDesignConcreteColumnAtts(matLongitudinalName, matConfinementName, ctype, cover*cadCorrection, nC, nR3, nR2, sLong, sConfine, sLongit*cadCorrection, nT2, nT3, designed);
			DA.SetData(0, new GH_FramePropConcreteDesignAtts(att));
		}
		/// <summary>
		/// Write adds nothing beyond the base serialization.
		/// </summary>
		public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
		public override Guid ComponentGuid { get { return new Guid("{98F518CE-018F-4007-83F8-9EB7E88686C6}"); } }
		protected override Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
	}
}
