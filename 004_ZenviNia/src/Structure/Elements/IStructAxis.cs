using Rhino.Geometry;

namespace ZenviNia.Structure.Elements
{
    public interface IStructAxis
    {
        int ID { get; }
        Plane Axis { get; }
        string Name { get; }
    }
}
