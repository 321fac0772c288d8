using Rhino.Geometry;

namespace ZenviNia.Structure.Elements
{
    public interface IStructFiniteElement
    {
        int ID { get; }
        Brep Face { get; }
    }
}
