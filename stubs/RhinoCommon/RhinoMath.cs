// Stand-in for RhinoCommon (Rhino, a CAD system) math helpers: written from this project's calls; not the real library.
using System;

namespace Rhino
{
  public static class RhinoMath
  {
    public const double UnsetValue = -1.23432101234321E+308;
    public const double ZeroTolerance = 2.3283064365386963E-10;
    public static bool IsValidDouble(double x) => x != UnsetValue && !double.IsNaN(x) && !double.IsInfinity(x);
    public static double ToDegrees(double radians) => radians * 180.0 / Math.PI;
    public static double ToRadians(double degrees) => degrees * Math.PI / 180.0;
  }
}
