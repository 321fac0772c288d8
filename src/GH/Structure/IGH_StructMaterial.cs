/*
 * Contract for structural materials that expose a readable Name string.
 */
namespace ZenviNia.GH.Structure
{
    public interface IGH_StructMaterial
    {
        string Name { get; }
    }
}
