/*
 * Holds the shared drawing state and the per-model analysis setup, and redraws Rhino geometry for
 * part of a structural model. The static DocOptions, LayerState and lazily built section catalogue
 * are shared by every model instance, while each instance gets its own id, tolerances, scale
 * factors, result maps and AnalysisData from the constructor. DrawModelObjects first widens the
 * caller's frame and area lists using the given nodes and property ids, then draws centre lines,
 * structural lines and solids according to DocOptions flags. LayerState is refreshed from the
 * document before any layer index is read. Rhino event watching is switched off while drawing.
 */
using ZenviNia;
using ZenviNia.Ifc;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Elements;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Main logic class that contains all StructModel components.
    /// </summary>
    public partial class StructureModel
    {
        /// <summary>
        /// Static counter shared across all instances, so ids are unique only within one process
        /// run.
        /// </summary>
        private static ulong nextModelId = 0;
        internal ulong ModelId;


        /// <summary>
        /// Static, so every model reads and changes the same drawing flags and layer state.
        /// </summary>
        internal static StructDocOptions DocOptions = new StructDocOptions();
        internal static LayerManager LayerState = new LayerManager();
        /// <summary>
        /// Stays null until mCatalogue is first read or resetCatalogue is called.
        /// </summary>
        private static ZenviNia.SectionCatalogue.StructCatalogueCollection catalogue = null;
        /// <summary>
        /// Clear catalogue of section components within current Rhino and StructModel environment.
        /// </summary>
        public static void resetCatalogue() { catalogue = new ZenviNia.SectionCatalogue.StructCatalogueCollection(); }
        /// <summary>
        /// Instantiated catalogue of section components to be used within current Rhino and StructModel environment.
        /// </summary>
        public static ZenviNia.SectionCatalogue.StructCatalogueCollection mCatalogue { get { if (catalogue == null) { catalogue = new ZenviNia.SectionCatalogue.StructCatalogueCollection(); } return catalogue; } }

        /// <summary>
        /// Created an instance of StructModel.
        /// </summary>
        /// <param name="collapseTol">Point coordinates within this tolerance are treated as the same node location.</param>
        protected StructureModel(double collapseTol)
        {
            // Stored as a cosine so angle checks can compare dot products without calling
            // Math.Acos.
            AngleCosineTolerance = Math.Cos(ggBasic.DEGREES_TO_RADIANS);
            LengthTolerance = 0.001;
            // Five degrees in radians, about 0.0873.
            AngleTolerance = 5 * Math.PI / 180;// Angle +-5 degrees
            // Post-increment hands out the current counter value, so the first model gets 0 and
            // the next gets 1.
            ModelId = nextModelId++;
            Scales = new ScaleFactors();
            IsInitialised = true;
            Multiplier = 1;
            PrimaryResults = new StructureAnalysisModel.StringMap();
            SecondaryResults = new StructureAnalysisModel.StringMap();
            // The `as` cast yields null when this instance is not a StructureAnalysisModel, and
            // AnalysisData then receives null.
            AnalysisData = new AnalysisData(this as StructureAnalysisModel);
            // The collapse tolerance is assigned after clearTables, so the caller's value is the
            // one left in place.
            AnalysisData.clearTables(false); AnalysisData.mCollapseTolerance = collapseTol;
        }
        internal double AngleCosineTolerance;
        internal double LengthTolerance;
        internal double AngleTolerance;

        internal ScaleFactors Scales;
        internal AnalysisData AnalysisData;
        internal bool IsInitialised;
        internal double Multiplier;

        /// <summary>
        /// Class containing scale factor settings for plotting.
        /// </summary>
        public partial class ScaleFactors
        {
            /// <summary>
            /// Each property reads and writes its own backing field below, and every field starts
            /// at 1.
            /// </summary>
            internal double ScaleLength { get { return scaleLength; } set { scaleLength = value; } }
            internal double ScaleForce { get { return scaleForce; } set { scaleForce = value; } }
            internal double ScaleMoment { get { return scaleMoment; } set { scaleMoment = value; } }
            internal double ScaleStress { get { return scaleStress; } set { scaleStress = value; } }
            internal double ScaleDisplacement { get { return scaleDisplacement; } set { scaleDisplacement = value; } }

            private double scaleLength = 1;
            private double scaleForce = 1;
            private double scaleMoment = 1;
            private double scaleStress = 1;

            private double scaleDisplacement = 1;// displaced shape
            /// <summary>
            /// Constructor.
            /// </summary>
            public ScaleFactors() { }
        }
        internal StructureAnalysisModel.StringMap PrimaryResults;
        internal StructureAnalysisModel.StringMap SecondaryResults;

        /// <summary>
        /// Lookup tables for IFC objects. Materials are keyed by name, and every other table uses
        /// an int key.
        /// </summary>
        internal class IfcObjectRegistry
        {
            internal Dictionary<string, IfcMaterial> MaterialsByName = new Dictionary<string, IfcMaterial>();
            internal Dictionary<int, IfcMaterialProfileSet> MaterialProfileSets = new Dictionary<int, IfcMaterialProfileSet>();
            internal Dictionary<int, IfcMaterialProfile> MaterialProfiles = new Dictionary<int, IfcMaterialProfile>();
            internal Dictionary<int, IfcSlabType> SlabTypes = new Dictionary<int, IfcSlabType>();
            internal Dictionary<int, IfcWallType> WallTypes = new Dictionary<int, IfcWallType>();
            internal Dictionary<int, IfcColumnType> ColumnTypes = new Dictionary<int, IfcColumnType>();
            internal Dictionary<int, IfcBeamType> BeamTypes = new Dictionary<int, IfcBeamType>();
            internal Dictionary<int, IfcMemberType> MemberTypes = new Dictionary<int, IfcMemberType>();
            internal Dictionary<int, IfcStyleAssignmentSelect> StyleAssignments = new Dictionary<int, IfcStyleAssignmentSelect>();
            internal Dictionary<int, IfcGroup> Groups = new Dictionary<int, IfcGroup>();
            /// <summary>
            /// Constructor.
            /// </summary>
            public IfcObjectRegistry() { }
        }

        /// <summary>
        /// Takes lists owned by the caller and appends to drawFrames, drawAreas and lines in place,
        /// so callers see the widened selections afterwards. It always returns true.
        /// </summary>
        internal bool DrawModelObjects(RhinoDoc doc, List<StructNode> nodes, List<int> drawFrames, List<int> drawAreas, List<int> lines, List<int> lids, List<int> loadPatterns, List<int> delpatternsCase)
        {
            // The previous watching state is saved so it can be restored only if it was on before.
            bool eventsOn = GGRhinoUtil.Instance.EventWatcher.isWatching;
            GGRhinoUtil.Instance.EventWatcher.setWatching(false);

            List<int> iDelCase = new List<int>();
            // A null property-id list is treated as empty, so no frames are added by property id.
            if (delpatternsCase != null)
                iDelCase = delpatternsCase;

            RhinoObject el;
            List<int> nodeids = new List<int>(nodes.Count);
            string del = "";
            int m = nodes.Count;
            for (int i = 0; i < m; i++)
                nodeids.Add(nodes[i].Id);
            for (int i = 0; i < m; i++)
            {
                // Looks up each node's record by node Id. Nodes with no record add nothing.
                NodeRecord p = AnalysisData.mSapNodes[nodes[i].Id];
                if (p != null)
                {
                    int kn = p.mFrameIds.Count;
                    for (int oo = 0; oo < kn; oo++)
                    {
                        if (!drawFrames.Contains(p.mFrameIds[oo]))
                            drawFrames.Add(p.mFrameIds[oo]);
                    }
                    // Link ids go into drawFrames too, so links are redrawn with frames.
                    kn = p.mLinkIds.Count;
                    for (int oo = 0; oo < kn; oo++)
                    {
                        if (!drawFrames.Contains(p.mLinkIds[oo]))
                            drawFrames.Add(p.mLinkIds[oo]);
                    }
                    kn = p.mAreaIds.Count;
                    for (int oo = 0; oo < kn; oo++)
                    {
                        if (!drawAreas.Contains(p.mAreaIds[oo]))
                            drawAreas.Add(p.mAreaIds[oo]);
                    }
                }
            }
            m = AnalysisData.mFrames.Last;
            // Loop runs to Last inclusive, so mFrames is indexed from 0 to Last and empty slots
            // come back null.
            for (int i = 0; i <= m; i++)
            {
                ZenviNia.Structure.SAP.SAPFrame s = AnalysisData.mFrames[i];
                // Adds every frame whose property id is in delpatternsCase, even if none of its
                // nodes was given.
                if (s != null && s.isFrame() && iDelCase.Contains(s.mPropId))
                {
                    if (!drawFrames.Contains(s.Id))
                        drawFrames.Add(s.Id);
                }
            }
            // m is captured before the loop, so frame ids appended inside it are not visited by
            // this loop but are drawn in the solid pass below.
            m = drawFrames.Count;
            if (m > 0)
            {
                if (!LayerState.bLayersReady)
                    LayerState.updateFromDocument(doc, this, true, false);
                int li = LayerState.frameAttributes.LayerIndex;
                for (int i = 0; i < m; i++)
                {
                    ZenviNia.Structure.SAP.SAPFrame f = AnalysisData.mFrames[drawFrames[i]];
                    if (f != null)
                    {
                        if (DocOptions.optDrawCL)
                        {
                            Guid guid = f.Guid;
                            // The old Guid is read before drawing, because drawing may give the
                            // frame a new object. The old object is deleted only when
                            // drawCentreLine reports true.
                            if (f.drawCentreLine(doc, li))
                                doc.Objects.Delete(guid, true);
                        }
                        el = doc.Objects.Find(f.mSolidGuid);
                        if (el != null)
                        {
                            del = el.Attributes.GetUserString(UserDataKeys.AttributeKey);
                            if (del != null)
                            {
                                // The attribute string is split on the separator characters from
                                // the string table. Fields 1 and 2 give an inclusive range of
                                // frame ids. For example, fields "a","4","6" add frames 4, 5 and
                                // 6. Non-numeric fields make int.Parse throw.
                                string[] words = del.Split(StringTable.sgk(22782).ToCharArray());
                                if (words.Length >= 3)
                                {
                                    int iStart = int.Parse(words[1]);
                                    int iEnd = int.Parse(words[2]);
                                    for (int j = iStart; j <= iEnd; j++)
                                    {
                                        if (!drawFrames.Contains(j))
                                            drawFrames.Add(j);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            m = drawAreas.Count;
            if (m > 0)
            {
                if (!LayerState.bLayersReady)
                    LayerState.updateFromDocument(doc, this, true, false);
                // Areas are drawn on the layer index taken from frameAttributes.
                int li = LayerState.frameAttributes.LayerIndex;
                for (int i = 0; i < m; i++)
                {
                    ZenviNia.Structure.SAP.SAPArea a = AnalysisData.mSapAreas[drawAreas[i]];
                    if (a != null && DocOptions.optDrawCL)
                    {
                        Guid guid = a.Guid;
                        if (a.drawCentreLine(doc, li))
                            doc.Objects.Delete(guid, true);
                    }
                }
            }
            if (DocOptions.optDrawLines)
            {
                m = AnalysisData.mStructLines.Last;
                // Structural lines are indexed from 1, so a Last of 0 means no line is drawn.
                if (m > 0)
                {
                    if (!LayerState.bLayersReady)
                        LayerState.updateFromDocument(doc, this, true, false);
                    int ld = LayerState.lineAttributes.LayerIndex;
                    for (int i = 1; i <= m; i++)
                    {
                        StructLine l = AnalysisData.mStructLines[i];
                        if (l != null)
                        {
                            // Lines already in the caller's list are drawn and their index is
                            // appended again.
                            if (lines.Contains(i))
                            {
                                l.draw(doc);
                                lines.Add(i);
                            }
                            else
                            {
                                if (l.mNodeIds != null)
                                {
                                    int n = l.mNodeIds.Length;
                                    for (int e = 0; e < n; e++)
                                    {
                                        // Each of the line's node ids that is among the given
                                        // nodes draws the line once and appends its index.
                                        if (nodeids.Contains(l.mNodeIds[e]))
                                        {
                                            l.draw(doc);
                                            lines.Add(i);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (DocOptions.optDraw3D)
            {
                m = AnalysisData.mFrames.Last;
                for (int i = 0; i <= m; i++)
                {
                    ZenviNia.Structure.Elements.StructElem e = AnalysisData.mFrames[i];
                    if (e != null)
                    {
                        if (drawFrames.Contains(i))
                        {
                            // The loop index is replaced by drawSolid's return value, and the loop
                            // continues from that value plus one.
                            i = e.drawSolid(doc);
                        }
                    }
                }
                // Area solids are drawn only when both optDraw3D and optExtrude2d are set.
                if (DocOptions.optExtrude2d)
                {
                    m = drawAreas.Count;
                    for (int i = 0; i < m; i++)
                    {
                        ZenviNia.Structure.SAP.SAPArea a = AnalysisData.mSapAreas[drawAreas[i]];
                        if (a != null)
                            a.drawSolid(doc);
                    }
                }
            }
            if (eventsOn) { GGRhinoUtil.Instance.EventWatcher.setWatching(true); }
            return true;
        }
    }
}
/// <summary>
/// Holds the user-data keys read from the string table once, when the type is first used.
/// DrawModelObjects reads AttributeKey to find the frame-id range stored on a solid.
/// </summary>
internal class UserDataKeys
{
    internal static string SettingsKey = StringTable.sgk(23306);
    internal static string AttributeKey = StringTable.sgk(23326);
}
