/*
 * Models SAP2000 shell areas, eight-node solids and the auto-mesh settings that apply to areas. An
 * area is read from split text fields by ParseFromLines, and its node ids point to nodes in the
 * owning model's AnalysisData. Bake pushes the area into a cSapModel with its property, local
 * axes, offsets, springs, modifiers and edge constraint. ApplyAutoMesh sends SAPMeshOptions to the
 * area with a given name. Perimeter and GetBrep rebuild Rhino geometry from the same node ids,
 * with optional arc edges, and SAPSolid follows the same bake pattern for solids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.Structure;
using ZenviNia.Ifc;
using Rhino.Geometry;
using SAP2000v1;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;
using Rhino.Geometry.Collections;

using Rhino;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Node ids in mNodeIds index m_Model.AnalysisData.mSapNodes. mPropId selects the shell
    /// property: values above zero are looked up in mAreaProps, zero or below bakes with the name
    /// "Default", and a negative value also turns the area into an opening.
    /// </summary>
    public class SAPArea : SAPElem, IStructFiniteElement
    {
        /// <summary>
        /// Passed to SetEdgeConstraint as the last step of Bake.
        /// </summary>
        public bool mGenerateEdgeConstraint = false;
        /// <summary>
        /// When set, its ten factors go to SetModifiers in the order membrane, bending and shear,
        /// then mass and weight per area.
        /// </summary>
        public SAPShell.PROP_SHELL_MOD mModifier = null;
        /// <summary>
        /// Each entry becomes one SetSpring call in Bake.
        /// </summary>
        public List<SAPAreaSpring> mAreaSprings = new List<SAPAreaSpring>();
        /// <summary>
        /// Offsets in model units. Bake multiplies them by the scale factor and pads a three-value
        /// list with a trailing zero.
        /// </summary>
        public List<double> JointOffsets = new List<double>();

        internal SAPArea(IStructFiniteElement o) :  base(o) 
        {
            mElemType = StructElem.ELEMTYPE.AREA;
        }
        /// <summary>
        /// Allots four node slots, the same quadrilateral layout ParseFromLines starts from.
        /// </summary>
        public SAPArea() : base() { mElemType = StructElem.ELEMTYPE.AREA; mNodeIds = new int[4]; }
        internal SAPArea(int guid, int node, int[] nodeIds) : base(guid, node, nodeIds) { mElemType = StructElem.ELEMTYPE.AREA; mNodeCount = nodeIds.Length; }

        /// <summary>
        /// Splits a single definition string into fields with ElementParser.splitFields and hands
        /// them to ParseFromLines.
        /// </summary>
        internal static SAPArea Parse(string strDef, StructureAnalysisModel mb, double scale)
        {
            return ParseFromLines(ElementParser.splitFields(strDef), mb, scale);
        }
        /// <summary>
        /// Returns null unless the first field starts with the unique-name attribute, compared
        /// without regard to case. The integer after that field's first five characters becomes the
        /// area id.
        /// </summary>
        internal static SAPArea ParseFromLines(List<string> strs, StructureAnalysisModel mb, double scale)
        {
            int nC = strs.Count;
            if (strs.Count < 1 || !strs[0].StartsWith(StructETABS.ETABS.ATT_UNIQUENAME, true, System.Globalization.CultureInfo.CurrentCulture))
                return null;
            int guid = int.Parse(strs[0].Substring(5));
            SAPArea m = new SAPArea(guid, -1, new int[4]);
            // The instance returned by establishByID for this id replaces the new one, so the node
            // ids below are written into that instance.
            m = mb.AnalysisData.mSapAreas.establishByID(guid, m);
            // Each pass tests the keys in a fixed order: NUMPOINTS, then POINTA through POINTD. A
            // match consumes its field and moves j on, so the next key is tested against the
            // following field. The loop ends early once the fields run out.
            for (int j = 1; j < nC; j++)
            {
                if (strs[j].StartsWith("NUMPOINTS=", true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    int nUM = int.Parse(strs[j].Substring(10));
                    // NUMPOINTS replaces the node array with one of the given size, discarding any
                    // corner ids read before it.
                    m.mNodeIds = new int[nUM];
                    j++;
                    if (j >= nC)
                        break;
                }
                if (strs[j].StartsWith("POINTA=", true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    m.mNodeIds[0] = int.Parse(strs[j].Substring(7));
                    j++;
                    if (j >= nC)
                        break;
                }
                if (strs[j].StartsWith("POINTB=", true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    m.mNodeIds[1] = int.Parse(strs[j].Substring(7));
                    j++;
                    if (j >= nC)
                        break;
                }
                if (strs[j].StartsWith("POINTC=", true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    m.mNodeIds[2] = int.Parse(strs[j].Substring(7));
                    j++;
                    if (j >= nC)
                        break;
                }
                if (strs[j].StartsWith("POINTD=", true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    m.mNodeIds[3] = int.Parse(strs[j].Substring(7));
                    j++;
                    if (j >= nC)
                        break;
                }
            }
            return m;
        }
        /// <summary>
        /// Writes the id and point count, then POINT1= to POINTn= entries numbered from one, with
        /// no separators between fields. N is the length of mNodeIds.
        /// </summary>
        public override string ToString()
        {
            int N = mNodeIds.GetUpperBound(0) + 1;
            string ans = "Uniquename=" + mId.ToString() + "NumPoints=" + N.ToString();
            for (int i = 1; i <= N; i++)
                ans += "POINT" + i.ToString() + "=" + mNodeIds[i - 1].ToString();
            return ans;
        }

        /// <summary>
        /// Either rewires an existing area (mSapExists) or adds a new one, then applies opening,
        /// local axes, offsets, springs, modifiers and edge constraint in order. Only a failure of
        /// the create or rewire step returns false.
        /// </summary>
        internal override bool Bake(SAP2000v1.cSapModel model, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            SAP2000v1.cAreaObj ao = model.AreaObj;
            double scaleFactor = opt.ScaleFactor, unitFactor = opt.UnitFactor;
            int retVal = 0;
            // A property id of zero or below resolves to the name "Default".
            Struct2DProp sp = mPropId > 0 ? m_Model.AnalysisData.mAreaProps[mPropId] : null;
            String propName = sp == null ? "Default" : sp.Name;
            int n = mNodeIds.Length;
            string[] names = new string[n];
            
            // AddByPoint and ChangeConnectivity refer to the corner points by these SapNode names,
            // in node-id order.
            for (int i = 0; i < n; i++)
                names.SetValue(m_Model.AnalysisData.mSapNodes[mNodeIds[i]].Name, i);
            if (mSapExists)
            {
                // An area already present in SAP keeps its name and only has its corner points
                // replaced. Its property is set only if that rewiring succeeded.
                retVal = model.EditArea.ChangeConnectivity(Name, names.Length, ref names);
                if (retVal == 0)
                    retVal = model.AreaObj.SetProperty(Name, propName, StructObj.ObjectItemType);
            }
            else
                retVal = ao.AddByPoint(n, ref names, ref m_Name, propName, Name);
            if (retVal != 0)
            {
                ggBasic.printMessage("SAP2000ToolKit Error:  Failed to make SAP Area <" + m_Name + "> guid " + mId.ToString() + " with nodes " + n.ToString() + " [" + string.Join(",", names));
                return false;
            }

            Plane p = OrientationPlane();
            // nc and jt2 are the two-entry arrays the advanced local-axes call takes. v carries
            // the X axis components of the OrientationPlane as a global vector.
            int[] nc = new int[] { 1, 1 };
            string[] jt2 = new string[] { "Global", "Global" };
            double[] v = new double[] { p.XAxis.X, p.XAxis.Y, p.XAxis.Z }; // creating Objects coordinate system definition with given orientation plane
            // A negative property id marks the area as an opening.
            if (mPropId < 0)
                retVal = ao.SetOpening(m_Name, true, StructObj.ObjectItemType);
            retVal = ao.SetLocalAxesAdvanced(m_Name, true, 31 ,
                3, "Global", ref nc, ref jt2, ref v, StructObj.ObjectItemType); // tells it to use given orientation plane
            if(JointOffsets != null && JointOffsets.Count > 0)
            {
                // Example: offsets {10, 20, 30} with scale factor 0.001 become {0.01, 0.02, 0.03},
                // and the padding below makes them {0.01, 0.02, 0.03, 0}.
                List<double> jo = new List<double>(JointOffsets.Select(x => x * scaleFactor));
                if(jo.Count == 3)
                    jo.Add(0);
                double[] os = jo.ToArray();
                retVal = ao.SetOffsets(m_Name, 2, "", 1, ref os, StructObj.ObjectItemType);
            }
            
            if (mAreaSprings.Count > 0)
            {
                double[] d = new double[] { 1, 0, 0};
                int j = 1;
                foreach(SAPAreaSpring ss in mAreaSprings)
                {
                    d = new double[] { 1, 0, 0 };
                    // Direction codes are one-based and signed. Enum value 2 gives 3, or -3 when
                    // directionNegative is set.
                    int sn = (((int)ss.direction) + 1) * (ss.directionNegative ? -1 : 1);
                    int stn = (int)ss.localAxisType + 1;
                    // Stiffness flagged useSiScale is multiplied by the cube of the scale factor
                    // and by the unit factor. With scale factor 1000 and unit factor 1, a
                    // stiffness of 2 becomes 2e9.
                    double l = ss.stiffness * (ss.useSiScale ? scaleFactor * scaleFactor * scaleFactor * unitFactor : 1);
                    j = model.AreaObj.SetSpring(m_Name, (int)ss.springKind, l, (int)ss.springType + 1,
                             ss.linkName, ss.faceIndex, stn, sn, ss.outwardFacing,
                             ref d , ss.angle, false, ss.label, StructObj.ObjectItemType);
                }
                if(j != 0)
                    ggBasic.printMessage("SAPArea.SetSping failed for " + m_Name);
            }
            if(mModifier != null)
            {
                double[] d = new double[] { mModifier.mMembraneXF , mModifier.mMembraneYF , mModifier.mMembraneXYF , mModifier.mBendingXM, mModifier.mBendingYM,
                    mModifier.mBendingXYM , mModifier.mShearXV , mModifier.mShearYV , mModifier.mMassPerArea , mModifier.mWeightPerArea};
                ao.SetModifiers(m_Name, ref d, eItemType.Objects);
            }
            retVal = ao.SetEdgeConstraint(m_Name, mGenerateEdgeConstraint, StructObj.ObjectItemType);
            return true;
        }
        /// <summary>
        /// Puts the area into the named group. A failure is printed and returns false only when
        /// mSapExists is false; an area that already exists returns true either way.
        /// </summary>
        internal bool AssignGroup(SAP2000v1.cSapModel model, string groupName)
        {
            int retVal = model.AreaObj.SetGroupAssign(m_Name, groupName, false, StructObj.ObjectItemType);
            if (retVal != 0 && !mSapExists)
            {
                ggBasic.printMessage("Error:  Failed to assign Mesh Option " + groupName + " to " + m_Name);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requires at least three node ids.
        /// </summary>
        public int NodeC { get { return mNodeIds[2]; } }
        /// <summary>
        /// Returns 0 for triangles, which have only three node ids.
        /// </summary>
        public int NodeD { get { return mNodeIds.Length > 3 ? mNodeIds[3] : 0; } }
        /// <summary>
        /// Builds a closed outline from the node locations. Without arcSegments it joins
        /// consecutive nodes with lines and closes back to the first, so nodes 0,1,2 give 0→1, 1→2,
        /// 2→0. With arcSegments, segment i runs from the previous end to node i+1, wrapping to
        /// node 0, so four segments on four nodes give 0→1, 1→2, 2→3, 3→0.
        /// </summary>
        public PolyCurve Perimeter()
        {
            PolyCurve pc = new PolyCurve();
            StructureArrayAdvanced<SapNode> nodes = m_Model.AnalysisData.mSapNodes;
            Point3d ptStart = nodes[mNodeIds[0]].m_Location;
            Point3d ptL = ptStart;
            if(arcSegments != null && arcSegments.Count > 0)
            {
                int nC = mNodeIds.Length;
                for (int i=0; i<arcSegments.Count; i++)
                {
                    int iN = (i + 1 >= nC ? 0 : i + 1);
                    int nid = mNodeIds[iN];
                    Point3d thisPt = nodes[nid].m_Location;
                    EdgeSegment d = arcSegments[i];
                    // A null entry, or any kind other than Arc, is drawn as a straight line. An
                    // arc passes through the segment's first point.
                    if(d == null || d.Kind != EdgeSegment.EdgeKind.Arc)
                        pc.Append(new Line(ptL, thisPt));
                    else
                    {
                        Point3d intermediatePt = d.Points[0];
                        pc.Append(new Arc(ptL, intermediatePt, thisPt));
                    }
                    ptL = thisPt;
                }
            }
            else
            {
                foreach (int id in mNodeIds.Skip(1))
                {
                    Point3d thisPt = nodes[id].m_Location;
                    pc.Append(new Line(ptL, thisPt));
                    ptL = thisPt;
                }
                pc.Append(new Line(ptL, ptStart));
            }
            return pc;
        }
        /// <summary>
        /// Returns null unless the perimeter makes exactly one planar Brep at a tolerance of
        /// 0.0001.
        /// </summary>
        public virtual Brep GetBrep()
        {
            var pc = Perimeter();
            if (pc != null)
            {
                var breps = Brep.CreatePlanarBreps(pc, 0.0001);
                if (breps != null && breps.Length == 1)
                    return breps[0];
            }
            return null;
        }
        /// <summary>
        /// When present, holds one entry per perimeter edge in node order, and Perimeter reads it.
        /// </summary>
        internal List<EdgeSegment> arcSegments = null;
        public List<int> Nodes() { return mNodeIds.ToList(); }

        /// <summary>
        /// Collects each node's IFC connection vertex in node order, so every listed node needs
        /// mIfcConnection set before this runs.
        /// </summary>
        internal override IfcStructuralMember ToIfcMember(IfcStructuralAnalysisModel m, StructureAnalysisModel.ConvertToIfcOptions opt, StructureModel.IfcObjectRegistry gh)
        {
            List<IfcVertexPoint> nodes = new List<IfcVertexPoint>();
            foreach (int inx in mNodeIds)
            {
                SapNode node = m_Model.AnalysisData.mSapNodes[inx];
                nodes.Add(node.mIfcConnection.Vertex);
            }
            return createIfcSurfaceMember(m, nodes, gh);
        }

        internal static string labelText = "ORIENTATION";
        private static string atrPropName = "";
        private static int preferenceOrientation = 0;
        public string AnalysisSection { get { return ResolveSectionName(); } }
        /// <summary>
        /// Keeps the last resolved property id and name in static fields shared by every SAPArea,
        /// so a repeated id returns the stored name without a lookup. An id with no property
        /// returns an empty string and leaves the stored pair unchanged.
        /// </summary>
        internal string ResolveSectionName()
        {
            int index = mPropId;
            if (index == preferenceOrientation)
                return atrPropName;
            SAPAreaProp g = m_Model.AnalysisData.mAreaProps[mPropId];
            if (g == null)
                return "";
            atrPropName = g.Name;
            preferenceOrientation = mPropId;
            return g.Name;
        }

        /// <summary>
        /// Describes one perimeter edge. The constructor always makes an Arc whose single point is
        /// the intermediate point that Perimeter draws through.
        /// </summary>
        internal class EdgeSegment
        {
            internal EdgeKind Kind;
            internal List<Point3d> Points = new List<Point3d>();

            internal EdgeSegment(Point3d point)
            {
                Kind = EdgeKind.Arc;
                Points.Add(point);
            }

            internal enum EdgeKind
            {
                Straight = 0,
                Arc = 1,
                Spline = 2,
                Ellipse = 3,
                Bezier = 4,
            }
        }
    }
    /// <summary>
    /// Holds the settings passed to SAP's SetAutoMesh. Each static factory fills the fields for one
    /// mesh type and stores a group's ID, which ApplyAutoMesh turns back into the group name.
    /// </summary>
    public class SAPMeshOptions
    {
        public enum MeshType
        {
            NONE = 0,
            NUM= 1,
            MAXAREA= 2,
            PERIMPOINTS= 3,
            COOKIECUTPERIMLINES= 4,
            COOKIECUTPOINTS= 5,
            GENDIVIDE= 6,
        }
        internal MeshType meshType;
        public int mGroup = 0;
        public int mN1;
        public int mN2;
        public double mMaxSize1 = 0;
        public double mMaxSize2 = 0;
        public double mRotation = 0;
        public double mMaxSizeGeneral = 0;
        public double mSubMeshSize = 0;
        public bool mPointOnEdgeFromLine = false;
        public bool mPointOnEdgeFromPoint = false;
        public bool mExtendCookieCutLines = false;
        public bool mLocalAxesOnEdge = false;
        public bool mLocalAxesOnFace = false;
        public bool mRestraintsOnEdge = false;
        public bool mRestraintsOnFace = false;



        /// <summary>
        /// With NONE, ApplyAutoMesh sends nothing.
        /// </summary>
        internal SAPMeshOptions() { meshType = MeshType.NONE; }
        /// <summary>
        /// Every factory starts from this constructor, which leaves meshType at NONE until the
        /// factory sets it.
        /// </summary>
        internal SAPMeshOptions(double subMeshSize, bool lAEdge, bool lAFace, bool rsEdge, bool rsFace) { meshType = MeshType.NONE;
            mSubMeshSize = subMeshSize;
            mLocalAxesOnEdge = lAEdge;
            mLocalAxesOnFace = lAFace;
            mRestraintsOnEdge = rsEdge;
            mRestraintsOnFace = rsFace;
        }

        /// <summary>
        /// Sub-mesh size is zero here, so ApplyAutoMesh sends the sub-mesh flag as false.
        /// </summary>
        public static SAPMeshOptions MaxArea(StructList group, double maxSize1, double maxSize2, bool locAxEdge, bool locAxFace, bool restrEdge, bool restrFace)
        {
            SAPMeshOptions ans = new SAPMeshOptions(0, locAxEdge, locAxFace, restrEdge, restrFace);
            ans.meshType = MeshType.MAXAREA;
            if (group != null)
                ans.mGroup = group.ID;
            ans.mMaxSize1 = maxSize1;
            ans.mMaxSize2 = maxSize2;
            return ans;
        }
        public static SAPMeshOptions GeneralAreaDivide(StructList group, double maxSize, double subMeshSize, bool locAxEdge, bool locAxFace, bool restrEdge, bool restrFace)
        {
            SAPMeshOptions ans = new SAPMeshOptions(subMeshSize, locAxEdge, locAxFace, restrEdge, restrFace);
            ans.meshType = MeshType.GENDIVIDE;
            if (group != null)
                ans.mGroup = group.ID;
            ans.mMaxSizeGeneral = maxSize;
            return ans;
        }
        public static SAPMeshOptions CookieCutLines(StructList group, bool extend, double subMeshSize, bool locAxEdge, bool locAxFace, bool restrEdge, bool restrFace)
        {
            SAPMeshOptions ans = new SAPMeshOptions(subMeshSize, locAxEdge, locAxFace, restrEdge, restrFace);
            ans.meshType = MeshType.COOKIECUTPERIMLINES;
            if (group != null)
                ans.mGroup = group.ID;
            ans.mExtendCookieCutLines = extend;
            return ans;
        }
        public static SAPMeshOptions PerimeterPoints(StructList group, bool pointOnEdgeFromLine, bool pointOnEdgeFromPoint, double subMeshSize, bool locAxEdge, bool locAxFace, bool restrEdge, bool restrFace)
        {
            SAPMeshOptions ans = new SAPMeshOptions(subMeshSize, locAxEdge, locAxFace, restrEdge, restrFace);
            ans.meshType = MeshType.PERIMPOINTS;
            if (group != null)
                ans.mGroup = group.ID;
            ans.mPointOnEdgeFromLine = pointOnEdgeFromLine;
            ans.mPointOnEdgeFromPoint = pointOnEdgeFromPoint;
            return ans;
        }
        
        /// <summary>
        /// Lengths are multiplied by scale before sending. A positive mSubMeshSize turns
        /// sub-meshing on: 0.5 with scale 1000 sends true and 500, while -1 sends false and 0.
        /// Always returns true, and a SAP failure is only printed.
        /// </summary>
        internal bool ApplyAutoMesh(StructureAnalysisModel a, SAP2000v1.cSapModel model, string name,  double scale)
        {
            if (meshType != MeshType.NONE)
            {
                string grpName = "";
                // A group id of zero or below leaves grpName empty.
                if (mGroup > 0)
                    grpName = a.AnalysisData.mStructLists[mGroup].Name;
                int retVal = model.AreaObj.SetAutoMesh(name, (int)meshType, mN1, mN2, mMaxSize1 * scale,
                    mMaxSize2 * scale, mPointOnEdgeFromLine, mPointOnEdgeFromPoint,
                    mExtendCookieCutLines, mRotation,mMaxSizeGeneral * scale, mLocalAxesOnEdge, mLocalAxesOnFace,
                    mRestraintsOnEdge, mRestraintsOnFace, grpName, mSubMeshSize > 0, mSubMeshSize < 0 ? 0 : mSubMeshSize * scale, StructObj.ObjectItemType);
                if (retVal != 0)
                { ggBasic.printMessage("Error: Failed to assign mesh options"); }
            }
                
            return true;
        }
        public override string ToString()
        {
            return "Mesh Type " + meshType.ToString();
        }
    }

    /// <summary>
    /// An eight-node solid element. Its spring, if set, is applied only after the solid has been
    /// created.
    /// </summary>
    public class SAPSolid : SAPElem
    {
        public SAPSolidSpring mSolidSpring = null;
        public SAPSolid() : base() { mNodeIds = new int[8]; }
        internal SAPSolid(int guid, int node, int[] nodeIds) : base(guid, node, nodeIds) { }
        /// <summary>
        /// Solids always use mNodeIds[0..7] as their eight corners. Missing nodes are created
        /// before AddByPoint refers to them.
        /// </summary>
        internal override bool Bake(SAP2000v1.cSapModel model, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            double scaleFactor = opt.ScaleFactor, unitFactor = opt.UnitFactor;
            // genName supplies the requested name. AddByPoint may replace it through the
            // reference, and the spring is attached under the returned name.
            string loc01 = genName();
            Solid3dProperty sps = m_Model.AnalysisData.mSolidProps[mPropId];
            // Without a registered solid property, the section name falls back to SOLID- followed
            // by the property id.
            string sectionName = "SOLID-" + mPropId.ToString();
            if (sps != null) sectionName = sps.Name;

            string[] name = new string[8];
            double[] x = new double[8], y = new double[8], z = new double[8];
            bool specialPoint = false;
            for (int i = 0; i < 8; i++)
            {
                int nodeId = mNodeIds[i];
                SapNode node = m_Model.AnalysisData.mSapNodes[nodeId];
                if (model.PointObj.GetSpecialPoint(node.Name, ref specialPoint) != 0)
                    node.MergeIntoModel(model, null, null, scaleFactor, unitFactor);
                name.SetValue(node.Name, i);
                x[i] = node.m_Location.X * scaleFactor;
                y[i] = node.m_Location.Y * scaleFactor;
                z[i] = node.m_Location.Z * scaleFactor;
            }
            // The solid's user label is atrUniqueName, then " = ", then the element id.
            if (model.SolidObj.AddByPoint(ref name, ref loc01, sectionName, atrUniqueName + " = " + mId.ToString() ) == 0)
            {
                if (mSolidSpring != null)
                {
                    SAPSolidSpring ss = mSolidSpring;
                    double[] d = new double[] { 1, 0, 0 };
                    // Stiffness and direction are scaled and signed as for area springs. This
                    // call's result does not change the return value.
                    int ret = model.SolidObj.SetSpring(loc01, (int)ss.springKind, ss.stiffness * (ss.useSiScale ? scaleFactor * scaleFactor * scaleFactor * unitFactor : 1), (int)ss.springType + 1,
                                ss.linkName, ss.faceIndex, (int)ss.localAxisType + 1, ((int)ss.direction + 1) * (ss.directionNegative ? -1 : 1),
                                ss.outwardFacing, ref d, ss.angle, ss.replace, ss.label, StructObj.ObjectItemType);
                }
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
