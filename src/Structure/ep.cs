namespace ZenviNia.Structure
{
    /// <summary>
    /// Pair of node ids (mNodeA, mNodeB) that count as used when nodes are drawn.
    /// </summary>
    public class ep
    {
        internal int mNodeA = -1;
        internal int mNodeB = -1;
    }
}
