/*
 * Exposes an element's centre line as a read-only Rhino curve.
 */
using Rhino.Geometry;

namespace ZenviNia.Structure.Elements
{
    public interface IStructLine
    {
        Curve CentLine { get; }
    }
}
