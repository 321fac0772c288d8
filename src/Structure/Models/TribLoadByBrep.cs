using Rhino.Geometry;

namespace ZenviNia.Structure.Models
{
    /// <summary>
    /// Pressure mapped by a surface: a point of the structure is taken from the structure plane
    /// to the same place on the loading plane, and the pressure there is the height of the
    /// surface above the loading plane.
    /// </summary>
    public class TribLoadByBrep : TribLoadDefinition
    {
        internal Brep mIntensity;
        internal Plane mStructurePlane, mLoadingPlane;

        public TribLoadByBrep(Brep intensity, Plane structurePlane, Plane loadingPlane)
        {
            mIntensity = intensity;
            mStructurePlane = structurePlane;
            mLoadingPlane = loadingPlane;
        }
        internal override double PressureAt(Point3d pt)
        {
            Point3d local;
            mStructurePlane.RemapToPlaneSpace(pt, out local);
            Point3d onLoading = mLoadingPlane.PointAt(local.X, local.Y, 0);
            Point3d cp;
            ComponentIndex ci;
            double s, t;
            Vector3d n;
            if (mIntensity == null || !mIntensity.ClosestPoint(onLoading, out cp, out ci, out s, out t, 0, out n))
                return 0;
            return mLoadingPlane.DistanceTo(cp);
        }
    }
}
