/*
 * Contract for objects that expose an integer ID as combination candidates.
 */
namespace ZenviNia.GH.Structure
{
    public interface IGH_ComboCandidate
    {
        int ID { get; }
    }
}
