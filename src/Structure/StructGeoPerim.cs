/*
 * Builds a section outline from a polyline by moving each point from XY into the section's YZ
 * plane, dropping a repeated closing point and taking the width and height from its bounding box.
 * getCurve rebuilds the closed outline from those corners, rounding each one that has a radius.
 */
using System;
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.Structure.Props;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Section given by its outline: a closed polygon (drawn in XY, taken as the section's
    /// Y and Z) whose corners may be rounded, mPointRadi holding one radius per corner.
    /// </summary>
    public class StructGeoPerim : StructBaseProperties
    {
        internal Polyline mPerimeter = new Polyline();
        internal List<double> mPointRadi = new List<double>();

        public StructGeoPerim(Polyline pl)
        {
            foreach (Point3d p in pl)
                mPerimeter.Add(new Point3d(0, p.X, p.Y));
            // Dropping the closing duplicate keeps each corner once, so corner indices match
            // mPointRadi.
            if (mPerimeter.Count > 1 && mPerimeter[0].DistanceTo(mPerimeter[mPerimeter.Count - 1]) < 1e-9)
                mPerimeter.RemoveAt(mPerimeter.Count - 1);
            if (mPerimeter.Count > 2)
            {
                // Width is the Y span and height the Z span, e.g. a 2 by 5 rectangle gives mb 2
                // and mh 5; with fewer than three points neither is set here.
                BoundingBox bb = new PolylineCurve(mPerimeter).GetBoundingBox(true);
                mb = bb.Max.Y - bb.Min.Y;
                mh = bb.Max.Z - bb.Min.Z;
            }
        }

        /// <summary>
        /// The closed outline; with fillets each corner with a radius is rounded by an arc of
        /// eight segments tangent to its two edges.
        /// </summary>
        protected override Curve getCurve(bool fillets)
        {
            int n = mPerimeter.Count;
            if (n < 3)
                return null;
            Polyline pl = new Polyline();
            for (int i = 0; i < n; i++)
            {
                Point3d c = mPerimeter[i];
                double r = fillets && i < mPointRadi.Count ? mPointRadi[i] : 0;
                // Both vectors run from the corner to its neighbours, wrapping at the ends.
                Vector3d a = mPerimeter[(i + n - 1) % n] - c, b = mPerimeter[(i + 1) % n] - c;
                double la = a.Length, lb = b.Length;
                if (r <= 0 || la < 1e-12 || lb < 1e-12)
                {
                    pl.Add(c);
                    continue;
                }
                a.Unitize();
                b.Unitize();
                double half = Math.Acos(Math.Max(-1, Math.Min(1, a * b))) / 2;
                // The tangent distance is r / tan(half), capped at half the shorter edge; a square
                // corner with r 1 gives 1, but edges of length 1 cap it at 0.5.
                double d = Math.Min(r / Math.Tan(half), Math.Min(la, lb) / 2);
                Vector3d bis = a + b;
                // A zero angle or opposite edges (bisector of zero length) leave the sharp corner.
                if (half < 1e-9 || !bis.Unitize())
                {
                    pl.Add(c);
                    continue;
                }
                // The centre lies on the bisector at d / cos(half) from the corner.
                Point3d centre = c + bis * (d / Math.Cos(half));
                Point3d p0 = c + a * d, p1 = c + b * d;
                Vector3d v0 = p0 - centre, v1 = p1 - centre;
                double rad = v0.Length, sweep = Math.Acos(Math.Max(-1, Math.Min(1, (v0 * v1) / (rad * v1.Length))));
                Vector3d axis = Vector3d.CrossProduct(v0, v1);
                axis.Unitize();
                for (int k = 0; k <= 8; k++)
                {
                    Vector3d v = v0;
                    // Rotating v0 in steps of sweep/8 gives points from p0 to p1.
                    v.Transform(Rhino.Geometry.Transform.Rotation(sweep * k / 8, axis, Point3d.Origin));
                    pl.Add(centre + v);
                }
            }
            // Repeating the first point closes the curve.
            pl.Add(pl[0]);
            return new PolylineCurve(pl);
        }
    }
}
