/*
 * Static helpers on the partial class that create items in ActiveModel's analysis data: library
 * materials, section and property definitions, tendons, area and frame loads, and result
 * extractors, plus two geometric routines. Most of them build a typed definition object, hand it
 * to the shared allocateMaterial, allocateSection, allocateLoad or addFrame, and return what they
 * made; the load builders call ValidateLicense first. MeshFacetedBrep refines a brep's triangles
 * in CAD units and passes them to MeshGenFE. tribAreaLoads traces the panels of a frame grid and
 * turns pressure definitions into node loads. Coordinates move between CAD and model units through
 * ggRhino's scale factors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Models;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using static ZenviNia.Structure.SAP.SapMaterial;
using ggRhino = ZenviNia.GGRhino.GGRhino;

namespace ZenviNia
{
    public partial class pelnoVan
    {
        #region Materials
        // A library material is stored like allocateMaterial stores one; null when the library
        // has no such grade.
        private static StructMaterial allocateLibrary(SapMaterialLibrary m)
        {
            // A null lookup result passes straight through, so a grade missing from the library
            // yields null and nothing is stored.
            if (m == null)
                return null;
            allocateMaterial(m);
            return m;
        }
        /// <summary>
        /// Each overload looks its grade up in the material library and stores the match; the
        /// result is null when Find returns null.
        /// </summary>
        public static StructMaterial allocateSteel(SapMaterialStdSteel grade) { return allocateLibrary(SapMaterialLibrary.Find(grade)); }
        public static StructMaterial allocateConcrete(SapMaterialStdConcrete grade) { return allocateLibrary(SapMaterialLibrary.Find(grade)); }
        public static StructMaterial allocateRebar(SapMaterialStdRebar grade) { return allocateLibrary(SapMaterialLibrary.Find(grade)); }
        public static StructMaterial allocateTendon(SapMaterialStdTendon grade) { return allocateLibrary(SapMaterialLibrary.Find(grade)); }
        public static StructMaterial allocateAluminium(SapMaterialStdAluminium grade) { return allocateLibrary(SapMaterialLibrary.Find(grade)); }
        public static StructMaterial allocateColdFormed(SapMaterialStdColdFormed grade) { return allocateLibrary(SapMaterialLibrary.Find(grade)); }
        // The grade in the region (in any region when none is given).
        public static StructMaterial allocateLibraryMaterial(string region, string name) { return allocateLibrary(SapMaterialLibrary.Find(region, name)); }
        // Menus of the library's regions (and Clear, for no region) and of the grades of a region.
        public static List<ToolStripMenuItem> GenerateMaterialRegions(EventHandler handler)
        {
            // "Clear" is appended after the regions, so it is always the last item. Every item
            // shares the one handler, which can tell them apart only through the sender item.
            return SapMaterialLibrary.Regions.Concat(new[] { "Clear" }).Select(x => new ToolStripMenuItem(x, null, handler)).ToList();
        }
        public static List<ToolStripMenuItem> GenerateMaterialKeys(string region, EventHandler handler)
        {
            // One menu item per grade key of the region, all wired to the same handler.
            return SapMaterialLibrary.Keys(region).Select(x => new ToolStripMenuItem(x, null, handler)).ToList();
        }
        #endregion

        #region Sections and properties
        /// <summary>
        /// The section is built from properties given outright rather than from a shape; the name
        /// goes both into the properties and to allocateSection.
        /// </summary>
        public static StructPropSec allocateGeneralSection(string name, StructMaterial material, double depth, double width, double area, double shearArea2, double shearArea3, double torsion, double i22, double i33, double s22, double s33, double z22, double z33, double r22, double r33, StructPropSec.Parameters parameters)
        {
            return allocateSection(new StructGeneralProperties(name, depth, width, area, shearArea2, shearArea3, torsion, i22, i33, s22, s33, z22, z33, r22, r33), name, material, null, parameters);
        }
        // The dimensions go on in the analysis program's order; the section's material is the web's.
        public static StructPropSec allocateHybridUSection(string name, StructMaterial web, StructMaterial topFlange, StructMaterial bottomFlange, double depth, double webDistance, double bottomWidth, double topWidth, double lip, double webThickness, double topThickness, double bottomThickness, StructPropSec.Parameters parameters)
        {
            return allocateSection(new StructSAPHybridU(web, topFlange, bottomFlange, depth, webDistance, bottomWidth, topWidth, lip, webThickness, topThickness, bottomThickness), name, web, null, parameters);
        }
        /// <summary>
        /// The constructor takes wall before flange, the reverse of this method's parameter order;
        /// the corner radius is set afterwards through r.
        /// </summary>
        public static StructPropSec allocateTubeSection(string name, double depth, double breadth, double flange, double wall, double radius, StructMaterial material, StructPropSec.Parameters parameters)
        {
            return allocateSection(new StructRHSProperties(name, depth, breadth, wall, flange) { r = radius }, name, material, null, parameters);
        }
        /// <summary>
        /// Cable and tendon properties carry their own name and material, so allocateSection gets
        /// only the property object.
        /// </summary>
        public static StructPropSec allocatePropertyCable(string name, double diameter, StructMaterial material, double modArea, double modMass, double modWeight, Color color, string notes)
        {
            return allocateSection(new SAPPropCable(name, diameter, material, modArea, modMass, modWeight, color, notes));
        }
        public static StructPropSec allocatePropertyTendon(string name, double area, StructMaterial material, bool modelAsLoads, Color color, string notes)
        {
            return allocateSection(new SAPPropTendon(name, area, material, modelAsLoads, color, notes));
        }
        #endregion

        #region Elements
        // A tendon between two nodes, placed and oriented as allocateFrame places a frame. Its
        // layout points (model units) are those given, else a straight run between its nodes.
        public static SAPTendon allocateTendon(List<SAPTendonLayoutPoint> points, SAPTendonAtts atts, int prop, int nodeIDOne, int nodeIDTwo, Point3d nPt1, Point3d nPt2, Curve cl, int nodeIDOrient, Point3d ptOrient, double angle)
        {
            AnalysisData ad = ActiveModel.AnalysisData;
            // A centre line, when given, overrides both end points with its start and end.
            if (cl != null)
            {
                nPt1 = cl.PointAtStart;
                nPt2 = cl.PointAtEnd;
            }
            // From here on the tendon and the orientation use the node numbers frameNode returns
            // (n1, n2), not the IDs passed in.
            int n1 = frameNode(nodeIDOne, nPt1, atts), n2 = frameNode(nodeIDTwo, nPt2, atts);
            // IDs are allocated from atts.mLoElem, raised to 1 when it is zero or negative.
            SAPTendon t = new SAPTendon(ad.mFrames.allocateID(Math.Max(1, atts.mLoElem)), prop, n1, n2);
            t.setAtts(atts);
            t.mDiscretization = atts.mDiscretization;
            t.mGroupLoadedByTendon = atts.mGroupLoadedByTendon;
            // The list (not its items) is copied, so later changes to the caller's list don't
            // reach the tendon; a null or empty list leaves the tendon's own default layout.
            if (points != null && points.Count > 0)
                t.mLayoutPoints = points.ToList();
            SapNode orient = ad.mSapNodes[nodeIDOrient];
            // The orientation target is an existing node's location, else ptOrient scaled from CAD
            // to model units, else Unset, in which case no vector is set.
            Point3d o = orient != null ? orient.m_Location : ptOrient.IsValid ? ptOrient * ggRhino.mScaleFromCAD : Point3d.Unset;
            if (o.IsValid)
                t.mOrientationVector = o - (orient == null && !(nPt1.IsValid && nPt2.IsValid) ? Point3d.Origin : ad.mSapNodes[n1].m_Location);
            t.mRotationAngle = angle;
            ad.addFrame(t);
            return t;
        }
        #endregion

        #region Loads
        /// <summary>
        /// One load per area ID in the list, all in case lc; the single-element overloads below do
        /// the same for one element's ID.
        /// </summary>
        public static List<StructLoad> allocateLoadAreaToFrame(StructList elems, StructLoadCase lc, AxisReference axis, bool twoWay, bool projected, CARTAXIS dir, double load)
        {
            ValidateLicense();
            return elems.mAreaIds.Select(id => allocateLoad(new SAPLoadAreaUniformToFrame(id, lc.mId, load, axis, twoWay, projected, dir))).ToList();
        }
        public static StructLoad allocateLoadAreaToFrame(IStructFiniteElement area, StructLoadCase lc, AxisReference axis, bool twoWay, bool projected, CARTAXIS dir, double load)
        {
            ValidateLicense();
            return allocateLoad(new SAPLoadAreaUniformToFrame(area.ID, lc.mId, load, axis, twoWay, projected, dir));
        }
        public static List<StructLoad> allocateLoadWindPressure(StructList elems, StructLoadCase lc, bool windward, double cp)
        {
            ValidateLicense();
            return elems.mAreaIds.Select(id => allocateLoad(new SAPLoadAreaWindPressure(id, lc.mId, windward, cp))).ToList();
        }
        public static StructLoad allocateLoadWindPressure(IStructFiniteElement area, StructLoadCase lc, bool windward, double cp)
        {
            ValidateLicense();
            return allocateLoad(new SAPLoadAreaWindPressure(area.ID, lc.mId, windward, cp));
        }
        /// <summary>
        /// One target-force load per frame ID in the list, each at the same relative distance along
        /// its frame.
        /// </summary>
        public static List<StructLoad> allocateLoadBeamTargetForce(StructList elems, StructLoadCase lc, double force, double relativeDistance)
        {
            ValidateLicense();
            return elems.mFrameIds.Select(id => allocateLoad(new SAPLoadBeamTargetForce(id, lc.mId, force, relativeDistance))).ToList();
        }
        public static StructLoad allocateLoadBeamTargetForce(IStructBeam beam, StructLoadCase lc, double force, double relativeDistance)
        {
            ValidateLicense();
            return allocateLoad(new SAPLoadBeamTargetForce(beam.ID, lc.mId, force, relativeDistance));
        }
        #endregion

        #region Geometry
        // Finite elements (as MeshGenFE makes them) on the triangles of the brep's plane faces, in
        // CAD units: every triangle is cut into n x n equal ones, n the same throughout so that
        // neighbours share their nodes, with no edge then longer than size; a fixed point inside a
        // triangle splits it in three about that point.
        public static List<SAPArea> MeshFacetedBrep(int prop, Brep brep, StructElem.StructFiniteElemAtts atts, List<Point3d> fixedPoints, double size, ref List<StructNode> nodes, bool quads)
        {
            List<Point3d[]> tris = new List<Point3d[]>();
            // Minimal meshing gives the coarse triangles of the plane faces; a null result counts
            // as no meshes.
            foreach (Mesh m in Mesh.CreateFromBrep(brep, MeshingParameters.Minimal) ?? new Mesh[0])
            {
                Point3d[] v = m.Vertices.ToPoint3dArray();
                for (int i = 0; i < m.Faces.Count; i++)
                    tris.Add(new[] { v[m.Faces[i].A], v[m.Faces[i].B], v[m.Faces[i].C] });
            }
            // The longest triangle edge, or 0 when there are no triangles.
            double longest = tris.SelectMany(t => new[] { t[0].DistanceTo(t[1]), t[1].DistanceTo(t[2]), t[2].DistanceTo(t[0]) }).DefaultIfEmpty(0).Max();
            // For example, a longest edge of 2.5 with size 1 gives n = 3, so each triangle becomes
            // 9 and the longest sub-edge is about 0.83. A size of 0 or less keeps n = 1 and the
            // triangles unchanged.
            int n = size > 0 ? Math.Max(1, (int)Math.Ceiling(longest / size)) : 1;
            List<Point3d[]> fine = new List<Point3d[]>();
            foreach (Point3d[] t in tris)
            {
                // at(i, j) lies i/n of the way along edge t0 to t1 and j/n along t0 to t2, so
                // (0,0), (n,0) and (0,n) are the corners.
                Func<int, int, Point3d> at = (i, j) => t[0] + (t[1] - t[0]) * ((double)i / n) + (t[2] - t[0]) * ((double)j / n);
                // Each cell with i + j < n gives an upright triangle, and each with i + j < n - 1
                // also the inverted one beside it. That makes n(n+1)/2 + n(n-1)/2 = n² triangles,
                // all with the parent's winding.
                for (int i = 0; i < n; i++)
                    for (int j = 0; i + j < n; j++)
                    {
                        fine.Add(new[] { at(i, j), at(i + 1, j), at(i, j + 1) });
                        if (i + j < n - 1)
                            fine.Add(new[] { at(i + 1, j), at(i + 1, j + 1), at(i, j + 1) });
                    }
            }
            // Each fixed point splits only the first triangle that holds it and whose corners are
            // all farther than tol from it. A point near an existing corner, or outside every
            // triangle, is skipped.
            foreach (Point3d p in fixedPoints ?? new List<Point3d>())
            {
                int k = fine.FindIndex(t => t.All(c => c.DistanceTo(p) > atts.mTol) && inTriangle(t, p, atts.mTol));
                if (k < 0)
                    continue;
                Point3d[] t = fine[k];
                fine.RemoveAt(k);
                // A sub-triangle is kept only when twice its area exceeds tol²; this drops the
                // sliver that appears when p lies on an edge of the triangle.
                fine.AddRange(new[] { new[] { t[0], t[1], p }, new[] { t[1], t[2], p }, new[] { t[2], t[0], p } }.Where(x => Vector3d.CrossProduct(x[1] - x[0], x[2] - x[0]).Length > atts.mTol * atts.mTol));
            }
            Mesh mesh = new Mesh(), highlight = new Mesh();
            foreach (Point3d[] t in fine)
            {
                // Each face gets three new vertices, so corners shared between triangles appear
                // more than once in this mesh.
                int a = mesh.Vertices.Add(t[0]), b = mesh.Vertices.Add(t[1]), c = mesh.Vertices.Add(t[2]);
                mesh.Faces.AddFace(a, b, c);
            }
            // The tolerance comes in CAD units, as the Brep; MeshGenFE takes it in model units.
            atts.mTol *= ggRhino.mScaleFromCAD;
            // The scaling above follows the fixed-point checks, which compare CAD-unit distances
            // with the CAD-unit tolerance. The highlight mesh only fills MeshGenFE's ref parameter
            // and is not returned.
            return MeshGenFE(new List<int> { prop }, mesh, atts, ref nodes, quads, null, null, null, ref highlight);
        }
        // Whether p lies in the triangle's plane (within tol) and inside it.
        private static bool inTriangle(Point3d[] t, Point3d p, double tol)
        {
            // |n| is twice the triangle's area, and (p - t0)·n / |n| is p's distance from its
            // plane. A degenerate triangle returns false.
            Vector3d n = Vector3d.CrossProduct(t[1] - t[0], t[2] - t[0]);
            double area = n.Length;
            if (area <= 0 || Math.Abs((p - t[0]) * n) / area > tol)
                return false;
            // p must lie on the inner side of every edge as judged against n. A zero product, with
            // p on an edge line, counts as inside, and either winding works because n comes from
            // the same corners.
            for (int i = 0; i < 3; i++)
                if (Vector3d.CrossProduct(t[(i + 1) % 3] - t[i], p - t[i]) * n < 0)
                    return false;
            return true;
        }
        // Area vector (normal, of the polygon's area) of a closed polygon.
        private static Vector3d areaVector(IList<Point3d> p)
        {
            // A fan of triangles from p[0] whose cross products sum to twice the area along the
            // right-hand normal. For example, the unit square (0,0),(1,0),(1,1),(0,1) gives
            // (0,0,1) twice, so the result is (0,0,1). A repeated closing point only adds a zero
            // term.
            Vector3d s = Vector3d.Zero;
            for (int i = 1; i + 1 < p.Count; i++)
                s += Vector3d.CrossProduct(p[i] - p[0], p[i + 1] - p[0]);
            return s / 2;
        }
        // Loads at the nodes of a grid of frames from the pressure on its panels. The panels are the
        // faces the frames enclose, seen along the load direction (or across the grid's own plane
        // when none is given): a face of more than edgeCountMax edges is the perimeter, not a panel.
        // Each panel goes to its corner nodes by the quarters its edge midpoints and centroid cut;
        // the pressure (the sum of the definitions, times factor) is taken at each quarter's
        // centroid. The load acts along the direction given, on the projected area when asked, else
        // against the panel's normal. Each node carrying load gets a node load in every case; its
        // area (CAD units) goes to areas and its tributary outline to perimeters, after the grid's
        // perimeter, which comes first.
        public static List<StructLoad> tribAreaLoads(List<IStructBeam> beams, List<TribLoadDefinition> definitions, List<StructLoadCase> cases, int edgeCountMax, double factor, Vector3d direction, bool projected, List<double> areas, List<Curve> perimeters, double tol = 0)
        {
            ValidateLicense();
            AnalysisData ad = ActiveModel.AnalysisData;
            // A tol of zero or less falls back to Tolerance.
            if (tol <= 0)
                tol = Tolerance;
            // Nodes within tol of one another are one node.
            Dictionary<int, int> rep = new Dictionary<int, int>();
            Dictionary<int, Point3d> pt = new Dictionary<int, Point3d>();
            // Each node is checked against the representatives kept so far: the first one within
            // tol stands for it, otherwise it stands for itself. Missing nodes are skipped, and
            // beams that use them are dropped below.
            foreach (int id in beams.SelectMany(b => new[] { b.NodeA, b.NodeB }).Distinct())
            {
                SapNode node = ad.mSapNodes[id];
                if (node == null)
                    continue;
                int same = pt.Where(x => x.Value.DistanceTo(node.m_Location) <= tol).Select(x => x.Key).DefaultIfEmpty(id).First();
                rep[id] = same;
                if (same == id)
                    pt[id] = node.m_Location;
            }
            Dictionary<int, List<int>> adj = pt.Keys.ToDictionary(x => x, x => new List<int>());
            // Edges join representatives, each listed once at both ends; beams whose ends merged
            // into one node, and repeated beams, add nothing.
            foreach (IStructBeam b in beams)
                if (rep.TryGetValue(b.NodeA, out int a) && rep.TryGetValue(b.NodeB, out int c) && a != c && !adj[a].Contains(c))
                {
                    adj[a].Add(c);
                    adj[c].Add(a);
                }
            bool given = direction.IsValid && direction.Length > 0;
            Vector3d normal = Vector3d.Zero;
            if (given)
                normal = direction / direction.Length;
            else
            {
                // With no direction, the normal sums the cross products of every pair of edges at
                // each node, each flipped to agree with the running sum so that opposite pairs
                // don't cancel. A grid with no such pair falls back to Z, and the result is turned
                // to point upward.
                foreach (int v in adj.Keys)
                    foreach (int w in adj[v])
                        foreach (int u in adj[v].Where(x => x != w))
                        {
                            Vector3d x = Vector3d.CrossProduct(pt[w] - pt[v], pt[u] - pt[v]);
                            normal += x * normal < 0 ? -x : x;
                        }
                normal = normal.Length > 0 ? normal / normal.Length : Vector3d.ZAxis;
                if (normal.Z < 0)
                    normal = -normal;
            }
            // The plane's axes measure angles about the normal, so each neighbour list is sorted
            // counter-clockwise as seen from the normal's tip, from -π to π.
            Plane pl = new Plane(Point3d.Origin, normal);
            foreach (int v in adj.Keys)
                adj[v].Sort((x, y) => Math.Atan2((pt[x] - pt[v]) * pl.YAxis, (pt[x] - pt[v]) * pl.XAxis).CompareTo(Math.Atan2((pt[y] - pt[v]) * pl.YAxis, (pt[y] - pt[v]) * pl.XAxis)));
            // Faces: each half-edge turns to the neighbour before it about the next node.
            List<List<int>> faces = new List<List<int>>();
            Dictionary<(int, int), int> faceOf = new Dictionary<(int, int), int>();
            HashSet<(int, int)> seen = new HashSet<(int, int)>();
            List<int> outer = null;
            // From half-edge (a,b), the walk goes next to the neighbour of b just before a,
            // keeping the face on its left. For example, with A(0,0), B(1,0), C(1,1), D(0,1) and
            // normal +Z, B's list is C, A, so A to B turns to C and the walk gives the
            // counter-clockwise face A, B, C, D. A half-edge already walked gives an empty f.
            foreach (int u in adj.Keys)
                foreach (int w in adj[u])
                {
                    List<int> f = new List<int>();
                    for (int a = u, b = w; seen.Add((a, b));)
                    {
                        f.Add(a);
                        List<int> nb = adj[b];
                        int c = nb[(nb.IndexOf(a) + nb.Count - 1) % nb.Count];
                        a = b;
                        b = c;
                    }
                    if (f.Count == 0)
                        continue;
                    // A panel has at most edgeCountMax nodes and an area along the normal above
                    // tol²; faceOf then maps each of its half-edges to its index. The clockwise
                    // outer walk and any larger face become perimeter candidates, and the one with
                    // the most nodes is kept.
                    if (f.Count <= edgeCountMax && areaVector(f.Select(x => pt[x]).ToList()) * normal > tol * tol)
                    {
                        for (int i = 0; i < f.Count; i++)
                            faceOf[(f[i], f[(i + 1) % f.Count])] = faces.Count;
                        faces.Add(f);
                    }
                    else if (outer == null || f.Count > outer.Count)
                        outer = f;
                }
            Dictionary<int, double> area = new Dictionary<int, double>();
            Dictionary<int, Vector3d> force = new Dictionary<int, Vector3d>();
            // Each panel's centre is the plain mean of its corners.
            List<Point3d> centre = faces.Select(f => f.Aggregate(Point3d.Origin, (s, x) => s + pt[x]) / f.Count).ToList();
            for (int k = 0; k < faces.Count; k++)
            {
                List<int> f = faces[k];
                Vector3d fn = areaVector(f.Select(x => pt[x]).ToList());
                // Without a given direction, the load acts against the panel's unit area vector.
                Vector3d load = given ? normal : -fn / fn.Length;
                for (int i = 0; i < f.Count; i++)
                {
                    Point3d p = pt[f[i]];
                    // The quarter runs corner, midpoint of the next edge, centre, midpoint of the
                    // previous edge, so it winds like the panel. For example, a unit-square
                    // panel's corner (0,0) gives (0,0),(0.5,0),(0.5,0.5),(0,0.5), of area 0.25;
                    // with a pressure of 2 it adds a force of 0.5.
                    List<Point3d> q = new List<Point3d> { p, (p + pt[f[(i + 1) % f.Count]]) / 2, centre[k], (p + pt[f[(i + f.Count - 1) % f.Count]]) / 2 };
                    Vector3d av = areaVector(q);
                    // projected only counts with a given direction: the area is then the quarter's
                    // component along it.
                    double a = given && projected ? Math.Abs(av * normal) : av.Length;
                    // Pressure is sampled at the mean of the quarter's four points, converted to
                    // CAD units, while the area stays in model units.
                    double pressure = definitions.Sum(d => d.PressureAt(q.Aggregate(Point3d.Origin, (s, x) => s + x) / 4 * ggRhino.mScaleToCAD)) * factor;
                    // A node collects area and force from every panel that touches it.
                    area[f[i]] = (area.TryGetValue(f[i], out double a0) ? a0 : 0) + a;
                    force[f[i]] = (force.TryGetValue(f[i], out Vector3d f0) ? f0 : Vector3d.Zero) + load * (pressure * a);
                }
            }
            // The perimeter goes first, closed by repeating its first node, or null when no outer
            // face was found.
            perimeters.Add(outer == null ? null : new PolylineCurve(outer.Append(outer[0]).Select(x => pt[x] * ggRhino.mScaleToCAD)));
            // The areas, the perimeters after the first and the loads below all follow the same
            // area.Keys order, so areas[i] belongs with perimeters[i + 1].
            foreach (int v in area.Keys)
            {
                areas.Add(area[v] * ggRhino.mScaleToCAD * ggRhino.mScaleToCAD);
                List<Point3d> cell = new List<Point3d>();
                // For each neighbour in angular order, the cell takes the edge midpoint and then
                // the centre of the panel left of half-edge v to w, or v itself where that side is
                // not a panel.
                foreach (int w in adj[v])
                {
                    cell.Add((pt[v] + pt[w]) / 2);
                    cell.Add(faceOf.TryGetValue((v, w), out int k) ? centre[k] : pt[v]);
                }
                cell.Add(cell[0]);
                perimeters.Add(new PolylineCurve(cell.Select(x => x * ggRhino.mScaleToCAD)));
            }
            List<StructLoad> loads = new List<StructLoad>();
            // Every case gets the same force at each node, with zero moment, and the loads are
            // listed case by case.
            foreach (StructLoadCase lc in cases)
                foreach (int v in area.Keys)
                    loads.Add(allocateLoad(new StructLoadNode(lc.mId, v, force[v], Vector3d.Zero)));
            return loads;
        }
        #endregion

        #region Result queries
        // The ID of the analysis case or combination of this name (0 when there is none).
        private static int caseID(string name, bool combo)
        {
            // Combination names are looked up among load combinations, other names among load
            // cases.
            StructObj c = combo ? (StructObj)ActiveModel.AnalysisData.mLoadCombos.getByName(name) : ActiveModel.AnalysisData.LoadCases.getByName(name);
            return c == null ? 0 : c.mId;
        }
        /// <summary>
        /// Each creator passes its arguments and ActiveModel straight to a results extractor; most
        /// take the case as an ID.
        /// </summary>
        public static ResultsExtract createResult2dDerivedStrain(List<int> elements, int resultCase, bool max, bool min, bool vonMises, bool maxShear, Results2DOption option, bool combo)
        {
            return new ResultsExtract2dDerivedStrain(elements, resultCase, max, min, vonMises, maxShear, option, combo, ActiveModel);
        }
        public static ResultsExtract createResult2dProjectStrain(List<int> elements, int resultCase, bool e11, bool e22, bool g12, bool g13, bool g23, Results2DOption option, bool combo)
        {
            return new ResultsExtract2dProjectStrain(elements, resultCase, e11, e22, g12, g13, g23, option, combo, ActiveModel);
        }
        public static ResultsExtract createResult2dProjectStress(List<int> elements, int resultCase, bool s11, bool s22, bool s12, bool s13, bool s23, Results2DOption option, bool combo)
        {
            return new ResultsExtract2dProjectStress(elements, resultCase, s11, s22, s12, s13, s23, option, combo, ActiveModel);
        }
        public static ResultsExtract createResult2dPrincipalStress(List<int> elements, int resultCase, Results2DOption option, bool combo)
        {
            return new ResultsExtract2dPrincipalStress(elements, resultCase, option, combo, ActiveModel);
        }
        public static ResultsExtract createResultForce1d(List<int> elements, int resultCase, bool fx, bool fy, bool fz, bool mxx, bool myy, bool mzz, Results1DOption option, bool combo)
        {
            return new ResultsExtract1dForce(elements, resultCase, fx, fy, fz, mxx, myy, mzz, option, combo, ActiveModel);
        }
        public static ResultsExtract createResultForces1d(List<int> elements, int resultCase, Results1DOption option, bool combo)
        {
            return new ResultsExtract1dForce(elements, resultCase, option, combo, ActiveModel);
        }
        public static ResultsExtract createResultNodeDisp(List<int> nodes, int resultCase, bool combo) { return new ResultsExtractNode(nodes, resultCase, combo, ResultsExtractNode.Kind.Displacement, ActiveModel); }
        public static ResultsExtract createResultNodeVelocity(List<int> nodes, int resultCase, bool combo) { return new ResultsExtractNode(nodes, resultCase, combo, ResultsExtractNode.Kind.Velocity, ActiveModel); }
        public static ResultsExtract createResultNodeAcceleration(List<int> nodes, int resultCase, bool combo) { return new ResultsExtractNode(nodes, resultCase, combo, ResultsExtractNode.Kind.Acceleration, ActiveModel); }
        /// <summary>
        /// Reaction force and global reaction take the case by name and resolve it through caseID,
        /// so an unknown name becomes case 0.
        /// </summary>
        public static ResultsExtract createResultNodeReactionF(List<int> nodes, string resultCase, bool combo) { return new ResultsExtractNode(nodes, caseID(resultCase, combo), combo, ResultsExtractNode.Kind.ReactionForce, ActiveModel); }
        public static ResultsExtract createResultNodeReactionM(List<int> nodes, int resultCase, bool combo) { return new ResultsExtractNode(nodes, resultCase, combo, ResultsExtractNode.Kind.ReactionMoment, ActiveModel); }
        public static ResultsExtract createResultGlobalReaction(string resultCase, bool combo) { return new ResultsExtractGlobalReaction(caseID(resultCase, combo), combo, ActiveModel); }
        public static ResultsExtract createResultDatabaseTable(string tableKey, List<string> cases, List<bool> combos, string group) { return new ResultsExtractDatabaseTable(tableKey, cases, combos, group, ActiveModel); }
        /// <summary>
        /// The flag passed to the frame utilisation summary is false for steel and true for
        /// cold-formed frames.
        /// </summary>
        public static ResultsExtract createResultSteelUtilisationSummary(List<int> frames) { return new ResultsExtractFrameUtilisationSummary(frames, false, ActiveModel); }
        public static ResultsExtract createResultColdFormedUtilisationSummary(List<int> frames) { return new ResultsExtractFrameUtilisationSummary(frames, true, ActiveModel); }
        public static ResultsExtract createResultConcBeamUtilisationSummary(List<int> frames) { return new ResultsExtractConcBeamUtilisationSummary(frames, ActiveModel); }
        public static ResultsExtract createResultConcColumnUtilisationSummary(List<int> frames) { return new ResultsExtractConcColumnUtilisationSummary(frames, ActiveModel); }
        #endregion
    }
}
