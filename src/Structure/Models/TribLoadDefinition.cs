using Rhino.Geometry;

namespace ZenviNia.Structure.Models
{
    /// <summary>
    /// How the pressure on a tributary area is found from where the area lies.
    /// </summary>
    public abstract class TribLoadDefinition
    {
        /// <summary>
        /// Pressure at a point of the structure.
        /// </summary>
        internal abstract double PressureAt(Point3d pt);
    }
}
