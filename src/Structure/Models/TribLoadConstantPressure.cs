/*
 * Ignores the point asked about and returns the pressure given at construction, so the whole area
 * gets one value.
 */
using Rhino.Geometry;

namespace ZenviNia.Structure.Models
{
    /// <summary>
    /// The same pressure everywhere.
    /// </summary>
    public class TribLoadConstantPressure : TribLoadDefinition
    {
        internal double mPressure;
        public TribLoadConstantPressure(double pressure) { mPressure = pressure; }
        internal override double PressureAt(Point3d pt) { return mPressure; }
    }
}
