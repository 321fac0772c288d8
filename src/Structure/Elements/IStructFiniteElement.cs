/*
 * Exposes a finite element's integer id and its face as a Rhino mesh.
 */
using Rhino.Geometry;

namespace ZenviNia.Structure.Elements
{
    public interface IStructFiniteElement
    {
        int ID { get; }
        Mesh Face { get; }
    }
}
