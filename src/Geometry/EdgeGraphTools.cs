using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Geometry
{
	public class EdgeGraphTools
	{
		public class EdgeKey
		{
			// Both directions of an edge share the key.
			public string Key;
			public EdgeKey(int a, int b) { Key = Math.Min(a, b) + "_" + Math.Max(a, b); }
		}
		public class EdgeRecord
		{
			public double Length;
			public int Index;
			public List<int> Faces = new List<int>();
			public EdgeRecord(double length, int index, int face)
			{
				Length = length;
				Index = index;
				Faces.Add(face);
			}
		}
		// Grows groups of faces that share edges and lie within deviation of the first face's plane,
		// facing the same way, and returns the borders of each group: its outer loop first, then its
		// holes. Faces listed in uncovered join no group. edges holds each face's closed loop of point
		// ids into vs; groupedLoop each face's edge indices into hes. Null when a border does not close.
		public static List<List<Polyline>> FindBorders(Dictionary<string, EdgeRecord> dictHalfEdges, List<Point3d> vs, List<EdgeKey> hes, List<List<int>> edges, List<HashSet<int>> groupedLoop, List<Plane> facePlanes, HashSet<int> uncovered, BoundingBox bb, double deviation, double tol)
		{
			EdgeRecord[] records = new EdgeRecord[hes.Count];
			foreach (EdgeRecord record in dictHalfEdges.Values)
				records[record.Index] = record;
			int[] group = Enumerable.Repeat(-1, edges.Count).ToArray();
			List<List<Polyline>> result = new List<List<Polyline>>();
			for (int seed = 0; seed < edges.Count; seed++)
			{
				if (group[seed] >= 0 || uncovered.Contains(seed))
					continue;
				Plane plane = facePlanes[seed];
				List<int> members = new List<int>() { seed };
				group[seed] = seed;
				for (int k = 0; k < members.Count; k++)
				{
					foreach (int e in groupedLoop[members[k]])
					{
						// Faces meeting along an edge shorter than tol are not taken as neighbours.
						if (records[e].Length <= tol)
							continue;
						foreach (int f in records[e].Faces)
						{
							if (group[f] < 0 && !uncovered.Contains(f) && facePlanes[f].Normal * plane.Normal > 0 && edges[f].All(x => Math.Abs(plane.DistanceTo(vs[x])) <= deviation))
							{
								group[f] = seed;
								members.Add(f);
							}
						}
					}
				}
				// Half-edges of the group that no other face of the group runs along.
				Dictionary<int, List<int>> next = new Dictionary<int, List<int>>();
				foreach (int f in members)
				{
					List<int> pts = edges[f];
					for (int i = 0; i + 1 < pts.Count; i++)
					{
						EdgeRecord record;
						if (pts[i] == pts[i + 1] || !dictHalfEdges.TryGetValue(new EdgeKey(pts[i], pts[i + 1]).Key, out record) || (record.Faces.Count > 1 && record.Faces.All(x => group[x] == seed)))
							continue;
						List<int> ends;
						if (!next.TryGetValue(pts[i], out ends))
							next[pts[i]] = ends = new List<int>();
						ends.Add(pts[i + 1]);
					}
				}
				List<Polyline> loops = new List<Polyline>();
				while (next.Count > 0)
				{
					int start = next.Keys.First(), current = start;
					Polyline pl = new Polyline();
					do
					{
						pl.Add(vs[current]);
						List<int> ends = next[current];
						int following = ends[ends.Count - 1];
						ends.RemoveAt(ends.Count - 1);
						if (ends.Count == 0)
							next.Remove(current);
						current = following;
					}
					while (current != start && next.ContainsKey(current));
					if (current != start)
						return null;
					pl.Add(vs[start]);
					if (pl.Count > 3)
						loops.Add(pl);
				}
				if (loops.Count > 0)
					result.Add(loops.OrderByDescending(x => Math.Abs(area(plane, x))).ToList());
			}
			return result;
		}
		private static double area(Plane plane, Polyline pl)
		{
			double a = 0;
			for (int i = 0; i + 1 < pl.Count; i++)
			{
				Point3d p, q;
				plane.RemapToPlaneSpace(pl[i], out p);
				plane.RemapToPlaneSpace(pl[i + 1], out q);
				a += p.X * q.Y - q.X * p.Y;
			}
			return a / 2;
		}
		// The borders of a mesh's faces, vertices within minTol made one: with merge, of each group of
		// adjacent faces coplanar within tol (outer loop first, then holes), else of each face.
		public static List<List<Polyline>> FindMeshBoundaries(Mesh mesh, bool merge, double tol, double minTol)
		{
			NodeOctree tree = new NodeOctree(minTol);
			List<Point3d> vs = new List<Point3d>();
			List<int> ids = new List<int>();
			foreach (Point3d pt in mesh.Vertices.ToPoint3dArray())
			{
				TreeNode<int, PointLocation> node = tree.nearestSearchPoint(pt);
				if (node == null)
				{
					node = tree.addPoint(vs.Count, pt);
					vs.Add(pt);
				}
				ids.Add(node.data);
			}
			Dictionary<string, EdgeRecord> dict = new Dictionary<string, EdgeRecord>();
			List<EdgeKey> hes = new List<EdgeKey>();
			List<List<int>> edges = new List<List<int>>();
			List<HashSet<int>> groups = new List<HashSet<int>>();
			List<Plane> planes = new List<Plane>();
			for (int i = 0; i < mesh.Faces.Count; i++)
			{
				MeshFace mf = mesh.Faces[i];
				List<int> pts = (mf.IsQuad ? new[] { mf.A, mf.B, mf.C, mf.D, mf.A } : new[] { mf.A, mf.B, mf.C, mf.A }).Select(x => ids[x]).ToList();
				Plane plane = PlaneTools.BestFitPlane(new Polyline(pts.Select(x => vs[x])), minTol, -1);
				if (!plane.IsValid)
					continue;
				HashSet<int> group = new HashSet<int>();
				for (int j = 0; j + 1 < pts.Count; j++)
				{
					if (pts[j] == pts[j + 1])
						continue;
					EdgeKey key = new EdgeKey(pts[j], pts[j + 1]);
					EdgeRecord record;
					if (dict.TryGetValue(key.Key, out record))
						record.Faces.Add(edges.Count);
					else
					{
						dict[key.Key] = record = new EdgeRecord(vs[pts[j]].DistanceTo(vs[pts[j + 1]]), hes.Count, edges.Count);
						hes.Add(key);
					}
					group.Add(record.Index);
				}
				edges.Add(pts);
				groups.Add(group);
				planes.Add(plane);
			}
			return FindBorders(dict, vs, hes, edges, groups, planes, new HashSet<int>(), mesh.GetBoundingBox(false), merge ? tol : -1, minTol);
		}
	}
}
