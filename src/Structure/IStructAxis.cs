/*
 * Exposes a numbered, named plane that serves as a structural axis.
 */
using Rhino.Geometry;

namespace ZenviNia.Structure
{
    public interface IStructAxis
    {
        int ID { get; }
        Plane Axis { get; }
        string Name { get; }
    }
}
