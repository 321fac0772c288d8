/*
 * Describes a section cut and writes it into a SAP2000 model. A cut is defined either by a
 * quadrilateral of four points or, when there is none, by a group, and it may carry a local-axis
 * plane. Orientation builds the cut's frame from the quad (or from localAxis), a user rotation
 * angle and the auto-orientation flag, then moves the frame into CAD space. DirectionZ and
 * DirectionX read the axes of that frame. updateCOM first defines the cut through the SectCut
 * interface, then sets its local axes, result location and result side, and returns early if the
 * definition fails.
 */
using ZenviNia.Structure;
using Rhino.Geometry;
using SAP2000v1;
using System;

namespace ZenviNia.Structure.SAP
{
    public class SAPSectionCut : StructObj
    {
        /// <summary>
        /// Group name sent with both the quad definition and the group definition.
        /// </summary>
        private string mGroupName = "";
        internal SAPSectionCutType cutType;
        public Polyline mQuadCut = null;
        /// <summary>
        /// When false, Orientation keeps the quad's first edge (or localAxis X) as X instead of
        /// deriving X from a global axis.
        /// </summary>
        internal bool autoOrientation = true;
        /// <summary>
        /// Read by Orientation only when mQuadCut is null, and by SetAxisAngle.
        /// </summary>
        internal Plane localAxis;
		private bool muTransformWithOriginObjectRest = true;
        private int muOriginalObjectResultLocation = 1;
        public bool DefaultResultLocation { get { return muTransformWithOriginObjectRest; } set { muTransformWithOriginObjectRest = value; } }
        public int ResultSide { get { return muOriginalObjectResultLocation; } set { muOriginalObjectResultLocation = value; } }
        internal string analysisName = StringTable.sgk(62563);
        /// <summary>
        /// Each read rebuilds the whole Orientation plane before unitizing its Z axis.
        /// </summary>
        internal Vector3d DirectionZ { get { Vector3d aa = Orientation.ZAxis; ; aa.Unitize(); return aa; } }
        internal Vector3d DirectionX { get { Vector3d aa = Orientation.XAxis; aa.Unitize(); return aa; } }
        private double muAngleDesign = 0;
        public double AngleDesign { get { return muAngleDesign; } set { muAngleDesign = value; } }
        public virtual Plane Orientation
        {
            get
            {
                Plane rhinoPlane = Plane.Unset;
                Vector3d zAxis = Vector3d.Unset, dir = Vector3d.Unset;
                Point3d o = Point3d.Unset;
                if (mQuadCut != null)
                {
                    Point3d p0 = mQuadCut[0], la = mQuadCut[1], lb = mQuadCut[2], p3 = mQuadCut[3];
                    // normal and lb1 are the diagonals p0→p2 and p1→p3. Their cross product is
                    // normal to the quad, and the first edge p0→p1 becomes dir.
                    Vector3d normal = lb - p0, lb1 = p3 - la;
                    dir = la - p0;
                    normal.Unitize(); lb1.Unitize();
                    zAxis = Vector3d.CrossProduct(normal, lb1);
                    zAxis.Unitize();
                    // Origin is the centroid, already scaled by Centroid.
                    o = Centroid();
                }
                else
                {
                    zAxis = localAxis.Normal;
                    o = localAxis.Origin;
                    dir = new Vector3d(localAxis.XAxis);
                }
                if (!autoOrientation)
                {
                    // Without auto orientation, X follows dir and Y is z × dir, which is
                    // perpendicular to both.
                    dir.Unitize();
                    Vector3d yAxis = Vector3d.CrossProduct(zAxis, dir);
                    // Angles below 1e-6 degrees are treated as zero. Otherwise dir and Y are
                    // turned by mAngle, converted from degrees to radians, about zAxis.
                    if (Math.Abs(mAngle) > 0.000001)
                    {
                        Transform xformrot1 = Transform.Rotation(mAngle * Math.PI / 180d, zAxis, Point3d.Origin);
                        dir.Transform(xformrot1);
                        yAxis.Transform(xformrot1);
                    }
                    rhinoPlane = new Plane(o, dir, yAxis);
                }
                else if (Math.Abs(Math.Cos(ZenviNia.Geometry.BasicOpenNurbs.calcAngleBetweenVectors(Vector3d.XAxis, zAxis))) > m_Model.AngleCosineTolerance)
                {
                    // Auto orientation when zAxis is nearly parallel to global X (|cos| above the
                    // tolerance): z × X would vanish there, so global Z is used instead. For
                    // example, z = (1,0,0) gives y = (0,-1,0) and x = (0,0,1).
                    Vector3d yAxis = Vector3d.CrossProduct(zAxis, Vector3d.ZAxis);
                    yAxis.Unitize();
                    dir = Vector3d.CrossProduct(yAxis, zAxis);
                    if (Math.Abs(mAngle) > 0.000001)
                    {
                        Transform xformrot1 = Transform.Rotation(mAngle * Math.PI / 180d, zAxis, Point3d.Origin);
                        dir.Transform(xformrot1);
                        yAxis.Transform(xformrot1);
                    }
                    rhinoPlane = new Plane(o, dir, yAxis);
                }
                else
                {
                    // Otherwise y = z × X. For example, z = (0,0,1) gives y = (0,1,0) and x = y ×
                    // z = (1,0,0).
                    Vector3d yAxis = Vector3d.CrossProduct(zAxis, Vector3d.XAxis);
                    yAxis.Unitize();
                    dir = Vector3d.CrossProduct(yAxis, zAxis);
                    if (Math.Abs(mAngle) > 0.000001)
                    {
                        Transform xformrot1 = Transform.Rotation(mAngle * Math.PI / 180d, zAxis, Point3d.Origin);
                        dir.Transform(xformrot1);
                        yAxis.Transform(xformrot1);
                    }
                    rhinoPlane = new Plane(o, dir, yAxis);
                }
                // The finished plane is moved by mXformToCAD, so DirectionZ and DirectionX report
                // CAD-space axes.
                rhinoPlane.Transform(GGRhino.GGRhino.mXformToCAD);
                return rhinoPlane;
            }
        }

        /// <summary>
        /// Adds up every point of mQuadCut and multiplies the sum by mScaleFromCAD / 4, averaging
        /// and scaling in one step; the divisor expects exactly four points. Returns Point3d.Unset
        /// when there is no quad.
        /// </summary>
        internal Point3d Centroid()
        {
            if (mQuadCut != null)
            {
                Point3d sum = Point3d.Origin;
                foreach (Point3d p in mQuadCut)
                    sum += p;
                double l = GGRhino.GGRhino.mScaleFromCAD / 4;
                sum = new Point3d(l * sum.X, l * sum.Y, l * sum.Z);
                return sum;
            }
            return Point3d.Unset;
        }

        /// <summary>
        /// Rotation in degrees about the cut's Z axis, applied by every branch of Orientation.
        /// </summary>
        internal double mAngle{ get { return mGlobalRotationAngleDegrees; } set { mGlobalRotationAngleDegrees = value; } }
        private double mGlobalRotationAngleDegrees = 0;

        public SAPSectionCut()
        {
        }
        public SAPSectionCut(int ID, string name, string groupname, Polyline quadCut, Plane localaxis) : base(ID, name)
        {
            analysisName = StringTable.sgk(62572);
            mGroupName = groupname;
            mQuadCut = quadCut;
            localAxis = localaxis;
        }
        /// <summary>
        /// The given angle is kept only when direction is invalid. A valid direction replaces it
        /// with the angle computed from localAxis Z, localAxis X and the unitized direction,
        /// converted from radians to degrees. Always returns true.
        /// </summary>
        internal bool SetAxisAngle(Vector3d direction, double angleDegrees)
        {
            mAngle = angleDegrees;
            if (direction.IsValid)
            {
                direction.Unitize();
                mAngle = ZenviNia.Geometry.BasicOpenNurbs.calcAngleBetweenVectors(localAxis.ZAxis, localAxis.XAxis, direction) * 180 / Math.PI;
            }
            return true;
        }
        /// <summary>
        /// Quad coordinates are multiplied by lengthscalefactor before they are sent. The quad
        /// fills four-slot arrays, so it must hold exactly four points, because a fifth would index
        /// past the arrays.
        /// </summary>
        public bool updateCOM(SAP2000v1.cSapModel model, double lengthscalefactor)
        {
            if (mQuadCut != null)
            {
                double[] xs = new double[4] { 0, 0, 0, 0 }, ys = new double[4] { 0, 0, 0, 0 }, zs = new double[4] { 0, 0, 0, 0 };
                int i = 0;
                foreach (Point3d p in mQuadCut)
                {
                    xs[i] = p.X * lengthscalefactor;
                    ys[i] = p.Y * lengthscalefactor;
                    zs[i] = p.Z * lengthscalefactor;
                    i++;
                }
                // cutType is zero-based and the API code is one-based, hence the + 1. A nonzero
                // return prints a message with the cut name and returns false before anything else
                // is set.
                if (model.SectCut.SetByQuad(m_Name, mGroupName, (int)cutType + 1, ref xs, ref ys, ref zs) != 0)
                {
                    ggBasic.printMessage(StringTable.sgk(62581) + m_Name);
                    return false;
                }
            }
            else if (model.SectCut.SetByGroup(m_Name, mGroupName, (int)cutType + 1) != 0)
            {
                ggBasic.printMessage(StringTable.sgk(62581) + m_Name);
                return false;
            }
            // Advanced cuts get their axes as two user vectors, DirectionZ first and DirectionX
            // second, and only when Orientation gives a valid plane. Other cuts get the design
            // angle instead.
            if (cutType == SAPSectionCutType.ADVANCED)
            {
                Plane r = Orientation;
                if (r.IsValid)
                {
                    int[] i1 = new int[2] { 0, 0 };
                    string[] s1 = new string[2];
                    double[] d1 = new double[3] { DirectionZ.X, DirectionZ.Y, DirectionZ.Z };
                    int[] i2 = new int[2] { 0, 0 };
                    string[] s2 = new string[2];
                    double[] d2 = new double[3] { DirectionX.X, DirectionX.Y, DirectionX.Z };
                    model.SectCut.SetLocalAxesAdvancedAnalysis(m_Name, true, 3, analysisName, ref i1, ref s1, ref d1, 12, 3, analysisName, ref i2, ref s2, ref d2);
                }
            }
            else
            {
                model.SectCut.SetLocalAxesAngleDesign(m_Name, AngleDesign);
                // The result location is sent only when the default is turned off, with all three
                // coordinates set to 0.
                if (DefaultResultLocation == false)
                {
                    model.SectCut.SetResultLocation(m_Name, DefaultResultLocation, 0, 0, 0);
                }
            }
            // The result side is set for every cut whose definition succeeded.
            model.SectCut.SetResultsSide(m_Name, ResultSide);
            return true;
        }
    }
}
