using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using ZenviNia.Ifc;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Grid line of the model, given by its curve in model units. The names below are the table
    /// and field names a grid line is written to the analysis program with.
    /// </summary>
    public class StructGridLine : StructObj
    {
        internal const string SAP_GRIDLINE = "GridID", ORDINATE = "Ordinate", RefX = "RefX", RefY = "RefY", SAP_ZORDINATE = "Ordinate2";
        internal const string SAP_AXISTYPE = "AxisDir", SAP_BOTH = "Both", SAP_COLOURTYPE = "LineColor", SAP_FROMFIRST = "FromFirst", SAP_BUBBLESIZE = "BubbleSize";
        internal const string SAP_LINEID = "LineID", SAP_LINETYPE = "LineType", SAP_VISIBLE = "BubbleLoc", SAP_VALUEAY = "End", SAP_VALUEBY = "Start", SAP_SHOW = "AllVisible", SAP_NO = "No";

        internal Curve mCurve;

        public StructGridLine() { }
        public StructGridLine(int id, string name, Curve crv) : base(id, name)
        {
            mCurve = crv;
        }

        /// <summary>
        /// A copy of the line, in drawing units when toCAD is set.
        /// </summary>
        internal Curve getCurve(bool toCAD)
        {
            if (mCurve == null)
                return null;
            Curve c = mCurve.DuplicateCurve();
            if (toCAD)
                c.Transform(GGRhino.GGRhino.mXformToCAD);
            return c;
        }

        /// <summary>
        /// Draws the grid line, named after it, replacing the one drawn before.
        /// </summary>
        internal bool draw(RhinoDoc doc)
        {
            Curve c = getCurve(true);
            if (doc == null || c == null)
                return false;
            if (Guid != System.Guid.Empty)
                doc.Objects.Delete(Guid, true);
            ObjectAttributes attr = doc.CreateDefaultAttributes();
            attr.Name = m_Name;
            Guid = doc.Objects.AddCurve(c, attr);
            return true;
        }

        /// <summary>
        /// The line as an IFC grid axis tagged with its name; null without a curve.
        /// </summary>
        internal IfcGridAxis gridAxis(DatabaseIfc db)
        {
            if (mCurve == null)
                return null;
            return new IfcGridAxis(db, m_Name, new Line(mCurve.PointAtStart, mCurve.PointAtEnd));
        }

        public override string ToString()
        {
            return "GridLine " + m_Name;
        }
    }
}
