/*
 * Holds a face loop as vertex ids, edges and a closed polyline. The first constructor closes the
 * polyline by repeating its first point, and both constructors hand every edge to the face.
 */
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Geometry
{
	public class BuildLoop
	{
		public List<int> Vertices;
		public List<BuildEdge> Edges;
		public Polyline Polyline;
		public BuildLoop(BuildFace face, List<BuildVertex> vertices, List<BuildEdge> edges) : this(face, vertices.ConvertAll(x => x.Id), edges, new Polyline(vertices.Select(x => x.Point)))
		{
			Polyline.Add(Polyline[0]);
		}
		public BuildLoop(BuildFace face, List<int> vertices, List<BuildEdge> edges, Polyline polyline)
		{
			Vertices = vertices;
			Edges = edges;
			Polyline = polyline;
			foreach (BuildEdge edge in edges)
				edge.Face = face;
		}
	}
}
