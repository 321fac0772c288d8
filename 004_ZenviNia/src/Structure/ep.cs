namespace ZenviNia.Structure
{
    /// <summary>
    /// Pair of node ids (cni, cnh) that count as used when nodes are drawn.
    /// </summary>
    public class ep
    {
        internal int cni = -1;
        internal int cnh = -1;
    }
}
