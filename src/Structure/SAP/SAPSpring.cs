/*
 * Holds spring settings for SAP2000 objects. springKind chooses between two forms: a simple spring
 * with a stiffness and tension/compression behaviour, or a link spring that refers to a link
 * property by name. The subclasses for lines, areas and solids add how the spring's local axis is
 * found, either parallel to a local axis, normal to a face, or along a user vector.
 */
using ZenviNia.Geometry;
using Rhino.Geometry;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    public class SAPSpring : StructObj
    {
        public enum SIMPLESPRINGTYPE
        {
            TENSION_COMPRESSION = 0,
            COMPRESSION_ONLY = 1,
            /// <summary>
            /// Compression is another name for COMPRESSION_ONLY, with value 1.
            /// </summary>
            TENSION_ONLY = 2, Compression = COMPRESSION_ONLY
        }
        public enum SPRINGTYPE
        {
            /// <summary>
            /// Numbered from 1, unlike the other enums here.
            /// </summary>
            SIMPLE_SPRING = 1,
            LINK_PROP = 2,
        }
        internal SPRINGTYPE springKind = SPRINGTYPE.SIMPLE_SPRING;
        internal string linkName = "";
        internal SIMPLESPRINGTYPE springType;
        internal double stiffness;
        internal CARTAXIS direction;
        internal bool directionNegative;
        internal double angle;
        internal bool useSiScale;
        internal string label = StringTable.sgk(4350);
        internal bool replace = true;
        public SAPSpring()
        {
        }
        /// <summary>
        /// replace is first set to true and then overwritten by the argument, so the argument
        /// decides. label gets a different table string from the one the parameterless constructor
        /// keeps.
        /// </summary>
        public SAPSpring(double stifness, SIMPLESPRINGTYPE springType, CARTAXIS direction, bool dirNegative, bool replace)
        {
            springKind = SPRINGTYPE.SIMPLE_SPRING;
            linkName = "";
            label = StringTable.sgk(4344);
            this.replace = true;
            springKind = SPRINGTYPE.SIMPLE_SPRING;
            this.springType = springType;
            stiffness = stifness;
            this.direction = direction;
            directionNegative = dirNegative;
            this.replace = replace;
        }
    }
    public class SAPLineSpring : SAPSpring
    {
        public enum SPRINGLOCALONETYPE
        {
            PARALLEL_FRAME_LOCAL_AXIS = 0,
            FRAME_23_PLANE = 1,
            USER_SPECIFIED_VECTOR = 2,
        }
        internal SPRINGLOCALONETYPE localAxisType;
        internal double localAngle;
        internal Vector3d userVector = Vector3d.Unset;
        public SAPLineSpring()
        {
        }
        /// <summary>
        /// link must not be null, since its Name is read. stiffness stays 0 and springType keeps
        /// its default TENSION_COMPRESSION.
        /// </summary>
        public SAPLineSpring(SAPSectLink link, CARTAXIS direction, bool dirNegative, double angle, bool replace)
        {
            springKind = SPRINGTYPE.LINK_PROP;
            linkName = link.Name;
            this.direction = direction;
            directionNegative = dirNegative;
            this.angle = angle;
            this.replace = replace;
        }
        /// <summary>
        /// Same as the base constructor, plus the SI scale flag, which only this constructor sets.
        /// </summary>
        public SAPLineSpring(double stifness, SAPSpring.SIMPLESPRINGTYPE springType, CARTAXIS direction, bool dirNegative, bool replace, bool siScale) : base(
            stifness, springType, direction, dirNegative, replace)
        {
            useSiScale = siScale;
        }
    }
    public class SAPAreaSpring : SAPSpring
    {
        public enum SPRINGLOCALONETYPE
        {
            PARALLEL_AREA_LOCAL_AXIS = 0,
            NORMAL_AREA_FACE = 1,
            USER_SPECIFIED_VECTOR = 2,
        }
        internal SPRINGLOCALONETYPE localAxisType = SPRINGLOCALONETYPE.NORMAL_AREA_FACE;
        /// <summary>
        /// -2 until a constructor sets it; solid springs start at 1 instead.
        /// </summary>
        internal int faceIndex = -2;
        internal bool outwardFacing = true;
        /// <summary>
        /// Face-normal area spring: direction is fixed to positive X and replace to true, while the
        /// face index and outward flag are stored.
        /// </summary>
        public SAPAreaSpring(double stifness, SAPSpring.SIMPLESPRINGTYPE springType, int face, bool outward) : base(stifness, springType, CARTAXIS.X, false, true)
        {
            faceIndex = face;
            outwardFacing = outward;
        }
        /// <summary>
        /// Area spring parallel to a local axis: axis and negative give the direction,
        /// localAxisType is switched away from its face-normal default, and replace is true.
        /// </summary>
        public SAPAreaSpring(double stifness, SAPSpring.SIMPLESPRINGTYPE springType, CARTAXIS axis, bool negative, int face) : base(stifness, springType, axis, negative, true)
        {
            localAxisType = SPRINGLOCALONETYPE.PARALLEL_AREA_LOCAL_AXIS;
            faceIndex = face;
        }
        public SAPAreaSpring()
        {
        }
    }
    public class SAPSolidSpring : SAPSpring
    {
        public enum SPRINGLOCALONETYPE
        {
            PARALLEL_SOLID_LOCAL_AXIS = 0,
            NORMAL_SOLID_FACE = 1,
            USER_SPECIFIED_VECTOR = 2,
        }
        internal SPRINGLOCALONETYPE localAxisType = SPRINGLOCALONETYPE.NORMAL_SOLID_FACE;
        internal int faceIndex = 1;
        internal bool outwardFacing = true;
        public SAPSolidSpring()
        {
        }
        /// <summary>
        /// Face-normal solid spring: direction is fixed to positive X and replace to true, and the
        /// default face 1 is overwritten by face.
        /// </summary>
        public SAPSolidSpring(double stifness, SAPSpring.SIMPLESPRINGTYPE springType, int face, bool outward) : base(stifness, springType, CARTAXIS.X, false, true)
        {
            faceIndex = face;
            outwardFacing = outward;
        }
    }
}
