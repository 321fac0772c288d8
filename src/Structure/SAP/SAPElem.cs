using System.Collections.Generic;
using Rhino;
using Rhino.Geometry;
using SAP2000v1;
using ZenviNia.Ifc;
using ZenviNia.Structure.Elements;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Base of the elements sent to the analysis program: frames, links, tendons, cables, areas
    /// and solids. Adds whether the element already exists there, its end offsets and design
    /// procedure, and the bake each kind performs.
    /// </summary>
    public class SAPElem : StructElem
    {
        public enum DESIGNPROCEDURE { NONE, Default, DEFAULT, FromMaterial }
        /// <summary>
        /// Program design procedure code of each DESIGNPROCEDURE value.
        /// </summary>
        internal static int[] SapDesignProcedures = { 0, 1, 1, 1 };
        internal static string atrUniqueName = "UniqueName";
        internal bool mSapExists = false;
        // The end offsets, as the bake reads them.
        internal Vector3d[] mEccentricityVectors { get { return new[] { mOffsetA, mOffsetB }; } set { mOffsetA = value[0]; mOffsetB = value[1]; } }
        internal List<int> mFaceIds = new List<int>();

        public SAPElem() { }
        internal SAPElem(int id, int prop, int[] nodes) : base(id, prop, nodes) { }
        internal SAPElem(IStructElement st)
        {
            CopyFrom(st as StructElem);
        }
        internal SAPElem(IStructBeam st) : base(st.ID, st.PropID, new int[] { st.NodeA, st.NodeB })
        {
            Name = st.Name;
            Guid = st.Guid;
            CopyFrom(st as StructElem);
        }
        internal SAPElem(IStructFiniteElement st) : this(st as IStructElement)
        {
            mId = st.ID;
        }
        private void CopyFrom(StructElem e)
        {
            if (e == null)
                return;
            mId = e.mId; m_Name = e.m_Name; m_SapNameToRename = e.m_SapNameToRename; Status = e.Status; m_Color = e.m_Color; m_Model = e.m_Model; Guid = e.Guid;
            mElemType = e.mElemType; mNodeIds = (int[])e.mNodeIds.Clone(); mNodeCount = e.mNodeCount; mPropId = e.mPropId; mOrientationType = e.mOrientationType;
            mRotationAngle = e.mRotationAngle; mOrientationVector = e.mOrientationVector; mAxisCurve = e.mAxisCurve; mEndRelease = e.mEndRelease; mOffsetA = e.mOffsetA; mOffsetB = e.mOffsetB;
            SAPElem s = e as SAPElem;
            if (s != null)
                mSapExists = s.mSapExists;
        }
        /// <summary>
        /// True when the element is already in the analysis program, so a bake updates it.
        /// </summary>
        internal bool SapExists { get { return mSapExists; } set { mSapExists = value; } }
        internal int[] mPIndex { get { return mNodeIds; } set { mNodeIds = value; } }
        internal int[] mNodes { get { return mNodeIds; } }
        internal int num_dims { get { return mNodeCount; } set { mNodeCount = value; } }
        internal int mSectionIndex { get { return mPropId; } set { mPropId = value; } }
        internal double mBetaAngle { get { return mRotationAngle; } set { mRotationAngle = value; } }
        /// <summary>
        /// The straight line from the first to the second node.
        /// </summary>
        internal Line axisLine()
        {
            StructNode a = m_Model == null ? null : m_Model.AnalysisData.mSapNodes[NodeA], b = m_Model == null ? null : m_Model.AnalysisData.mSapNodes[NodeB];
            return a == null || b == null ? new Line(Point3d.Unset, Point3d.Unset) : new Line(a.m_Location, b.m_Location);
        }
        /// <summary>
        /// Orients the local axes by a vector, then turns them by angle degrees about the element.
        /// </summary>
        internal void setOrientation(Vector3d normal, double angle)
        {
            mOrientationVector = normal;
            mRotationAngle = angle;
        }
        /// <summary>
        /// A name for the element: its own, else one made from its kind and id.
        /// </summary>
        internal string genName()
        {
            return string.IsNullOrEmpty(m_Name) ? GetType().Name.ToUpper() + mId.ToString() : m_Name;
        }
        /// <summary>
        /// The face of an area element as a mesh: a fan of triangles over its nodes.
        /// </summary>
        public Mesh Face
        {
            get
            {
                if (m_Model == null || mNodeIds.Length < 3)
                    return null;
                Mesh m = new Mesh();
                foreach (int id in mNodeIds)
                {
                    StructNode n = m_Model.AnalysisData.mSapNodes[id];
                    if (n == null)
                        return null;
                    m.Vertices.Add(n.m_Location);
                }
                for (int i = 1; i < mNodeIds.Length - 1; i++)
                    m.Faces.AddFace(0, i, i + 1);
                return m;
            }
        }
        internal virtual IfcCardinalPointReference CardinalPointReference { get { return IfcCardinalPointReference.DEFAULT; } }
        internal virtual IfcStructuralCurveMemberTypeEnum ifcCurveMemberType(ref string predType)
        {
            predType = "";
            return IfcStructuralCurveMemberTypeEnum.RIGID_JOINED_MEMBER;
        }
        /// <summary>
        /// Draws the element's solid and gives its id.
        /// </summary>
        internal virtual int GetObjectId(RhinoDoc doc)
        {
            return drawSolid(doc);
        }
        internal virtual bool BakeToModel(cSapModel sapModel, StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
        {
            return false;
        }
        internal virtual bool Bake(cSapModel model, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            return BakeToModel(model, opt, factory);
        }
    }
}
