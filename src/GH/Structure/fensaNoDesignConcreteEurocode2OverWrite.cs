/*
 * Creates a single Eurocode 2 concrete design overwrite for one element. The element input is
 * reduced to its name, and the overwrite kind, taken from an integer enum index, is paired with a
 * numeric value. A GH_List element sets the flag passed as the last constructor argument, while a
 * GH_Beam element leaves it false. The output wrapper GH_SAPDesignConcreteEurocodeDesignOverWrites
 * is the item type that the Eurocode 2 design code component collects in its overwrites list.
 */
using System;

using Rhino.Geometry;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;
using ZenviNia.Structure.Design;
using static ZenviNia.Structure.Design.SAPDesignConcreteEurocode;
using static ZenviNia.Structure.Design.SAPDesignConcreteEurocode.DesignOverWrite;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class fensaNoDesignConcreteEurocode2OverWrite : ggGHCompStructureDesign
    {
        public fensaNoDesignConcreteEurocode2OverWrite()
          : base(ggGH.mPref + "ConcreteDesignEurocode2OverWrite", "ggCDCSAOW", "Concrete Design Eurocode2 OverWrite")
        {}

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Design OW", "O", "Concrete Design Eurocode2 OverWrite", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Element", "E", "Element", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(OverWriteNature));
            pManager.AddIntegerParameter("OverWrite", "O", "OverWrite " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            // pManager[1] is the overwrite integer registered on the previous line.
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, names);
            pManager.AddNumberParameter("Value", "V", "Value", GH_ParamAccess.item, 0);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo go = null;
            // The element and the overwrite kind are required, and the value falls back to 0.
            if (!DA.GetData(0, ref go)) { return; }
            int index = 0;
            if (!DA.GetData(1, ref index)) { return; }
            double dValue = 0;
            OverWriteNature so = OverWriteNature.AreaBot;
            try { so =(OverWriteNature)index; }
            catch (Exception) { }
            DA.GetData(2, ref dValue);

            GH_List glist = go as GH_List;
            string name = "";
            bool bGH = false;
            if (glist != null)
            {
                bGH = true;
                name = glist.Value.Name;
            }
            else
            {
                GH_Beam gh = go as GH_Beam;
                if (gh != null)
                    name = gh.Value.Name;
            }

            // A null or empty name covers both element types that are not recognised and elements
            // without a name; in either case no output is set.
            if (string.IsNullOrEmpty(name))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Element");
                return;
            }
            DesignOverWrite ss = new DesignOverWrite(name, so, dValue, bGH);
            DA.SetData(0, new GH_SAPDesignConcreteEurocodeDesignOverWrites(ss));
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{D939230C-5292-4451-99EF-C538693ADBE3}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }

}
