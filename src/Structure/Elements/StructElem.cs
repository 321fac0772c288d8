using System;
using System.Collections.Generic;
using System.Drawing;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using ZenviNia.Ifc;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// Element of the model joining nodes: a frame (two nodes) or an area (three or more). It
    /// holds the ids of its nodes (mNodeIds) and of its property (mPropId), its rotation and its
    /// drawing.
    /// </summary>
    public class StructElem : StructObj
    {
        public enum ELEMTYPE
        {
            FRAME,
            AREA
        }

        /// <summary>
        /// Attributes given to a curve element when it is created: lowest ids, name, colour,
        /// end releases, end offsets and the detection tolerance for its nodes.
        /// </summary>
        public class StructCurveElemAtts
        {
            internal int mLoElem = 1;
            internal int mLoNode = 1;
            internal string mName = "";
            internal Color mColor = Color.Empty;
            internal bool mForceNewNodes;
            internal StructElementRelease mReleaseA;
            internal StructElementRelease mReleaseB;
            internal Vector3d mOffsetA;
            internal Vector3d mOffsetB;
            internal double mTol;
            internal Guid mGlobalID = Guid.Empty;
            internal SAPSect.Cardinal mCardinal = SAPSect.Cardinal.CENTROID;
            internal double TensionLimit = double.NaN;
            internal double CompressionLimit = double.NaN;
            // Frame options, taken over by the analysis frames (SAPFrame.setAtts).
            internal SAPFrame.AutoMesh mAutoMesh;
            internal bool mTransformFrameStiff;
            internal bool mTransformAreaLoads = true;
            internal SAPLineSpring mLineSpring;
            internal SAPElem.DESIGNPROCEDURE mDesignProcedure = SAPElem.DESIGNPROCEDURE.NONE;
            internal StationsFrame mFrameStations;
            internal StructPropSec.Section_Analysis mPropertyModifier;
            internal SAPFrameEndLengthOffsets mEndOffsets;
            internal List<SAPFrameLateralBracing> mBracing = new List<SAPFrameLateralBracing>();
            internal List<SAPHingeAssign> mHingeAssignments = new List<SAPHingeAssign>();

            public string Name { get { return mName; } set { mName = value; } }

            public StructCurveElemAtts() { }
            public StructCurveElemAtts(int loElem, string name, Color col, bool forceNewNodes, int loNode, double tol)
                : this(loElem, name, col, forceNewNodes, loNode, null, null, Vector3d.Zero, Vector3d.Zero, tol) { }
            public StructCurveElemAtts(int loElem, string name, Color col, bool forceNewNodes, int loNode, StructElementRelease relA, StructElementRelease relB, Vector3d offsetA, Vector3d offsetB, double tol)
            {
                mLoElem = loElem;
                mName = name;
                mColor = col;
                mForceNewNodes = forceNewNodes;
                mLoNode = loNode;
                mReleaseA = relA;
                mReleaseB = relB;
                mOffsetA = offsetA;
                mOffsetB = offsetB;
                mTol = tol;
            }
            public StructCurveElemAtts(StructCurveElemAtts a)
                : this(a.mLoElem, a.mName, a.mColor, a.mForceNewNodes, a.mLoNode, a.mReleaseA, a.mReleaseB, a.mOffsetA, a.mOffsetB, a.mTol)
            {
                mGlobalID = a.mGlobalID; mCardinal = a.mCardinal; TensionLimit = a.TensionLimit; CompressionLimit = a.CompressionLimit;
                mAutoMesh = a.mAutoMesh; mTransformFrameStiff = a.mTransformFrameStiff; mTransformAreaLoads = a.mTransformAreaLoads;
                mLineSpring = a.mLineSpring; mDesignProcedure = a.mDesignProcedure; mFrameStations = a.mFrameStations;
                mPropertyModifier = a.mPropertyModifier; mEndOffsets = a.mEndOffsets;
                mBracing.AddRange(a.mBracing); mHingeAssignments.AddRange(a.mHingeAssignments);
            }
        }

        /// <summary>
        /// Attributes given to finite (area) elements when a surface is meshed into them.
        /// </summary>
        public class StructFiniteElemAtts
        {
            internal int mLoElem = 1;
            internal string mName = "";
            internal int mGroup;
            internal Color mColor = Color.Empty;
            internal bool mDummy;
            internal int mLoNode = 1;
            internal double mTol;
            internal double mOffset;

            public StructFiniteElemAtts() { }
            public StructFiniteElemAtts(int loElem, string name, int group, Color col, bool dummy, int loNode, StructElementRelease relA, StructElementRelease relB, double tol, double offset)
            {
                mLoElem = loElem;
                mName = name;
                mGroup = group;
                mColor = col;
                mDummy = dummy;
                mLoNode = loNode;
                mTol = tol;
                mOffset = offset;
            }
        }

        internal ELEMTYPE mElemType = ELEMTYPE.FRAME;
        internal int[] mNodeIds = new int[2];
        internal int mNodeCount = 2;
        internal int mPropId;
        internal int mOrientationType;
        internal double mRotationAngle;
        internal Vector3d mOrientationVector = Vector3d.Unset;
        internal Curve mAxisCurve;
        internal bool mIsDummy;
        internal Guid mSolidGuid = Guid.Empty;
        internal StructElementRelease[] mEndRelease;
        internal Vector3d mOffsetA;
        internal Vector3d mOffsetB;
        // What the last IFC export made for the element: its analysis member and its face.
        internal IfcStructuralMember mIfcMember;
        internal BaseClassIfc mIfcFace;

        public StructElem() { }
        public StructElem(int id, int prop, int[] nodes) : base(id, "")
        {
            mPropId = prop;
            mNodeIds = nodes;
            mNodeCount = nodes.Length;
        }

        internal int[] joints { get { return mNodeIds; } set { mNodeIds = value; mNodeCount = value.Length; } }
        public int NodeA { get { return mNodeIds.Length > 0 ? mNodeIds[0] : -1; } }
        public int NodeB { get { return mNodeIds.Length > 1 ? mNodeIds[1] : -1; } }
        public int PropID { get { return mPropId; } }

        internal bool isTendon { get { return this is SAP.SAPTendon; } }

        /// <summary>
        /// Sends the element to the analysis program; only elements of the program's own kinds
        /// (SAPElem) can be sent.
        /// </summary>
        internal bool BakeToModel(SAP2000v1.cSapModel model, StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
        {
            SAP.SAPElem e = this as SAP.SAPElem;
            return e != null && e.BakeToModel(model, options, factory);
        }

        /// <summary>
        /// True for a curve element.
        /// </summary>
        internal bool isFrame() { return mElemType == ELEMTYPE.FRAME; }
        /// <summary>
        /// True for an element drawn as a surface (its extrusion is optional).
        /// </summary>
        internal bool isArea() { return mElemType == ELEMTYPE.AREA; }

        internal virtual void setAtts(StructCurveElemAtts atts)
        {
            if (!string.IsNullOrEmpty(atts.mName))
                m_Name = atts.mName;
            if (!atts.mColor.IsEmpty)
                m_Color = atts.mColor;
            if (atts.mReleaseA != null || atts.mReleaseB != null)
                mEndRelease = new StructElementRelease[] { atts.mReleaseA ?? new StructElementRelease(), atts.mReleaseB ?? new StructElementRelease() };
            mOffsetA = atts.mOffsetA;
            mOffsetB = atts.mOffsetB;
            if (atts.mGlobalID != Guid.Empty)
                Guid = atts.mGlobalID;
            // Options SAPFrame.setAtts leaves to its base.
            SAPFrame f = this as SAPFrame;
            if (f != null)
            {
                f.TensionLimit = atts.TensionLimit;
                f.CompressionLimit = atts.CompressionLimit;
                f.CardinalPoint = atts.mCardinal;
                f.HingeAssignments.AddRange(atts.mHingeAssignments);
            }
        }

        /// <summary>
        /// Reverses the element: its nodes, end releases and offsets swap ends.
        /// </summary>
        internal void flipElem()
        {
            Array.Reverse(mNodeIds);
            // The stored axis no longer matches the reversed nodes; the line between them is used.
            mAxisCurve = null;
            if (mEndRelease != null)
                Array.Reverse(mEndRelease);
            Vector3d o = mOffsetA; mOffsetA = mOffsetB; mOffsetB = o;
        }

        private Point3d nodePoint(int id)
        {
            StructNode n = m_Model == null ? null : m_Model.AnalysisData.mSapNodes[id];
            return n == null ? Point3d.Unset : n.m_Location;
        }
        /// <summary>
        /// Centre line in model units: the stored axis curve, else the line between the end nodes.
        /// A copy, so callers may transform it.
        /// </summary>
        internal Curve ModelCurve
        {
            get
            {
                if (mAxisCurve != null)
                    return mAxisCurve.DuplicateCurve();
                Point3d a = nodePoint(NodeA), b = nodePoint(NodeB);
                if (!a.IsValid || !b.IsValid)
                    return null;
                return new LineCurve(a, b);
            }
        }
        /// <summary>
        /// Centre line in drawing units.
        /// </summary>
        public Curve Curve
        {
            get
            {
                Curve c = ModelCurve;
                if (c != null)
                    c.Transform(GGRhino.GGRhino.mXformToCAD);
                return c;
            }
        }

        /// <summary>
        /// Local axes at the start: X along the element, Y the local 2 axis and Z the local 3 axis.
        /// Local 2 lies in the vertical plane through the element pointing up (global X for a
        /// vertical element), or follows the orientation vector mOrientationVector when set, and is
        /// then turned by mRotationAngle degrees about the element. For an area, X is its local 1
        /// axis: the first edge turned by mRotationAngle degrees about the normal of the whole
        /// polygon, which is Z.
        /// </summary>
        public Plane OrientationPlane()
        {
            Curve c = ModelCurve;
            if (c == null)
                return Plane.Unset;
            Vector3d x = c.PointAtEnd - c.PointAtStart;
            if (!x.Unitize())
                return Plane.Unset;
            if (isArea() && mNodeIds.Length > 2)
            {
                Vector3d n = pelnoVan.polygonNormal(m_Model.AnalysisData, mNodeIds);
                x.Rotate(mRotationAngle * Math.PI / 180.0, n);
                return new Plane(c.PointAtStart, x, Vector3d.CrossProduct(n, x));
            }
            Vector3d up = mOrientationVector.IsValid && mOrientationVector.Length > 0 ? mOrientationVector : (Math.Abs(x.Z) > 0.999 ? Vector3d.XAxis : Vector3d.ZAxis);
            Vector3d y = up - (up * x) * x;
            y.Unitize();
            Vector3d z = Vector3d.CrossProduct(x, y);
            double r = mRotationAngle * Math.PI / 180.0;
            return new Plane(c.PointAtStart, x, y * Math.Cos(r) + z * Math.Sin(r));
        }

        private StructPropSec section { get { return m_Model == null ? null : m_Model.AnalysisData.mFrameSections[mPropId]; } }

        /// <summary>
        /// Solid of the element in drawing units: its section profile, placed on the local axes,
        /// swept along the straight centre line.
        /// </summary>
        public Brep GetBrep(bool fillets)
        {
            StructPropSec s = section;
            Plane p = OrientationPlane();
            Curve c = ModelCurve;
            if (s == null || s.mSectionProps == null || !p.IsValid)
                return null;
            Curve prof = s.mSectionProps.Profile(s.mTol, s.IP, fillets);
            Polyline pl;
            if (prof == null || !prof.TryGetPolyline(out pl) || pl.Count < 3)
                return null;
            Vector3d along = c.PointAtEnd - c.PointAtStart;
            List<Curve> start = new List<Curve>(), ends = new List<Curve>();
            Polyline a = new Polyline(), b = new Polyline();
            foreach (Point3d q in pl)
            {
                Point3d w = p.Origin + p.YAxis * q.Y + p.ZAxis * q.Z;
                a.Add(w);
                b.Add(w + along);
            }
            List<Brep> faces = new List<Brep>();
            faces.AddRange(Brep.CreatePlanarBreps(new PolylineCurve(a), 1e-6));
            faces.AddRange(Brep.CreatePlanarBreps(new PolylineCurve(b), 1e-6));
            for (int i = 0; i < a.Count - 1; i++)
                faces.AddRange(Brep.CreatePlanarBreps(new PolylineCurve(new Point3d[] { a[i], a[i + 1], b[i + 1], b[i], a[i] }), 1e-6));
            Brep[] joined = Brep.JoinBreps(faces, 1e-6);
            if (joined == null || joined.Length == 0)
                return null;
            joined[0].Transform(GGRhino.GGRhino.mXformToCAD);
            return joined[0];
        }
        public Mesh MeshRep
        {
            get
            {
                Brep b = GetBrep(false);
                Mesh[] m = b == null ? null : Mesh.CreateFromBrep(b, MeshingParameters.Minimal);
                if (m == null || m.Length == 0)
                    return null;
                Mesh all = new Mesh();
                foreach (Mesh x in m)
                {
                    int n = all.Vertices.Count;
                    foreach (Point3d v in x.Vertices.ToPoint3dArray())
                        all.Vertices.Add(v);
                    for (int i = 0; i < x.Faces.Count; i++)
                    {
                        MeshFace f = x.Faces[i];
                        all.Faces.AddFace(n + f.A, n + f.B, n + f.C);
                        if (f.IsQuad)
                            all.Faces.AddFace(n + f.A, n + f.C, n + f.D);
                    }
                }
                return all;
            }
        }

        /// <summary>
        /// Draws the centre line on the given layer and keeps its id in Guid. Returns true when a
        /// line was drawn; the caller then deletes the one drawn before.
        /// </summary>
        internal bool drawCentreLine(RhinoDoc doc, int layerIndex)
        {
            Curve c = Curve;
            if (doc == null || c == null)
                return false;
            ObjectAttributes attr = doc.CreateDefaultAttributes();
            attr.Name = m_Name;
            attr.LayerIndex = layerIndex;
            attr.SetUserString(UserDataKeys.AttributeKey, ToString());
            Guid = doc.Objects.AddCurve(c, attr);
            return Guid != Guid.Empty;
        }
        /// <summary>
        /// Draws the element's solid (replacing the one drawn before, kept in mSolidGuid). Returns
        /// the element's id.
        /// </summary>
        internal int drawSolid(RhinoDoc doc)
        {
            Brep b = GetBrep(true);
            if (doc != null && b != null)
            {
                if (mSolidGuid != Guid.Empty)
                    doc.Objects.Delete(mSolidGuid, true);
                ObjectAttributes attr = doc.CreateDefaultAttributes();
                attr.Name = m_Name;
                mSolidGuid = doc.Objects.AddBrep(b, attr);
            }
            return mId;
        }
            #region IFC
        private IfcStructuralPointConnection connection(IfcStructuralAnalysisModel sam, StructureAnalysisModel.ConvertToIfcOptions opt, int id)
        {
            StructNode n = m_Model == null ? null : m_Model.AnalysisData.mSapNodes[id];
            if (n == null)
                return null;
            return n.mIfcConnection ?? n.createIfcStructuralPointConnection(sam, opt, new List<int>());
        }

        /// <summary>
        /// Makes the element's curve member in the IFC analysis model, between the connections
        /// of its end nodes, with its local z axis and its section's material and profile.
        /// Dummy elements are left out when the options say so.
        /// </summary>
        internal virtual IfcStructuralMember ToIfcMember(IfcStructuralAnalysisModel sam, StructureAnalysisModel.ConvertToIfcOptions opt, StructureModel.IfcObjectRegistry reg)
        {
            if (mIsDummy && opt.IgnoreDummyElements)
                return null;
            IfcStructuralPointConnection a = connection(sam, opt, NodeA), b = connection(sam, opt, NodeB);
            Plane p = OrientationPlane();
            if (a == null || b == null || !p.IsValid)
                return null;
            IfcStructuralCurveMember m = new IfcStructuralCurveMember(sam, a, b, new IfcDirection(sam.Database, p.ZAxis), mId);
            SAPElem se = this as SAPElem;
            if (se != null)
            {
                string predType = "";
                m.PredefinedType = se.ifcCurveMemberType(ref predType);
                if (!string.IsNullOrEmpty(predType))
                    m.ObjectType = predType;
            }
            IfcMaterialProfileSet set;
            if (!reg.MaterialProfileSets.TryGetValue(mPropId, out set))
            {
                StructPropSec sec = section;
                StructMaterial mat = sec == null ? null : m_Model.AnalysisData.mStructMaterials[sec.mMatIndex] ?? m_Model.AnalysisData.mStructMaterials.getByName(sec.mStrMaterial);
                IfcProfileDef prof = sec == null || sec.mSectionProps == null ? null : sec.mSectionProps.CreateIfcProfileDef(sam.Database, sec.Name, 1, new List<int>());
                if (mat != null && prof != null)
                {
                    IfcMaterialProfile mp = new IfcMaterialProfile(sec.Name, mat.createIfcMaterial(sam.Database, reg), prof);
                    reg.MaterialProfiles[mPropId] = mp;
                    set = new IfcMaterialProfileSet(sec.Name, mp);
                }
                reg.MaterialProfileSets[mPropId] = set;
            }
            if (set != null)
                m.MaterialSelect = set;
            mIfcMember = m;
            return m;
        }

        /// <summary>
        /// Makes the element's surface member in the IFC analysis model over the face through
        /// the given vertices, with its area section's thickness and material.
        /// </summary>
        internal IfcStructuralMember createIfcSurfaceMember(IfcStructuralAnalysisModel sam, List<IfcVertexPoint> nodes, StructureModel.IfcObjectRegistry reg)
        {
            nodes.RemoveAll(x => x == null);
            if (nodes.Count < 3)
                return null;
            List<IfcOrientedEdge> edges = new List<IfcOrientedEdge>();
            for (int i = 0; i < nodes.Count; i++)
                edges.Add(new IfcOrientedEdge(new IfcEdge(nodes[i], nodes[(i + 1) % nodes.Count]), true));
            IfcFace face = new IfcFace(new IfcFaceOuterBound(new IfcEdgeLoop(edges), true));
            SAPAreaProp prop = m_Model.AnalysisData.mAreaProps[mPropId];
            StructMaterial mat = prop == null ? null : m_Model.AnalysisData.mStructMaterials[prop.mMatIndex];
            IfcMaterialLayer layer = mat == null ? null : new IfcMaterialLayer(mat.createIfcMaterial(sam.Database, reg), prop.mThickness, prop.Name);
            mIfcMember = new IfcStructuralSurfaceMember(sam, face, IfcStructuralSurfaceMemberTypeEnum.SHELL, layer, mId);
            return mIfcMember;
        }

        /// <summary>
        /// Adds an area's face to the slab faces of its storey (the highest storey at or below
        /// it), grouped by area section; the slabs are made from them afterwards.
        /// </summary>
        internal void createIFC(IfcSpatialElement project, StructureAnalysisModel.ConvertToIfcOptions options, StructureModel.IfcObjectRegistry reg, List<IfcStructuralSurfaceMember.HolderSurface> holders)
        {
            if (mElemType != ELEMTYPE.AREA || holders.Count == 0 || (mIsDummy && options.IgnoreDummyElements))
                return;
            List<Point3d> pts = new List<Point3d>();
            foreach (int id in mNodeIds)
            {
                StructNode n = m_Model.AnalysisData.mSapNodes[id];
                if (n != null)
                    pts.Add(n.m_Location);
            }
            if (pts.Count < 3)
                return;
            double z = double.MaxValue;
            foreach (Point3d q in pts)
                z = Math.Min(z, q.Z);
            IfcStructuralSurfaceMember.HolderSurface holder = holders[0];
            foreach (IfcStructuralSurfaceMember.HolderSurface h in holders)
            {
                IfcBuildingStorey st = h.mStorey as IfcBuildingStorey;
                if (st != null && st.Elevation <= z + m_Model.AnalysisData.mCollapseTolerance)
                    holder = h;
            }
            DatabaseIfc db = project.Database;
            IfcFace face = new IfcFace(new IfcFaceOuterBound(new IfcPolyLoop(pts.ConvertAll(q => new IfcCartesianPoint(db, q))), true));
            IfcConnectedFaceSet cfs;
            if (holder.mSlabsInternal.TryGetValue(mPropId, out cfs))
                cfs.CfsFaces.Add(face);
            else
                holder.mSlabsInternal[mPropId] = new IfcConnectedFaceSet(new IfcFace[] { face });
            mIfcFace = face;
        }
        #endregion
    }
}
