/*
 * Marker interface with no members; implementing it only adds a type to test for.
 */
namespace ZenviNia.Structure.Elements
{
    public interface IStructElement
    {
    }
}
