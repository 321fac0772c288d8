/*
 * Grasshopper component that builds one ACI 350 concrete design overwrite for a single element. It
 * takes an element, an integer selecting the overwrite kind and a value. It reads the element's
 * name and emits a DesignOverWrite, wrapped so it can be fed into the design-code component's
 * overwrite list. Node lists are flagged as nodal and beams are not.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using System.Drawing;

using Design = ZenviNia.Structure.Design;
namespace ZenviNia.GH.Structure
{
	public class fensaNoDesignConcreteACI350OverWrite : ggGHCompStructureDesign
	{
		public fensaNoDesignConcreteACI350OverWrite() : base(ggGH.mPref + "SteelDesignACI350OverWrite", "ggSDCSAOW", "Steel Design ACI318 OverWrite") {}
		public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Element", "E", "Element", GH_ParamAccess.item);
			string[] overWriteSummary = Enum.GetNames(typeof(Design.SAPDesignConcreteACI350.DesignOverWrite.OverWriteNature));
			pManager.AddIntegerParameter("OverWrite", "O", "OverWrite " + ggGHBasic.summarizeEnum(overWriteSummary), GH_ParamAccess.item, 0);
			ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, overWriteSummary);
			pManager.AddNumberParameter("Value", "V", "Value", GH_ParamAccess.item, 0);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Steel Design OW", "O", "Steel Design ACI318 OverWrite", GH_ParamAccess.item); }
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// Get data
			IGH_Goo e = null;
			// Without an element or an overwrite kind, the component produces nothing.
			if (!DA.GetData(0, ref e)) return;

			int o = 0;
			if (!DA.GetData(1, ref o)) return;

			double v = 0;

			Design.SAPDesignConcreteACI350.DesignOverWrite.OverWriteNature ao = 0;
			try { ao = (Design.SAPDesignConcreteACI350.DesignOverWrite.OverWriteNature)o; }
			catch (Exception) { }
			// The value stays at 0 when none is supplied.
			DA.GetData(2, ref v);


			// A GH_List input is treated as nodal and takes its name from its value; otherwise a
			// GH_Beam supplies the name. Any other type, or an empty name, stops with an error, so
			// an overwrite is only produced for a named element.
			GH_List l = e as GH_List;
			string name = "";
			bool isnodal = false;
			if (l != null)
			{
				isnodal = true;
				name = l.Value.Name;
			}
			else
			{
				GH_Beam b = e as GH_Beam;
				if(b != null)
					name = b.Value.Name;
			}
			if (string.IsNullOrEmpty(name))
			{
				AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Element");
				return;
			}

			Design.SAPDesignConcreteACI350.DesignOverWrite d = new Design.SAPDesignConcreteACI350.DesignOverWrite(name, ao, v, isnodal);
			DA.SetData(0, new GH_SAPDesignConcreteACI350DesignOverWrites(d));
		}
		public override Guid ComponentGuid { get { return new Guid("9b5737a4-8772-4f21-a6bf-e5295774470e"); } }
		protected override Bitmap Icon { get { return Properties.Resources.props; } }
	}
}
