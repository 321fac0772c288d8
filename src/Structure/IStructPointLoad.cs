/*
 * Declares no members; implementing types are marked by it alone.
 */
namespace ZenviNia.Structure
{
    public interface IStructPointLoad
    {
    }
}
