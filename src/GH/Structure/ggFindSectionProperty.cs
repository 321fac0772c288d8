/*
 * Holds two components for frame section properties. One finds a section by its name through
 * pelnoVan.findSection and outputs it wrapped as GH_StructPropSec. The other takes a profile shape
 * and a scale and outputs the JSON text of its IFC profile definition. Both report an error and
 * set no output when the lookup or conversion returns null.
 */
using System;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.GGRhino;
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    public class ggFindSectionProperty : ggGHCompStructureAttributeFrame
    {
        public ggFindSectionProperty() : base(ggGH.mPref + "FindFrameProp", "ggFFP", "Find Frame Property") { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Property", "P", "Frame Property", GH_ParamAccess.item);
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
             pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string strName = "";
            DA.GetData(0, ref strName);
            StructPropSec sec = pelnoVan.findSection(strName);
            // A null result means the name matched nothing; the component raises an error and
            // returns without setting the output.
            if (sec == null)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, strName + " not recognized as a generated profile!");
                return;
            }
            DA.SetData(0, new GH_StructPropSec(sec));
        }
        public override Guid ComponentGuid => new Guid("{4EEA6FE7-E607-43F9-A799-343C5285A974}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.props;

    }

    public class ggSectionProfileToIFC : ggGHCompStructureAttributeFrame
    {
	    public ggSectionProfileToIFC() : base(ggGH.mPref + "FramePropToIFC","ggFPToIFC", "Frame Property to IFC") { }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("FrameProp", "P", "Frame Property", GH_ParamAccess.item);
            // Scale defaults to 1 and is handed unchanged to GetIFC.
            pManager.AddNumberParameter("Scale", "S", "Scale", GH_ParamAccess.item,1);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
           pManager.AddTextParameter("IFC", "I", "IFC Serialization of property", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructProfileShape prSec = null;
            double dScale = 1;
            // Both the profile and the scale must be read; if either read fails, the component
            // exits with no output and no message.
            if (DA.GetData(0, ref prSec) && DA.GetData(1, ref dScale))
            {
                // A new DatabaseIfc is created on every solve, so each conversion is built into
                // its own database object.
                Ifc.IfcProfileDef profile = prSec.Value.GetIFC(new Ifc.DatabaseIfc(), dScale);
                if (profile == null)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized profile");
                    return;
                }
                string s = profile.ToJSON();
                DA.SetData(0, s);
            }
        }
        public override Guid ComponentGuid => new Guid("54882b42-544b-4df9-ab61-4373c0490833");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.props;
    }
}
