/*
 * Gathers every setting for converting an IFC model into a structural analysis model and emits
 * them as one GH_ConvertFromIfcOptions item. SolveInstance fills a DetectOptions object field by
 * field from the numeric and boolean inputs. It then turns the three geometry lists into
 * ProjectionPlaneCurve entries using the tolerances just read, builds include and exclude
 * ClassFilter lists from filter items or plain strings, and finally checks the two mapping file
 * paths. Inputs are read by position, so the order in RegisterInputParams and the indices in
 * SolveInstance must change together. A non-empty mapping path that names no existing file ends
 * the solve with an error and no output.
 */
using System ;
using System.Collections.Generic ;
using System.Linq ;

using Rhino.Geometry ;
using Grasshopper.Kernel ;
using Grasshopper.Kernel.Types ;
using ZenviNia.Ifc ;
using ZenviNia.GH.Structure;

using GH_IO.Serialization;

namespace ZenviNia.GH
{
    public class ggConvertIfcOptions2_OBSOLETE : ggGHComp
    {
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.logo_ifc24x24 ;
        public ggConvertIfcOptions2_OBSOLETE() : base(ggGH.mPref + "ConvertIfcOptions", "O", "Options for converting from IFC", ggGH.mGHCat, ggGH.mGHSubCat) { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) {
            // Each numeric default is a base value multiplied by this scale. For example, with a
            // scale of 1000 the plan node seek default becomes 200 and the flex tolerance becomes
            // 50.
            double scale = GGRhino.GGRhino.mScaleToCAD ;
            pManager.AddNumberParameter("Plan Node Seek", "P", "Radius search zone for existing node within horizontal plane", GH_ParamAccess.item, 0.2 * scale);
            pManager.AddNumberParameter("Vertical Node Seek", "V", "Vertical range to search for nodes", GH_ParamAccess.item, 0.5 * scale);
            pManager.AddNumberParameter("Brace Node Seek", "B", "Vertical range to search for nodes", GH_ParamAccess.item, 1.2 * scale);
            pManager.AddNumberParameter("Flex Tolerance", "F", "Acceptable deviation distance for resulting member axis", GH_ParamAccess.item, 0.05 * scale);
            pManager.AddNumberParameter("Opening Size", "O", "Minimum size of opening to be included", GH_ParamAccess.item, 1 * scale);
            pManager.AddBooleanParameter("Split", "Split", "Split members into elements at junctions", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Project", "P", "Project nodes to stories", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("HorizPlanes", "H", "Horizontal Planes or Planar Curves to project nodes onto. If a Planar Curve is provided nodes or members within that bounding of the curve will be snapped or split", GH_ParamAccess.list);
            pManager.AddGenericParameter("ProjectionPlanes", "P", "Other Planes or Planar Curves to project nodes onto. If a Planar Curve is provided nodes or members within that bounding of the curve will be snapped or split", GH_ParamAccess.list);
            pManager.AddGenericParameter("RestraintPlanes", "R", "Planes or Planar Curves to test and create pin restraints at for column and walls.", GH_ParamAccess.list);
            pManager.AddGenericParameter("Include Ifc Class Filter", "I", "Ifc Classes filter to include in analysis element identification. Alternatively you can provide direct string input of classes, comma delimited. An IfcBuilding Element filter is applied automatically.", GH_ParamAccess.list);
            pManager.AddGenericParameter("Exclude Ifc Class Filter", "E", "Ifc Classes filter to exclude in analysis element identification. Alternatively you can provide direct string input of classes, comma delimited", GH_ParamAccess.list);
            pManager.AddTextParameter("MatMapPath", "M", "Path to Material Mapping File", GH_ParamAccess.item, "");
            pManager.AddTextParameter("ProfMapPath", "P", "Path to Profile Mapping File", GH_ParamAccess.item, "");

            // Inputs 7 to 13 may be left empty. The seven tolerance and switch inputs before them
            // carry defaults instead.
            pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = pManager[11].Optional = pManager[12].Optional = pManager[13].Optional = true ;
            // Flattening the two filter inputs gathers items from every branch into one list. A
            // whole tree of filters or class strings therefore feeds a single options object.
            pManager[10].DataMapping = pManager[11].DataMapping = GH_DataMapping.Flatten;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Options", "O", "Convert From Ifc Options", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Passing the fields by ref lets GetData write each input straight into detect. These
            // reads must come before the geometry loops, because each ProjectionPlaneCurve takes
            // NodeSeekTolerance or VerticalTolerance from detect when it is constructed.
            IfcStructuralAnalysisModel.DetectOptions detect = new IfcStructuralAnalysisModel.DetectOptions(1) ;
            DA.GetData(0, ref detect.NodeSeekTolerance);
            DA.GetData(1, ref detect.VerticalTolerance);
            DA.GetData(2, ref detect.BraceNodeSeekTolerance);
            DA.GetData(3, ref detect.FlexTolerance);
            DA.GetData(4, ref detect.OpeningThresholdTolerance);
            DA.GetData(5, ref detect.SplitMembersToElements);
            DA.GetData(6, ref detect.ProjectNodesToStories);
            string mapMatFilename = "", mapProfFilename = "";
            List < IfcStructuralAnalysisModel.ProjectionPlaneCurve > planes = new List < IfcStructuralAnalysisModel.ProjectionPlaneCurve > ();
            List < IfcStructuralAnalysisModel.ProjectionPlaneCurve > projects = new List < IfcStructuralAnalysisModel.ProjectionPlaneCurve > ();
            List < IfcStructuralAnalysisModel.ProjectionPlaneCurve > restraints = new List < IfcStructuralAnalysisModel.ProjectionPlaneCurve > ();

            List < IGH_Goo > planeList = new List<IGH_Goo>();
            List < IGH_Goo > projList = new List<IGH_Goo>() ;
            List < IGH_Goo > restList = new List<IGH_Goo>() ;
            // GetDataList returns false when input 7 has no data. The whole block is then skipped,
            // and HorizontalPlanes keeps whatever DetectOptions created it with.
            if (DA.GetDataList(7, planeList))
            {
                foreach (IGH_Goo geom in planeList)
                {
                    Plane p = new();
                    Curve c = null;
                    // Any item whose type name is not exactly "Plane" is treated as a curve. A
                    // closed curve that lies in a plane yields its plane through TryGetPlane, and
                    // the curve itself is stored next to it along with both tolerances.
                    if (geom.TypeName != "Plane")
                    {
                        // An item that fails either check is reported as an error and skipped. The
                        // remaining items are still converted, and the options are still output at
                        // the end.
                        if (GH_Convert.ToCurve(geom, ref c, GH_Conversion.Both))
                        {
                            if (c.TryGetPlane(out p) && c.IsClosed)
                                planes.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(p, c, detect.NodeSeekTolerance, detect.VerticalTolerance));
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input Curves need to be Closed planar curves");
                        }
                        else
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Need to provide plane or planar CLOSED curve");
                    }
                    else
                    {
                        // A bare plane has no outline, so only the plane and the vertical
                        // tolerance are stored.
                        GH_Convert.ToPlane(geom, ref p, GH_Conversion.Both);
                        planes.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(p, detect.VerticalTolerance));
                    }
                }
                // Entries are collected locally and appended in input order after the loop
                // finishes.
                detect.HorizontalPlanes.AddRange(planes);

            }
            // Projection planes differ from horizontal ones only in the tolerances passed. A
            // closed curve carries NodeSeekTolerance alone, and a bare plane also gets
            // NodeSeekTolerance rather than VerticalTolerance.
            if (DA.GetDataList(8, projList))
            {
                foreach (IGH_Goo geom in projList)
                {
                    Plane p = new();
                    Curve c = null;
                    if (geom.TypeName != "Plane")
                    {
                        if (GH_Convert.ToCurve(geom, ref c, GH_Conversion.Both))
                        {
                            if (c.TryGetPlane(out p) && c.IsClosed)
                                projects.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(p, c, detect.NodeSeekTolerance));
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input Curves need to be Closed planar curves");
                        }
                        else
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Need to provide plane or planar CLOSED curve");
                    }
                    else
                    {
                        GH_Convert.ToPlane(geom, ref p, GH_Conversion.Both);
                        projects.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(p, detect.NodeSeekTolerance));
                    }
                }
                detect.ProjectionPlanes.AddRange(projects);
            }
            // Restraint inputs take the same path and the same tolerance choices as the horizontal
            // planes above, with the results going to RestraintPlanes.
            if (DA.GetDataList(9, restList))
            {
                foreach (IGH_Goo geom in restList)
                {
                    Plane p = new();
                    Curve c = null;
                    if (geom.TypeName != "Plane")
                    {
                        if (GH_Convert.ToCurve(geom, ref c, GH_Conversion.Both))
                        {
                            if (c.TryGetPlane(out p) && c.IsClosed)
                                restraints.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(p, c, detect.NodeSeekTolerance, detect.VerticalTolerance));
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input Curves need to be Closed planar curves");
                        }
                        else
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Need to provide plane or planar CLOSED curve");
                    }
                    else
                    {
                        GH_Convert.ToPlane(geom, ref p, GH_Conversion.Both);
                        restraints.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(p, detect.VerticalTolerance));
                    }
                }
                detect.RestraintPlanes.AddRange(restraints);
            }

            // The detect object filled above becomes mDetect, and AnalysisMembersOnly is switched
            // off for this conversion.
            IfcStructuralAnalysisModel.ConvertFromIfcOptions options = new IfcStructuralAnalysisModel.ConvertFromIfcOptions(1)
            {
                mDetect = detect,
                AnalysisMembersOnly = false
            };

            List < IGH_Goo > includedGoo = new();
            // includeString is reused as the out target of every string conversion below, in both
            // the include loop and the exclude loop.
            string includeString = "IfcBuildingElement" ;
            List < IGH_Goo > excludedGoo = new();

            if(DA.GetDataList(10, includedGoo))
            {
                foreach (IGH_Goo goo in includedGoo)
                {
                    // An item from the filter component is not stored directly. A new ClassFilter
                    // is built from its class filter and its four substring lists.
                    if(goo is GH_ConvertFromIfcClassFilter cfilter)
                        options.includedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(cfilter.Value.filterClass, cfilter.Value.typeContains, cfilter.Value.nameContains, cfilter.Value.tagContains, cfilter.Value.descContains));
                    else
                    {
                        // Any other item is converted to text and used as the class string. If
                        // conversion fails, an IfcBuildingElement filter is added in its place
                        // together with the error, so each include item still contributes one
                        // entry.
                        if (!GH_Convert.ToString(goo, out includeString, GH_Conversion.Both))
                        {
                            includeString = "IfcBuildingElement";
                            options.includedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(new ApplicableFilter(includeString)));
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide string or class a IfcClassfilter");
                        }
                        else
                            options.includedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(new ApplicableFilter(includeString)));
                    }
                }
            }
            else
            {
                // With no include input at all, a single IfcBuiltElement class filter is added. An
                // empty include input therefore still yields one include filter.
                includeString = "IfcBuiltElement";
                ApplicableFilter af = new ApplicableFilter(includeString);
                options.includedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(af));

            }
            // Exclude items follow the same rules as include items, except that a failed
            // conversion adds nothing. With no exclude input, the exclude list is left as the
            // options constructor made it.
            if (DA.GetDataList(11, excludedGoo))
            {
                foreach (IGH_Goo goo in excludedGoo)
                {
                    if (goo is GH_ConvertFromIfcClassFilter cfilter)
                        options.excludedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(cfilter.Value.filterClass, cfilter.Value.typeContains, cfilter.Value.nameContains, cfilter.Value.tagContains, cfilter.Value.descContains));
                    else
                    {
                        if (!GH_Convert.ToString(goo, out includeString, GH_Conversion.Both))
                        {
                            includeString = "";
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide string or class a IfcClassfilter");
                        }
                        else
                            options.excludedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(new ApplicableFilter(includeString)));
                    }
                }
            }
            // An empty path, which is the default, skips the existence check and is passed on as
            // it is.
            DA.GetData(12, ref mapMatFilename);
            DA.GetData(13, ref mapProfFilename);
            if (!string.IsNullOrEmpty(mapMatFilename) && !System.IO.File.Exists(mapMatFilename))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Material Mapping file not found : " + mapMatFilename);
                // Returning here leaves the output unset for this solve, even when every other
                // input was valid.
                return;
            }
            if (!string.IsNullOrEmpty(mapProfFilename) && !System.IO.File.Exists(mapProfFilename))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Profile Mapping file not found : " + mapProfFilename);
                return;
            }
            options.MappingMaterialsFilename = mapMatFilename;
            options.MappingProfilesFilename = mapProfFilename;
            DA.SetData(0, new GH_ConvertFromIfcOptions(options));
        }
        public override bool IsBakeCapable => false;
        /// <summary>
        /// Saved definitions locate this component by this GUID, so it must stay fixed.
        /// </summary>
        public override Guid ComponentGuid => new Guid("EC15B2AC-7798-427A-94FC-418EAF513CF5") ;
    }
}
