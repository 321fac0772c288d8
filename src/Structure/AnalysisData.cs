/*
 * Holds all the tables of a structural model, each a StructureArrayAdvanced indexed by object id,
 * together with a collapse tolerance, a distance scale, a node pair list and a log. Nodes and
 * points are matched within a tolerance or created under a free id. Adding or removing frames and
 * areas also updates the id lists kept on their end nodes, so tables and node back-references stay
 * in step. Removal clears an id slot only when it still holds that object, and it can also delete
 * the object's drawing from the active Rhino document. The copy constructor fills every table
 * field through reflection.
 */
using System;
using System.Collections.Generic;
using Rhino;
using Rhino.Geometry;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure
{
    /// <summary>
    /// The tables of a model: nodes, points, elements, properties, materials, loads, patterns,
    /// cases, lists and layout objects, each indexed by id. Several callers reach the same table
    /// under different names; each name below is only another way in.
    /// </summary>
    public class AnalysisData
    {
        /// <summary>
        /// The model every table is created for; clearTables passes it to each new table, so it
        /// must be set before clearing.
        /// </summary>
        internal StructureAnalysisModel mModel;
        /// <summary>
        /// The distance within which findOrAddNode treats a point as an existing node: with 0.0005,
        /// points 0.0003 apart share a node, while points 0.001 apart do not.
        /// </summary>
        internal double mCollapseTolerance = 5e-4;
        internal double DistanceScale = 1;
        internal List<string> LogLines = new List<string>();
        /// <summary>
        /// Cleared along with the tables by clearTables and copied by the copy constructor.
        /// </summary>
        internal List<ep> mUsedNodePairs = new List<ep>();

        /// <summary>
        /// Analysis nodes. addFrame and addArea look up end nodes here by id, and every node alias
        /// below returns this table.
        /// </summary>
        internal StructureArrayAdvanced<SapNode> mSapNodes;
        /// <summary>
        /// Points kept in their own table, with ids separate from the nodes; allocatePoint and
        /// releasePoint work on it.
        /// </summary>
        internal StructureArrayAdvanced<StructNode> mPoints;
        /// <summary>
        /// Also holds SapNode objects, but as a table separate from mSapNodes; deAllocateFace is
        /// the only method here that uses it.
        /// </summary>
        internal StructureArrayAdvanced<SapNode> mFaces;
        internal StructureArrayAdvanced<SAPFrame> mFrames;
        internal StructureArrayAdvanced<SAPArea> mSapAreas;
        internal StructureArrayAdvanced<SAPSolid> mSolids;
        /// <summary>
        /// Frame sections; Sections, mSections and ProfileSAP all return this same table.
        /// </summary>
        internal StructureArrayAdvanced<SAPSect> mFrameSections;
        internal StructureArrayAdvanced<SAPAreaProp> mAreaProps;
        internal StructureArrayAdvanced<Solid3dProperty> mSolidProps;
        internal StructureArrayAdvanced<StructObj> mStructProps;
        internal StructureArrayAdvanced<StructMaterial> mStructMaterials;
        internal StructureArrayAdvanced<StructLoad> mStructLoads;
        /// <summary>
        /// Load patterns; the alias mAppMaterialLoadCases also returns this table, not loadCases.
        /// </summary>
        internal StructureArrayAdvanced<SAPLoadPattern> mLoadPatterns;
        internal StructureArrayAdvanced<SAPLoadCase> loadCases;
        internal StructureArrayAdvanced<StructAnalysisCase> mAnalysisCases;
        internal StructureArrayAdvanced<StructLoadCaseCombination> mLoadCombos;
        internal StructureArrayAdvanced<ResponseSpectra> mStructResponseSpectrums;
        internal StructureArrayAdvanced<SAPMassSource> MassSources;
        internal StructureArrayAdvanced<StructList> mStructLists;
        internal StructureArrayAdvanced<StructConstraint> constraints;
        internal StructureArrayAdvanced<JointPattern> JointPatterns;
        internal StructureArrayAdvanced<JointPatternByXYZ> JointPatternsByXYZ;
        internal StructureArrayAdvanced<SAPSectionCut> mSectionCuts;
        internal StructureArrayAdvanced<SAPVehicle> Vehicles;
        internal StructureArrayAdvanced<SAPMovingLoadPath> MovingLoadPaths;
        internal StructureArrayAdvanced<StructLine> mStructLines;
        internal StructureArrayAdvanced<StructArea> mStructAreas;
        internal StructureArrayAdvanced<StructPolyLine> mPolyLines;
        /// <summary>
        /// The four layout tables start here; clearTables keeps them unless bLayout is set, so
        /// grids and stories can outlive a rebuild of the other tables.
        /// </summary>
        internal StructureArrayAdvanced<StructGridLine> mGridLines;
        internal StructureArrayAdvanced<StructAxis> mGridAxes;
        internal StructureArrayAdvanced<StructGridPlane> mGrids;
        internal StructureArrayAdvanced<BuildingStory> mStories;

        /// <summary>
        /// Clearing with layout included creates every table, so no table field is null after
        /// construction.
        /// </summary>
        public AnalysisData(StructureAnalysisModel model)
        {
            mModel = model;
            clearTables(true);
        }
        /// <summary>
        /// Copy bound to another model: every table holds the same objects as the source's.
        /// </summary>
        public AnalysisData(StructureAnalysisModel model, AnalysisData source) : this(model)
        {
            // this(model) has already created empty tables bound to the new model; the settings
            // and lists are copied first.
            mCollapseTolerance = source.mCollapseTolerance;
            DistanceScale = source.DistanceScale;
            LogLines.AddRange(source.LogLines);
            mUsedNodePairs.AddRange(source.mUsedNodePairs);
            // Walks the private instance fields and fills every StructureArrayAdvanced table item
            // by item, so each object lands under the same id it had in the source.
            foreach (System.Reflection.FieldInfo f in typeof(AnalysisData).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
            {
                // Fields that are not tables, such as the tolerance or the log, are skipped here.
                if (!f.FieldType.IsGenericType || f.FieldType.GetGenericTypeDefinition() != typeof(StructureArrayAdvanced<>))
                    continue;
                // Every item must be a StructObj, because its mId chooses the slot in the new
                // table.
                System.Collections.IEnumerable from = (System.Collections.IEnumerable)f.GetValue(source);
                object to = f.GetValue(this);
                // Item is the indexer's property name, so the loop below does table[id] = o by
                // reflection; a node with id 7 in the source is set at index 7 here.
                System.Reflection.PropertyInfo item = f.FieldType.GetProperty("Item", new Type[] { typeof(int) });
                foreach (object o in from)
                    item.SetValue(to, o, new object[] { ((StructObj)o).mId });
            }
        }

        /// <summary>
        /// Empties every table. The layout tables (grid lines, axes, grid planes, stories) are
        /// emptied only when bLayout is set, or when they do not exist yet.
        /// </summary>
        internal void clearTables(bool bLayout)
        {
            // Each non-layout table is replaced by a fresh instance bound to mModel, so a
            // reference to an old table kept elsewhere keeps its old contents.
            StructureAnalysisModel m = mModel;
            mSapNodes = new StructureArrayAdvanced<SapNode>(m); mPoints = new StructureArrayAdvanced<StructNode>(m);
            mFaces = new StructureArrayAdvanced<SapNode>(m); mFrames = new StructureArrayAdvanced<SAPFrame>(m);
            mSapAreas = new StructureArrayAdvanced<SAPArea>(m); mSolids = new StructureArrayAdvanced<SAPSolid>(m);
            mFrameSections = new StructureArrayAdvanced<SAPSect>(m); mAreaProps = new StructureArrayAdvanced<SAPAreaProp>(m);
            mSolidProps = new StructureArrayAdvanced<Solid3dProperty>(m); mStructProps = new StructureArrayAdvanced<StructObj>(m);
            mStructMaterials = new StructureArrayAdvanced<StructMaterial>(m); mStructLoads = new StructureArrayAdvanced<StructLoad>(m);
            mLoadPatterns = new StructureArrayAdvanced<SAPLoadPattern>(m); loadCases = new StructureArrayAdvanced<SAPLoadCase>(m);
            mAnalysisCases = new StructureArrayAdvanced<StructAnalysisCase>(m); mLoadCombos = new StructureArrayAdvanced<StructLoadCaseCombination>(m);
            mStructResponseSpectrums = new StructureArrayAdvanced<ResponseSpectra>(m); MassSources = new StructureArrayAdvanced<SAPMassSource>(m);
            mStructLists = new StructureArrayAdvanced<StructList>(m); constraints = new StructureArrayAdvanced<StructConstraint>(m);
            JointPatterns = new StructureArrayAdvanced<JointPattern>(m); JointPatternsByXYZ = new StructureArrayAdvanced<JointPatternByXYZ>(m);
            mSectionCuts = new StructureArrayAdvanced<SAPSectionCut>(m); Vehicles = new StructureArrayAdvanced<SAPVehicle>(m);
            MovingLoadPaths = new StructureArrayAdvanced<SAPMovingLoadPath>(m); mStructLines = new StructureArrayAdvanced<StructLine>(m);
            mStructAreas = new StructureArrayAdvanced<StructArea>(m); mPolyLines = new StructureArrayAdvanced<StructPolyLine>(m);
            // The node pair list and the log are reset together with the tables.
            mUsedNodePairs.Clear();
            LogLines.Clear();
            // mGridLines stands for all four layout tables; it is null only before the first call,
            // so a first call made with bLayout false still creates them.
            if (bLayout || mGridLines == null)
            {
                mGridLines = new StructureArrayAdvanced<StructGridLine>(m); mGridAxes = new StructureArrayAdvanced<StructAxis>(m);
                mGrids = new StructureArrayAdvanced<StructGridPlane>(m); mStories = new StructureArrayAdvanced<BuildingStory>(m);
            }
        }

        /// <summary>
        /// The tolerance findOrAddNode uses when matching nodes.
        /// </summary>
        internal double ModelTolerance { get { return mCollapseTolerance; } }

        // Other names of the same tables.
        internal StructureArrayAdvanced<SapNode> mNodes { get { return mSapNodes; } }
        /// <summary>
        /// Each alias reads the field on every call, so it follows a table that clearTables has
        /// replaced.
        /// </summary>
        internal StructureArrayAdvanced<SapNode> Nodes { get { return mSapNodes; } }
        internal StructureArrayAdvanced<SapNode> allNodes { get { return mSapNodes; } }
        internal StructureArrayAdvanced<SapNode> joints { get { return mSapNodes; } }
        internal StructureArrayAdvanced<SapNode> structNodes { get { return mSapNodes; } }
        internal StructureArrayAdvanced<StructNode> allPoints { get { return mPoints; } }
        internal StructureArrayAdvanced<SAPFrame> frames { get { return mFrames; } }
        internal StructureArrayAdvanced<SAPFrame> Frames { get { return mFrames; } }
        internal StructureArrayAdvanced<SAPFrame> mStructFrames { get { return mFrames; } }
        internal StructureArrayAdvanced<SAPFrame> Elements { get { return mFrames; } }
        internal StructureArrayAdvanced<SAPFrame> structBeams { get { return mFrames; } }
        internal StructureArrayAdvanced<SAPArea> Areas { get { return mSapAreas; } }
        internal StructureArrayAdvanced<SAPArea> mAreas { get { return mSapAreas; } }
        internal StructureArrayAdvanced<SAPArea> Shells { get { return mSapAreas; } }
        internal StructureArrayAdvanced<SAPArea> mStructPlates { get { return mSapAreas; } }
        internal StructureArrayAdvanced<SAPArea> structPanels { get { return mSapAreas; } }
        internal StructureArrayAdvanced<SAPArea> finiteElements { get { return mSapAreas; } }
        internal StructureArrayAdvanced<SAPSolid> Solids { get { return mSolids; } }
        internal StructureArrayAdvanced<SAPSect> mSections { get { return mFrameSections; } }
        internal StructureArrayAdvanced<SAPSect> Sections { get { return mFrameSections; } }
        internal StructureArrayAdvanced<SAPSect> ProfileSAP { get { return mFrameSections; } }
        internal StructureArrayAdvanced<SAPAreaProp> mProp2Ds { get { return mAreaProps; } }
        internal StructureArrayAdvanced<SAPAreaProp> mAreaSections { get { return mAreaProps; } }
        internal StructureArrayAdvanced<SAPAreaProp> AreaProperties { get { return mAreaProps; } }
        internal StructureArrayAdvanced<Solid3dProperty> mProp3Ds { get { return mSolidProps; } }
        internal StructureArrayAdvanced<StructMaterial> materials { get { return mStructMaterials; } }
        internal StructureArrayAdvanced<StructMaterial> mMaterials { get { return mStructMaterials; } }
        internal StructureArrayAdvanced<StructMaterial> Materials { get { return mStructMaterials; } }
        internal StructureArrayAdvanced<StructLoad> structLoads { get { return mStructLoads; } }
        internal StructureArrayAdvanced<StructLoad> mLoads { get { return mStructLoads; } }
        internal StructureArrayAdvanced<StructLoad> Loads { get { return mStructLoads; } }
        internal StructureArrayAdvanced<SAPLoadPattern> LoadPatterns { get { return mLoadPatterns; } }
        internal StructureArrayAdvanced<SAPLoadPattern> loadPatterns { get { return mLoadPatterns; } }
        internal StructureArrayAdvanced<SAPLoadPattern> mAppMaterialLoadCases { get { return mLoadPatterns; } }
        internal StructureArrayAdvanced<SAPLoadCase> LoadCases { get { return loadCases; } }
        internal StructureArrayAdvanced<StructLoadCaseCombination> LoadCombinations { get { return mLoadCombos; } }
        internal StructureArrayAdvanced<StructLoadCaseCombination> structLoadCombinationsByName { get { return mLoadCombos; } }
        internal StructureArrayAdvanced<ResponseSpectra> ResponseSpectra { get { return mStructResponseSpectrums; } }
        internal StructureArrayAdvanced<ResponseSpectra> responseSpectra { get { return mStructResponseSpectrums; } }
        internal StructureArrayAdvanced<StructList> mLists { get { return mStructLists; } }
        internal StructureArrayAdvanced<StructList> StructLists { get { return mStructLists; } }
        internal StructureArrayAdvanced<StructConstraint> Constraints { get { return constraints; } }
        internal StructureArrayAdvanced<SAPSectionCut> SectionCuts { get { return mSectionCuts; } }
        internal StructureArrayAdvanced<StructLine> Lines { get { return mStructLines; } }
        internal StructureArrayAdvanced<StructArea> StructAreas { get { return mStructAreas; } }
        internal StructureArrayAdvanced<StructGridLine> gridLines { get { return mGridLines; } }
        internal StructureArrayAdvanced<StructGridLine> GridLines { get { return mGridLines; } }
        internal StructureArrayAdvanced<StructAxis> GridAxes { get { return mGridAxes; } }

        #region nodes and points
        /// <summary>
        /// The node within tol of pt (tol below zero: never an existing one), or a new node under
        /// the first free id from level, which level then holds. isRhinoNode tells whether an
        /// existing node was found.
        /// </summary>
        internal SapNode allocateNode(Point3d pt, ref int level, double tol, out bool isRhinoNode)
        {
            // A negative tol skips the search and forces a new node, even on top of an existing
            // one.
            SapNode sn = tol < 0 ? null : findNear(mSapNodes, pt, tol);
            isRhinoNode = sn != null;
            if (sn == null)
            {
                // The chosen id is written back through level, so a caller numbering many points
                // keeps advancing from the last id used.
                level = mSapNodes.getFreeCyc(level);
                sn = new SapNode(level, pt);
                addNode(sn);
            }
            else
                level = sn.mId;
            // In both branches level ends as the id of the returned node.
            return sn;
        }
        /// <summary>
        /// Uses the same search and numbering as allocateNode, but over the point table and its own
        /// ids.
        /// </summary>
        internal StructNode allocatePoint(Point3d pt, ref int level, double tol, out bool isRhinoNode)
        {
            StructNode sn = tol < 0 ? null : findNear(mPoints, pt, tol);
            isRhinoNode = sn != null;
            if (sn == null)
            {
                level = mPoints.getFreeCyc(level);
                sn = new StructNode(level, pt);
                addPoint(sn);
            }
            else
                level = sn.mId;
            return sn;
        }
        /// <summary>
        /// The node at pt within the collapse tolerance, or a new one under the first free id
        /// from nNode.
        /// </summary>
        internal SapNode findOrAddNode(Point3d pt, ref int nNode, out bool added)
        {
            bool found;
            // Uses the collapse tolerance, so a point within 0.0005 of a node reuses that node and
            // added becomes false.
            SapNode sn = allocateNode(pt, ref nNode, mCollapseTolerance, out found);
            added = !found;
            return sn;
        }
        internal SapNode doesHotSpotExist(Point3d pt, ref int index, double tol, out bool vis)
        {
            // Delegates to allocateNode: vis is true when an existing node within tol was found;
            // otherwise a new node is created.
            return allocateNode(pt, ref index, tol, out vis);
        }
        /// <summary>
        /// Returns the first node in enumeration order whose distance is at most tol, not the
        /// nearest one; with tol 0 only an exact location matches.
        /// </summary>
        private static T findNear<T>(StructureArray<T> nodes, Point3d pt, double tol) where T : StructNode
        {
            foreach (T n in nodes)
                if (n.m_Location.DistanceTo(pt) <= tol)
                    return n;
            return null;
        }
        /// <summary>
        /// Adds without any proximity check; callers that want nearby nodes merged go through
        /// allocateNode.
        /// </summary>
        internal void addNode(SapNode node)
        {
            mSapNodes.Add(node);
        }
        internal void addPoint(StructNode node)
        {
            mPoints.Add(node);
        }
        internal void releaseNode(StructNode node)
        {
            // A node found again by another caller stays until each caller has released it.
            if (--node.ReferenceCount > 0)
                return;
            // The slot is freed only when the reference count reaches zero, and the drawing is
            // left in place.
            deAllocateNode(node.mId, false);
        }
        internal void deAllocateNode(int id, bool deleteDrawn)
        {
            // An id whose slot is already null does nothing, so a second release of the same node
            // has no effect.
            SapNode sn = mSapNodes[id];
            if (sn == null)
                return;
            removeDrawn(sn.Guid, deleteDrawn);
            // Frames and areas that list this node keep their references; only the slot is
            // cleared.
            mSapNodes[id] = null;
        }
        internal void releasePoint(StructNode node, bool deleteDrawn)
        {
            // Frees the slot only if it still holds this exact object, so a stale point whose id
            // has been reused leaves the new point alone.
            if (mPoints[node.mId] != node)
                return;
            removeDrawn(node.Guid, deleteDrawn);
            mPoints[node.mId] = null;
        }
        internal void deAllocateFace(SapNode face)
        {
            // Uses the same identity check as releasePoint, so a reused id is left untouched.
            if (mFaces[face.mId] == face)
                mFaces[face.mId] = null;
        }
        private static void removeDrawn(Guid guid, bool delete)
        {
            // Deletes only when asked, when the guid is not empty, and when a Rhino document is
            // open; the true argument makes the delete quiet.
            if (delete && guid != Guid.Empty && RhinoDoc.ActiveDoc != null)
                RhinoDoc.ActiveDoc.Objects.Delete(guid, true);
        }
        #endregion

        #region elements
        /// <summary>
        /// Adds the frame and records it on its end nodes (links apart from frames).
        /// </summary>
        internal void addFrame(SAPFrame frame)
        {
            mFrames.Add(frame);
            foreach (int id in frame.mNodeIds)
            {
                SapNode n = mSapNodes[id];
                // A node id with no node is skipped. The Contains test records each frame id only
                // once per node, even if the frame lists that node twice.
                List<int> to = n == null ? null : frame is SAPLink ? n.mLinkIds : n.mFrameIds;
                if (to != null && !to.Contains(frame.mId))
                    to.Add(frame.mId);
            }
        }
        internal void add(SAPFrame frame) { addFrame(frame); }
        internal void addArea(SAPArea area)
        {
            mSapAreas.Add(area);
            // Same bookkeeping as addFrame, into each node's mAreaIds.
            foreach (int id in area.mNodeIds)
            {
                SapNode n = mSapNodes[id];
                if (n != null && !n.mAreaIds.Contains(area.mId))
                    n.mAreaIds.Add(area.mId);
            }
        }
        /// <summary>
        /// Removes the frame and its record on its nodes; deleteDrawn also removes its drawing.
        /// </summary>
        internal void deAllocateFrame(SAPFrame frame, bool deleteDrawn)
        {
            // Does nothing unless the slot holds this frame, so a second call has no effect.
            if (mFrames[frame.mId] != frame)
                return;
            mFrames[frame.mId] = null;
            foreach (int id in frame.mNodeIds)
            {
                SapNode n = mSapNodes[id];
                // Removes the id from both lists because the frame's kind is not checked here;
                // removing an id that is not in a list does nothing.
                if (n != null) { n.mFrameIds.Remove(frame.mId); n.mLinkIds.Remove(frame.mId); }
            }
            removeDrawn(frame.Guid, deleteDrawn);
        }
        internal void deAllocateArea(SAPArea area, bool deleteDrawn)
        {
            // Uses the same identity check and node cleanup as deAllocateFrame, applied to
            // mAreaIds.
            if (mSapAreas[area.mId] != area)
                return;
            mSapAreas[area.mId] = null;
            foreach (int id in area.mNodeIds)
            {
                SapNode n = mSapNodes[id];
                if (n != null) n.mAreaIds.Remove(area.mId);
            }
            removeDrawn(area.Guid, deleteDrawn);
        }
        internal void deAllocateSolid(SAPSolid solid, bool deleteDrawn)
        {
            // Unlike frames and areas, the drawing is removed even when the slot no longer holds
            // this solid.
            if (mSolids[solid.mId] == solid)
                mSolids[solid.mId] = null;
            removeDrawn(solid.Guid, deleteDrawn);
        }
        /// <summary>
        /// Called when the user deletes a drawn object: the node, point, frame or area drawn as
        /// that object is released.
        /// </summary>
        internal void deleteRhinoStructureElement(RhinoDoc doc, Guid uuid)
        {
            // An empty id matches no drawn object, so nothing is searched.
            if (uuid == Guid.Empty)
                return;
            // Tables are searched in the order node, point, frame, area, and the first match wins;
            // solids are not searched. A node is freed at once, whatever its ReferenceCount.
            // deleteDrawn is false because the drawn object is the one being deleted.
            foreach (SapNode n in mSapNodes)
                if (n.Guid == uuid) { deAllocateNode(n.mId, false); return; }
            foreach (StructNode n in mPoints)
                if (n.Guid == uuid) { releasePoint(n, false); return; }
            foreach (SAPFrame f in mFrames)
                if (f.Guid == uuid) { deAllocateFrame(f, false); return; }
            foreach (SAPArea a in mSapAreas)
                if (a.Guid == uuid) { deAllocateArea(a, false); return; }
        }
        #endregion
    }
}
