/*
 * Grasshopper component that packs eleven boolean flags about what a group is specified for into a
 * StructLists.SAPListOptions. The options are output as GH_GroupOptions. Every input has a
 * default, nine true and two false. The flags go to the SAPListOptions constructor in the same
 * order as the inputs.
 */
using System;
using System.Drawing;
using Rhino.Geometry;

using GH_IO.Serialization;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

using StructLists = ZenviNia.Structure.StructLists;
namespace ZenviNia.GH.Structure
{
    public class ggGroupOptions : ggGHCompStructureElement
    {
        /// <summary>
        /// Appended to the aluminum, cold-formed and bridge input descriptions at the time the
        /// inputs are registered.
        /// </summary>
        string etabswarning = "";
        public ggGroupOptions()
          : base(ggGH.mPref + "Group Options", "ggGO", "Group Options")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Registration order fixes the index each flag is read from, and so the constructor
            // argument it feeds. Reordering inputs changes which option each flag sets.
            pManager.AddBooleanParameter("Selection", "S", "Specified for Selection", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Section Cut", "C", "Specified for Section Cut", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Steel Design", "S", "Specified for Steel Design", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Concrete Design", "C", "Specified for Concrete Design", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Aluminum Design", "A", "Specified for Aluminum Design" + etabswarning, GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Cold Formed Design", "C", "Specified for Cold Formed Design" + etabswarning, GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Static NL Active Stage", "C", "Specified for Static NL Active Stage", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Bridge Response Output", "B", "Specified for Bridge Response Output" + etabswarning, GH_ParamAccess.item, true);
            // Auto Seismic Output and Auto Wind Output are the only inputs that default to false.
            pManager.AddBooleanParameter("Auto Seismic Output", "S", "Specified for Auto Seismic Output", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Auto Wind Output", "W", "Specified for Auto Wind Output", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Mass and Weight", "M", "Specified for Auto Mass and Weight", GH_ParamAccess.item, true);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Group Options", "G", "Group Options", GH_ParamAccess.item);
        }
   
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Boolean sel = null;
            GH_Boolean sc = null;
            GH_Boolean sd = null;
            GH_Boolean cd = null;
            GH_Boolean ad = null;
            // bd receives input 5, Cold Formed Design.
            GH_Boolean bd = null;
          GH_Boolean snl=null;
            GH_Boolean br = null;
            GH_Boolean seis=null;
            GH_Boolean wind = null;
            GH_Boolean mah = null;
            // The && chain stops at the first input that yields no value, and then nothing is
            // output.
            if (DA.GetData(0, ref sel) && DA.GetData(1, ref sc) && DA.GetData(2, ref sd) && DA.GetData(3, ref cd) && DA.GetData(4, ref ad) && DA.GetData(5, ref bd) && DA.GetData(6, ref snl) && DA.GetData(7, ref br) && DA.GetData(8, ref seis) && DA.GetData(9, ref wind) && DA.GetData(10, ref mah))
            {
                // With all defaults the constructor receives true for every flag except seismic
                // and wind, which are false.
                GH_GroupOptions opt = new GH_GroupOptions(new StructLists.SAPListOptions(sel.Value, sc.Value, sd.Value, cd.Value, ad.Value, bd.Value, snl.Value, br.Value, seis.Value, wind.Value, mah.Value));
                
                DA.SetData(0, opt);
            }
        }

        public override bool Write(GH_IWriter writer)
        {            
            return base.Write(writer);
        }
        /// <summary>
        /// The fixed GUID identifies this component in saved definitions.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{916C92A5-9411-4542-AD28-29103A90165D}"); } }

        protected override System.Drawing.Bitmap Icon { get { return ggGH.mCreateList; } }
    }
}
