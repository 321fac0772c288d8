/*
 * Builds one class filter for the IFC-to-structural-analysis conversion from Grasshopper inputs: a
 * comma-delimited IFC class string plus four optional lists of substrings for type, name, tag and
 * description matching. SolveInstance reads the class string first and reads the lists only when
 * that succeeds. It then wraps everything in a ClassFilter and emits it as a single
 * GH_ConvertFromIfcClassFilter item, which the options component can accept on its include or
 * exclude filter input.
 */
using System ;
using Grasshopper.Kernel ;
using ZenviNia.GH.Structure;
using ZenviNia.Ifc;
using System.Collections.Generic;

namespace ZenviNia.GH
{
    public class ggConvertIfcFilter : ggGHComp
    {
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.logo_ifc24x24 ;
        public ggConvertIfcFilter() : base(ggGH.mPref + "ConvertIfcFilter", "F", "IFC Elemnt filter for converting from IFC to Structural Analysis", ggGH.mGHCat, ggGH.mGHSubCat) { }
        public override GH_Exposure Exposure => GH_Exposure.primary | GH_Exposure.obscure;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) {
            pManager.AddTextParameter("Ifc Class", "C", "Ifc Classes to include in analysis element identification, comma delimited", GH_ParamAccess.item);
            pManager.AddTextParameter("Type Contains", "T", "List of strings for Type related filter search", GH_ParamAccess.list);
            pManager.AddTextParameter("Name Contains", "N", "List of strings for Name related filter search", GH_ParamAccess.list);
            pManager.AddTextParameter("Tag Contains", "T", "List of strings for Tag related filter search", GH_ParamAccess.list);
            pManager.AddTextParameter("Descrip Contains", "D", "List of strings for Description related filter search", GH_ParamAccess.list);
            // Only the class string is required. An unconnected substring list is not read into,
            // so the matching list stays empty and is passed on empty.
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = true ;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) {
           pManager.AddGenericParameter("Ifc Filter", "F", "Convert From Ifc Filter", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA) {
            List<string> types = new();
            List<string> names = new();
            List<string> tags = new();
            List<string> descriptions = new();
            IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter cFilter = new();

            string inputClass = "" ;
            // When no class string arrives, the lists are skipped and the default-constructed
            // ClassFilter declared above is still written to the output.
            if (DA.GetData(0, ref inputClass))
            {
                ApplicableFilter appFilter = new ApplicableFilter(inputClass);

                DA.GetDataList(1, types);
                DA.GetDataList(2, names);
                DA.GetDataList(3, tags);
                DA.GetDataList(4, descriptions);

                cFilter = new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(appFilter, types, names, tags, descriptions);
            }
            DA.SetData(0, new GH_ConvertFromIfcClassFilter(cFilter));
        }
        public override bool IsBakeCapable => false;
        /// <summary>
        /// Grasshopper matches saved definitions to this component by this GUID, so changing it
        /// breaks existing files.
        /// </summary>
        public override Guid ComponentGuid => new Guid("03C551AA-5B0D-4EFA-B7CC-6C3811709B43") ;
    }
}
