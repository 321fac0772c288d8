/*
 * Exposes a structural node's number and its settable location point.
 */
using Rhino.Geometry;

namespace ZenviNia.Structure
{
    public interface IStructNode
    {
        int ID { get; }
        Point3d Point { get; set; }
    }
}
