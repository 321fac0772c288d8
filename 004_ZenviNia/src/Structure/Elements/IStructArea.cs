using Rhino.Geometry;

namespace ZenviNia.Structure.Elements
{
    public interface IStructArea
    {
        Brep Face { get; }
    }
}
