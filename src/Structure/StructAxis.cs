using Rhino.Geometry;
using ZenviNia.Structure.Elements;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Coordinate system of the model (global, grid or local), given by its plane mPlane. The
    /// names below are the table and field names an axis is written to the analysis program with.
    /// </summary>
    public class StructAxis : StructObj, IStructAxis
    {
        internal const string SAP_AXES = "CoordSys", SAP_CSYS = "GLOBAL", SAP_BASE = "Base", SAP_GENERAL = "General", SAP_CARTESIAN = "Cartesian";
        internal const string SAP_COLOUR = "Color", SAP_COLOUR_RED = "Red";
        internal const string CSI_COLUMN_GLOBALCSYSNAME = "GlobalCSys", CSI_COLUMN_TYPE = "Type", CSI_COLUMN_GLOBALX = "GlobalX", CSI_COLUMN_GLOBALY = "GlobalY";
        internal const string CSI_COLUMN_ANGLE = "Angle", CSI_COLUMN_ALIASSTORY = "AliasStory", CSI_COLUMN_VISIBLE = "Visible", CSI_COLUMN_BUBBLELOCPOINT = "BubbleLoc", CSI_COLUMN_BUBBLESIZE = "BubbleSize";

        internal Plane mPlane = Plane.WorldXY;
        internal STRUCTAXISTYPE mType = STRUCTAXISTYPE.CART;

        public StructAxis() { }
        public StructAxis(int id, string name, STRUCTAXISTYPE type, Plane plane) : base(id, name)
        {
            mType = type;
            mPlane = plane;
        }

        public Plane Axis { get { return mPlane; } set { mPlane = value; } }

        public override string ToString()
        {
            return "Axis " + m_Name + " type=" + mType.ToString() + " origin=" + mPlane.Origin.ToString();
        }
    }
}
