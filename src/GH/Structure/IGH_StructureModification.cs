/*
 * Contract for objects that supply a ModifyModel through one method.
 */
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public interface IGH_StructureModification
    {
        ModifyModel GetModification();
    }
}
