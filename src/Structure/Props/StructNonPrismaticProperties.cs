/*
 * Adds nothing to the base, so it behaves as a general section without an outline.
 */
namespace ZenviNia.Structure.Props
{
    public class StructNonPrismaticProperties : StructBaseProperties
    {
    }
}
