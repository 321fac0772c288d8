using System;
using Rhino.Geometry;

namespace ZenviNia.Geometry
{
    internal static class BasicOpenNurbs
    {
        // The angle between two vectors, 0 to pi.
        internal static double calcAngleBetweenVectors(Vector3d a, Vector3d b)
        {
            double len = a.Length * b.Length;
            return len == 0 ? 0 : Math.Acos(Math.Max(-1, Math.Min(1, a * b / len)));
        }
        // The angle that turns a onto b about axis, right-handed, -pi to pi.
        internal static double calcAngleBetweenVectors(Vector3d axis, Vector3d a, Vector3d b)
        {
            axis.Unitize();
            return Math.Atan2(Vector3d.CrossProduct(a, b) * axis, a * b);
        }
    }
}
