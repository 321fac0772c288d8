/*
 * Converts the structural analysis model held in AnalysisData into other forms: Rhino command-line
 * display settings, parallel object and string tables, an IFC database, and SAP frames built from
 * curves or parsed from SAP2000-style text rows. Most loops walk an AnalysisData collection from
 * index 1 up to its Last and skip null slots, so gaps in a collection are tolerated and slot 0 is
 * never read. The IFC export builds the building, project, grid, storeys and materials first, then
 * members and slabs that use them, and only then the load groups, loads, combinations and groups,
 * and that order has to be kept. The import helpers act on the Rhino document, clearing or
 * selecting earlier objects beforehand and redrawing the model afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino;
using Rhino.DocObjects;
using Rhino.Collections;
using Rhino.Display;
using Rhino.Geometry;
using Rhino.Geometry.Collections;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Schema;

using ZenviNia.Ifc;
using ZenviNia.Geometry;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Structure
{
    public partial class StructureAnalysisModel : StructureModel
    {
        /// <summary>
        /// On the first call this shows the modal InterpretOptions dialog and returns its result.
        /// On later calls it runs a command-line loop in which each picked toggle is written
        /// straight back to DocOptions, so changes persist even if the loop later ends with false.
        /// </summary>
        internal bool ShowDisplayOptions(bool first, bool conv)
        {
            if (first)
                return new InterpretOptions(conv).ShowModal(RhinoEtoApp.MainWindow);
            GetOption go = new GetOption();
            go.SetCommandPrompt("Settings");
            go.AcceptNothing(true);
            // The toggles are created once, outside the loop and seeded from the current
            // DocOptions values, so a value changed on one pass is still shown on the next.
            OptionToggle optToggleDrawNodes = new OptionToggle(DocOptions.optDrawNodes, "No", "Yes");
            OptionToggle optToggleDrawCL = new OptionToggle(DocOptions.optDrawCL, "No", "Yes");
            OptionToggle optToggleDrawCLon3dLayer = new OptionToggle(DocOptions.optDrawCLon3dLayer, "No", "Yes");
            OptionToggle optToggleDraw3d = new OptionToggle(DocOptions.optDraw3D, "No", "Yes");
            OptionToggle optToggle3dByLayer = new OptionToggle(DocOptions.optDraw3DbyLayer, "No", "Yes");
            while (true)
            {
                // Options are cleared and added again on every pass because AddOptionToggle hands
                // out new indices, and only this pass's indices are valid for the comparisons
                // after Get.
                go.ClearCommandOptions();
                int iToggleDrawNodes = go.AddOptionToggle("DrawNodes", ref optToggleDrawNodes);
                int iToggleDrawCL = go.AddOptionToggle("DrawCenterLine", ref optToggleDrawCL);
                int iToggleDrawCLon3dLayer = go.AddOptionToggle("CenterCurveOn3DLayer", ref optToggleDrawCLon3dLayer);
                int iToggleDraw3d = go.AddOptionToggle("Visualise3d", ref optToggleDraw3d);
                int iToggle3dByLayer = go.AddOptionToggle("ColourByLayer", ref optToggle3dByLayer);

                GetResult result = go.Get();
                // Pressing Enter with no input is allowed by AcceptNothing and ends the loop with
                // true, keeping every toggle already saved.
                if (result == GetResult.Nothing)
                    return true;
                if (result == GetResult.Cancel)
                    return false;
                // Any other result, such as a typed string or a point, also ends the loop with
                // false.
                if (result != GetResult.Option)
                    return false;
                // Only the comparison that matches the picked index succeeds. For example, picking
                // DrawNodes while it shows No flips the toggle to Yes, sets optDrawNodes to true,
                // and the prompt appears again.
                int index = go.Option().Index;
                if (index == iToggleDrawNodes)
                    DocOptions.optDrawNodes = optToggleDrawNodes.CurrentValue;
                if (index == iToggleDrawCL)
                    DocOptions.optDrawCL = optToggleDrawCL.CurrentValue;
                if (index == iToggleDrawCLon3dLayer)
                    DocOptions.optDrawCLon3dLayer = optToggleDrawCLon3dLayer.CurrentValue;
                if (index == iToggleDraw3d)
                    DocOptions.optDraw3D = optToggleDraw3d.CurrentValue;
                if (index == iToggle3dByLayer)
                    DocOptions.optDraw3DbyLayer = optToggle3dByLayer.CurrentValue;
            }
        }
        /// <summary>
        /// Appends every non-null object from ten AnalysisData collections to the matching
        /// caller-supplied list, without clearing those lists. It returns ten string lists built
        /// from the same objects' ToString in a fixed order: joints, frame sections, materials,
        /// area sections, frames, areas, lists, load patterns, load cases and load combinations.
        /// Callers that read answer by position depend on this order.
        /// </summary>
        internal List<List<string>> Decompose(List<StructNode> nodes, List<IStructBeam> beams, List<SAPArea> areas, List<StructMaterial> mats, List<StructPropSec> props
            , List<Struct2DProp> props2d, List<StructList> lists, List<SAPLoadPattern> loadPatterns, List<SAPLoadCase> loadcases, List<StructLoadCaseCombination> loadCombos)
        {
            // Each collection is read from 1 to Last inclusive. The capacity count + 1 is only an
            // upper bound, because null slots are skipped. For example, joints with Last 5 and
            // slot 3 empty give four nodes and four strings.
            int count = AnalysisData.joints.Last;
            List<List<string>> answer = new List<List<string>>();
            List<string> list = new List<string>(count + 1);
            for (int i = 1; i <= count; ++i)
            {
                StructNode node = AnalysisData.joints[i];
                if (node != null)
                {
                    nodes.Add(node);
                    list.Add(node.ToString());
                }
            }
            answer.Add(list);
            count = AnalysisData.mSections.Last;
            list = new List<string>(count + 1);
            for (int i = 1; i <= count; ++i)
            {
                StructPropSec sec = AnalysisData.mSections[i];
                if (sec != null)
                {
                    props.Add(sec);
                    list.Add(sec.ToString());
                }
            }
            answer.Add(list);
            // The materials list is made without a capacity hint, but it is filled the same way as
            // the others.
            list = new List<string>();
            count = AnalysisData.materials.Last;
            for (int i = 1; i <= count; ++i)
            {
                StructMaterial mat = AnalysisData.materials[i];
                if (mat != null)
                {
                    mats.Add(mat);
                    list.Add(mat.ToString());
                }
            }
            answer.Add(list);
            count = AnalysisData.mAreaSections.Last;
            list = new List<string>(count + 1);
            for (int i = 1; i <= count; ++i)
            {
                SAPAreaProp prop = AnalysisData.mAreaSections[i];
                if (prop != null)
                {
                    props2d.Add(prop);
                    list.Add(prop.ToString());
                }
            }
            answer.Add(list);
            count = AnalysisData.frames.Last;
            list = new List<string>(count + 1);
            for (int i = 1; i <= count; ++i)
            {
                SAPFrame frame = AnalysisData.frames[i];
                if (frame != null)
                {
                    beams.Add(frame);
                    list.Add(frame.ToString());
                }
            }
            answer.Add(list);
            // Here count is Last + 1 and the test is i < count, which covers the same range, 1 to
            // Last, as the other loops.
            count = AnalysisData.mAreas.Last + 1;
            list = new List<string>(count);
            for (int i = 1; i < count; ++i)
            {
                SAPArea area = AnalysisData.mAreas[i];
                if (area != null)
                {
                    areas.Add(area);
                    list.Add(area.ToString());
                }
            }
            answer.Add(list);
            count = AnalysisData.mLists.Last;
            list = new List<string>(count + 1);
            for (int i = 1; i <= count; ++i)
            {
                StructList list2 = AnalysisData.mLists[i];
                if (list2 != null)
                {
                    lists.Add(list2);
                    list.Add(list2.ToString());
                }
            }
            answer.Add(list);
            count = AnalysisData.LoadPatterns.Last;
            list = new List<string>(count + 1);
            for (int i = 1; i <= count; ++i)
            {
                SAPLoadPattern lc = AnalysisData.LoadPatterns[i];
                if (lc != null)
                {
                    loadPatterns.Add(lc);
                    list.Add(lc.ToString());
                }
            }
            answer.Add(list);
            count = AnalysisData.LoadCases.Last;
            list = new List<string>(count + 1);
            for (int i = 1; i <= count; ++i)
            {
                SAPLoadCase lc = AnalysisData.LoadCases[i];
                if (lc != null)
                {
                    loadcases.Add(lc);
                    list.Add(lc.ToString());
                }
            }
            answer.Add(list);
            count = AnalysisData.mLoadCombos.Last;
            list = new List<string>(count + 1);
            for (int i = 1; i <= count; ++i)
            {
                StructLoadCaseCombination combo = AnalysisData.mLoadCombos[i];
                if (combo != null)
                {
                    loadCombos.Add(combo);
                    list.Add(combo.ToString());
                }
            }
            answer.Add(list);
            return answer;
        }
        /// <summary>
        /// Prepares the document for a new import according to DocOptions. With multiple models
        /// enabled, it calls ResetDrawing with false and, if delete-existing is also set, purges
        /// the current model layer. With only delete-existing set, it calls ResetDrawing with true.
        /// Otherwise nothing is removed. The method returns true on every path.
        /// </summary>
        internal bool RemovePriorObjects(RhinoDoc doc)
        {
            bool multipleModels = DocOptions.optMultipleModel;
            if (multipleModels)
            {
                int modelIndex = ResetDrawing(doc, false);
                bool deleteExisting = DocOptions.optDeleteExisting;
                // The purge runs only when a model layer exists; with no model layer there is
                // nothing to purge.
                if (deleteExisting && LayerState.modelLayer != null)
                    LayerAssigner.purgeLayerContents(this, LayerState.modelLayer, doc);
                return true;
            }
            if (DocOptions.optDeleteExisting)
            {
                ResetDrawing(doc, true);
                return true;
            }
            // A null doc skips the selection step. Objects that have a non-empty user string under
            // UserDataKeys.AttributeKey are selected rather than deleted, so they remain in the
            // document.
            if (doc != null)
            {
                ObjectEnumeratorSettings settings = new ObjectEnumeratorSettings();
                foreach (RhinoObject ro in doc.Objects.GetObjectList(settings))
                    if (string.IsNullOrEmpty(ro.Attributes.GetUserString(UserDataKeys.AttributeKey)) == false)
                        doc.Objects.Select(ro.Id);
            }
            return true;
        }
        /// <summary>
        /// Clears both the processing instance's selection and the document selection, then redraws
        /// the model. Afterwards the processing instance is marked as selected again if it was
        /// selected before. A warning is printed when delete-existing is off, and the method always
        /// returns true.
        /// </summary>
        internal bool ReportImportResult(RhinoDoc doc)
        {
            // The flag is read before clearSelected so that it can be restored after DrawModel.
            bool before = GGRhinoUtil.Instance.processingInstance.isSelected;
            GGRhinoUtil.Instance.processingInstance.clearSelected();
            doc.Objects.UnselectAll();
            DrawModel(doc);
            if (before)
                GGRhinoUtil.Instance.processingInstance.setSelected(true);
            if (DocOptions.optDeleteExisting == false)
                ggBasic.printMessage("WARNING: Previous model may remain in document. Consider setting 'Delete existing' to true.");
            ggBasic.printMessage("Please get back to the bailery and get me a hockey puck");
            return true;
        }
        /// <summary>
        /// Asks the application held in SapObject to exit by calling ApplicationExit(false), then
        /// sets the static reference to null. The loop runs at most once because of the break, so
        /// it acts as an if. If ApplicationExit throws, the exception is swallowed and SapObject
        /// keeps its value.
        /// </summary>
        internal static void CloseSapApplication()
        {
            try
            {
                while (SapObject != null)
                {
                    SapObject.ApplicationExit(false);
                    break;
                }
                SapObject = null;
            }
            catch (Exception)
            {

            }

        }
        /// <summary>
        /// Builds and returns a new DatabaseIfc from AnalysisData. It also sets PrimaryResults and
        /// SecondaryResults from concretePolyprops. The steps are the spatial structure, grid,
        /// storeys and materials, then an analysis model with point connections when
        /// GenerateStructureAnalysis is set, then frames and areas, slabs grouped per storey, and
        /// finally loads, combinations and groups. The section2Material registry is shared by every
        /// step.
        /// </summary>
        internal ZenviNia.Ifc.DatabaseIfc ConvertToIFC(ModelView mv, ConvertToIfcOptions options)
        {
            PrimaryResults = concretePolyprops(options.StructuralModelName, true);
            SecondaryResults = concretePolyprops(options.ProjectDescription, true);
            IfcObjectRegistry section2Material = new IfcObjectRegistry();
            ModelView myMV = mv;
            // When analysis output is requested, the view is changed: Ifc2x3Coordination becomes
            // Ifc2x3NotAssigned, and any view whose enum value is below 5 becomes Ifc4NotAssigned.
            // All other views are kept unchanged.
            if(options.GenerateStructureAnalysis)
            {
                if (myMV == ModelView.Ifc2x3Coordination)
                    myMV = ModelView.Ifc2x3NotAssigned;
                else if ((int)myMV < 5)
                    myMV = ModelView.Ifc4NotAssigned;
            }            
            string clipboard = "";
            DatabaseIfc dbi = new DatabaseIfc(myMV);
            dbi.Factory.Options.GenerateOwnerHistory = false;

            // These defaults apply unless Information has a non-empty Title. In that case both the
            // project name and the building name take the title, while the description stays the
            // same.
            string name = "Model", brepName = "L32 Model", description = "Exported Model";
            if (Information != null && string.IsNullOrEmpty(Information.Title) == false)
            {
                name = Information.Title;
                brepName = Information.Title;
            }
            // The IfcBuilding, held in ifcProject, is the parent that the grid, storeys, analysis
            // model and elements are attached to. The IfcProject, held in ifcSite, is constructed
            // with that building and metre length units.
            IfcBuilding ifcProject = new IfcBuilding(dbi, brepName) { Description = description };
            IfcProject ifcSite = new IfcProject(ifcProject, name, IfcUnitAssignment.Length.Metre);
            ifcSite.UnitsInContext.assignStandard();


            // A grid line whose name contains any digit goes to the first axis list, and every
            // other grid line goes to the second. For example, "3" or "A1" go to xAxes and "B"
            // goes to yAxes. Null lines and lines that yield no axis are skipped.
            int count = AnalysisData.gridLines.Last + 1;
            List<IfcGridAxis> xAxes = new List<IfcGridAxis>(), yAxes = new List<IfcGridAxis>();
            for (int i = 1; i < count; ++i)
            {
                StructGridLine gridLine = AnalysisData.gridLines[i];
                if (gridLine == null)
                    continue;
                IfcGridAxis axis = gridLine.gridAxis(dbi);
                if (axis == null)
                    continue;
                if (gridLine.Name.Any(char.IsDigit))
                    xAxes.Add(axis);
                else
                    yAxes.Add(axis);
            }
            // A grid is made only when at least one axis exists. The new object is not stored in a
            // variable.
            if (xAxes.Count > 0 || yAxes.Count > 0)
                new IfcGrid(ifcProject, xAxes, yAxes, null, new List<int>());

            // Only grid planes with StoreyFlag set become storeys. Each storey is inserted before
            // the first existing storey with a higher elevation, so the list stays sorted and
            // equal elevations keep their arrival order. For example, storeys at [0, 6] plus a new
            // one at 3 give an insert index of 1 and the list [0, 3, 6].
            count = AnalysisData.mGrids.Last + 1;
            List<IfcBuildingStorey> building_storeys = new List<IfcBuildingStorey>();
            Dictionary<string, IfcBuildingStorey> dictNameStorey = new Dictionary<string, IfcBuildingStorey>();
            for (int i = 1; i < count; ++i)
            {
                StructGridPlane grid = AnalysisData.mGrids[i];
                if (grid == null || grid.StoreyFlag == false)
                    continue;
                int index = 0;
                for (; index < building_storeys.Count; ++index)
                    if (building_storeys[index].Elevation > grid.Elevation)
                        break;
                IfcLocalPlacement bsPlacement = new IfcLocalPlacement(ifcProject.ObjectPlacement, new IfcAxis2Placement3D(new IfcCartesianPoint(dbi, 0, 0, grid.Elevation)));
                IfcBuildingStorey buildingStorey = new IfcBuildingStorey(ifcProject, grid.Name, bsPlacement, null) { Elevation = grid.Elevation };
                building_storeys.Insert(index, buildingStorey);
                // The dictionary is keyed by name, so a later storey with the same name replaces
                // the earlier entry, while building_storeys keeps both.
                dictNameStorey[buildingStorey.Name] = buildingStorey;
            }
            // BuildingStory entries are merged into the same sorted list by the same rule. Because
            // they come after the grid planes, a story at the same elevation as a grid storey
            // lands after it.
            count = AnalysisData.mStories.Last + 1;
            for (int i = 1; i < count; ++i)
            {
                BuildingStory story = AnalysisData.mStories[i];
                if (story == null)
                    continue;
                int index = 0;
                for (; index < building_storeys.Count; ++index)
                    if (building_storeys[index].Elevation > story.mElevation)
                        break;
                IfcLocalPlacement bsPlacement = new IfcLocalPlacement(ifcProject.ObjectPlacement, new IfcAxis2Placement3D(new IfcCartesianPoint(dbi, 0, 0, story.mElevation)));
                IfcBuildingStorey buildingStorey = new IfcBuildingStorey(ifcProject, story.Name, bsPlacement, null) { Elevation = story.mElevation };
                building_storeys.Insert(index, buildingStorey);
                dictNameStorey[buildingStorey.Name] = buildingStorey;
            }

            // Every material is registered through section2Material before any member or slab is
            // built. The same registry is then passed to every later step.
            count = AnalysisData.materials.Last + 1;
            for (int i = 1; i < count; ++i)
            {
                StructMaterial mat = AnalysisData.materials[i];
                if (mat != null)
                    mat.createIfcMaterial(dbi, section2Material);
            }
            // sam stays null unless analysis generation is on.
            IfcStructuralAnalysisModel sam = null;
            if(options.GenerateStructureAnalysis)
            {
                sam = new IfcStructuralAnalysisModel(ifcProject, "", IfcAnalysisModelTypeEnum.LOADING_3D);
                count = AnalysisData.joints.Last + 1;
                for (int i = 1; i < count; ++i)
                {
                    StructNode joint = AnalysisData.joints[i];
                    if (joint != null)
                        joint.createIfcStructuralPointConnection(sam, options, new List<int>());
                }
            }
            // There is one surface holder per storey, in elevation order. If there are no storeys,
            // a single holder wraps a new storey named "All".
            List<IfcStructuralSurfaceMember.HolderSurface> surfaceHolders = building_storeys.ConvertAll(x => new IfcStructuralSurfaceMember.HolderSurface(x));
            if (building_storeys.Count == 0)
                surfaceHolders.Add(new IfcStructuralSurfaceMember.HolderSurface(new IfcBuildingStorey(ifcProject, "All", 0)));
            // Each frame has its IFC member and face reset before export. When analysis is on,
            // every frame, tendons included, gets an analysis member, but tendons are left out of
            // the physical elements.
            count = AnalysisData.frames.Last + 1;
            List<StructElem> beamColumns = new List<StructElem>();
            for (int i = 1; i < count; ++i)
            {
                StructElem bc = AnalysisData.frames[i];
                if (bc != null)
                {
                    // mIfcMember and mIfcFace are reset so each export starts them from null.
                    bc.mIfcMember = null;
                    bc.mIfcFace = null;
                    if (options.GenerateStructureAnalysis)
                        bc.ToIfcMember(sam, options, section2Material);
                    if (bc.isTendon == false)
                        beamColumns.Add(bc);
                }
            }
            // A second pass creates the physical elements for the non-tendon frames only, after
            // every frame has been through the analysis step.
            for(int i = 0; i < beamColumns.Count; ++i)
                beamColumns[i].createIFC(ifcProject, options, section2Material, surfaceHolders);

            // Areas follow the same reset, analysis member, then physical element sequence, all
            // within a single pass.
            count = AnalysisData.mAreas.Last + 1;
            for (int i = 1; i < count; ++i)
            {
                SAPArea area = AnalysisData.mAreas[i];
                if (area == null)
                    continue;
                area.mIfcMember = null; area.mIfcFace = null;

                area.ToIfcMember(sam, options, section2Material);
                area.createIFC(ifcProject, options, section2Material, surfaceHolders);
            }
            // Each holder's mSlabsInternal maps an index into mAreaSections to a face set. When
            // exactly one storey exists, the slabs are placed on the building instead of that
            // storey.
            foreach (IfcStructuralSurfaceMember.HolderSurface hs in surfaceHolders)
            {
                IfcSpatialElement storey = hs.mStorey;
                if (building_storeys.Count == 1)
                    storey = ifcProject;
                foreach (KeyValuePair<int, IfcConnectedFaceSet> io in hs.mSlabsInternal)
                {
                    SAPAreaProp surf = AnalysisData.mAreaSections[io.Key];
                    // A missing section gives a null material, so both a missing section and a
                    // missing material skip the face set.
                    StructMaterial mat = surf == null ? null : AnalysisData.materials[surf.mMatIndex];
                    if (mat == null)
                        continue;

                    IfcMaterial ifcMat = mat.createIfcMaterial(dbi, section2Material);
                    IfcSlabType slabType = null;
                    // Slab types are cached in section2Material.SlabTypes by section ID. The first
                    // time a section is met, a FLOOR type with a single material layer of the
                    // section's thickness is built; later face sets with that section reuse it.
                    if (section2Material.SlabTypes.TryGetValue(surf.ID, out slabType) == false && slabType == null)
                    {
                        slabType = new IfcSlabType(surf.Name, new IfcMaterialLayerSet(new IfcMaterialLayer(ifcMat, surf.mThickness, ""), surf.Name), IfcSlabTypeEnum.FLOOR);
                        section2Material.SlabTypes[surf.ID] = slabType;
                    }
                    IfcMaterialLayerSet layerSet = slabType.getLayerSet();
                    // The face set is optimised with an octree bounded by its own box at the model
                    // tolerance. Each resulting face with a brep becomes its own slab, offset by
                    // the negated midXY of the layer set.
                    NodeOctree octree = new NodeOctree(AnalysisData.ModelTolerance, io.Value.GetBoundingBox(false));
                    io.Value.OptimizeFaces(new IfcRepresentationItem.GeometryOptimizeOptions(AnalysisData.ModelTolerance, dbi.Tolerance, dbi.ToleranceAngleRadians), octree);
                    foreach (IfcFace face in io.Value.CfsFaces)
                    {
                        Brep brep = face.GetBrep(new IfcRepresentationItem.GeometryGenerateOptions(AnalysisData.ModelTolerance, dbi.Tolerance, dbi.ToleranceAngleRadians) { Precise = true});
                        if (brep == null)
                            continue;
                        // If building one slab throws, the exception message is printed and the
                        // loop continues with the next face.
                        try
                        {
                            IfcRepresentationItem.ConvertCurveOptions xx = new IfcRepresentationItem.ConvertCurveOptions(dbi);
                            new IfcSlab(storey, slabType, brep, -layerSet.midXY, true, null, xx, new List<int>());
                        }
                        catch (Exception exception)
                        {
                            ggBasic.printMessage(exception.Message);
                        }
                    }
                }
            }
            // Load patterns are created first so that each has an IfcLoadGroup when the loads look
            // it up through LoadCaseIndex.
            if (options.GenerateStructureAnalysis)
            {
                count = AnalysisData.LoadPatterns.Last + 1;
                for (int i = 1; i < count; ++i)
                {
                    SAPLoadPattern loadPattern = AnalysisData.LoadPatterns[i];
                    if (loadPattern != null)
                        loadPattern.CreateIfcLoadGroup(sam);
                }
                count = AnalysisData.mLoads.Last + 1;
                for (int i = 1; i < count; ++i)
                {
                    StructLoad load = AnalysisData.mLoads[i];
                    if (load == null)
                        continue;
                    // A SAPUniformLoadSetAssign load is created without a group. Other loads are
                    // created only if their pattern exists and has a group; any exception during
                    // the lookup silently skips that load.
                    if (load is SAPUniformLoadSetAssign)
                        load.CreateIfcLoad(sam, null);
                    else
                    {
                        try
                        {
                            StructLoadCase loadCase = AnalysisData.LoadPatterns[load.LoadCaseIndex];
                            if (loadCase != null && loadCase.IfcLoadGroup != null)
                                load.CreateIfcLoad(sam, loadCase.IfcLoadGroup);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                // Combinations and groups come after the loads and are attached to the same
                // analysis model.
                count = AnalysisData.mLoadCombos.Last + 1;
                for (int i = 1; i < count; ++i)
                {
                    StructLoadCaseCombination combo = AnalysisData.mLoadCombos[i];
                    if (combo != null)
                        combo.CreateIfcLoadCombination(sam, new List<int>());
                }
                count = AnalysisData.mLists.Last + 1;
                for (int i = 1; i < count; ++i)
                {
                    StructList structList = AnalysisData.mLists[i];
                    if (structList != null)
                        structList.CreateIfcGroup(sam);
                }
            }
            if (clipboard != "")
                ggBasic.SetClipboardText(clipboard);
            return dbi;
        }
        /// <summary>
        /// Turns each curve into a two-joint SAPFrame, getting a SapNode for each end point from
        /// doesHotSpotExist within tol. A negative dMin sets tol to 0.001, but the length filter
        /// still uses dMin, so in that case no curve is too short. Frame IDs start at 1 and rise
        /// only for frames actually created. The method always returns true.
        /// </summary>
        internal bool CreateFramesFromCurves(List<Curve> polyCurves, bool divideIntoStories, double dMin)
        {
            double tol = dMin;
            if (tol < 0)
                tol = 0.001;
            int count = polyCurves.Count;
            int polylineIndex = 1, frameIndex = 1;
            for (int i = 0; i < count; ++i)
            {
                Curve curve = polyCurves[i];
                if (curve.GetLength() < dMin)
                    continue;
                Point3d p1 = curve.PointAtStart;
                bool vis;
                // polylineIndex is passed by reference and carries over from one call to the next,
                // including between the start and end lookups.
                SapNode hsStart = AnalysisData.doesHotSpotExist(p1, ref polylineIndex, tol, out vis);
                p1 = curve.PointAtEnd;
                SapNode hsEnd = AnalysisData.doesHotSpotExist(p1, ref polylineIndex, tol, out vis);
                // With divideIntoStories set, a curve is skipped when the start node's
                // hasMatchingElevation, given the end node's index, returns anything non-null.
                if (divideIntoStories == true && hsStart.hasMatchingElevation(hsEnd.Index) != null)
                    continue;
                SAPFrame frame = SAPFrame.CreateWithId(frameIndex++);
                frame.joints = new int[] { hsStart.Index, hsEnd.Index };
                frame.mAxisCurve = curve;
                AnalysisData.add(frame);
            }
            return true;
        }
        /// <summary>
        /// If the validator returns anything other than VALID, a message box shows
        /// ErrorMessages.CURRENT_DIRECTORY. No exception is raised, and the method returns normally
        /// in either case.
        /// </summary>
        internal void ValidateModel()
        {
            if (ModelValidator.Instance.Validate() == ModelValidator.VALIDATE.VALID)
                return;
            System.Windows.Forms.MessageBox.Show("The current computer configuration prevents the use of SAP2000 with file directory :\n\t" + ErrorMessages.CURRENT_DIRECTORY + "\nPlease save model to a different location", "Error: Incompatibility", System.Windows.Forms.MessageBoxButtons.OK);
        }
        /// <summary>
        /// Returns null for an empty string or a line with no tokens. Returns null when the tokens
        /// are accepted by SapNode.CreateFromFields. Otherwise it returns whatever
        /// SAPFrame.ParseFromTokens yields, which may be null.
        /// </summary>
        internal StructObj FindFrame(string st)
        {
            if (st == "")
                return null;
            List<string> words = ElementParser.getComponents(st);
            if (words.Count < 1)
                return null;
            if (SapNode.CreateFromFields(this, words) != null)
                return null;
            SAPFrame frame = SAPFrame.ParseFromTokens(words, this);
            if (frame != null)
                return frame;
            return null;
        }
        /// <summary>
        /// Tokenises each non-empty row that NO_SAP does not flag and offers it to the node, frame,
        /// area and section parsers in turn. Rows that none of them accept are tried as materials.
        /// An exception in any row stops the remaining rows and prints the message, and the method
        /// returns true regardless.
        /// </summary>
        internal bool ParseTableRows(List<string> theLines)
        {
            try
            {
                List<List<string>> unrecognisedLines = new List<List<string>>();
                for (int i = 0; i < theLines.Count; ++i)
                {
                    string st = theLines[i];
                    if (st == "")
                        continue;
                    if (ElementParser.NO_SAP(st))
                        continue;
                    List<string> words = ElementParser.getComponents(st);
                    // The && chain short-circuits at the first parser that returns non-null, so
                    // that parser's result stops the chain. For example, a row the node parser
                    // accepts is never tried as a frame, area, section or material.
                    if (words.Count >= 1 && SapNode.CreateFromFields(this, words) == null && SAPFrame.ParseFromTokens(words, this) == null && SAPArea.ParseFromLines(words, this, 1.0) == null && SAPSect.ParseSectionDefinition(this, words) == null)
                    {
                        StructMaterial mat = StructMaterial.parseFields(words);
                        // Materials parsed here are added directly to AnalysisData.materials,
                        // while rows that are not materials go to unrecognisedLines.
                        if (mat != null)
                            AnalysisData.materials.Add(mat);
                        else
                            unrecognisedLines.Add(words);
                    }
                }
            }
            catch (Exception exception)
            {
                ggBasic.printMessage(exception.Message);
            }
            return true;
        }
        /// <summary>
        /// Passes the SAP2000 .s2k file filter to GetTemplateName and returns the name it gives
        /// back.
        /// </summary>
        internal string GetTableName()
        {
            return GetTemplateName("SAP2000 (*.s2k)|*.s2k");
        }
    }
}
