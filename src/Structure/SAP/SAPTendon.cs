/*
 * Writes SAP2000 tendon objects between two nodes, along with the attribute set and the layout
 * point type that describe their profile. BakeToModel first makes sure both end points exist in
 * SAP, then adds the tendon. It applies optional rotation, GUID, discretization and loaded group,
 * and finally sends the layout points through setTendonData. When no layout is given, it builds a
 * straight two-point one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZenviNia.Structure;
using ZenviNia.Ifc;
using Rhino.Geometry;
using SAP2000v1;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using Rhino.Geometry.Collections;


namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A frame-derived element whose profile is a list of layout points. mDiscretization is sent to
    /// SAP only when positive, and mGroupLoadedByTendon only when not empty.
    /// </summary>
    public class SAPTendon : SAPFrame
    {
        public double mDiscretization = 0;
        public List<SAPTendonLayoutPoint> mLayoutPoints = new List<SAPTendonLayoutPoint>();
        public string mGroupLoadedByTendon = "";

        public SAPTendon() : base() { }
        internal SAPTendon(int guid, int node, int elem, int resu) : base(guid, node, elem, resu) { }

        internal override bool BakeToModel(SAP2000v1.cSapModel model, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            double scaleFactor = opt.ScaleFactor, unitFactor = opt.UnitFactor;
            string loc01 = Name;
            StructPropSec sps = m_Model.AnalysisData.mFrameSections[mPropId];
            // Without a registered frame section, the section name falls back to UNDEFINED-
            // followed by the property id.
            string sectionName = "UNDEFINED-" + mPropId.ToString();
            if (sps != null) sectionName = sps.Name;

            // mNodeIds holds the node indices; only the first two are read, so a tendon always
            // spans mNodeIds[0] to mNodeIds[1].
            SapNode en = m_Model.AnalysisData.mSapNodes[mNodeIds[0]], en2 = m_Model.AnalysisData.mSapNodes[mNodeIds[1]];
            bool dummy = true;
            // A nonzero return from GetSpecialPoint is treated as the point being absent from SAP.
            // The node is then merged in before the tendon refers to it by name.
            if (model.PointObj.GetSpecialPoint(en.Name, ref dummy) != 0)
                en.MergeIntoModel(model, null, null, scaleFactor, unitFactor);
            if (model.PointObj.GetSpecialPoint(en2.Name, ref dummy) != 0)
                en2.MergeIntoModel(model, null, null, scaleFactor, unitFactor);
            // m_Name is passed by reference and receives the name the program assigns, which may
            // differ from loc01.
            model.TendonObj.AddByPoint(en.Name, en2.Name, ref m_Name, sectionName, loc01);
            if (mRotationAngle != 0)
                model.TendonObj.SetLocalAxes(m_Name, mRotationAngle, StructObj.ObjectItemType);
            if (Guid != System.Guid.Empty)
                model.TendonObj.SetGUID(m_Name, Guid.ToString());
            if (mDiscretization > 0)
                model.TendonObj.SetDiscretization(m_Name, mDiscretization, eItemType.Objects);
            if (!string.IsNullOrEmpty(mGroupLoadedByTendon))
                model.TendonObj.SetLoadedGroup(m_Name, mGroupLoadedByTendon, StructObj.ObjectItemType);

            // The default layout is a straight line: a start at the first node, then a linear
            // segment to the second.
            if (mLayoutPoints == null || mLayoutPoints.Count < 1)
                setDefaultLayoutPoints(en, en2);

            setTendonData(model, scaleFactor, unitFactor);
            return true;
        }

        /// <summary>
        /// Coordinates are multiplied by scaleFactor. Points whose mPoint is not valid, such as the
        /// Unset default, keep zero coordinates and type code 0 in the arrays but still count
        /// toward the total sent.
        /// </summary>
        private bool setTendonData(SAP2000v1.cSapModel model, double scaleFactor, double unitFactor)
        {
            int totCount = mLayoutPoints.Count;
            int[] pointType = new int[totCount];
            double[] x = new double[totCount];
            double[] y = new double[totCount];
            double[] z = new double[totCount];
            for (int i = 0; i < mLayoutPoints.Count; i++)
            {
                SAPTendonLayoutPoint p = mLayoutPoints[i];
                if (p.mPoint.IsValid)
                {
                    x[i] = p.mPoint.X * scaleFactor;
                    y[i] = p.mPoint.Y * scaleFactor;
                    z[i] = p.mPoint.Z * scaleFactor;
                    // Example: END_OF_PARABOLA has index 2 and is sent as 6, and TENDON_START is
                    // sent as 1.
                    pointType[i] = SAPTendonLayoutPoint.TENDONPOINTVALUE[(int)p.mPointType];
                }
            }
            model.TendonObj.SetTendonData(Name, mLayoutPoints.Count, ref pointType, ref x, ref y, ref z, string.Empty);
            return true;
        }

        /// <summary>
        /// Layout points take the nodes' positions in model units, and setTendonData scales them
        /// later.
        /// </summary>
        private void setDefaultLayoutPoints(SapNode en, SapNode en2)
        {
            List<SAPTendonLayoutPoint> ss = new List<SAPTendonLayoutPoint>();
            ss.Add(new SAPTendonLayoutPoint(en.Point, SAPTendonLayoutPoint.TENDONPOINTTYPE.TENDON_START));
            ss.Add(new SAPTendonLayoutPoint(en2.Point, SAPTendonLayoutPoint.TENDONPOINTTYPE.LINEAR_SEGMENT_PRIOR));
            mLayoutPoints = ss;
        }

    }

    /// <summary>
    /// Extends the curve element attributes with the tendon's discretization and loaded group. The
    /// copy constructor copies both along with the base attributes.
    /// </summary>
    public class SAPTendonAtts : StructElem.StructCurveElemAtts
    {
        public double mDiscretization = 0;
        public string mGroupLoadedByTendon = "";

        public SAPTendonAtts() : base() { }
        public SAPTendonAtts(string name, double compLimit, double tensionLimit, string groupLoadedByTendon, double discretization, Color col, int loNode, int loElem, double tol)
              : base(loElem, name, col, false, loNode, tol)
        {
            mDiscretization = discretization;
            mGroupLoadedByTendon = groupLoadedByTendon;
        }
        public SAPTendonAtts(SAPTendonAtts atts) : base(atts)
        {
            mDiscretization = atts.mDiscretization;
            mGroupLoadedByTendon = atts.mGroupLoadedByTendon;
        }
    }

    public class SAPTendonLayoutPoint
    {
        public enum TENDONPOINTTYPE
        {
            TENDON_START = 0,
            LINEAR_SEGMENT_PRIOR = 1,
            END_OF_PARABOLA = 2,
            INTERMEDIATE_OF_PARABOLA = 3,
            END_OF_CIRCLE = 4,
            INTERMEDIATE_OF_CIRCLE = 5, INVALID = -1,
        }

        /// <summary>
        /// Indexed by TENDONPOINTTYPE value to give the code SetTendonData receives, so the enum
        /// order and this array must stay aligned.
        /// </summary>
        public static int[] TENDONPOINTVALUE = new int[6] { 1, 2, 6, 7, 8, 9 };

        public Point3d mPoint = Point3d.Unset;
        public TENDONPOINTTYPE mPointType;

        public SAPTendonLayoutPoint() { }
        public SAPTendonLayoutPoint(Point3d point, TENDONPOINTTYPE pointType)
        {
            mPoint = point;
            mPointType = pointType;
        }
    }
}
