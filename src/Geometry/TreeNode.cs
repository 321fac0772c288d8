namespace ZenviNia.Geometry
{
    /// <summary>
    /// An entry of a NodeOctree: the caller's data at a location.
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
    }
}
