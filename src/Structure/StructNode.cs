using System;
using System.Collections.Generic;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using ZenviNia.Ifc;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Node of the model: a location with an optional local axis, restraint and spring support,
    /// and the ids of the elements connected to it. Its name in the analysis program is m_Name.
    /// </summary>
    public class StructNode : StructObj, IStructNode
    {
        internal Point3d m_Location = Point3d.Origin;
        internal Plane mLocalPlane = Plane.Unset;
        internal StructNodeRestraint mRestraint;
        internal StructNodeSupport mSupport;
        internal bool mLocalAxisSupport;
        internal int ReferenceCount;
        internal List<int> StructuralFEs = new List<int>();
        internal List<int> associatedStructElems = new List<int>();
        // Ids of the frames, links and areas that use this node.
        internal List<int> mFrameIds = new List<int>();
        internal List<int> mLinkIds = new List<int>();
        internal List<int> mAreaIds = new List<int>();
        // The structural connection made for this node by the last IFC export.
        internal IfcStructuralPointConnection mIfcConnection;

        public StructNode() { }
        public StructNode(int id, Point3d pt) : this(id, "", pt) { }
        public StructNode(int id, string name, Point3d pt) : base(id, name)
        {
            m_Location = pt;
        }
        public StructNode(IStructNode nd) : this(nd.ID, nd.Point)
        {
            StructNode sn = nd as StructNode;
            if (sn != null)
                copyFrom(sn);
        }
        public StructNode(StructNode sn)
        {
            copyFrom(sn);
        }
        private void copyFrom(StructNode sn)
        {
            mId = sn.mId;
            m_Name = sn.m_Name;
            m_AnalyticalName = sn.m_AnalyticalName;
            m_Location = sn.m_Location;
            mLocalPlane = sn.mLocalPlane;
            mRestraint = sn.mRestraint;
            mSupport = sn.mSupport;
            mLocalAxisSupport = sn.mLocalAxisSupport;
            m_Color = sn.m_Color;
            Status = sn.Status;
            m_Model = sn.m_Model;
        }

        public Point3d Point { get { return m_Location; } set { m_Location = value; } }
        internal Plane local { get { return mLocalPlane; } set { mLocalPlane = value; } }
        internal StructNodeRestraint structRestraint { get { return mRestraint; } set { mRestraint = value; } }
        internal StructNodeRestraint Restraint { get { return mRestraint; } set { mRestraint = value; } }
        internal StructNodeSupport structSupport { get { return mSupport; } set { mSupport = value; } }
        internal int Identifier { get { return mId; } }

        internal void setAttributes(StructNodeAttributes atts)
        {
            if (atts.Restraint != null)
                mRestraint = atts.Restraint;
            if (atts.SupportStiffness != null)
                mSupport = atts.SupportStiffness;
            mLocalAxisSupport = atts.mLocalAxisSupport;
            if (atts.mPlane.IsValid)
                mLocalPlane = atts.mPlane;
            SapNode sn = this as SapNode;
            if (sn != null)
            {
                sn.MergeNumber = atts.mMerge;
                if (atts.PointMass != null)
                    sn.PointMass = atts.PointMass;
            }
        }

        /// <summary>
        /// The node of the model with the given id when it lies at this node's elevation, else
        /// null.
        /// </summary>
        internal StructNode hasMatchingElevation(int id)
        {
            StructNode other = m_Model == null ? null : m_Model.AnalysisData.mSapNodes[id];
            if (other == null || other == this)
                return null;
            return Math.Abs(other.m_Location.Z - m_Location.Z) <= m_Model.AnalysisData.mCollapseTolerance ? other : null;
        }

        /// <summary>
        /// Adds the node as a point object to the document (replacing the one drawn before),
        /// named after the node and carrying its text form.
        /// </summary>
        internal bool CreateRhinoNode(RhinoDoc doc)
        {
            if (doc == null)
                return false;
            if (Guid != Guid.Empty)
                doc.Objects.Delete(Guid, true);
            Point3d pt = m_Location;
            pt.Transform(GGRhino.GGRhino.mXformToCAD);
            ObjectAttributes attr = doc.CreateDefaultAttributes();
            attr.Name = m_Name;
            attr.SetUserString(UserDataKeys.AttributeKey, ToString());
            Guid = doc.Objects.AddPoint(pt, attr);
            return Guid != Guid.Empty;
        }

        /// <summary>
        /// Makes the node's structural point connection in the IFC analysis model, with a
        /// boundary condition when the node is restrained or sprung; ids takes its step id.
        /// </summary>
        internal IfcStructuralPointConnection createIfcStructuralPointConnection(IfcStructuralAnalysisModel sam, StructureAnalysisModel.ConvertToIfcOptions options, List<int> ids)
        {
            mIfcConnection = new IfcStructuralPointConnection(sam, m_Location, mId);
            StructNodeRestraint r = mRestraint ?? new StructNodeRestraint();
            StructNodeSupport k = mSupport ?? new StructNodeSupport();
            if (r.X || r.Y || r.Z || r.XX || r.YY || r.ZZ || k.X != 0 || k.Y != 0 || k.Z != 0 || k.XX != 0 || k.YY != 0 || k.ZZ != 0)
            {
                mIfcConnection.AppliedCondition = new IfcBoundaryNodeCondition(sam.Database, m_Name, tr(r.X, k.X), tr(r.Y, k.Y), tr(r.Z, k.Z), rot(r.XX, k.XX), rot(r.YY, k.YY), rot(r.ZZ, k.ZZ));
            }
            ids.Add(mIfcConnection.StepId);
            return mIfcConnection;
        }
        private static IfcTranslationalStiffnessSelect tr(bool fixedDof, double k)
        {
            return fixedDof || k <= 0 ? new IfcTranslationalStiffnessSelect(fixedDof) : new IfcTranslationalStiffnessSelect(k);
        }
        private static IfcRotationalStiffnessSelect rot(bool fixedDof, double k)
        {
            return fixedDof || k <= 0 ? new IfcRotationalStiffnessSelect(fixedDof) : new IfcRotationalStiffnessSelect(k);
        }

        public override string ToString()
        {
            return "Node_" + mId.ToString() + " " + m_Name + " x=" + m_Location.X.ToString(ggBasic.ni) + " y=" + m_Location.Y.ToString(ggBasic.ni) + " z=" + m_Location.Z.ToString(ggBasic.ni);
        }
    }
}
