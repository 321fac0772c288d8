/*
 * Exposes the surface of a structural area as a Brep.
 */
using Rhino.Geometry;

namespace ZenviNia.Structure
{
    public interface IStructArea
    {
        Brep Face { get; }
    }
}
