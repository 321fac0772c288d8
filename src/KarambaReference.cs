/*
 * Reference choices: latest, then second-, third- and fourth-to-last, or None.
 */
namespace ZenviNia
{
#pragma warning disable 1591

    internal enum KarambaReference {
        Latest,
        Penultimate,
        Antepenultimate,
        Preantepenultimate,
        None }

}
