/*
 * Builds one ACI 318 concrete design overwrite from three inputs: an element, an overwrite kind
 * given as an integer enum index, and a numeric value. SolveInstance reduces the element to its
 * name. A GH_List element sets the flag passed as the last constructor argument, while a GH_Beam
 * element leaves it false. The result is wrapped as GH_SAPDesignConcreteACI318DesignOverWrites so
 * that a design code component can collect it.
 */
using System;

using Rhino.Geometry;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;
using ZenviNia.Structure.Design;
using static ZenviNia.Structure.Design.SAPDesignConcreteACI318;
using static ZenviNia.Structure.Design.SAPDesignConcreteACI318.DesignOverWrite;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class fensaNoDesignConcreteACI318OverWrite : ggGHCompStructureDesign
    {
        public fensaNoDesignConcreteACI318OverWrite()
          : base(ggGH.mPref + "ConcreteDesignACI318OverWrite", "ggCDCSAOW", "Concrete Design ACI318 OverWrite")
        {}
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Element", "E", "Element", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(OverWriteNature));
            pManager.AddIntegerParameter("OverWrite", "O", "OverWrite " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            // pManager[1] is the overwrite integer added on the line above, so this index must
            // follow the registration order.
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, names);
            pManager.AddNumberParameter("Value", "V", "Value", GH_ParamAccess.item, 0);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Steel Design OW", "O", "Steel Design ACI318 OverWrite", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo go=null;
            // A missing element or overwrite kind ends the solve with no output, while a missing
            // value only leaves dValue at 0.
            if (!DA.GetData(0, ref go)) { return; }
            int index=0;
            if (!DA.GetData(1, ref index)) { return; }
            double dValue = 0;
            OverWriteNature inat = OverWriteNature.AVTrans;
            try { inat = (OverWriteNature)index; }
            catch (Exception) { }
            DA.GetData(2, ref dValue);
            
            // The element is identified only by its name. Any input other than GH_List or GH_Beam,
            // or one whose name is null or empty, ends in the error below.
            GH_List glist = go as GH_List;
            string name = "";
            bool bGH = false;
            if(glist != null)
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

            if(string.IsNullOrEmpty(name))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Element");
                return;
            }
            DesignOverWrite ss = new DesignOverWrite(name, inat, dValue, bGH);
            DA.SetData(0, new GH_SAPDesignConcreteACI318DesignOverWrites(ss));
        }
        /// <summary>
        /// Grasshopper uses this GUID to find the component in saved definitions, so it must stay
        /// unchanged.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{300EE614-B9BC-416C-89D0-E47E73780274}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
