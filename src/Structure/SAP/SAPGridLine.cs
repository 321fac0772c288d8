/*
 * A grid line that belongs to the SAPGridAxis found by mAxisID among the model's grid axes.
 * ExportGridLineToTable writes one row per line. A general line is written as the start and end
 * points of its curve in the axis's own frame; any other line is written as a type and one
 * ordinate. The Local properties get that frame by rotating a copy of the curve back by the axis
 * angle around the axis origin.
 */
using SAP2000v1;
using Rhino.Geometry;
using ZenviNia.Geometry;
using System.Windows.Forms;

namespace ZenviNia.Structure.SAP
{
    public class SAPGridLine : StructGridLine
    {
        public SAPGridAxis Axis
        {
            // Null when the entry is not a SAPGridAxis.
            get { return m_Model.AnalysisData.mGridAxes[mAxisID] as SAPGridAxis; }
        }
        public SAPGridLine.GRIDLINETYPE mGridLineType;
        public int mAxisID = 0;
        internal int SortOrder = 0;
        internal double Ordinate = 0;
        /// <summary>
        /// The upper-case names share the values 0 to 3 with X, Y, Z and General, so each pair
        /// compares equal.
        /// </summary>
        public enum GRIDLINETYPE { X = 0, Y = 1, Z =2, General = 3, XGRID = X, YGRID = Y, ZGRID = Z, GENERAL = General };
        public const string mTableKeyGridId = "GridID";
        public const string mTableKeyGridAxis = "CoordSys";

        #region Properties

        /// <summary>
        /// The copy is rotated by minus the axis angle and then measured from the axis origin; e.g.
        /// origin (10, 0), angle π/2 and start (10, 5) give local X 5 and Y 0. The original curve
        /// is not changed, and a null curve gives 0.
        /// </summary>
        internal double LocalStartX
        {
            get
            {
                if (mCurve != null)
                {
                    Curve crv = mCurve.DuplicateCurve();
                    crv.Rotate(-1 * Axis.RotationAngle, Axis.mPlane.ZAxis, Axis.mPlane.Origin);
                    return crv.PointAtStart.X - Axis.mPlane.Origin.X;
                }
                return 0;
            }
        }
        internal double LocalEndX
        {
            get
            {
                if (mCurve != null)
                {
                    Curve crv = mCurve.DuplicateCurve();
                    crv.Rotate(-1 * Axis.RotationAngle, Axis.mPlane.ZAxis, Axis.mPlane.Origin);
                    return crv.PointAtEnd.X - Axis.mPlane.Origin.X;
                }
                return 0;
            }
        }
        internal double LocalStartY
        {
            get
            {
                if (mCurve != null)
                {
                    Curve crv = mCurve.DuplicateCurve();
                    crv.Rotate(-1 * Axis.RotationAngle, Axis.mPlane.ZAxis, Axis.mPlane.Origin);
                    return crv.PointAtStart.Y - Axis.mPlane.Origin.Y;
                }
                return 0;
            }
        }
        internal double LocalEndY
        {
            get
            {
                if (mCurve != null)
                {
                    Curve crv = mCurve.DuplicateCurve();
                    crv.Rotate(-1 * Axis.RotationAngle, Axis.mPlane.ZAxis, Axis.mPlane.Origin);
                    return crv.PointAtEnd.Y - Axis.mPlane.Origin.Y;
                }
                return 0;
            }
        }
        #endregion
        public SAPGridLine()
            : base()
        {
        }
        /// <summary>
        /// A line created without a type is general.
        /// </summary>
        public SAPGridLine(int id, string name, int axis, Curve crv)
            : base(id, name, crv)
        {
            mAxisID = axis;
            mGridLineType = GRIDLINETYPE.General;
        }
        public SAPGridLine(int id, string name, int axis, GRIDLINETYPE type, double ord, Curve crv)
            : base(id, name, crv)
        {
            mAxisID = axis;
            mGridLineType = type;
            Ordinate = ord;
        }
        /// <summary>
        /// Returns true on both paths; when Axis is null, no row is written.
        /// </summary>
        internal bool ExportGridLineToTable(cSapModel model, double forceFactor, ExportContext help)
        {
            SAPGridAxis sx = Axis;
            if (sx != null)
            {
                TableRecord rw = help.FindOrAddRow(SAP_GRIDLINE, m_Name);
                rw[StringTable.sgk(11375)] = Axis.m_Name;
                rw[SAP_AXISTYPE] = SAP_BOTH;
                rw[StringTable.sgk(11401)] = StringTable.sgk(11423);
                rw[SAP_GRIDLINE] = m_Name;
                // Colour type and bubble size are written only when the context's mAddedRows holds
                // exactly one row.
                if (help.mAddedRows.Count == 1)
                {
                    rw[SAP_COLOURTYPE] = SAP_FROMFIRST;
                    rw[SAP_BUBBLESIZE] = (1.5 * forceFactor).ToString(ggBasic.ni);
                }
                // General lines store the local start X and Y in RefX and RefY, and the local end
                // X and Y in ORDINATE and SAP_ZORDINATE, each multiplied by forceFactor.
                if (mGridLineType == GRIDLINETYPE.General)
                {
                    rw[SAP_LINEID] = SortOrder.ToString();
                    rw[RefX] = (LocalStartX * forceFactor).ToString(ggBasic.ni);
                    rw[RefY] = (LocalStartY * forceFactor).ToString(ggBasic.ni);
                    rw[ORDINATE] = (LocalEndX * forceFactor).ToString(ggBasic.ni);
                    rw[SAP_ZORDINATE] = (LocalEndY * forceFactor).ToString(ggBasic.ni);
                }
                else
                {
                    // The enum name is written as text, and the ordinate is multiplied by
                    // forceFactor.
                    rw[SAP_LINETYPE] = mGridLineType.ToString(ggBasic.ni);
                    rw[ORDINATE] = (Ordinate * forceFactor).ToString(ggBasic.ni);                   
                }
                // Y lines get one visible value, and every other type gets the other.
                rw[SAP_VISIBLE] = (mGridLineType == GRIDLINETYPE.Y) ? SAP_VALUEAY : SAP_VALUEBY;
                rw[SAP_SHOW] = SAP_NO;
                return true;
            }
            return true;
        }
        /// <summary>
        /// Returns the world YZ plane for every line.
        /// </summary>
        public Plane getVertPlane()
        {
            return Plane.WorldYZ;
        }
    }
}
