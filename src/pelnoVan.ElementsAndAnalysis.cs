using System;
using System.Collections.Generic;
using System.Linq;
using Rhino;
using Rhino.Geometry;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.Design;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using ggRhino = ZenviNia.GGRhino.GGRhino;

namespace ZenviNia
{
    public partial class pelnoVan
    {
        /// <summary>
        /// Start-up, from GGRhinoUtil.init: the model list, the analysis program's names and a
        /// first model for the Rhino document (id 0) until a Grasshopper document adds its own.
        /// </summary>
        internal static void init()
        {
            StructureAnalysisModel.ProductName = "SAP2000";
            StructureAnalysisModel.ProcessName = "SAP2000";
            StructureAnalysisModel.ApplicationClassName = StringTable.sgk(21142);
            StructureAnalysisModel.FileExtension = ggPluginBasic.mExt;
            StructureAnalysisModel.FileFilter = ggPluginBasic.dlgFileDesc;
            StructureAnalysisModel.InstallSubfolder = ggAssemblyInfo.mName;
            StructureAnalysisModel.DefaultUnitsLabel = ModelUnits.ToString();
            Tolerance = StructureModel.DocOptions.pointTol;
            LicenseLevel = LicenseLevel.NOTDEFINED;
            if (Models == null)
                Models = new List<StructureAnalysisModel>();
            if (ActiveModel == null)
                changeDatabase(0);
        }

        #region Release
        private static void release<T>(StructureArrayAdvanced<T> table, int id, string what) where T : class
        {
            try { table.deAllocateID(id, false); }
            catch (Exception e) { ggBasic.printMessage(what + ": Error " + id.ToString() + " - " + e.Message + " - " + e.StackTrace); }
        }
        public static void releaseAnalysisCase(int id) { release(ActiveModel.AnalysisData.loadCases, id, "releaseAnalysisCase"); }
        public static void releaseLoadCase(int id) { release(ActiveModel.AnalysisData.mLoadPatterns, id, "releaseLoadCase"); }
        public static void releaseCaseCombination(int id) { release(ActiveModel.AnalysisData.mLoadCombos, id, "releaseCaseCombination"); }
        public static void releaseMassSource(int id) { release(ActiveModel.AnalysisData.MassSources, id, "releaseMassSource"); }
        public static void releaseResponseFunction(int id) { release(ActiveModel.AnalysisData.mStructResponseSpectrums, id, "releaseResponseFunction"); }
        public static void releaseStage(int id) { release(ActiveModel.AnalysisData.mStructProps, id, "releaseStage"); }
        public static void releaseVehicle(int id) { release(ActiveModel.AnalysisData.Vehicles, id, "releaseVehicle"); }
        public static void releaseMovingLoadPath(int id) { release(ActiveModel.AnalysisData.MovingLoadPaths, id, "releaseMovingLoadPath"); }
        public static void releaseJointPattern(int id) { release(ActiveModel.AnalysisData.JointPatterns, id, "releaseJointPattern"); }
        public static void releasePatternByXYZ(List<int> ids)
        {
            foreach (int id in ids)
                release(ActiveModel.AnalysisData.JointPatternsByXYZ, id, "releasePatternByXYZ");
        }
        public static void releaseList(int id) { release(ActiveModel.AnalysisData.mStructLists, id, "releaseList"); }
        public static void releaseSectionCut(int id) { release(ActiveModel.AnalysisData.mSectionCuts, id, "releaseSectionCut"); }
        public static void releaseSectionProperty(int id) { release(ActiveModel.AnalysisData.mFrameSections, id, "releaseSectionProperty"); }
        public static void releaseSectionProperty(List<int> ids) { foreach (int id in ids) releaseSectionProperty(id); }
        public static void releaseAxis(int id) { release(ActiveModel.AnalysisData.mGridAxes, id, "releaseAxis"); }
        public static void releaseGridLine(int id) { release(ActiveModel.AnalysisData.mGridLines, id, "releaseGridLine"); }
        /// <summary>
        /// Releases the loads with these IDs; a failure is printed and the remaining IDs still go.
        /// </summary>
        public static void clearLoads(List<int> ids)
        {
            foreach (int id in ids)
                release(ActiveModel.AnalysisData.mStructLoads, id, "clearLoads");
        }
        /// <summary>
        /// Releases a frame (or cable or tendon) and its record on its end nodes.
        /// </summary>
        public static void releaseElement(int id)
        {
            try
            {
                SAPFrame f = ActiveModel.AnalysisData.mFrames[id];
                if (f != null)
                    ActiveModel.AnalysisData.deAllocateFrame(f, false);
            }
            catch (Exception e) { ggBasic.printMessage("releaseElement: Error " + id.ToString() + " - " + e.Message + " - " + e.StackTrace); }
        }
        public static void releaseFE(int id)
        {
            try
            {
                SAPArea a = ActiveModel.AnalysisData.mSapAreas[id];
                if (a != null)
                    ActiveModel.AnalysisData.deAllocateArea(a, false);
            }
            catch (Exception e) { ggBasic.printMessage("releaseFE: Error " + id.ToString() + " - " + e.Message + " - " + e.StackTrace); }
        }
        /// <summary>
        /// Empties the active model and its drawing, so data merged into it by an import is gone.
        /// </summary>
        public static void resetDatabase()
        {
            ActiveModel.ResetDrawing(RhinoDoc.ActiveDoc, false);
        }
        #endregion

        #region Allocate objects made by the caller
        // The object keeps its ID when that slot is free, else it takes the next free one above.
        private static T allocate<T>(StructureArrayAdvanced<T> table, T item) where T : StructObj
        {
            item.mId = table.allocateID(Math.Max(1, item.mId));
            table.Add(item);
            return item;
        }
        public static void allocateAnalysisCase(SAPLoadCase lc) { allocate(ActiveModel.AnalysisData.loadCases, lc); }
        public static void allocateLoadCase(SAPLoadPattern lp) { allocate(ActiveModel.AnalysisData.mLoadPatterns, lp); }
        public static void allocateStage(SAPStage stage) { allocate<StructObj>(ActiveModel.AnalysisData.mStructProps, stage); }
        public static void allocateVehicle(SAPVehicle vehicle) { allocate(ActiveModel.AnalysisData.Vehicles, vehicle); }
        public static void allocateMovingLoadPath(SAPMovingLoadPath path) { allocate(ActiveModel.AnalysisData.MovingLoadPaths, path); }
        public static int allocateResponseFunction(ResponseSpectra function) { return allocate(ActiveModel.AnalysisData.mStructResponseSpectrums, function).mId; }
        // The ID is the cookie releasePatternByXYZ takes back.
        public static int allocateJointPatternByXYZ(JointPatternByXYZ pattern) { return allocate(ActiveModel.AnalysisData.JointPatternsByXYZ, pattern).mId; }
        public static JointPattern allocateJointPattern(string name) { return allocate(ActiveModel.AnalysisData.JointPatterns, new JointPattern(name)); }
        /// <summary>
        /// Like allocateMaterial, a reference source is marked external after it is stored.
        /// </summary>
        public static void allocateMassSource(SAPMassSource source, bool isReference = false)
        {
            allocate(ActiveModel.AnalysisData.MassSources, source);
            if (isReference)
                source.Status = StructObj.STATUS.EXTERNAL;
        }
        public static StructLoadCaseCombination allocateCaseCombination(int loID, string name, StructLoadCaseCombination.Type type, List<StructAnalysisCase> cases, List<double> factorsCases, List<StructLoadCaseCombination> combos, List<double> factorsCombos, string description)
        {
            StructureArrayAdvanced<StructLoadCaseCombination> table = ActiveModel.AnalysisData.mLoadCombos;
            StructLoadCaseCombination c = new StructLoadCaseCombination(table.allocateID(Math.Max(1, loID)), name, type, cases, factorsCases, combos, factorsCombos, description);
            table.Add(c);
            return c;
        }
        public static StructList allocateList(int loID, string name, IEnumerable<int> nodes, IEnumerable<int> frames, IEnumerable<int> areas, SAPListOptions options, System.Drawing.Color color)
        {
            StructureArrayAdvanced<StructList> table = ActiveModel.AnalysisData.mStructLists;
            StructList list = new StructList(table.allocateID(Math.Max(1, loID)), name, nodes.ToList(), frames.ToList(), areas.ToList());
            if (options != null)
                list.mOptions = options;
            list.m_Color = color;
            table.Add(list);
            return list;
        }
        #endregion

        #region Grids and axes
        public static SAPGridAxis allocateGridAxis(int loID, string name, Plane plane, STRUCTAXISTYPE type = STRUCTAXISTYPE.GRID, BuildingStory upperStory = null, BuildingStory lowerStory = null)
        {
            SAPGridAxis axis = new SAPGridAxis(ActiveModel.AnalysisData.mGridAxes.allocateID(Math.Max(1, loID)), name, type, plane, upperStory, lowerStory);
            ActiveModel.AnalysisData.mGridAxes.Add(axis);
            return axis;
        }
        public static IStructAxis allocateAxis(int loID, string name, Plane plane, STRUCTAXISTYPE type)
        {
            // An axis of the analysis program's model: baked as a coordinate system, like a grid axis.
            StructAxis axis = new SAPGridAxis(ActiveModel.AnalysisData.mGridAxes.allocateID(Math.Max(1, loID)), name, type, plane, null, null);
            ActiveModel.AnalysisData.mGridAxes.Add(axis);
            return axis as IStructAxis;
        }
        public static SAPGridLine allocateGridLine(int loID, string name, int axisID, SAPGridLine.GRIDLINETYPE type, double ordinate, Curve curve)
        {
            SAPGridLine line = new SAPGridLine(ActiveModel.AnalysisData.mGridLines.allocateID(Math.Max(1, loID)), name, axisID, type, ordinate, curve);
            ActiveModel.AnalysisData.mGridLines.Add(line);
            return line;
        }
        public static List<SAPGridLine> retrieveGridLines(int axisID)
        {
            return ActiveModel.AnalysisData.mGridLines.OfType<SAPGridLine>().Where(g => g.mAxisID == axisID).ToList();
        }
        /// <summary>
        /// A cut through a four-point polyline, or else through a plane, or else by its group alone.
        /// A valid direction sets the cut's angle about the plane's normal.
        /// </summary>
        public static SAPSectionCut allocateSectionCut(string name, string groupName, Polyline boundary, Plane plane, Vector3d direction, SAPSectionCutType type)
        {
            bool quad = boundary != null && boundary.Count == 4;
            if (quad && !plane.IsValid)
                plane = new Plane(boundary[0], boundary[1], boundary[3]);
            SAPSectionCut cut = new SAPSectionCut(ActiveModel.AnalysisData.mSectionCuts.allocateID(1), name, groupName, quad ? boundary : null, plane);
            cut.cutType = type;
            cut.SetAxisAngle(direction, 0);
            ActiveModel.AnalysisData.mSectionCuts.Add(cut);
            return cut;
        }
        #endregion

        #region Constraints
        private static T allocateConstraint<T>(T c) where T : StructConstraint
        {
            c.mId = ActiveModel.AnalysisData.constraints.allocateID(1);
            ActiveModel.AnalysisData.constraints.Add(c);
            return c;
        }
        public static SAPConstraintDiaphragm allocateConstraint(string name, StructList nodes, SAPConstraintAxis.AXIS axis, IStructAxis coordSys, bool semiRigid, bool replace)
        {
            return allocateConstraint(new SAPConstraintDiaphragm(name, nodes, axis, coordSys, replace) { diaphragmFlag = semiRigid });
        }
        public static SAPConstraintPlate allocateConstraintPlate(string name, StructList nodes, SAPConstraintAxis.AXIS axis, IStructAxis coordSys, bool replace) { return allocateConstraint(new SAPConstraintPlate(name, nodes, axis, coordSys, replace)); }
        public static StructConstraint allocateConstraintBeam(string name, StructList nodes, SAPConstraintAxis.AXIS axis, IStructAxis coordSys, bool replace) { return allocateConstraint(new SAPConstraintBeam(name, nodes, axis, coordSys, replace)); }
        public static StructConstraint allocateConstraintRod(string name, StructList nodes, SAPConstraintAxis.AXIS axis, IStructAxis coordSys, bool replace) { return allocateConstraint(new SAPConstraintRod(name, nodes, axis, coordSys, replace)); }
        public static StructConstraint allocateConstraintBody(string name, StructList nodes, bool x, bool y, bool z, bool xx, bool yy, bool zz) { return allocateConstraint(new SAPConstraintBody(name, nodes, x, y, z, xx, yy, zz)); }
        public static StructConstraint allocateConstraintEqual(string name, StructList nodes, bool x, bool y, bool z, bool xx, bool yy, bool zz) { return allocateConstraint(new SAPConstraintEqual(name, nodes, x, y, z, xx, yy, zz)); }
        public static StructConstraint allocateConstraintLine(string name, StructList nodes, bool x, bool y, bool z, bool xx, bool yy, bool zz) { return allocateConstraint(new SAPConstraintLine(name, nodes, x, y, z, xx, yy, zz)); }
        public static StructConstraint allocateConstraintLocal(string name, StructList nodes, bool x, bool y, bool z, bool xx, bool yy, bool zz) { return allocateConstraint(new SAPConstraintLocal(name, nodes, x, y, z, xx, yy, zz)); }
        public static StructConstraint allocateConstraintWeld(string name, StructList nodes, bool x, bool y, bool z, bool xx, bool yy, bool zz, double tolerance) { return allocateConstraint(new SAPConstraintWeld(name, nodes, x, y, z, xx, yy, zz, tolerance)); }
        #endregion

        #region Properties
        public static StructMaterial findMaterial(string name) { return ActiveModel.AnalysisData.mStructMaterials.getByName(name); }
        public static StructPropSec findSection(string name) { return ActiveModel.AnalysisData.mFrameSections.getByName(name); }
        // Every section kind shares the section table; properties are licensed like allocate2dProp.
        // An unnamed section is named, as an unnamed element is, from its kind and ID.
        private static T allocateSection<T>(T section) where T : SAPSect
        {
            ValidateLicense();
            allocate(ActiveModel.AnalysisData.mFrameSections, section);
            if (string.IsNullOrEmpty(section.Name))
                section.Name = section.GetType().Name.ToUpper() + section.ID.ToString();
            return section;
        }
        // A section that exists in the analysis program's model under this name.
        private static T allocateByRef<T>(T section) where T : SAPSect
        {
            allocateSection(section).Status = StructObj.STATUS.EXTERNAL;
            return section;
        }
        public static StructPropSec allocateReferenceSection(string name) { return allocateByRef(new SAPSect(0, name)); }
        public static StructPropSec allocateReferenceLink(string name) { return allocateByRef(new SAPSectLink { Name = name }); }
        public static StructPropSec allocationPropertyHingeByRef(string name) { return allocateByRef(new SAPHinge(name)); }
        public static SAPSect allocateSection(StructBaseProperties profile, string name, StructMaterial material, string importFile, StructPropSec.Parameters parameters)
        {
            return allocateSection(new SAPSect(0, name, material, parameters) { StructProperty = profile, ImportFile = importFile ?? "" });
        }
        // A section read by its name from a section file of the analysis program.
        public static SAPSect allocateSection(string profile, string name, StructMaterial material, string importFile, StructPropSec.Parameters parameters)
        {
            return allocateSection(new SAPSect(0, name, material, parameters) { OriginalName = profile, ImportFile = importFile ?? "" });
        }
        // Shapes of section designer sections belong to their section alone: they are not added to
        // the model's sections, which would bake each as a frame property of its own.
        public static SAPSect allocateSDShape(StructBaseProperties profile, string name, StructMaterial material, string importFile) { ValidateLicense(); return new SAPSect(0, name, material, null) { StructProperty = profile, ImportFile = importFile ?? "" }; }
        public static SAPSect allocateSDShape(string profile, string name, StructMaterial material, string importFile) { ValidateLicense(); return new SAPSect(0, name, material, null) { OriginalName = profile, ImportFile = importFile ?? "" }; }
        public static StructPropSec allocateSDSection(List<SAPSectDesignerShape> shapes, string name, StructMaterial material, int design, StructPropSec.Parameters parameters)
        {
            return allocateSection(new SAPSectDesignerProp(0, name, material, (SAPSectDesignerProp.DesignType)design, parameters, shapes));
        }
        // A section varying along the frame: segments from start to end sections over the lengths.
        public static StructPropSec allocateTaperedSection(string name, List<SAPSect> start, List<SAPSect> end, List<double> lengths, List<bool> relative, List<SapSectNonPrismatic.Variation> ei33, List<SapSectNonPrismatic.Variation> ei22, StructPropSec.Parameters parameters)
        {
            return allocateSection(new SapSectNonPrismatic(0, name, null, start, end, lengths, relative, ei33, ei22, parameters));
        }
        public static StructObj allocateAutoSelect(string name, List<StructPropSec> sections, int startIndex, string notes, SAPAutoSelect.Type type)
        {
            return allocateSection(new SAPAutoSelect(name, sections, startIndex, notes, type));
        }
        public static StructPropSec allocatePropertyLink(string name, bool[] dof, bool[] fixity, double[] ke, double[] ce, double dj2, double dj3, double mass, double ri1, double ri2, double ri3, double length, double area, string notes)
        {
            return allocateSection(new SAPSectLink(name, dof, fixity, ke, ce, dj2, dj3, mass, ri1, ri2, ri3, length, area, notes));
        }
        public static StructPropSec allocatePropertyGapLink(string name, bool[] dof, bool[] fixity, bool[] nonLinear, double[] ke, double[] ce, double[] k, double[] opening, double dj2, double dj3, double mass, double ri1, double ri2, double ri3, double length, double area, string notes)
        {
            return allocateSection(new SAPSectGapLink(name, dof, fixity, nonLinear, ke, ce, k, opening, dj2, dj3, mass, ri1, ri2, ri3, length, area, notes));
        }
        public static SAPSectMultiLinearLink allocatePropertyMultiLinearLink(string name, bool[] dof, bool[] fixity, bool[] nonLinear, double[] ke, double[] ce, bool plastic, List<int> curveDOFs, List<SAPSectMultiLinearLink.MultiLinearDirParameters> curves, double dj2, double dj3, double mass, double ri1, double ri2, double ri3, double length, double area, string notes)
        {
            return allocateSection(new SAPSectMultiLinearLink(name, dof, fixity, nonLinear, ke, ce, plastic, curveDOFs, curves, dj2, dj3, mass, ri1, ri2, ri3, length, area, notes));
        }
        public static StructPropSec allocationPropertyHingeFiber(string name, bool relativeLength, double hingeLength, List<SAPFiberHingeData> fibers)
        {
            return allocateSection(new SAPHingeDefinitionFiber(name, relativeLength, hingeLength, fibers));
        }
        public static StructPropSec allocationPropertyHingeFiberDeformation(string name, SAPHingeDefinitionFiberDeformation.DOFType dof, bool relativeLength, double hingeLength, List<SAPFiberHingeData> fibers)
        {
            return allocateSection(new SAPHingeDefinitionFiberDeformation(name, dof, relativeLength, hingeLength, fibers));
        }
        public static StructPropSec allocationPropertyHingeUserNonIterating(string name, SAPNonInteractingHingeControl control, SAPHingeNonInteracting.DOFTYPE dof)
        {
            return allocateSection(new SAPHingeNonInteracting(name, control, dof));
        }
        // Solid properties: the material by name; the ID is returned.
        public static int allocate3dProp(string name, string material, double a, double b, double c, bool incompatible, System.Drawing.Color color)
        {
            ValidateLicense();
            return allocate(ActiveModel.AnalysisData.mSolidProps, new Solid3dProperty(name, material, a, b, c, incompatible, color)).mId;
        }
        public static int allocate3dProp(string name, StructMaterial material, double a, double b, double c, bool incompatible, System.Drawing.Color color)
        {
            return allocate3dProp(name, material == null ? "" : material.Name, a, b, c, incompatible, color);
        }
        #endregion

        #region Elements
        /// <summary>
        /// A frame between two nodes. An end given by a node ID that exists is that node; any other
        /// end gets a node at its point (the curve's end when a curve is given), in CAD units, as
        /// allocateNode places it. The orientation node or point sets local axis 2, the angle turns
        /// it about the frame.
        /// </summary>
        public static SAPFrame allocateFrame(StructElem.StructCurveElemAtts atts, int prop, int nodeIDOne, int nodeIDTwo, Point3d nPt1, Point3d nPt2, Curve cl, int nodeIDOrient, Point3d ptOrient, double angle)
        {
            AnalysisData ad = ActiveModel.AnalysisData;
            Curve axis = null;
            if (cl != null)
            {
                nPt1 = cl.PointAtStart;
                nPt2 = cl.PointAtEnd;
                axis = cl.DuplicateCurve();
                axis.Transform(ggRhino.mXformFromCAD);
            }
            int n1 = frameNode(nodeIDOne, nPt1, atts), n2 = frameNode(nodeIDTwo, nPt2, atts);
            int id = ad.mFrames.allocateID(Math.Max(1, atts.mLoElem));
            // A link property makes a link.
            SAPFrame f = ad.mFrameSections[prop] is SAPSectLink ? new SAPLink(id, prop, n1, n2) : new SAPFrame(id, prop, n1, n2);
            f.setAtts(atts);
            f.mAxisCurve = axis;
            SapNode orient = ad.mSapNodes[nodeIDOrient];
            Point3d o = orient != null ? orient.m_Location : ptOrient.IsValid ? ptOrient * ggRhino.mScaleFromCAD : Point3d.Unset;
            // An orientation point comes measured from the middle of ends given as points or curve,
            // else from the origin.
            if (o.IsValid)
                f.mOrientationVector = o - (orient == null && !(nPt1.IsValid && nPt2.IsValid) ? Point3d.Origin : ad.mSapNodes[n1].m_Location);
            f.mRotationAngle = angle;
            ad.addFrame(f);
            return f;
        }
        private static int frameNode(int id, Point3d pt, StructElem.StructCurveElemAtts atts)
        {
            if (ActiveModel.AnalysisData.mSapNodes[id] != null)
                return id;
            // The tolerance comes in model units; allocateNode takes it in CAD units, as the point.
            return allocateNode(pt, null, atts.mLoNode, atts.mForceNewNodes ? -1 : atts.mTol * ggRhino.mScaleToCAD, true).ID;
        }
        // The node with this ID, or else a node at the point (none when the point is unset too).
        private static int elementNode(int id, Point3d pt, int loNode, double tol, bool scaleToSI)
        {
            if (ActiveModel.AnalysisData.mSapNodes[id] != null)
                return id;
            return pt.IsValid ? allocateNode(pt, null, loNode, tol, scaleToSI).ID : -1;
        }
        // Newell's normal of the polygon through the nodes of the model data ad.
        internal static Vector3d polygonNormal(AnalysisData ad, int[] nodes)
        {
            Vector3d n = Vector3d.Zero;
            for (int i = 0; i < nodes.Length; i++)
                n += Vector3d.CrossProduct(ad.mSapNodes[nodes[i]].m_Location - Point3d.Origin, ad.mSapNodes[nodes[(i + 1) % nodes.Length]].m_Location - Point3d.Origin);
            return n;
        }
        /// <summary>
        /// A finite element on three or four nodes (a node ID that exists, else a node at the point;
        /// a fourth node neither given makes a triangle). With att.mDummy a quad is split into two
        /// triangles, the second coming back in split. The nodes turn so the element's normal
        /// follows normal when one is given; angle turns the local axes.
        /// </summary>
        public static SAPArea allocateFE(string propName, int id1, int id2, int id3, int id4, Point3d pt1, Point3d pt2, Point3d pt3, Point3d pt4, Vector3d? normal, double angle, ref SAPArea split, StructElem.StructFiniteElemAtts att, bool scaleToSI)
        {
            AnalysisData ad = ActiveModel.AnalysisData;
            int[] ids = new int[] { id1, id2, id3, id4 };
            Point3d[] pts = new Point3d[] { pt1, pt2, pt3, pt4 };
            List<int> nodes = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                int n = elementNode(ids[i], pts[i], att.mLoNode, att.mTol, scaleToSI);
                if (n >= 0)
                    nodes.Add(n);
            }
            if (nodes.Count < 3)
                return null;
            if (normal.HasValue && normal.Value.IsValid && polygonNormal(ad, nodes.ToArray()) * normal.Value < 0)
                nodes.Reverse();
            SAPArea first = null;
            SAPAreaProp prop = ad.mAreaProps.getByName(propName);
            int propID = prop == null ? 0 : prop.mId;
            List<int[]> parts = att.mDummy && nodes.Count == 4 ? new List<int[]> { new int[] { nodes[0], nodes[1], nodes[2] }, new int[] { nodes[0], nodes[2], nodes[3] } } : new List<int[]> { nodes.ToArray() };
            foreach (int[] part in parts)
            {
                SAPArea a = new SAPArea(ad.mSapAreas.allocateID(Math.Max(1, att.mLoElem)), propID, part);
                if (!string.IsNullOrEmpty(att.mName))
                    a.Name = att.mName;
                a.mRotationAngle = angle;
                ad.addArea(a);
                if (first == null)
                    first = a;
                else
                    split = a;
            }
            return first;
        }
        /// <summary>
        /// One finite element per mesh face (quads split in two unless quads is set), on nodes
        /// made or found at the mesh vertices (CAD units; the tolerance in model units) and added
        /// to nodes. The property, local axis vector, angle and name of face i are item i of their
        /// lists, or the last item. A face with repeated nodes gives a null entry and is added to
        /// highlight.
        /// </summary>
        public static List<SAPArea> MeshGenFE(List<int> props, Mesh mesh, StructElem.StructFiniteElemAtts atts, ref List<StructNode> nodes, bool quads, List<Vector3d> orients, List<double> angles, List<string> names, ref Mesh highlight)
        {
            AnalysisData ad = ActiveModel.AnalysisData;
            Point3d[] v = mesh.Vertices.ToPoint3dArray();
            int[] ids = v.Select(p => allocateNode(p, null, atts.mLoNode, atts.mTol * ggRhino.mScaleToCAD, true).ID).ToArray();
            if (nodes == null)
                nodes = new List<StructNode>();
            nodes.AddRange(ids.Distinct().Select(id => (StructNode)ad.mSapNodes[id]));
            List<SAPArea> fes = new List<SAPArea>();
            for (int f = 0; f < mesh.Faces.Count; f++)
            {
                MeshFace face = mesh.Faces[f];
                int[] c = face.IsQuad ? new int[] { face.A, face.B, face.C, face.D } : new int[] { face.A, face.B, face.C };
                int[] n = c.Select(i => ids[i]).ToArray();
                if (n.Distinct().Count() < n.Length)
                {
                    int k = highlight.Vertices.Count;
                    foreach (int i in c)
                        highlight.Vertices.Add(v[i]);
                    highlight.Faces.AddFace(k, k + 1, k + 2);
                    fes.Add(null);
                    continue;
                }
                foreach (int[] part in quads || n.Length == 3 ? new List<int[]> { n } : new List<int[]> { new int[] { n[0], n[1], n[2] }, new int[] { n[0], n[2], n[3] } })
                {
                    SAPArea a = new SAPArea(ad.mSapAreas.allocateID(Math.Max(1, atts.mLoElem)), props[Math.Min(f, props.Count - 1)], part);
                    if (orients != null && orients.Count > 0)
                        a.mOrientationVector = orients[Math.Min(f, orients.Count - 1)];
                    if (angles != null && angles.Count > 0)
                        a.mRotationAngle = angles[Math.Min(f, angles.Count - 1)];
                    if (names != null && names.Count > 0)
                        a.Name = names[Math.Min(f, names.Count - 1)];
                    ad.addArea(a);
                    fes.Add(a);
                }
            }
            return fes;
        }
        // The property by name and a tolerance in model units.
        public static List<SAPArea> MeshGenFE(string propName, Mesh mesh, double tol, ref List<StructNode> nodes, bool quads)
        {
            SAPAreaProp prop = ActiveModel.AnalysisData.mAreaProps.getByName(propName);
            Mesh highlight = new Mesh();
            StructElem.StructFiniteElemAtts atts = new StructElem.StructFiniteElemAtts(1, "", 1, System.Drawing.Color.Empty, false, 1, null, null, tol, 0);
            return MeshGenFE(new List<int> { prop == null ? 0 : prop.mId }, mesh, atts, ref nodes, quads, null, null, null, ref highlight);
        }
        /// <summary>
        /// An area through the vertices of a polyline in model units (a closed polyline's last
        /// vertex is its first), nodes made or found at them and added to nodes. The nodes turn
        /// so the area's normal follows normal when it is valid. Null for fewer than three vertices.
        /// </summary>
        public static SAPArea allocateArea(Struct2DProp prop, Polyline perimeter, string name, Vector3d normal, SAPMeshOptions options, ref List<StructNode> nodes)
        {
            if (perimeter == null || perimeter.Count < 3)
                return null;
            AnalysisData ad = ActiveModel.AnalysisData;
            MeshedArea a = new MeshedArea(ad.mSapAreas.allocateID(1), prop == null ? 0 : prop.ID, perimeter, ActiveModel) { meshOptions = options };
            if (a.mNodeIds.Length < 3)
                return null;
            if (normal.IsValid && polygonNormal(ad, a.mNodeIds) * normal < 0)
                Array.Reverse(a.mNodeIds);
            if (!string.IsNullOrEmpty(name))
                a.Name = name;
            ad.addArea(a);
            foreach (int id in a.mNodeIds)
                nodes.Add(ad.mSapNodes[id]);
            return a;
        }
        // A solid on eight nodes (IDs that exist, else nodes at the points, in CAD units).
        public static SAPSolid allocateSolid(int prop, int id1, int id2, int id3, int id4, int id5, int id6, int id7, int id8, Point3d pt1, Point3d pt2, Point3d pt3, Point3d pt4, Point3d pt5, Point3d pt6, Point3d pt7, Point3d pt8, int loNode, int loElem)
        {
            int[] ids = new int[] { id1, id2, id3, id4, id5, id6, id7, id8 };
            Point3d[] pts = new Point3d[] { pt1, pt2, pt3, pt4, pt5, pt6, pt7, pt8 };
            int[] nodes = new int[8];
            for (int i = 0; i < 8; i++)
                if ((nodes[i] = elementNode(ids[i], pts[i], loNode, 0, true)) < 0)
                    return null;
            SAPSolid s = new SAPSolid(ActiveModel.AnalysisData.mSolids.allocateID(Math.Max(1, loElem)), prop, nodes);
            ActiveModel.AnalysisData.mSolids.Add(s);
            return s;
        }
        /// <summary>
        /// A cable between two nodes (IDs that exist, else nodes at the points or the curve's ends,
        /// in CAD units) with the cable property.
        /// </summary>
        public static SAPFrame allocateCable(StructObj prop, int nodeIDOne, int nodeIDTwo, Point3d pt1, Point3d pt2, Curve curve, SAPCableType type, int numSegs, double weight, double load, double value, bool deform, bool frame, int loNode, int loElem, double tol)
        {
            if (curve != null)
            {
                pt1 = curve.PointAtStart;
                pt2 = curve.PointAtEnd;
            }
            int n1 = elementNode(nodeIDOne, pt1, loNode, tol, true), n2 = elementNode(nodeIDTwo, pt2, loNode, tol, true);
            SAPCable c = new SAPCable(ActiveModel.AnalysisData.mFrames.allocateID(Math.Max(1, loElem)), n1, n2, type, numSegs, value, weight, load, deform, frame);
            c.mPropId = prop == null ? 0 : prop.ID;
            ActiveModel.AnalysisData.addFrame(c);
            return c;
        }
        // A model point moved by a transform given in CAD units.
        private static Point3d transformed(Point3d p, Transform xf)
        {
            return ggRhino.mXformFromCAD * (xf * (ggRhino.mXformToCAD * p));
        }
        /// <summary>
        /// A transformed copy of a node, under an ID no lower than loID (or the node already there).
        /// </summary>
        public static StructNode TransformNode(IStructNode node, int loID, Transform xf, double tol)
        {
            return allocateNode(transformed(node.Point, xf), null, loID, tol, false);
        }
        /// <summary>
        /// A transformed copy of a frame on transformed copies of its end nodes, with IDs no lower
        /// than elemID and nodeID; null when there is no frame with this ID.
        /// </summary>
        public static IStructBeam TransformBeam(int id, int elemID, int nodeID, int materialID, Transform xf, double tol)
        {
            AnalysisData ad = ActiveModel.AnalysisData;
            SAPFrame f = ad.mFrames[id];
            if (f == null)
                return null;
            int n1 = allocateNode(transformed(ad.mSapNodes[f.NodeA].m_Location, xf), null, nodeID, tol, false).ID;
            int n2 = allocateNode(transformed(ad.mSapNodes[f.NodeB].m_Location, xf), null, nodeID, tol, false).ID;
            SAPFrame t = new SAPFrame(ad.mFrames.allocateID(Math.Max(1, elemID)), f.mPropId, n1, n2);
            t.mRotationAngle = f.mRotationAngle;
            // The copy keeps the name, colour, end releases, cardinal point and the settings of its attributes,
            // with a GUID of its own; its end offsets turn with it.
            t.Name = f.Name;
            t.mEndRelease = (StructElementRelease[])f.mEndRelease?.Clone();
            t.CardinalPoint = f.CardinalPoint;
            t.m_Color = f.m_Color;
            t.mEccentricityVectors = new[] { xf * f.mOffsetA, xf * f.mOffsetB };
            t.TensionLimit = f.TensionLimit;
            t.CompressionLimit = f.CompressionLimit;
            t.TransformFrameStiff = f.TransformFrameStiff;
            t.mAutoMesh = f.mAutoMesh;
            t.LineSpring = f.LineSpring;
            t.mTransferAreaLoads = f.mTransferAreaLoads;
            t.DesignProcedure = f.DesignProcedure;
            t.OutputStations = f.OutputStations;
            t.PropertyModifier = f.PropertyModifier;
            t.EndLengthOffsets = f.EndLengthOffsets;
            t.LateralBracings.AddRange(f.LateralBracings);
            t.HingeAssignments.AddRange(f.HingeAssignments);
            t.Guid = Guid.NewGuid();
            if (f.mOrientationVector.IsValid)
                t.mOrientationVector = xf * f.mOrientationVector;
            if (f.mAxisCurve != null)
            {
                t.mAxisCurve = f.mAxisCurve.DuplicateCurve();
                t.mAxisCurve.Transform(ggRhino.mXformFromCAD * xf * ggRhino.mXformToCAD);
            }
            ad.addFrame(t);
            return t;
        }
        public static IStructBeam duplicateBeam(IStructBeam beam)
        {
            SAPFrame old = ActiveModel.AnalysisData.mFrames[beam.ID];
            return old != null ? new SAPFrame((IStructBeam)old) : new SAPFrame(beam);
        }
        #endregion

        #region Loads
        public static List<StructLoad> allocateLoadAreaUniform(StructList elems, StructLoadCase lc, AxisReference axis, bool projected, CARTAXIS dir, double load)
        {
            ValidateLicense();
            return elems.mAreaIds.Select(id => allocateLoad(new SAPLoadAreaUniform(id, lc.mId, load, axis, projected, dir))).ToList();
        }
        public static StructLoad allocateLoadAreaUniform(IStructFiniteElement area, StructLoadCase lc, AxisReference axis, bool projected, CARTAXIS dir, double load)
        {
            ValidateLicense();
            return allocateLoad(new SAPLoadAreaUniform(area.ID, lc.mId, load, axis, projected, dir));
        }
        public static List<StructLoad> allocateLoadTendonForce(StructList elems, StructLoadCase lc, SAPLoadTendonForce.SAPJACKPOSITION jack, SAPLoadTendonForce.SAPTENDONLOADTYPE type, double value, SAPTendonForceAtts atts, bool replace)
        {
            ValidateLicense();
            return elems.mFrameIds.Select(id => allocateLoad(new SAPLoadTendonForce(lc.mId, id, jack, type, value, atts))).ToList();
        }
        public static StructLoad allocateLoadTendonForce(IStructBeam tendon, StructLoadCase lc, SAPLoadTendonForce.SAPJACKPOSITION jack, SAPLoadTendonForce.SAPTENDONLOADTYPE type, double value, SAPTendonForceAtts atts, bool replace)
        {
            ValidateLicense();
            return allocateLoad(new SAPLoadTendonForce(lc.mId, tendon.ID, jack, type, value, atts));
        }
        private static StructLoad allocateLoad(StructLoad load)
        {
            load.mId = ActiveModel.AnalysisData.mStructLoads.allocateID(1);
            ActiveModel.AnalysisData.mStructLoads.Add(load);
            return load;
        }
        #endregion

        #region Bake to the Rhino document
        // Drawn like bakeNode: no undo entries, layers brought up to date first.
        private static Guid bake(RhinoDoc doc, Func<Guid> draw)
        {
            bool isUndoRecord = GGRhinoUtil.Instance.EventWatcher.getUndoRecord();
            GGRhinoUtil.Instance.EventWatcher.suspendUndoRecord();
            if (!StructureModel.LayerState.bSuspendEvents)
                StructureModel.LayerState.updateFromDocument(doc, ActiveModel, true, false);
            Guid id = draw();
            GGRhinoUtil.Instance.EventWatcher.setUndoRecord(isUndoRecord);
            return id;
        }
        public static Guid bakeElement(RhinoDoc doc, IStructBeam beam)
        {
            SAPFrame f = ActiveModel.AnalysisData.mFrames[beam.ID];
            return f == null ? Guid.Empty : bake(doc, () => f.drawCentreLine(doc, StructureModel.LayerState.frameAttributes.LayerIndex) ? f.Guid : Guid.Empty);
        }
        // The element's outline, in CAD units, on the frames and areas layer.
        public static Guid bakeFE(RhinoDoc doc, IStructFiniteElement fe)
        {
            SAPArea a = ActiveModel.AnalysisData.mSapAreas[fe.ID];
            return a == null ? Guid.Empty : bake(doc, () =>
            {
                Curve c = a.Perimeter();
                c.Transform(ggRhino.mXformToCAD);
                Rhino.DocObjects.ObjectAttributes attr = StructureModel.LayerState.frameAttributes ?? doc.CreateDefaultAttributes();
                attr.Name = a.Name;
                return a.Guid = doc.Objects.AddCurve(c, attr);
            });
        }
        public static Guid bakeArea(RhinoDoc doc, IStructArea area)
        {
            StructArea a = area as StructArea;
            return a == null ? Guid.Empty : bake(doc, () => a.draw(doc) ? a.Guid : Guid.Empty);
        }
        public static Guid bakeLine(RhinoDoc doc, IStructLine line)
        {
            StructLine l = line as StructLine;
            return l == null ? Guid.Empty : bake(doc, () => l.draw(doc) ? l.Guid : Guid.Empty);
        }
        #endregion

        #region Analysis program
        /// <summary>
        /// Starts a new instance of the analysis program at this product level and attaches the
        /// active model to it; the level is kept for later connections.
        /// </summary>
        public static void comNew(LicenseLevel license, bool attachToInstance)
        {
            LicenseLevel = license;
            string err = "";
            if (!ActiveModel.AttachModel(license, true, attachToInstance, ref err) || !string.IsNullOrEmpty(err))
                ggBasic.printMessage(err);
        }
        // Opens a model file in the analysis program, asking for one when the path is not a file.
        public static void remoteOpen(string path, bool attachToInstance)
        {
            ActiveModel.OpenModelFile(LicenseLevel, attachToInstance, path);
        }
        /// <summary>
        /// Reads the analysis program's model (the open one, or the file at path) into the active
        /// model as external objects; comRemove takes them out again.
        /// </summary>
        public static void comExtract(string path)
        {
            ValidateLicense();
            List<string> messages = new List<string>();
            if (string.IsNullOrEmpty(path))
                ActiveModel.ImportModel(StructObj.STATUS.EXTERNAL, new ImportOptions(), messages);
            else
                ActiveModel.ImportModel(path, false, messages);
            foreach (string m in messages)
                ggBasic.printMessage(m);
        }
        public static void comRemove()
        {
            ActiveModel.RemoveExternalObjects();
        }
        /// <summary>
        /// Runs the analysis of the baked model (baking it first when bake is set, applying the
        /// modifications next) and then extracts the results asked for. False when a step fails.
        /// </summary>
        public static bool solve(StructureAnalysisModel.BakeOptions options, bool bake, List<ModifyModel> modify, SolveOptions solveOptions, List<ResultsExtract> extracts, List<List<object>> results, ref string log)
        {
            if (bake && !ActiveModel.BakeToSap(options, ref log))
                return false;
            if (modify != null && modify.Count > 0)
            {
                string s = "";
                ActiveModel.ApplyModifications(modify, ref s);
                log += s;
            }
            string outcome = "";
            bool write = StructureAnalysisModel.SapObject != null && (!string.IsNullOrEmpty(options.DocumentPath) || ActiveModel.IsModelUnsaved());
            bool ok = ActiveModel.RunSapAnalysis(options.DocumentPath, write, solveOptions, ref outcome);
            log += outcome;
            if (ok && extracts != null && extracts.Count > 0)
                ok = ActiveModel.ExtractResults(LicenseLevel, options.AttachToInstance, extracts, results, ref log);
            return ok;
        }
        // Reads results from the analysis program, one list per query.
        public static bool query(List<ResultsExtract> queries, List<List<object>> results, bool attachToInstance, ref string log)
        {
            return ActiveModel.ExtractResults(LicenseLevel, attachToInstance, queries, results, ref log);
        }
        /// <summary>
        /// Opens the model (when asked, or when not connected), analyses it, reads the analysis
        /// results, applies the design code and its inputs, runs the design and reads the design
        /// results. False when a step fails.
        /// </summary>
        public static bool Design(string path, bool openModel, bool show, bool attachToInstance, SolveOptions solveOptions, List<ResultsExtract> analysisQueries, List<List<object>> analysisResults, List<ResultsExtract> designQueries, List<List<object>> designResults, SAPDesignCode code, SAPDesignCode.SAPDesignInputs inputs, ref string log)
        {
            StructureAnalysisModel m = ActiveModel;
            if (openModel || StructureAnalysisModel.SapObject == null)
                m.OpenModelFile(LicenseLevel, attachToInstance, path);
            if (StructureAnalysisModel.SapObject == null)
                return false;
            if (show)
                m.ShowModel();
            string outcome = "";
            bool ok = m.RunSapAnalysis(path, !string.IsNullOrEmpty(path), solveOptions, ref outcome);
            log += outcome;
            if (ok && analysisQueries != null && analysisQueries.Count > 0)
                ok = m.ExtractResults(LicenseLevel, attachToInstance, analysisQueries, analysisResults, ref log);
            ok = ok && code.ApplyToModel(StructureAnalysisModel.SapObject.SapModel) && code.ApplyInputs(StructureAnalysisModel.SapObject.SapModel, inputs) && m.StartDesignRun(code, inputs);
            if (ok && designQueries != null && designQueries.Count > 0)
                ok = m.ExtractResults(LicenseLevel, attachToInstance, designQueries, designResults, ref log);
            return ok;
        }
        /// <summary>
        /// Applies modifications to the model connected to (the one baked to path), saving it
        /// there when asked. True when no modification reported an error.
        /// </summary>
        public static bool modifyModel(List<ModifyModel> modify, string path, bool save, ref string log)
        {
            // Connecting again would restart the program in its default units.
            if (StructureAnalysisModel.SapObject == null && !ActiveModel.EnsureConnected(LicenseLevel, false))
                return false;
            ActiveModel.ApplyModifications(modify, ref log);
            if (save)
                ActiveModel.SaveModel(path);
            return string.IsNullOrEmpty(log);
        }
        // As modifyModel, then designs the frames whose design sections changed.
        public static bool modifyDesignModel(List<ModifyModel> modify, string path, bool save, ref string log)
        {
            if (StructureAnalysisModel.SapObject == null && !ActiveModel.EnsureConnected(LicenseLevel, false))
                return false;
            ActiveModel.ApplyModificationsAndDesign(modify, ref log);
            if (save)
                ActiveModel.SaveModel(path);
            return string.IsNullOrEmpty(log);
        }
        // Opens the model file at path, applies the modifications and saves it as savePath when asked.
        public static bool modifyBake(List<ModifyModel> modify, string path, string savePath, bool save, bool attachToInstance, ref string log)
        {
            ActiveModel.OpenModelFile(LicenseLevel, attachToInstance, path);
            if (StructureAnalysisModel.SapObject == null)
                return false;
            ActiveModel.ApplyModifications(modify, ref log);
            if (save)
                ActiveModel.SaveModel(savePath);
            return string.IsNullOrEmpty(log);
        }
        /// <summary>
        /// Opens the template model (or, with none, the model at path), applies the modifications,
        /// analyses it saved at path and extracts the results.
        /// </summary>
        public static bool modifySolve(List<ModifyModel> modify, string templatePath, string path, SolveOptions solveOptions, List<ResultsExtract> extracts, List<List<object>> results, bool attachToInstance, ref string log)
        {
            ActiveModel.OpenModelFile(LicenseLevel, attachToInstance, string.IsNullOrEmpty(templatePath) ? path : templatePath);
            if (StructureAnalysisModel.SapObject == null)
                return false;
            string s = "", outcome = "";
            ActiveModel.ApplyModifications(modify, ref s);
            log += s;
            bool ok = ActiveModel.RunSapAnalysis(path, true, solveOptions, ref outcome);
            log += outcome;
            if (ok && extracts != null && extracts.Count > 0)
                ok = ActiveModel.ExtractResults(LicenseLevel, attachToInstance, extracts, results, ref log);
            return ok;
        }
        /// <summary>
        /// Reads a model file (the attached program's model for "") into a new model and gives its
        /// structural analysis model as IFC; null when the conversion has none.
        /// </summary>
        public static IfcStructuralAnalysisModel ModelToIFC(string filePath)
        {
            ValidateLicense();
            StructureAnalysisModel model = new StructureAnalysisModel();
            ImportOptions options = new ImportOptions() { ImportForConversion = true };
            if (string.IsNullOrEmpty(filePath))
                model.ImportModel(StructObj.STATUS.ACTIVE, options, new List<string>());
            else
                model.CheckLicenseAndImport(StructObj.STATUS.ACTIVE, filePath, options, new List<string>());
            DatabaseIfc db = model.ConvertToIFC(ModelView.Ifc4, new StructureAnalysisModel.ConvertToIfcOptions());
            IfcProject project = db.Context as IfcProject;
            return project == null ? null : project.Extract<IfcStructuralAnalysisModel>().FirstOrDefault();
        }
        #endregion

        #region Result queries
        public static ResultsExtract createResult2dDerivedForces(List<int> elements, int resultCase, bool fMax, bool fMin, bool fVM, bool mMax, bool mMin, bool vMax, Results2DOption option, bool combo)
        {
            return new ResultsExtract2dDerivedForces(elements, resultCase, fMax, fMin, fVM, mMax, mMin, vMax, option, combo, ActiveModel);
        }
        public static ResultsExtract createResult2dDerivedStress(List<int> elements, int resultCase, bool max, bool min, bool vonMises, bool shear, Results2DOption option, bool combo)
        {
            return new ResultsExtract2dDerivedStress(elements, resultCase, max, min, vonMises, shear, option, combo, ActiveModel);
        }
        public static ResultsExtract createResult2dProjectForces(List<int> elements, int resultCase, bool f11, bool f22, bool f12, bool m11, bool m22, bool m12, bool v13, bool v23, Results2DOption option, bool combo)
        {
            return new ResultsExtract2dProjectForces(elements, resultCase, f11, f22, f12, m11, m22, m12, v13, v23, option, combo, ActiveModel);
        }
        public static ResultsExtract createResultSectionCutForces(List<int> cuts, int resultCase, bool combo)
        {
            return new SAPResultsExtractSectionCut(cuts, resultCase, combo, ActiveModel);
        }
        #endregion
    }
}
