namespace ZenviNia.Geometry
{
    /// <summary>
    /// An entry of a NodeOctree: the caller's data (awt is the same value) at a location.
    /// </summary>
    public class TreeNode<T, L>
    {
        public T data;
        public L point;
        public TreeNode(T data, L point)
        {
            this.data = data;
            this.point = point;
        }
        public T awt { get { return data; } }
    }
}
