/*
 * Produces a GH_ConvertFromIfcOptions item from a narrower input set: tolerances and switches, two
 * lists of plain planes, and the two mapping file paths. It takes no restraint planes and no class
 * filters. SolveInstance writes the inputs into a DetectOptions by position, wraps each plane in a
 * ProjectionPlaneCurve, and validates the mapping paths. Only after that does it build the options
 * object. Hidden exposure keeps the component off the toolbar while definitions that already use
 * it still load.
 */
using System ;
using System.Collections.Generic ;
using System.Linq ;

using Rhino.Geometry ;
using Grasshopper.Kernel ;
using ZenviNia.Ifc ;
using ZenviNia.GH.Structure;

using GH_IO.Serialization ;

namespace ZenviNia.GH
{
    public class ggConvertIfcOptions_OBSOLETE : ggGHComp
    {
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.logo_ifc24x24 ;
        public ggConvertIfcOptions_OBSOLETE() : base(ggGH.mPref + "ConvertIfcOptions", "O", "Options for converting from IFC", ggGH.mGHCat, ggGH.mGHSubCat) { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) {
            // Defaults are base values times the CAD scale. Here the plan node seek default is 1.2
            // times the scale, which gives 1200 at a scale of 1000.
            double scale = GGRhino.GGRhino.mScaleToCAD ;
            pManager.AddNumberParameter("Plan Node Seek", "P", "Radius search zone for existing node within horizontal plane", GH_ParamAccess.item, 1.2 * scale);
            pManager.AddNumberParameter("Vertical Node Seek", "V", "Vertical range to search for nodes", GH_ParamAccess.item, 0.5 * scale);
            pManager.AddNumberParameter("Flex Tolerance", "F", "Acceptable deviation distance for resulting member axis", GH_ParamAccess.item, 0.05 * scale);
            pManager.AddNumberParameter("Opening Size", "O", "Minimum size of opening to be included", GH_ParamAccess.item, 1 * scale);
            pManager.AddBooleanParameter("Split", "Split", "Split members into elements at junctions", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Project", "P", "Project nodes to stories", GH_ParamAccess.item, false);
            pManager.AddPlaneParameter("HorizPlanes", "H", "Horizontal Planes to project nodes onto", GH_ParamAccess.list);
            pManager.AddPlaneParameter("ProjectionPlanes", "P", "Other Planes to project nodes onto", GH_ParamAccess.list);
            pManager.AddTextParameter("MatMapPath", "M", "Path to Material Mapping File", GH_ParamAccess.item, "");
            pManager.AddTextParameter("ProfMapPath", "P", "Path to Profile Mapping File", GH_ParamAccess.item, "");

            // Both plane lists and both mapping paths are optional. The tolerances and switches
            // fall back to their defaults.
            pManager[8].Optional = pManager[9].Optional = pManager[6].Optional = pManager[7].Optional = true ;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Options", "O", "Convert From Ifc Options", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The tolerances must be in detect before the plane loops below, because those loops
            // copy them into each ProjectionPlaneCurve.
            IfcStructuralAnalysisModel.DetectOptions detect = new IfcStructuralAnalysisModel.DetectOptions(1) ;
            DA.GetData(0, ref detect.NodeSeekTolerance);
            DA.GetData(1, ref detect.VerticalTolerance);
            DA.GetData(2, ref detect.FlexTolerance);
            DA.GetData(3, ref detect.OpeningThresholdTolerance);
            DA.GetData(4, ref detect.SplitMembersToElements);
            DA.GetData(5, ref detect.ProjectNodesToStories);
            string mapMatFilename = "", mapProfFilename = "";
            List < Plane > planeList = new() ;
            List < Plane > projList = new();
            List < IfcStructuralAnalysisModel.ProjectionPlaneCurve > planes = new List < IfcStructuralAnalysisModel.ProjectionPlaneCurve > ();
            List < IfcStructuralAnalysisModel.ProjectionPlaneCurve > projects = new List < IfcStructuralAnalysisModel.ProjectionPlaneCurve > ();

            // An unconnected input leaves planeList empty, so no horizontal planes are added. Each
            // horizontal plane is paired with VerticalTolerance.
            DA.GetDataList(6, planeList);
            foreach (Plane p in planeList)
                planes.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(p, detect.VerticalTolerance));
            detect.HorizontalPlanes.AddRange(planes);

            DA.GetDataList(7, projList);
            // Projection planes are paired with NodeSeekTolerance instead of VerticalTolerance.
            foreach (Plane p in projList)
                projects.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(p, detect.NodeSeekTolerance));
            detect.ProjectionPlanes.AddRange(projects);

            DA.GetData(8, ref mapMatFilename);
            DA.GetData(9, ref mapProfFilename);
            // Both paths are checked before the options object is built. A missing file therefore
            // produces only the error and no output.
            if (!string.IsNullOrEmpty(mapMatFilename) && !System.IO.File.Exists(mapMatFilename))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Material Mapping file not found : " + mapMatFilename);
                return;
            }
            if (!string.IsNullOrEmpty(mapProfFilename) && !System.IO.File.Exists(mapProfFilename))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Profile Mapping file not found : " + mapProfFilename);
                return;
            }
            IfcStructuralAnalysisModel.ConvertFromIfcOptions options = new IfcStructuralAnalysisModel.ConvertFromIfcOptions(1)
            {
                mDetect = detect,
                AnalysisMembersOnly = false
            };
            // Empty paths pass the checks above and are stored unchanged.
            options.MappingMaterialsFilename = mapMatFilename;
            options.MappingProfilesFilename = mapProfFilename;
            DA.SetData(0, new GH_ConvertFromIfcOptions(options));
        }
        public override bool IsBakeCapable => false;
        /// <summary>
        /// Saved definitions locate this component by this GUID, so it must not change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("758A4AB9-9AE8-4149-B39A-D9A2536F013A") ;
    }
}
