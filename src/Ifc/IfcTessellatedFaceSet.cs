/*
 * Turns IFC faces into triangles, either as a triangulated face set or as a Rhino mesh, and holds
 * a plane ear-clipping triangulator. For the face set, each face gets a lookup that merges points
 * within tolerance through an octree and numbers new points from 1. The Tessellator builds an
 * outer loop, splices holes into it by bridges and collects interior points. It then clips ears
 * and splits the triangles that hold interior points. Each TessellationVertex carries its output
 * index throughout, so the triangles come out as index triples.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Geometry;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcTessellatedFaceSet : IfcGeometricRepresentationItem
	{
		internal IfcCartesianPointList3D mCoordinates = null;
		internal IfcLogicalEnum mClosed = IfcLogicalEnum.UNKNOWN;
		protected IfcTessellatedFaceSet() : base() { }
		protected IfcTessellatedFaceSet(IfcCartesianPointList3D coordinates) : base(coordinates.Database) { mCoordinates = coordinates; }

		// The faces triangulated in their planes, on points shared within tol; null without triangles.
		internal static IfcTessellatedFaceSet createTessellatedFaceSet(DatabaseIfc db, IEnumerable<IfcFace> faces, IfcLogicalEnum closed, double tol)
		{
			List<Point3d> points = new List<Point3d>();
			NodeOctree tree = new NodeOctree(tol);
			List<Tuple<int, int, int>> triangles = new List<Tuple<int, int, int>>();
			foreach (IfcFace face in faces)
			{
				triangles.AddRange(face.triangulate(tol, p =>
				{
					// A point within tol of one already seen reuses that point's index, so
					// adjacent faces share vertices.
					TreeNode<int, PointLocation> node = tree.nearestSearchPoint(p);
					if (node == null)
					{
						points.Add(p);
						// The index is taken after adding, so the first point is 1, matching the
						// 1-based point list of a triangulated face set.
						node = tree.addPoint(points.Count, p);
					}
					return node.data;
				}));
			}
			if (triangles.Count == 0)
				return null;
			return new IfcTriangulatedFaceSet(new IfcCartesianPointList3D(db, points), triangles) { mClosed = closed };
		}
		internal static Mesh createMesh(IEnumerable<IfcFace> faces, GeometryGenerateOptions options)
		{
			Mesh mesh = new Mesh();
			NodeOctree tree = new NodeOctree(options.Tolerance);
			foreach (IfcFace face in faces)
				face.addMesh(mesh, options.Tolerance, tree);
			return mesh;
		}

		// Triangulates a polygon with holes in the plane by clipping ears: holes are first joined to
		// the outer loop by bridges, then interior points split the triangles they fall in.
		public class Tessellator
		{
			public bool Failed = false;
			public enum TessellationMode { EastWest, NorthSouth }
			public class TessellationVertex
			{
				public int Index;
				public Point2d Point;
				public Nature Nature;
				public Point3d WorldLocation;
				public TessellationVertex(int index, Point2d point)
				{
					Index = index;
					Point = point;
				}
				public TessellationVertex(int index, Point2d point, Nature nature) : this(index, point) { Nature = nature; }
			}
			public class TessellationLoop
			{
				public List<TessellationVertex> Vertices = new List<TessellationVertex>();
				// Consecutive vertices within tol are one, and a last vertex on the first closes the loop.
				public TessellationLoop(List<TessellationVertex> vertices, double tol)
				{
					foreach (TessellationVertex v in vertices)
					{
						if (Vertices.Count == 0 || distance(Vertices[Vertices.Count - 1], v) > tol)
							Vertices.Add(v);
					}
					// For example, (0,0), (1,0), (1,0.0001), (0,0.0002) with tol 0.001 keeps (0,0)
					// and (1,0). The near repeat is skipped on the way in, and the last vertex,
					// being close to the first, is removed here.
					while (Vertices.Count > 1 && distance(Vertices[0], Vertices[Vertices.Count - 1]) <= tol)
						Vertices.RemoveAt(Vertices.Count - 1);
				}
			}
			public class TessellationMesh : TessellationLoop
			{
				internal List<TessellationVertex> mInterior = new List<TessellationVertex>();
				public TessellationMesh(List<TessellationVertex> vertices, double tol) : base(vertices, tol) { }
				public void AddHoles(List<TessellationLoop> holes, double tol, ref List<TessellationLoop> failed)
				{
					// Axis -1 orders bridge candidates by distance alone, though holes are still
					// sorted by their largest x.
					addHoles(holes, -1, tol, failed);
				}
				// Each hole is bridged from its last vertex in the mode's direction (u east-west, v
				// north-south) to the loop ahead of it in that direction where it can.
				public void AddAlignedHoles(List<TessellationLoop> holes, TessellationMode mode, double tol, ref List<TessellationLoop> failed)
				{
					addHoles(holes, mode == TessellationMode.EastWest ? 0 : 1, tol, failed);
				}
				// A hole outside the loop, or with no bridge that crosses nothing, fails.
				private void addHoles(List<TessellationLoop> holes, int axis, double tol, List<TessellationLoop> failed)
				{
					bool ccw = area(Vertices) > 0;
					// Holes are taken farthest along the axis first; holes with fewer than three
					// vertices fail at once.
					List<TessellationLoop> left = holes.Where(x => x.Vertices.Count > 2).OrderByDescending(x => x.Vertices.Max(v => coordinate(v, axis))).ToList();
					failed.AddRange(holes.Where(x => x.Vertices.Count < 3));
					while (left.Count > 0)
					{
						TessellationLoop hole = left[0];
						left.RemoveAt(0);
						List<TessellationVertex> h = new List<TessellationVertex>(hole.Vertices);
						// A hole turning the same way as the outer loop is reversed, so the
						// spliced loop keeps one orientation.
						if ((area(h) > 0) == ccw)
							h.Reverse();
						TessellationVertex m = h.OrderByDescending(v => coordinate(v, axis)).First();
						int start = h.IndexOf(m), bridge = -1;
						// With an axis, outer vertices not behind m come first, and within each
						// set the nearest is tried first. Spliced holes join Vertices, so later
						// holes can bridge to earlier ones.
						List<int> order = Enumerable.Range(0, Vertices.Count).OrderBy(j => axis >= 0 && coordinate(Vertices[j], axis) < coordinate(m, axis) ? 1 : 0).ThenBy(j => distance(Vertices[j], m)).ToList();
						if (h.All(v => inside(Vertices, v.Point)))
						{
							foreach (int j in order)
							{
								Point3d a = point(m), b = point(Vertices[j]);
								// A bridge must cross no edge of the loop, of this hole or of
								// holes still waiting. Its midpoint must also lie inside the loop
								// and outside the hole.
								if (!crosses(Vertices, a, b, tol) && !crosses(h, a, b, tol) && !left.Any(x => crosses(x.Vertices, a, b, tol)) && inside(Vertices, new Point2d((a.X + b.X) / 2, (a.Y + b.Y) / 2)) && !inside(h, new Point2d((a.X + b.X) / 2, (a.Y + b.Y) / 2)))
								{
									bridge = j;
									break;
								}
							}
						}
						if (bridge < 0)
						{
							failed.Add(hole);
							continue;
						}
						// The splice walks the hole from m all the way round back to m, then
						// returns to the bridge vertex. For loop A B C D bridged at B and hole h0
						// h1 h2 starting at h0, the loop becomes A B h0 h1 h2 h0 B C D.
						List<TessellationVertex> splice = new List<TessellationVertex>();
						for (int k = 0; k <= h.Count; k++)
							splice.Add(h[(start + k) % h.Count]);
						splice.Add(Vertices[bridge]);
						Vertices.InsertRange(bridge + 1, splice);
					}
				}
				// Points inside the loop and clear of its vertices and the points before by more than
				// minDistance; each takes the next index whether kept or not.
				public void AddInteriorPoints(List<LoopVertex> points, Nature nature, double maxEdgeLength, double minDistance, double tol, ref int index)
				{
					foreach (LoopVertex lv in points)
					{
						TessellationVertex v = new TessellationVertex(index++, lv.Parameter, nature);
						// The required gap is the larger of minDistance and tol; points outside
						// the loop are dropped.
						if (inside(Vertices, v.Point) && Vertices.Concat(mInterior).All(x => distance(x, v) > Math.Max(minDistance, tol)))
							mInterior.Add(v);
					}
				}
			}
			public List<Tuple<int, int, int>> Triangulate(TessellationMesh mesh, double tol)
			{
				List<TessellationVertex> poly = new List<TessellationVertex>(mesh.Vertices);
				// sign aligns side values with the loop's own orientation, taken from area. Tol
				// squared is the threshold those values are compared with.
				double sign = area(poly) > 0 ? 1 : -1, eps = tol * tol;
				List<TessellationVertex[]> triangles = new List<TessellationVertex[]>();
				while (poly.Count > 3)
				{
					int ear = -1, flat = -1;
					// The scan stops at the first ear; flat records the last nearly straight
					// corner seen up to then.
					for (int i = 0; i < poly.Count && ear < 0; i++)
					{
						TessellationVertex a = poly[(i + poly.Count - 1) % poly.Count], b = poly[i], c = poly[(i + 1) % poly.Count];
						double turn = sign * PlaneTools.side(point(a), point(b), point(c));
						if (Math.Abs(turn) <= eps)
							flat = i;
						// An ear needs a turn above eps, and no other vertex (farther than tol
						// from its corners) may lie inside the triangle. The negative margin makes
						// points on the triangle's edges block it too.
						if (turn > eps && !poly.Any(v => distance(v, a) > tol && distance(v, b) > tol && distance(v, c) > tol && inTriangle(v, a, b, c, sign, -eps)))
							ear = i;
					}
					// With neither an ear nor a straight corner, triangulation gives up and the
					// rest of the polygon yields no triangles.
					if (ear < 0 && flat < 0)
					{
						Failed = true;
						break;
					}
					if (ear >= 0)
						triangles.Add(new TessellationVertex[] { poly[(ear + poly.Count - 1) % poly.Count], poly[ear], poly[(ear + 1) % poly.Count] });
					// A straight corner is removed without a triangle, so collinear vertices leave
					// no slivers.
					poly.RemoveAt(ear >= 0 ? ear : flat);
				}
				if (poly.Count == 3 && sign * PlaneTools.side(point(poly[0]), point(poly[1]), point(poly[2])) > eps)
					triangles.Add(poly.ToArray());
				foreach (TessellationVertex v in mesh.mInterior)
				{
					// Each interior point splits the first triangle that strictly contains it into
					// three. A point on an edge or in no triangle is skipped, and later points can
					// fall into triangles made by earlier splits.
					int i = triangles.FindIndex(t => inTriangle(v, t[0], t[1], t[2], sign, eps));
					if (i < 0)
						continue;
					TessellationVertex[] t0 = triangles[i];
					triangles[i] = new TessellationVertex[] { t0[0], t0[1], v };
					triangles.Add(new TessellationVertex[] { t0[1], t0[2], v });
					triangles.Add(new TessellationVertex[] { t0[2], t0[0], v });
				}
				return triangles.ConvertAll(t => new Tuple<int, int, int>(t[0].Index, t[1].Index, t[2].Index));
			}
			private static bool inTriangle(TessellationVertex v, TessellationVertex a, TessellationVertex b, TessellationVertex c, double sign, double eps)
			{
				Point3d p = point(v);
				return sign * PlaneTools.side(point(a), point(b), p) > eps && sign * PlaneTools.side(point(b), point(c), p) > eps && sign * PlaneTools.side(point(c), point(a), p) > eps;
			}
			private static Point3d point(TessellationVertex v) { return new Point3d(v.Point.X, v.Point.Y, 0); }
			private static double distance(TessellationVertex a, TessellationVertex b) { return a.Point.DistanceTo(b.Point); }
			private static double coordinate(TessellationVertex v, int axis) { return axis == 1 ? v.Point.Y : v.Point.X; }
			private static double area(List<TessellationVertex> loop)
			{
				double a = 0;
				for (int i = 0; i < loop.Count; i++)
					a += PlaneTools.side(Point3d.Origin, point(loop[i]), point(loop[(i + 1) % loop.Count]));
				return a / 2;
			}
			private static bool crosses(List<TessellationVertex> loop, Point3d a, Point3d b, double tol)
			{
				for (int i = 0; i < loop.Count; i++)
				{
					if (PlaneTools.Crosses(a, b, point(loop[i]), point(loop[(i + 1) % loop.Count]), tol, false))
						return true;
				}
				return false;
			}
			// Crossing count, so bridges walked both ways cancel out.
			private static bool inside(List<TessellationVertex> loop, Point2d p)
			{
				bool result = false;
				for (int i = 0, j = loop.Count - 1; i < loop.Count; j = i++)
				{
					Point2d a = loop[i].Point, b = loop[j].Point;
					if ((a.Y > p.Y) != (b.Y > p.Y) && p.X < (b.X - a.X) * (p.Y - a.Y) / (b.Y - a.Y) + a.X)
						result = !result;
				}
				return result;
			}
		}
	}
}
