/*
 * Grasshopper component that gathers ACI 350 concrete design settings into one design-code object.
 * The register methods define seven inputs, and SolveInstance reads them back by position, so
 * reordering inputs needs matching changes to the GetData indices. SolveInstance builds the design
 * object from the optional overwrite list, fills its fields from inputs 1 to 5, and emits it
 * wrapped in GH_DesignCode.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using GH_IO.Serialization;
using System.Drawing;

using Design = ZenviNia.Structure.Design;
namespace ZenviNia.GH.Structure
{
	public class fensaNoDesignConcreteACI350 : ggGHCompStructureDesign
	{
		public fensaNoDesignConcreteACI350() : base(ggGH.mPref + "ConcreteDesignACI350", "ggCDACI350", "Concrete Fram Design ACI350") {}		
		protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Design Code", "D", "Concrete Design Code ACI350", GH_ParamAccess.item); }
		public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			// The enum names are added to the input description and passed to
			// setIntParameterWithEnum together with the integer input at index 0.
			string[] multiResponseSummary = Enum.GetNames(typeof(Design.SAPDesignConcreteACI318.MultiResponse));
			pManager.AddIntegerParameter("MultiResponse", "MR", "MultiResponse" + ggGHBasic.summarizeEnum(multiResponseSummary), GH_ParamAccess.item, 4);
			ggGHBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, multiResponseSummary);
			pManager.AddBooleanParameter("Consider Env Dur", "E", "Consider Environmental Durability Factor, Sd", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Consider Shear", "S", "Consider shear design", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Shear Method1", "M", "Method 1 for shear design if true, Method 2 if false", GH_ParamAccess.item, true);
			pManager.AddNumberParameter("Cot(theta)", "C", "Cotangent of Theta", GH_ParamAccess.item, 1);
			pManager.AddBooleanParameter("Tensile due to Shear", "T", "Additional Tensile forces due to shear are included if true", GH_ParamAccess.item, true);
			pManager.AddGenericParameter("DesignOverWrites", "O", "Design Over Writes", GH_ParamAccess.list);
			// Only the overwrite list is optional; every other input has a default value.
			pManager[6].Optional = true;
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			int multiResponse = 0;
			// Nothing is output unless the MultiResponse input yields a value.
			if (DA.GetData(0, ref multiResponse))
			{
				List<GH_SAPDesignConcreteACI350DesignOverWrites> ought = new List<GH_SAPDesignConcreteACI350DesignOverWrites>();
				// An empty or missing overwrite list leaves ought empty, so the design object is
				// built from an empty list.
				DA.GetDataList(6, ought);
				Design.SAPDesignConcreteACI350 D = new Design.SAPDesignConcreteACI350(ought.ConvertAll(x => x.Value));
				try { D.mMultiResponse = (Design.SAPDesignConcreteACI350.MultiResponse)multiResponse; }
				catch (Exception) { }
				// Each GetData writes into the design object's field by ref, so a failed read
				// leaves that field at whatever value the constructor set.
				DA.GetData(1, ref D.mConsiderEnvironmentalDurability);
				DA.GetData(2, ref D.mConsiderShearDesign);
				DA.GetData(3, ref D.mShearDesignMethod1);
				DA.GetData(4, ref D.mCotTheta);
				DA.GetData(5, ref D.mAddTensileForceDueToShear);
				DA.SetData(0, new GH_DesignCode(D));

			}
		}
		public override Guid ComponentGuid { get { return new Guid("fead2c51-b81f-46af-b366-881ec9544626"); } }
		protected override Bitmap Icon { get { return Properties.Resources.props; } }
	}
}
