using System;
using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Geometry
{
    /// <summary>
    /// Spatial index of points with ids. Points closer than the tolerance are the same node: a
    /// search returns the nearest stored node within tolerance, or null. Points are kept in
    /// cubic cells as big as the tolerance, so a search only visits the 27 cells around it.
    /// </summary>
    public class NodeOctree
    {
        private readonly double mTol, mCell;
        private readonly Dictionary<long, List<TreeNode<int, PointLocation>>> mCells = new Dictionary<long, List<TreeNode<int, PointLocation>>>();
        private readonly Dictionary<int, TreeNode<int, PointLocation>> mById = new Dictionary<int, TreeNode<int, PointLocation>>();

        public NodeOctree(double tolerance)
        {
            mTol = tolerance;
            mCell = Math.Max(tolerance, 1e-9);
        }
        // The bounding box of the points to come is not needed by the cells.
        public NodeOctree(double tolerance, BoundingBox bounds) : this(tolerance) { }

        private long Key(long i, long j, long k)
        {
            return (i * 73856093) ^ (j * 19349663) ^ (k * 83492791);
        }
        private long Index(double v)
        {
            return (long)Math.Floor(v / mCell);
        }
        public void insertNode(TreeNode<int, PointLocation> node)
        {
            Point3d p = node.point.Location;
            long key = Key(Index(p.X), Index(p.Y), Index(p.Z));
            List<TreeNode<int, PointLocation>> cell;
            if (!mCells.TryGetValue(key, out cell))
                mCells[key] = cell = new List<TreeNode<int, PointLocation>>();
            cell.Add(node);
        }
        public TreeNode<int, PointLocation> addPoint(int id, Point3d pt)
        {
            TreeNode<int, PointLocation> node = new TreeNode<int, PointLocation>(id, new PointLocation(pt));
            insertNode(node);
            mById[id] = node;
            return node;
        }
        public TreeNode<int, PointLocation> nearestSearchPoint(Point3d pt)
        {
            TreeNode<int, PointLocation> best = null;
            double bestDist = mTol;
            long x = Index(pt.X), y = Index(pt.Y), z = Index(pt.Z);
            for (long i = x - 1; i <= x + 1; i++)
                for (long j = y - 1; j <= y + 1; j++)
                    for (long k = z - 1; k <= z + 1; k++)
                    {
                        List<TreeNode<int, PointLocation>> cell;
                        if (!mCells.TryGetValue(Key(i, j, k), out cell))
                            continue;
                        foreach (TreeNode<int, PointLocation> n in cell)
                        {
                            double d = n.point.Location.DistanceTo(pt);
                            if (d <= bestDist)
                            {
                                best = n;
                                bestDist = d;
                            }
                        }
                    }
            return best;
        }
        /// <summary>
        /// Moves the point with this id to the location, adding it when it is not there yet.
        /// True when an existing point was moved.
        /// </summary>
        public bool TryReplace(int id, Point3d location)
        {
            TreeNode<int, PointLocation> old;
            bool found = mById.TryGetValue(id, out old);
            if (found)
            {
                Point3d p = old.point.Location;
                mCells[Key(Index(p.X), Index(p.Y), Index(p.Z))].Remove(old);
            }
            addPoint(id, location);
            return found;
        }
    }
}
