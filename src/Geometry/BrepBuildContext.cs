/*
 * Turns a connected face set into a graph of faces, loops, edges and vertices. Points are merged
 * through a NodeOctree at the database tolerance, so vertex ids count up from zero in order of
 * first appearance. Edges are looked up by a key that ignores direction, and each BuildFace adds
 * itself to Faces under its index as it is constructed.
 */
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.Ifc;

namespace ZenviNia.Geometry
{
	public class BrepBuildContext
	{
		public Dictionary<int, BuildFace> Faces = new Dictionary<int, BuildFace>();
		public Dictionary<int, BuildVertex> Vertices = new Dictionary<int, BuildVertex>();
		public BrepBuildContext() { }
		// Faces of the set with their bounds as loops; coincident points become one vertex and
		// each edge is shared by the loops that run along it.
		public BrepBuildContext(IfcConnectedFaceSet cfs)
		{
			double tol = cfs.Database.Tolerance;
			NodeOctree tree = new NodeOctree(tol);
			Dictionary<string, BuildEdge> edges = new Dictionary<string, BuildEdge>();
			foreach (IfcFace face in cfs.CfsFaces)
			{
				List<IfcFaceBound> bounds = face.getBounds();
				Polyline outer = bounds[0].Bound.Polyline(tol);
				// The plane is fitted to the first bound with its origin at the centroid. It is
				// Plane.Unset when that bound gives no polyline.
				BuildFace buildFace = new BuildFace(this, Faces.Count, outer == null ? Plane.Unset : PlaneTools.BestFitPlane(outer, tol, -1));
				foreach (IfcFaceBound bound in bounds)
				{
					Polyline pl = bound.Bound.Polyline(tol);
					// The polyline repeats its first point, so fewer than four points means fewer
					// than three corners.
					if (pl == null || pl.Count < 4)
						continue;
					List<BuildVertex> vertices = new List<BuildVertex>();
					for (int i = 0; i < pl.Count - 1; i++)
					{
						TreeNode<int, PointLocation> node = tree.nearestSearchPoint(pl[i]);
						if (node == null)
						{
							node = tree.addPoint(Vertices.Count, pl[i]);
							Vertices[node.data] = new BuildVertex(node.data, pl[i]);
						}
						vertices.Add(Vertices[node.data]);
					}
					List<BuildEdge> loopEdges = new List<BuildEdge>();
					for (int i = 0; i < vertices.Count; i++)
					{
						// The modulo closes the loop: four vertices give edges 0-1, 1-2, 2-3 and
						// 3-0.
						BuildVertex a = vertices[i], b = vertices[(i + 1) % vertices.Count];
						BuildEdge edge;
						if (!edges.TryGetValue(BuildEdge.GetKey(a, b), out edge))
							edges[BuildEdge.GetKey(a, b)] = edge = new BuildEdge(buildFace, a, b);
						loopEdges.Add(edge);
					}
					buildFace.Loops.Add(new BuildLoop(buildFace, vertices, loopEdges));
				}
			}
		}
	}
}
