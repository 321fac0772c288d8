/*
 * Represents an IFC connected face set and converts geometry both ways between IFC faces and
 * Rhino. The face list is read and written through STEP, JSON and XML, and it is duplicated,
 * compared and disposed by handing the work down to each face. From Rhino, breps become advanced
 * faces over shared edge curves or poly-loop faces, and meshes become poly-loop faces, optionally
 * merged into coplanar regions. Toward Rhino, the faces become breps that are joined and merged,
 * or one mesh built face by face with a shared octree. BuildBrepCache builds a half-edge
 * BrepBuildContext from a Rhino brep: planar faces become loops, curved faces are tessellated, and
 * revolved surfaces have their own strip builder; octrees of welded points and dictionaries keyed
 * by brep edge index let neighbouring faces reuse vertices and edges.
 */
using ZenviNia.Geometry;
using ZenviNia.STEP;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using static ZenviNia.Ifc.IfcCurve;
using static ZenviNia.Ifc.IfcRepresentationItem;
using static ZenviNia.Ifc.IfcSurface;
using static ZenviNia.Ifc.IfcTessellatedFaceSet;
using static ZenviNia.Ifc.IfcTessellatedFaceSet.Tessellator;
using static ZenviNia.Ifc.IfcTessellatedFaceSet.Tessellator.TessellationVertex;

namespace ZenviNia.Ifc
{
    /// <summary>
    /// Holds the faces in mCfsFaces, and instances that are IfcClosedShell or IfcOpenShell are told
    /// apart when tessellating. The fields below hold the state that Optimize, OptimizeFaces and
    /// ToBrepWithCache share.
    /// </summary>
    [Serializable]
    public class IfcConnectedFaceSet : IfcTopologicalRepresentationItem
    {
        /// <summary>
        /// Build context made from this face set the first time Optimize runs. Optimize tests it
        /// for null to decide whether to take the snapshot.
        /// </summary>
        internal BrepBuildContext mOriginalBrep = null;
        /// <summary>
        /// Reference to the face SET that was current when mOriginalBrep was taken in Optimize.
        /// </summary>
        internal SET<IfcFace> mOriginalFaces = null;
        /// <summary>
        /// Set by OptimizeFaces on its first run so that later calls return null at once.
        /// ToBrepWithCache clears it again after restoring the face list.
        /// </summary>
        internal bool mOptimized = false;
        /// <summary>
        /// Gives read access to the face list. Callers add to it or clear it through this property,
        /// which changes mCfsFaces directly.
        /// </summary>
        public SET<IfcFace> CfsFaces { get { return mCfsFaces; } }
        internal SET<IfcFace> mCfsFaces = new SET<IfcFace>();
        internal IfcConnectedFaceSet() : base() { }
        /// <summary>
        /// Duplication constructor: each source face is duplicated into db through db.Factory with
        /// the same options, so the copy refers to faces in the target database.
        /// </summary>
        internal IfcConnectedFaceSet(DatabaseIfc db, IfcConnectedFaceSet cfs, DuplicateOptions options) : base(db, cfs, options)
        {
#pragma warning disable CS8603, CS8604, CS8625, CS0067, CS0169, CS0219
            CfsFaces.AddRange(cfs.CfsFaces.ConvertAll(x => db.Factory.Duplicate(x, options)));
#pragma warning restore CS8603, CS8604, CS8625, CS0067, CS0169, CS0219
        }
        /// <summary>
        /// Takes its database from the first face, so faces must not be empty because First throws
        /// on an empty sequence. All faces are added in the order given.
        /// </summary>
        public IfcConnectedFaceSet(IEnumerable<IfcFace> faces) : base(faces.First().Database)
        {
            mCfsFaces.AddRange(faces);
        }
        /// <summary>
        /// Collects items of type T from the base first and then from every face, so nested points,
        /// loops and similar items come back in face order.
        /// </summary>
        protected override List<T> Extract<T>(Type type)
        {
            List<T> list = base.Extract<T>(type);
            foreach (IfcFace face in CfsFaces)
                list.AddRange(face.Extract<T>());
            return list;
        }
        /// <summary>
        /// Reads the base JSON members, then resolves the CfsFaces array into faces through
        /// Database.fromJson.
        /// </summary>
        internal override void ReadJsonFaces(JObject jsO)
        {
            base.ReadJsonFaces(jsO);
            CfsFaces.AddRange(Database.fromJson<IfcFace>(jsO["CfsFaces"] as JArray));
        }
        /// <summary>
        /// Writes the base members, then the faces as a CfsFaces array, with this set passed as
        /// host.
        /// </summary>
        protected override void setJSON(JObject obj, BaseClassIfc host, SetJsonOptions options)
        {
            base.setJSON(obj, host, options);
            createArray(obj, "CfsFaces", CfsFaces, this, options);
        }
        /// <summary>
        /// Builds the STEP attribute list of face references: faces #12 and #15 give (#12,#15). An
        /// empty set gives an empty string, not ().
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            if (mCfsFaces.Count == 0)
                return "";
            return "(" + string.Join(",", CfsFaces.ConvertAll(x => "#" + x.StepId.ToString())) + ")";
        }
        /// <summary>
        /// Parses a STEP list of entity references starting at ipos and resolves each id through
        /// dictionary. Every referenced entity must already be in dictionary, because the indexer
        /// throws on a missing key; a referenced entity that is not a face becomes a null entry.
        /// </summary>
        internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
#pragma warning disable CS8603, CS8604, CS8625, CS0067, CS0169, CS0219
            CfsFaces.AddRange(ParserSTEP.StripListLink(strDef, ref ipos, len).ConvertAll(x => dictionary[x] as IfcFace));
#pragma warning restore CS8603, CS8604, CS8625, CS0067, CS0169, CS0219
        }
        /// <summary>
        /// Scans the child elements for a CfsFaces node and adds every child element that resolves
        /// to a face. Children that do not resolve are skipped.
        /// </summary>
        internal override void ReadXmlFaces(XmlElement node)
        {
            base.ReadXmlFaces(node);
            foreach (XmlNode childnode in node.ChildNodes)
            {
                if (string.Compare(childnode.Name, "CfsFaces") == 0)
                {
                    foreach (XmlNode n in childnode.ChildNodes)
                    {
                        IfcFace? f = Database.fromXmlNode<IfcFace>(n as XmlElement);
                        if (f != null)
                            CfsFaces.Add(f);
                    }
                }
            }
        }
        /// <summary>
        /// Creates one CfsFaces element in the database XML namespace and appends each face's XML
        /// node under it, passing host and dict through for shared references.
        /// </summary>
        internal override void WriteXmlFaces(XmlElement node, BaseClassIfc host, Dictionary<string, XmlElement> dict)
        {
            base.WriteXmlFaces(node, host, dict);
#pragma warning disable CS8603, CS8604, CS8625, CS0067, CS0169, CS0219
            XmlElement cfnode = node.OwnerDocument.CreateElement("CfsFaces", Database.mXmlNamespace);
            node.AppendChild(cfnode);
#pragma warning restore CS8603, CS8604, CS8625, CS0067, CS0169, CS0219
            foreach (IfcFace face in CfsFaces)
                cfnode.AppendChild(face.getStepXmlNode(node.OwnerDocument, "", host, dict));
        }
        /// <summary>
        /// Two sets match when their counts are equal and every face here pairs with a different
        /// geometrically equal face there. A matched face is removed from the candidates, so
        /// duplicates must match one to one: {A, A} against {A, B} fails because the second A finds
        /// only B left. The pairing is greedy and the first match wins.
        /// </summary>
        internal override bool IsGeometricallyEqual(BaseClassIfc o, double tol)
        {
            if (!(o is IfcConnectedFaceSet b) || mCfsFaces.Count != b.mCfsFaces.Count)
                return false;
            List<IfcFace> vs = b.CfsFaces.ToList();
            foreach (IfcFace face in CfsFaces)
            {
                bool isEqual = false;
                for (int i = 0; i < vs.Count; i++)
                {
                    if (face.IsGeometricallyEqual(vs[i], tol))
                    {
                        isEqual = true;
                        vs.RemoveAt(i);
                        break;
                    }
                }
                if (!isEqual)
                    return false;
            }
            // The base class checks run only after every face has been paired.
            return base.IsGeometricallyEqual(o, tol);
        }

        /// <summary>
        /// Tessellates all faces into one tessellated face set at the database tolerance. The
        /// closed flag is TRUE for a closed shell, FALSE for an open shell and UNKNOWN for any
        /// other connected face set.
        /// </summary>
        internal override IfcRepresentationItem ToTessellatedFaceSet(IfcRoot.RepresentationOptions options)
        {
            double tol = Database.Tolerance;
            SET<IfcFace> ff = CfsFaces;
            IfcTessellatedFaceSet? face = createTessellatedFaceSet(Database, ff, (this is IfcClosedShell) ? IfcLogicalEnum.TRUE : ((this is IfcOpenShell) ? IfcLogicalEnum.FALSE : IfcLogicalEnum.UNKNOWN), tol);
            if (face != null)
            {
                // The new item is moved into this item's database before it is returned. A null
                // result from the tessellator gives null.
                ReplaceDatabase(face);
                return face;
            }
            return null;
        }
        /// <summary>
        /// Used for common-geometry duplication. Styled items and items with a layer assignment
        /// return null and are not shared. Otherwise the item is duplicated and keyed by the step
        /// ids of its duplicated faces joined with commas: faces #40 and #41 give "40,41".
        /// </summary>
        internal override BaseClassIfc DuplicateWithCache(DatabaseIfc db, DuplicateOptions options)
        {
#pragma warning disable CS8603, CS8604, CS8625, CS0067, CS0169, CS0219			
            if (options.CommonGeometry)
            {
                IfcStyledItem styledItem = StyledByItem;
                if (styledItem != null)
                    return null;
                IfcPresentationLayerAssignment presentationAAssigned = LayerAssignment;
                if (presentationAAssigned != null)
                    return null;
                IfcConnectedFaceSet cfs = db.Factory.duplicateItem(this, options) as IfcConnectedFaceSet;
                string val = string.Join(",", cfs.mCfsFaces.Select(x => x.StepId));
                // An earlier duplicate with the same face ids in the same order is reused. The
                // fresh copy is taken out of db by clearing its step id slot, and the earlier copy
                // is returned.
                if (options.originalDataModel.equivalentItems.TryGetValue(val, out IfcConnectedFaceSet? cfs2))
                {
                    db[cfs.StepId] = null;
                    return cfs2;
                }
                // First time this key is seen: the copy is recorded so that later equal sets
                // resolve to it.
                options.originalDataModel.equivalentItems[val] = cfs;
                return cfs;
            }
            return null;
        }
        /// <summary>
        /// Descends into the last face and falls back to this item's own id when the set is empty.
        /// </summary>
        internal override int GetDeepestStepId()
        {
            IfcFace? face = mCfsFaces.LastOrDefault();
            if (face != null)
                return face.GetDeepestStepId();
            return StepId;
        }
        /// <summary>
        /// When children is true, each face is disposed before the base disposal. The loop runs
        /// over a ToList snapshot, so changes to mCfsFaces during disposal do not affect the
        /// enumeration.
        /// </summary>
        protected override bool DisposeWorker(bool children)
        {
            if (children)
            {
                foreach(var item in mCfsFaces.ToList())
                {
                    if (item != null)
                        item.Dispose(children);
                }
            }
            return base.DisposeWorker(children);
        }

        /// <summary>
        /// Gathers the cartesian points of every face bound and keeps one entry per step id, so a
        /// point shared by three faces appears once. Points are matched by step id, not by
        /// position, so two separate points at the same location are both kept.
        /// </summary>
        internal IEnumerable<IfcCartesianPoint> GetUniquePoints()
        {
            Dictionary<int, IfcCartesianPoint> dict = new Dictionary<int, IfcCartesianPoint>();
#pragma warning disable CS8603, CS8604, CS8625, CS0067, CS0169, CS0219
            IfcCartesianPoint tmp = null;
#pragma warning restore CS8603, CS8604, CS8625, CS0067, CS0169, CS0219
            foreach (IfcFace face in CfsFaces)
            {
                foreach (IfcFaceBound fb in face.Bounds)
                {
                    foreach (IfcCartesianPoint pt in fb.Bound.Extract<IfcCartesianPoint>())
                    {
                        // TryGetValue fills tmp, which is not read afterwards. Only the first
                        // point seen for each id is stored.
                        if (!dict.TryGetValue(pt.StepId, out tmp))
                            dict[pt.StepId] = pt;
                    }
                }
            }
            return dict.Values;
        }
        /// <summary>
        /// Builds faces from a mesh, using default conversion options made from the database
        /// tolerance.
        /// </summary>
        internal IfcConnectedFaceSet(DatabaseIfc db, Mesh mesh) : base(db)
        {
            CfsFaces.AddRange(CreateFacesFromMesh(db, mesh, new GeometryToIfcOptions(db.Tolerance, db)));
        }
        /// <summary>
        /// Builds faces from a mesh with the conversion options the caller supplies.
        /// </summary>
        internal IfcConnectedFaceSet(DatabaseIfc db, Mesh mesh, GeometryToIfcOptions options) : base(db)
        {
            CfsFaces.AddRange(CreateFacesFromMesh(db, mesh,options));
        }
        /// <summary>
        /// Converts a brep into advanced faces. Vertices within tolerance are welded through
        /// nodeOctree so that edges of neighbouring faces share IfcVertexPoint items. Each brep
        /// edge becomes one IfcEdgeCurve, and every trim that uses the edge refers to it with its
        /// own orientation. A one-face brep takes a separate path that orders its adjacent edges by
        /// chaining their end points.
        /// </summary>
        internal static List<IfcFace> CreateFacesFromBrep(DatabaseIfc db, Brep brep, GeometryToIfcOptions options)
        {
            double tol = options.Tolerance;
            NodeOctree nodeOctree = new NodeOctree(tol);
            NodeOctree vts = new NodeOctree(tol);
            List<IfcFace> faces = new List<IfcFace>();
            GeometryToIfcOptions myOptions = new GeometryToIfcOptions(options);
            // One-face path: each adjacent edge curve becomes an oriented edge. Its direction
            // depends on which of its ends lies nearer the point where the previous edge finished.
            if(brep.Faces.Count == 1)
            {
                BrepFace bf = brep.Faces[0];
                List<Curve> curves = bf.AdjacentEdges().ToList().ConvertAll(x => brep.Edges[x].DuplicateCurve());
                List<IfcOrientedEdge> oes = new List<IfcOrientedEdge>();
                Point3d lastPt = Point3d.Unset;
                for(int i=0; i< curves.Count; i++)
                {
                    Curve c = curves[i];
                    bool oriented = true;
                    // The first edge has no predecessor, so it is judged against the last curve:
                    // it runs forward if its start is closer to either end of the last curve than
                    // its end is. Example: last curve (5,0) to (0,0), first curve (0,0) to (3,0).
                    // The start distance is 0 and the end distance is 2, so oriented is true.
                    if (i == 0)
                    {
                        // A one-face brep with a single edge uses that edge as its own neighbour.
                        Curve c1 = curves[Math.Min(1, curves.Count - 1)];
                        Curve c2 = curves[curves.Count - 1];
                        Point3d as1 = c.PointAtStart, ae1 = c.PointAtEnd, as2 = c2.PointAtStart, ae2 = c2.PointAtEnd;
                        oriented = Math.Min(as1.DistanceTo(as2), as1.DistanceTo(ae2)) < Math.Min(ae1.DistanceTo(as2), ae1.DistanceTo(ae2));
                    }
                    else
                        oriented = c.PointAtStart.DistanceTo(lastPt) < c.PointAtEnd.DistanceTo(lastPt);
                    // Exit point for the next edge: the end reached after walking this curve in
                    // its chosen direction.
                    lastPt = oriented ? c.PointAtEnd : c.PointAtStart;

                    // The direction is built into the edge curve made by IfcEdgeCurve.create, so
                    // the oriented edge is passed true as its sense.
                    IfcOrientedEdge oe = new IfcOrientedEdge(IfcEdgeCurve.create(db, c, nodeOctree, oriented, tol, myOptions.AngleTolerance, vts) as IfcEdge, true);
                    oes.Add(oe);
                }
                // The chained edges form the outer bound, the face surface is converted
                // separately, and the face sense follows the brep face orientation flag.
                IfcFaceOuterBound fob = new IfcFaceOuterBound(new IfcEdgeLoop(oes), true);
                IfcSurface srf = IfcSurface.create(db, bf, myOptions, new List<int>());
                IfcAdvancedFace aface = new IfcAdvancedFace(fob, srf, !bf.OrientationIsReversed);
                faces.Add(aface);
                return faces;
            }
            // Multi-face path: the brep vertices are welded first. Each distinct location within
            // tolerance gets one IfcVertexPoint, indexed in nodeOctree by its step id so that
            // db[node.data] returns it.
            Point3d[] vertices = brep.DuplicateVertices();
            List<IfcVertexPoint> vertexPoints = new List<IfcVertexPoint>();
            foreach (Point3d pt in vertices)
            {
                if (nodeOctree.nearestSearchPoint(pt) == null)
                {
                    IfcVertexPoint vp = new IfcVertexPoint(db, pt);
                    vertexPoints.Add(vp);
                    nodeOctree.addPoint(vp.StepId, pt);
                }
            }
            Dictionary<int, IfcEdgeCurve> dictEdges = new Dictionary<int, IfcEdgeCurve>();

            // Edge curves are converted as simple curves with no automatic reorientation, so each
            // IfcEdgeCurve keeps the brep curve's direction from start vertex to end vertex.
            ConvertCurveOptions ccOptions = new ConvertCurveOptions(myOptions) { IsSimple = true, AutoOrient = false };
            // A brep with a single 3D curve is handled without walking brep edges. A polycurve is
            // split into one edge per segment, and each segment's end vertex starts the next
            // segment.
            if(brep.Curves3D.Count == 1)
            {
                Curve crv = brep.Curves3D[0];
                PolyCurve pc = crv as PolyCurve;
                if(pc != null)
                {
                    // Start vertex of the segment chain, found in the octree or added to it.
                    TreeNode<int, PointLocation> po = nodeOctree.nearestSearchPoint(pc.PointAtStart);
                    if (po == null)
                    {
                        IfcVertexPoint vp = new IfcVertexPoint(db, pc.PointAtStart);
                        vertexPoints.Add(vp);
                        po = nodeOctree.addPoint(vp.StepId, pc.PointAtStart);
                    }
                    IfcVertexPoint sv = db[po.data] as IfcVertexPoint;
                    for(int i=0; i<pc.SegmentCount; i++)
                    {
                        Curve crvi = pc.SegmentCurve(i);
                        // Each segment end is welded in the same way and becomes sv for the next
                        // segment.
                        po = nodeOctree.nearestSearchPoint(crvi.PointAtEnd);
                        if (po == null)
                        {
                            IfcVertexPoint vp = new IfcVertexPoint(db, crvi.PointAtEnd);
                            vertexPoints.Add(vp);
                            po = nodeOctree.addPoint(vp.StepId, crvi.PointAtEnd);
                        }
                        IfcVertexPoint ev = db[po.data] as IfcVertexPoint;
                        dictEdges[ev.StepId] = new IfcEdgeCurve(sv, ev, crv, ccOptions);
                        sv = ev;
                    }
                }
                else
                {
                    // A single curve that is not a polycurve becomes one edge between its welded
                    // start and end vertices, stored under key 0.
                    IfcVertexPoint sv = null, ev = null;
                    TreeNode<int, PointLocation> po = nodeOctree.nearestSearchPoint(crv.PointAtStart);
                    if(po == null)
                    {
                        sv = new IfcVertexPoint(db, crv.PointAtStart);
                        vertexPoints.Add(sv);
                        po = nodeOctree.addPoint(sv.StepId, crv.PointAtStart);
                    }
                    else
                        sv = db[po.data] as IfcVertexPoint;
                    po = nodeOctree.nearestSearchPoint(crv.PointAtEnd);
                    if (po == null)
                    {
                        ev = new IfcVertexPoint(db, crv.PointAtEnd);
                        vertexPoints.Add(ev);
                        po = nodeOctree.addPoint(ev.StepId, crv.PointAtStart);
                    }
                    else
                        ev = db[po.data] as IfcVertexPoint;
                    dictEdges[0] = new IfcEdgeCurve(sv, ev, crv, ccOptions);
                }
            }
            else
            {
                // General path: one IfcEdgeCurve per brep edge, keyed by edge index so the face
                // loops below can look it up. Null edges and edges shorter than tolerance are
                // skipped, and trims that refer to them drop out of their loops.
                foreach (BrepEdge be in brep.Edges)
                {
                    Curve crv = be;
                    if (crv == null || crv.GetLength() < tol)
                        continue;
                    TreeNode<int, PointLocation> l = nodeOctree.nearestSearchPoint(crv.PointAtStart);
                    TreeNode<int, PointLocation> l1 = nodeOctree.nearestSearchPoint(crv.PointAtEnd);
                    // An endpoint not yet welded gets a new vertex point, and the octree node
                    // stores its step id.
                    if(l == null)
                    {
                        IfcVertexPoint vp = new IfcVertexPoint(db, crv.PointAtStart);
                        l = nodeOctree.addPoint(vp.StepId, crv.PointAtStart);
                    }
                    if (l1 == null)
                    {
                        IfcVertexPoint vp = new IfcVertexPoint(db, crv.PointAtEnd);
                        l1 = nodeOctree.addPoint(vp.StepId, crv.PointAtEnd);
                    }
                    IfcVertexPoint s = db[l.data] as IfcVertexPoint;
                    IfcVertexPoint e = db[l1.data] as IfcVertexPoint;
                    // An edge with its own tolerance tighter than the model tolerance, but above
                    // 1e-8, is converted with that tolerance. The option is set back to tol right
                    // after, so the override affects only this edge.
                    if (be.Tolerance > 1e-8 && be.Tolerance < tol)
                        ccOptions.Tolerance = be.Tolerance;
                    dictEdges[be.EdgeIndex] = new IfcEdgeCurve(s, e, crv, ccOptions);
                    ccOptions.Tolerance = tol;
                }
            }
            // For each face, the outer loop becomes an IfcFaceOuterBound and every other loop an
            // IfcFaceBound. Each is built from oriented edges whose sense is the opposite of the
            // trim's reversed flag. Faces with no outer loop, or whose outer loop has no edge
            // found in dictEdges, are skipped.
            foreach(BrepFace bf in brep.Faces)
            {
                BrepLoop bl = bf.OuterLoop;
                if (bl == null)
                    continue;
                List<IfcOrientedEdge> oes = new List<IfcOrientedEdge>();
                foreach(BrepTrim bt in bl.Trims)
                {
                    BrepEdge be = bt.Edge;
                    if(be != null && dictEdges.TryGetValue(be.EdgeIndex, out IfcEdgeCurve? edge))
                        oes.Add(new IfcOrientedEdge(edge, !bt.IsReversed()));
                }
                if (oes.Count == 0)
                    continue;
                IfcFaceOuterBound bound = new IfcFaceOuterBound(new IfcEdgeLoop(oes), true);
                List<IfcFaceBound> bounds = new List<IfcFaceBound>() { bound };
                foreach (BrepLoop bl2 in bf.Loops)
                {
                    // Skips the outer loop, matched by loop index.
                    if (bl2.LoopIndex == bl.LoopIndex)
                        continue;
                    oes = new List<IfcOrientedEdge>();
                    foreach (BrepTrim bt in bl2.Trims)
                    {
                        BrepEdge be = bt.Edge;
                        if (be != null && dictEdges.TryGetValue(be.EdgeIndex, out IfcEdgeCurve edge))
                            oes.Add(new IfcOrientedEdge(edge, !bt.IsReversed()));
                    }
                    // An inner loop with no edge found in dictEdges is dropped, so no empty bound
                    // is created.
                    if (oes.Count == 0)
                        continue;
                    IfcFaceBound bound2 = new IfcFaceBound(new IfcEdgeLoop(oes), true);
                    bounds.Add(bound2);
                }
                if(bounds.Count > 0)
                {
                    // The surface is taken from the brep's surface table by the face's surface
                    // index. The face sense follows !OrientationIsReversed.
                    Surface srf = brep.Surfaces[bf.SurfaceIndex];
                    IfcSurface surf = IfcSurface.create(db, srf, myOptions, new List<int>());
                    IfcAdvancedFace aface = new IfcAdvancedFace(bounds, surf, !bf.OrientationIsReversed);
                    faces.Add(aface);
                }
            }
            return faces;
        }
        /// <summary>
        /// Checks only the first face and then hands over to the base validation. An empty set goes
        /// straight to the base.
        /// </summary>
        internal override bool ValidateFaces(double tol)
        {
            IfcFace face = mCfsFaces.FirstOrDefault();
            if (face != null && !face.ValidateFaces(tol))
                return false;
            return base.ValidateFaces(tol);
        }
        /// <summary>
        /// Unions the face bounding boxes. For a fast estimate on sets of more than 20 faces, about
        /// 20 evenly spaced faces are sampled: with 100 faces the step is 5, visiting faces 0, 5,
        /// ..., 95; with 30 faces the step is 1 and every face is visited.
        /// </summary>
        public override BoundingBox GetBoundingBox(bool accurate, double tol)
        {
            BoundingBox ret = BoundingBox.Empty;
            if(!accurate && mCfsFaces.Count > 20)
            {
                List<IfcFace> faces = mCfsFaces.ToList();
                int count = Math.Max(1, (int)(mCfsFaces.Count / 20.0));
                for (int i = 0; i < mCfsFaces.Count; i+=count)
                {
                    IfcFace face = faces[i];
                    if (face != null)
                        ret.Union(face.GetBoundingBox(false, tol));
                }
                return ret;
            }
            foreach (IfcFace face in CfsFaces)
                ret.Union(face.GetBoundingBox(accurate,tol));
            return ret;
        }
        /// <summary>
        /// Converts a brep with straight edges into poly-loop faces. Every brep vertex becomes one
        /// IfcCartesianPoint, indexed in the octree by its position in the vertex array. The step
        /// id of each created loop, bound and face is appended to entities.
        /// </summary>
        internal static List<IfcFace> CreatePolyFaces(DatabaseIfc db, Brep brep, List<int> entities)
        {
            List<IfcFace> ifcFaces = new List<IfcFace>();
            double tol = db.Tolerance;
            Point3d[] vertices = brep.DuplicateVertices();
            List<IfcCartesianPoint> ifcVertices = new List<IfcCartesianPoint>(vertices.Length);
            NodeOctree ocTree = new NodeOctree(db.Tolerance);
            for (int i = 0; i < vertices.Length; i++)
            {
                Point3d pt = vertices[i];
                IfcCartesianPoint cp = new IfcCartesianPoint(db, pt, entities);
                ifcVertices.Add(cp);
                ocTree.addPoint(i, pt);
            }
            int iFaces = brep.Faces.Count;
            for (int iface = 0; iface < iFaces; iface++)
            {
                BrepFace bf = brep.Faces[iface];
                int iLoops = bf.Loops.Count;
                List<IfcFaceBound> ifcLoops = new List<IfcFaceBound>(iLoops);
                for (int iFace = 0; iFace < iLoops; iFace++)
                {
                    BrepLoop bl = bf.Loops[iFace];
                    int iTrim = bl.Trims.Count;
                    // Loops with fewer than three trims cannot form a polygon and are skipped.
                    if (iTrim < 3)
                        continue;
                    List<IfcCartesianPoint> ifcTrims = new List<IfcCartesianPoint>();
                    // Each trim adds the cartesian point nearest the start of its edge, so the
                    // polygon follows the trim order of the loop.
                    for (int iTim = 0; iTim < iTrim; iTim++)
                    {
                        BrepEdge be = bl.Trims[iTim].Edge;
                        if (be == null)
                            continue;
                        ifcTrims.Add(ifcVertices[ocTree.nearestSearchPoint(be.PointAtStart).data]);
                    }
                    IfcPolyLoop pLoop = new IfcPolyLoop(ifcTrims);
                    entities.Add(pLoop.StepId);
                    if (pLoop != null)
                    {
                        // The brep loop type decides whether the loop becomes an outer bound or an
                        // inner bound.
                        if (bl.LoopType == BrepLoopType.Outer)
                        {
                            IfcFaceOuterBound outer = new IfcFaceOuterBound(pLoop, true);
                            entities.Add(outer.StepId);
                            ifcLoops.Add(outer);
                        }
                        else
                        {
                            IfcFaceBound inner = new IfcFaceBound(pLoop, true);
                            entities.Add(inner.StepId);
                            ifcLoops.Add(inner);
                        }
                    }
                }
                // A face is created only if at least one of its loops was kept.
                if (ifcLoops.Count > 0)
                {
                    IfcFace ifcFace = new IfcFace(ifcLoops);
                    entities.Add(ifcFace.StepId);
                    ifcFaces.Add(ifcFace);
                }
            }
            return ifcFaces;
        }
        /// <summary>
        /// Returns a duplicate ready for poly-loop conversion, or null. Kinky faces are split, then
        /// the first edge that is not linear within angTol is split at its domain midpoint and the
        /// process repeats on a new copy until no edge fails the linearity test. A face that is not
        /// planar within tol makes the result null.
        /// </summary>
        internal static Brep PrepareBrep(Brep brep, double tol, double angTol)
        {
            Brep copy = brep.DuplicateBrep();
            copy.Faces.SplitKinkyFaces();
            for (int i = 0; i < copy.Edges.Count; i++)
            {
                BrepEdge ei = copy.Edges[i];
                if (!ei.IsLinear(angTol))
                {
                    Brep copy2 = copy.DuplicateBrep();
                    copy2.Edges.SplitEdgeAtParameters(ei.EdgeIndex, new List<double>() { ei.Domain.Mid });
                    return PrepareBrep(copy2, tol, tol);
                }
            }
            for (int i = 0; i < copy.Faces.Count; i++)
            {
                if (!copy.Faces[i].IsPlanar(tol))
                    return null;
            }
            return copy;
        }
        /// <summary>
        /// Builds a mesh from the current face list through createMesh.
        /// </summary>
        internal Mesh CreateMesh(GeometryGenerateOptions options)
        {
            return createMesh(CfsFaces, options);
        }
        /// <summary>
        /// Adds a tessellated curved face to the build context. vIndeces maps each mesh vertex
        /// index to a build vertex id in vertexDict. edgeToHalfEdgeDict maps an edge key to the
        /// BuildEdge already made for it, so an edge shared by two triangles is reused, not created
        /// twice.
        /// </summary>
        internal static void AddMeshFaces(Mesh mesh, BrepFace face, BrepBuildContext cIfc, GeometryOptions options, Dictionary<int, BuildVertex> vertexDict, Dictionary<string, BuildEdge> edgeToHalfEdgeDict, NodeOctree ocTree, Dictionary<int, List<BuildEdge>> dictHalfEdge, List<int> vIndeces, ref int maxEdgeId)
        {
            // An empty mesh adds nothing.
            if (mesh.Faces.Count == 0)
                return;
            // A mesh of one face, or of exactly two triangles, is replaced by a single face built
            // from the brep face's outer loop, so no diagonal edge enters the context.
            if (mesh.Faces.Count == 1 || (mesh.Faces.Count == 2 && mesh.Faces.TriangleCount == 2))
            {
                BuildFace bound = new BuildFace(cIfc, cIfc.Faces.Count, Plane.Unset);
                BuildLoop loop = createLoop(face.OuterLoop, cIfc, bound, face.OrientationIsReversed, options, ocTree, vertexDict, dictHalfEdge, ref maxEdgeId);
                bound.Loops.Add(loop);
                return;
            }
            // The mesh faces are flipped to match a reversed brep face before their vertex order
            // is used to build loops.
            if (face.OrientationIsReversed)
                mesh.Flip(true, true, true);
            for (int i = 0; i < mesh.Faces.Count; i++)
            {
                MeshFace mF = mesh.Faces[i];
                BuildVertex v0 = vertexDict[vIndeces[mF.A]];
                BuildVertex v1 = vertexDict[vIndeces[mF.B]];
                BuildVertex v2 = vertexDict[vIndeces[mF.C]];
                if (v0.Id == v1.Id || v1.Id == v2.Id || v2.Id == v0.Id) //ignore zero area
                    continue;
                // Each remaining triangle or quad becomes its own BuildFace, with its plane
                // through its first three corners.
                Plane p = new Plane(v0.Point, v1.Point, v2.Point);
                BuildFace cF = new BuildFace(cIfc, cIfc.Faces.Count, p);
                List<BuildVertex> vertices = new List<BuildVertex>();
                vertices.Add(v0);
                vertices.Add(v1);
                vertices.Add(v2);
                List<Tuple<BuildVertex, BuildVertex>> edges = new List<Tuple<BuildVertex, BuildVertex>>();
                edges.Add(new Tuple<BuildVertex, BuildVertex>(v0, v1));
                edges.Add(new Tuple<BuildVertex, BuildVertex>(v1, v2));
                // A quad adds a fourth vertex and closes from v3 to v0. A triangle closes from v2
                // to v0.
                if (mF.IsQuad)
                {
                    BuildVertex v3 = vertexDict[vIndeces[mF.D]];
                    vertices.Add(v3);
                    edges.Add(new Tuple<BuildVertex, BuildVertex>(v2, v3));
                    edges.Add(new Tuple<BuildVertex, BuildVertex>(v3, v0));
                }
                else
                    edges.Add(new Tuple<BuildVertex, BuildVertex>(v2, v0));
                List<BuildEdge> heClosed = new List<BuildEdge>();
                foreach (Tuple<BuildVertex, BuildVertex> tp in edges)
                {
                    BuildEdge? he = null;
                    // An existing edge with the same key is reassigned to the current face, so
                    // after all faces are processed the edge points to the last face that used it.
                    string key = BuildEdge.GetKey(tp.Item1, tp.Item2);
                    if (edgeToHalfEdgeDict.TryGetValue(key, out he))
                        he.Face = cF;
                    else
                    {
                        he = new BuildEdge(cF, tp.Item1, tp.Item2);
                        edgeToHalfEdgeDict[he.Key] = he;
                    }
                    heClosed.Add(he);
                }
                // The loop lists its vertices and edges in the same winding order.
                BuildLoop fIfc = new BuildLoop(cF, vertices, heClosed);
                cF.Loops.Add(fIfc);
            }
        }
        /// <summary>
        /// Builds a half-edge BrepBuildContext from a brep. Vertices are welded first. Planar faces
        /// then become polygon loops through createLoop, largest outer loop first, and the
        /// remaining curved faces are tessellated. The result is null if an exception is thrown, a
        /// curved face fails to mesh, a planar face has no outer loop, or no face is produced.
        /// </summary>
        internal static BrepBuildContext BuildBrepCache(Brep brep, GeometryOptions options)
        {
            try
            {
                BrepBuildContext context = new BrepBuildContext();
                // A closed single-face solid is not handled here and returns null.
                if (brep.IsSolid && brep.Faces.Count == 1)
                    return null;
                // tol is the deviation tolerance raised to at least the modelling tolerance: a
                // deviation of 0.0001 with a tolerance of 0.001 gives 0.001.
                double tol = options.DeviationTolerance;
                double minTol = options.Tolerance;
                if (tol < minTol)
                    tol = minTol;
                Dictionary<int, List<BuildEdge>> edgeDict = new Dictionary<int, List<BuildEdge>>();
                Dictionary<int, BuildVertex> vertices = new Dictionary<int, BuildVertex>();
                NodeOctree ocTree = new NodeOctree(options.DeviationTolerance, brep.GetBoundingBox(false));
                // maxId ends one past the largest brep vertex index, so ids handed out later
                // cannot clash with brep vertex ids. With vertex indices 0 to 7, new ids start at
                // 8; with no vertices, maxId stays 1.
                int maxId = 1;
                foreach (BrepVertex bv in brep.Vertices)
                {
                    maxId = Math.Max(maxId, bv.VertexIndex + 1);
                    // A brep vertex within the octree tolerance of an earlier one is mapped to
                    // that earlier BuildVertex. Only the first vertex of such a group is stored in
                    // context.Vertices.
                    TreeNode<int, PointLocation> node = ocTree.nearestSearchPoint(bv.Location);
                    if (node != null)
                        vertices[bv.VertexIndex] = vertices[node.data];
                    else
                    {
                        BuildVertex vertex = new BuildVertex(bv.VertexIndex, bv.Location);
                        context.Vertices[bv.VertexIndex] = vertex;
                        vertices[bv.VertexIndex] = vertex;
                        ocTree.addPoint(bv.VertexIndex, bv.Location);
                    }
                }
                Dictionary<int, BrepFace> curvedFaces = new Dictionary<int, BrepFace>();
                // Faces are handled in descending size of their outer loop's bounding box
                // diagonal. Larger faces therefore create their edges first, and smaller
                // neighbours reuse them from edgeDict.
                foreach (BrepFace face in brep.Faces.Where(x => x.OuterLoop != null).OrderByDescending(x => x.OuterLoop.GetBoundingBox(true).Diagonal.Length).ToList())
                {
                    // A face with no valid plane within the deviation tolerance is set aside as
                    // curved.
                    Plane plane = PlaneFinder.FindPlane(face, options.DeviationTolerance, minTol);
                    if (!plane.IsValid)
                        curvedFaces[face.FaceIndex] = face;
                    else
                    {
                        BrepLoop outer = face.OuterLoop;
                        if (outer == null)
                            return null;
                        BuildFace buildFace = new BuildFace(context, context.Faces.Count, plane);
                        BuildLoop loop = createLoop(outer, context, buildFace, face.OrientationIsReversed, options, ocTree, vertices, edgeDict, ref maxId);
                        // If the loop cannot be built, its face is removed from the context again.
                        if (loop == null)
                            context.Faces.Remove(buildFace.Index);
                        else
                        {
                            // If the plane fitted to the built loop points more than 45 degrees
                            // away from the plane found for the face, the face plane is flipped to
                            // agree with the loop winding.
                            Plane loopPlane = PlaneTools.FitPlane(loop.Polyline, tol);
                            if (loopPlane.IsValid && BasicOpenNurbs.calcAngleBetweenVectors(loopPlane.Normal, plane.Normal) > Math.PI / 4)
                                buildFace.Plane.Flip();
                            buildFace.Loops.Add(loop);
                            // Inner loops are added after the outer one, and loops that fail to
                            // build are dropped.
                            foreach (BrepLoop bl in face.Loops)
                            {
                                if (bl.LoopIndex == outer.LoopIndex)
                                    continue;
                                loop = createLoop(bl, context, buildFace, face.OrientationIsReversed, options, ocTree, vertices, edgeDict, ref maxId);
                                if (loop != null)
                                    buildFace.Loops.Add(loop);
                            }
                        }
                    }
                }
                // mode is passed on to the polylining of curved edges. It is 2 when every brep
                // face was set aside as curved and 1 otherwise.
                int mode = 1;
                if (curvedFaces.Count == brep.Faces.Count)
                    mode = 2;
                foreach (BrepFace face in curvedFaces.Values)
                {
                    List<List<BuildOrientedEdge>> orientedEdges = new List<List<BuildOrientedEdge>>();
                    Surface srf = brep.Surfaces[face.SurfaceIndex];
                    // Each curved face gets its own octree at half of tol, bounded by the face's
                    // bounding box.
                    NodeOctree faceTree = new NodeOctree(tol / 2, face.GetBoundingBox(false));
                    List<BuildVertex> loopVertices = new List<BuildVertex>();
                    Dictionary<string, BuildEdge> faceEdges = new Dictionary<string, BuildEdge>();
                    double maxEdgeTol = 0;
                    List<int> vertexIndices = new List<int>();
                    RevSurface revSurface = srf as RevSurface;
                    // A revolved face with a single loop first tries the revolution builder. If
                    // the surface is not a revolution, the face has holes, or the builder returns
                    // false, the general tessellation path runs.
                    if (revSurface == null || face.Loops.Count != 1 || !createRevolvedFaces(face, revSurface, context, options, mode, faceTree, edgeDict, vertices, faceEdges, orientedEdges, vertexIndices, ref maxId))
                    {
                        Nature nature = Nature.General;
                        Plane facePlane = default(Plane);
                        // The outer loop vertices carry both 3D points and surface parameters.
                        // facePlane is set if the loop has a singular trim, and nature is chosen
                        // from the surface's closure and degree.
                        VertexLoop outerVertices = CreateFaceVertices(face, face.OuterLoop, context, options, mode, faceTree, edgeDict, vertices, faceEdges, orientedEdges, ref maxEdgeTol, ref loopVertices, ref maxId, ref facePlane, ref nature);
                        // With fewer than three outer vertices the face is left out without
                        // failing the build.
                        if (outerVertices.Count >= 3)
                        {
                            List<VertexLoop> innerLoops = new List<VertexLoop>();
                            if (face.Loops.Count > 1)
                            {
                                foreach (BrepLoop bl in face.Loops)
                                {
                                    if (bl.LoopType == BrepLoopType.Outer)
                                        continue;
                                    List<BuildVertex> innerVertices = new List<BuildVertex>();
                                    // Each loop that is not the outer loop becomes a hole loop,
                                    // sharing the face tree, edge tables and nature.
                                    VertexLoop inner = createInnerFaceVertices(face, bl, context, options, mode, faceTree, edgeDict, vertices, faceEdges, orientedEdges, ref maxEdgeTol, ref innerVertices, ref maxId, ref nature);
                                    innerLoops.Add(inner);
                                }
                            }
                            Mesh mesh = CreateFaceMesh(outerVertices, innerLoops, face, facePlane, faceTree, vertices, ref maxId, context, ref vertexIndices, options, maxEdgeTol, nature);
                            // A face mesh that fails abandons the whole context.
                            if (mesh == null)
                                return null;
                            AddMeshFaces(mesh, face, context, options, vertices, faceEdges, ocTree, edgeDict, vertexIndices, ref maxId);
                        }
                    }
                }
                // A brep that produces no faces gives null, not an empty context.
                if (context.Faces.Count > 0)
                    return context;
            }
            catch { }
            // Reached after a swallowed exception or when no faces were built.
            return null;
        }
        /// <summary>
        /// Tessellates a face on a surface of revolution and returns true when it added faces to
        /// context. There are two strategies. A full revolution of an arc profile is sampled with
        /// plane sections and meshed around interior points. Otherwise a face with four trims, one
        /// singular and two seams, is built as triangle strips swept around the axis, one strip per
        /// profile edge.
        /// </summary>
        private static bool createRevolvedFaces(BrepFace face, RevSurface revSurface, BrepBuildContext context, GeometryOptions options, int mode, NodeOctree faceTree, Dictionary<int, List<BuildEdge>> edgeDict, Dictionary<int, BuildVertex> vertices, Dictionary<string, BuildEdge> faceEdges, List<List<BuildOrientedEdge>> orientedEdges, List<int> vertexIndices, ref int maxId)
        {
            // Edges created here belong to a face with no context and index -1 until a loop
            // assigns them.
            BuildFace dummy = new BuildFace(null, -1, Plane.Unset);
            List<BrepTrim> trims = face.OuterLoop.Trims.ToList();
            if (face.Loops.Count > 1)
                return false;
            double tol = options.Tolerance;
            double maxTol = options.DeviationTolerance;
            double angTol = 0.00017453292519943294;
            ArcCurve arcCurve = revSurface.Curve as ArcCurve;
            // First strategy: the profile is an arc and the angle range covers the full turn
            // within a small angular slack.
            if (arcCurve != null && revSurface.Angle.Min < angTol && revSurface.Angle.Max + angTol > ggBasic.TWOPI)
            {
                Line axis = revSurface.Axis;
                Vector3d axisDirection = axis.UnitTangent;
                Arc arc = arcCurve.Arc;
                Plane arcPlane = arc.Plane;
                // sectionPlane contains the axis direction and the arc normal, so cutting the face
                // with it gives a meridian profile. meshPlane is spanned by the section normal and
                // the arc normal and is used as the projection plane for meshing.
                Plane sectionPlane = new Plane(arcPlane.Origin, axisDirection, arcPlane.Normal);
                Plane meshPlane = new Plane(arcPlane.Origin, sectionPlane.Normal, arcPlane.Normal);
                Plane facePlane = Plane.Unset;
                Brep faceBrep = face.DuplicateFace(false);
                BoundingBox bb = faceBrep.GetBoundingBox(meshPlane);
                // The mesh plane is mirrored when the face reaches further below it than above it,
                // so most of the face lies on its positive side.
                if (bb.Max.Z < Math.Abs(bb.Min.Z))
                    meshPlane = new Plane(meshPlane.Origin, -sectionPlane.Normal, arcPlane.Normal);
                Plane outPlane = meshPlane;
                // The meridian must join into exactly one curve, otherwise this strategy gives up.
                if (!Intersection.BrepPlane(faceBrep, sectionPlane, options.Tolerance, out Curve[] curves, out Point3d[] points))
                    return false;
                if (curves.Length > 1)
                    curves = Curve.JoinCurves(curves, maxTol);
                if (curves.Length != 1)
                    return false;
                Polyline profile = PlaneTools.ToPolyline(curves[0], maxTol / 2, tol, options.ShortLineLength, mode, options.AngleTolerance);
                List<Point3d> interiorPoints = new List<Point3d>();
                // For each interior profile point, a slice plane parallel to the arc plane is
                // placed through it. The interior points of the resulting section polylines become
                // extra mesh vertices, forming rings of points around the axis.
                for (int i = 1; i < profile.Count - 1; i++)
                {
                    arcPlane.RemapToPlaneSpace(profile[i], out Point3d local);
                    Plane slice = new Plane(arcPlane.PointAt(local.X, local.Y, local.Z), arcPlane.XAxis, arcPlane.YAxis);
                    if (Intersection.BrepPlane(faceBrep, slice, options.Tolerance, out curves, out points))
                    {
                        if (curves.Length > 1)
                            curves = Curve.JoinCurves(curves, maxTol);
                        foreach (Curve c in curves)
                        {
                            Polyline pl = PlaneTools.ToPolyline(c, maxTol / 2, tol, options.ShortLineLength, mode, options.AngleTolerance);
                            for (int j = 1; j < pl.Count - 1; j++)
                                interiorPoints.Add(pl[j]);
                        }
                    }
                }
                double edgeTol = 0;
                List<BuildVertex> loopVertices = new List<BuildVertex>();
                Nature nature = Nature.General;
                // Outer loop vertices are collected without seam trims, so the seam does not split
                // the tessellated boundary.
                VertexLoop outer = CreateFaceVerticesWorker(face, face.OuterLoop, context, options, mode, faceTree, edgeDict, vertices, faceEdges, false, orientedEdges, ref edgeTol, ref loopVertices, ref maxId, ref facePlane, ref nature);
                nature = Nature.General;
                Tessellator tessellator = new Tessellator();
                List<VertexLoop> inner = new List<VertexLoop>();
                // Meshed in meshPlane with the deviation tolerance as maximum edge length and 0 as
                // minimum.
                Mesh mesh = BuildFaceMesh(face, outer, inner, interiorPoints, meshPlane, ref tessellator, ref outPlane, options, options.DeviationTolerance, 0, nature);
                if (mesh != null && mesh.IsValid)
                {
                    // Every mesh vertex is welded into faceTree, and its build vertex id is
                    // appended to vertexIndices in mesh vertex order, which is the mapping
                    // AddMeshFaces reads.
                    foreach (Point3d pt in mesh.Vertices.ToPoint3dArray())
                        findOrAddVertex(pt, faceTree, vertices, context, ref vertexIndices, ref maxId);
                    AddMeshFaces(mesh, face, context, options, vertices, faceEdges, faceTree, edgeDict, vertexIndices, ref maxId);
                    return true;
                }
            }
            // The second strategy requires exactly four trims.
            if (trims.Count != 4)
                return false;
            Line axisLine = revSurface.Axis;
            BrepTrim profileTrim = null, seamTrim = null, otherSeamTrim = null;
            // Starting after the singular trim, the next three trims in loop order are taken as
            // seam, profile and other seam. A singular trim at index 1 gives seam 2, profile 3 and
            // other seam 0.
            if (trims[0].TrimType == BrepTrimType.Singular)
            {
                seamTrim = trims[1];
                profileTrim = trims[2];
                otherSeamTrim = trims[3];
            }
            else if (trims[1].TrimType == BrepTrimType.Singular)
            {
                seamTrim = trims[2];
                profileTrim = trims[3];
                otherSeamTrim = trims[0];
            }
            else if (trims[2].TrimType == BrepTrimType.Singular)
            {
                seamTrim = trims[3];
                profileTrim = trims[0];
                otherSeamTrim = trims[1];
            }
            else if (trims[3].TrimType == BrepTrimType.Singular)
            {
                seamTrim = trims[0];
                profileTrim = trims[1];
                otherSeamTrim = trims[2];
            }
            if (profileTrim != null)
            {
                vertexIndices = new List<int>();
                // Both remaining trims must be seams. The profile and seam edges are built or
                // reused through createEdges and oriented by their trims.
                if (seamTrim.TrimType == BrepTrimType.Seam && otherSeamTrim.TrimType == BrepTrimType.Seam)
                {
                    List<BuildEdge> profileEdges = createEdges(profileTrim.Edge, context, dummy, options, mode, faceTree, vertices, edgeDict, ref maxId);
                    bool profileReversed = profileTrim.IsReversed();
                    List<BuildOrientedEdge> profile = profileEdges.ConvertAll(x => new BuildOrientedEdge(x, profileReversed));
                    List<BuildEdge> seamEdges = createEdges(seamTrim.Edge, context, dummy, options, mode, faceTree, vertices, edgeDict, ref maxId);
                    // The seam orientation is read from the seam trim.
                    bool seamReversed = seamTrim.IsReversed();
                    List<BuildOrientedEdge> seam = seamEdges.ConvertAll(x => new BuildOrientedEdge(x, seamReversed));
                    // seamStart is where the seam begins, and current is the first profile vertex.
                    BuildVertex seamStart = seam[0].Start;
                    BuildVertex current = profile[0].Start;
                    Point3d axisPoint = axisLine.ClosestPoint(current.Point, false);
                    // basePlane passes through the axis point, the seam start and the first
                    // profile vertex. The interior seam vertices are stored in its local
                    // coordinates so they can be rebuilt in any rotated copy of the plane.
                    Plane basePlane = new Plane(axisPoint, seamStart.Point, current.Point);
                    Polyline local = new Polyline();
                    List<BuildVertex> previous = new List<BuildVertex>();
                    for (int i = 1; i < seam.Count; i++)
                    {
                        BuildVertex vertex = seam[i].Start;
                        basePlane.RemapToPlaneSpace(vertex.Point, out Point3d pt);
                        local.Add(pt);
                        previous.Add(vertex);
                    }
                    // The first row is the interior seam vertices followed by the first profile
                    // vertex. It is kept in first so the revolution can be closed at the end.
                    previous.Add(current);
                    List<BuildVertex> first = new List<BuildVertex>(previous);
                    List<BuildEdge> previousEdges = seam.ConvertAll(x => x.Edge);
                    List<BuildEdge> firstEdges = new List<BuildEdge>(previousEdges);
                    // For each further profile vertex, a plane through the axis point, the seam
                    // start and that vertex places a rotated copy of the seam points. The new row
                    // is joined to the previous one by a strip of triangles bordered by the
                    // preceding profile edge.
                    for (int i = 1; i < profile.Count; i++)
                    {
                        BuildOrientedEdge prior = profile[i - 1];
                        BuildVertex next = profile[i].Start;
                        Plane plane = new Plane(axisPoint, seamStart.Point, next.Point);
                        List<BuildVertex> row = new List<BuildVertex>();
                        List<BuildEdge> rowEdges = new List<BuildEdge>();
                        BuildVertex from = seamStart;
                        foreach (Point3d pt in local)
                        {
                            // Row points are welded through faceTree, so points that coincide
                            // reuse build vertices.
                            BuildVertex vertex = findOrAddVertex(plane.PointAt(pt.X, pt.Y, pt.Z), faceTree, vertices, context, ref vertexIndices, ref maxId);
                            row.Add(vertex);
                            // from moves forward, so each row edge starts at the previous row
                            // vertex.
                            rowEdges.Add(new BuildEdge(dummy, from, vertex));
                            from = vertex;
                        }
                        // The row ends at the profile vertex itself.
                        rowEdges.Add(new BuildEdge(dummy, from, next));
                        row.Add(next);
                        createRevolvedStrip(context, previous, row, seamStart, current, next, previousEdges, rowEdges, prior.Edge);
                        previous = row;
                        current = next;
                        previousEdges = rowEdges;
                    }
                    BuildOrientedEdge last = profile.Last();
                    // The last strip joins the final row back to the first one and is bordered by
                    // the last profile edge.
                    createRevolvedStrip(context, previous, first, seamStart, current, last.End, previousEdges, firstEdges, last.Edge);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Triangulates the band between two rows of vertices that both start from seamStart. With
        /// n edges per row it adds one triangle at the seam start, two triangles for each inner
        /// step from 1 to n-2, and two closing triangles that meet the profile edge from current to
        /// following. Each face gets a plane through three points.
        /// </summary>
        private static void createRevolvedStrip(BrepBuildContext context, List<BuildVertex> previous, List<BuildVertex> next, BuildVertex seamStart, BuildVertex current, BuildVertex following, List<BuildEdge> previousEdges, List<BuildEdge> nextEdges, BuildEdge profileEdge)
        {
            BuildFace dummy = new BuildFace(null, -1, Plane.Unset);
            BuildVertex v0 = previous[0];
            BuildVertex v1 = next[0];
            BuildEdge edge = new BuildEdge(dummy, v0, v1);
            BuildFace face = new BuildFace(context, context.Faces.Count, new Plane(seamStart.Point, v0.Point, v1.Point));
            // Triangle at the seam start, made of seamStart, the first vertex of the previous row
            // and the first vertex of the next row.
            face.Loops.Add(new BuildLoop(face, new List<BuildVertex>() { seamStart, v0, v1 }, new List<BuildEdge>() { previousEdges[0], edge, nextEdges[0] }));
            for (int i = 1; i < previousEdges.Count - 1; i++)
            {
                BuildVertex p = previous[i];
                BuildVertex q = next[i];
                // across joins matching vertices of the two rows, and diagonal splits the quad
                // between them into two triangles that share it.
                BuildEdge across = new BuildEdge(dummy, p, q);
                BuildEdge diagonal = new BuildEdge(dummy, p, v1);
                face = new BuildFace(context, context.Faces.Count, new Plane(v0.Point, p.Point, v1.Point));
                face.Loops.Add(new BuildLoop(face, new List<BuildVertex>() { v0, p, v1 }, new List<BuildEdge>() { previousEdges[i], diagonal, edge }));
                face = new BuildFace(context, context.Faces.Count, new Plane(v0.Point, p.Point, v1.Point));
                face.Loops.Add(new BuildLoop(face, new List<BuildVertex>() { p, q, v1 }, new List<BuildEdge>() { across, nextEdges[i], diagonal }));
                // The across edge becomes the shared side of the next quad.
                v0 = p;
                v1 = q;
                edge = across;
            }
            // The closing pair uses current, which ends the previous row, and following, which
            // ends the next row.
            BuildEdge closing = new BuildEdge(dummy, current, v1);
            BuildEdge lastPrevious = previousEdges.Last();
            BuildEdge lastNext = nextEdges.Last();
            face = new BuildFace(context, context.Faces.Count, new Plane(v0.Point, current.Point, v1.Point));
            face.Loops.Add(new BuildLoop(face, new List<BuildVertex>() { v0, current, v1 }, new List<BuildEdge>() { lastPrevious, closing, edge }));
            face = new BuildFace(context, context.Faces.Count, new Plane(v0.Point, following.Point, v1.Point));
            face.Loops.Add(new BuildLoop(face, new List<BuildVertex>() { current, following, v1 }, new List<BuildEdge>() { profileEdge, lastNext, closing }));
        }
        /// <summary>
        /// Collects hole vertices in the same way as the outer loop, but passes a local plane, so a
        /// singular trim in a hole does not change the face plane.
        /// </summary>
        private static VertexLoop createInnerFaceVertices(BrepFace face, BrepLoop loop, BrepBuildContext context, GeometryOptions options, int mode, NodeOctree faceTree, Dictionary<int, List<BuildEdge>> edgeDict, Dictionary<int, BuildVertex> vertices, Dictionary<string, BuildEdge> faceEdges, List<List<BuildOrientedEdge>> orientedEdges, ref double maxEdgeTol, ref List<BuildVertex> loopVertices, ref int maxId, ref Nature nature)
        {
            Plane plane = Plane.Unset;
            return CreateFaceVertices(face, loop, context, options, mode, faceTree, edgeDict, vertices, faceEdges, orientedEdges, ref maxEdgeTol, ref loopVertices, ref maxId, ref plane, ref nature);
        }
        /// <summary>
        /// Collects loop vertices with seam trims included.
        /// </summary>
        internal static VertexLoop CreateFaceVertices(BrepFace face, BrepLoop loop, BrepBuildContext context, GeometryOptions options, int mode, NodeOctree faceTree, Dictionary<int, List<BuildEdge>> edgeDict, Dictionary<int, BuildVertex> vertices, Dictionary<string, BuildEdge> faceEdges, List<List<BuildOrientedEdge>> orientedEdges, ref double maxEdgeTol, ref List<BuildVertex> loopVertices, ref int maxId, ref Plane plane, ref Nature nature)
        {
            return CreateFaceVerticesWorker(face, loop, context, options, mode, faceTree, edgeDict, vertices, faceEdges, true, orientedEdges, ref maxEdgeTol, ref loopVertices, ref maxId, ref plane, ref nature);
        }
        /// <summary>
        /// Walks the trims of loop and turns their edges into oriented build edges. For each edge
        /// it records the start vertex as a LoopVertex holding both its 3D point and its (u, v) on
        /// the face, inserts it into faceTree and registers the edge in faceEdges. Each oriented
        /// edge list is appended to orientedEdges, and maxEdgeTol grows to the largest edge
        /// tolerance seen.
        /// </summary>
        internal static VertexLoop CreateFaceVerticesWorker(BrepFace face, BrepLoop loop, BrepBuildContext context, GeometryOptions options, int mode, NodeOctree faceTree, Dictionary<int, List<BuildEdge>> edgeDict, Dictionary<int, BuildVertex> vertices, Dictionary<string, BuildEdge> faceEdges, bool includeSeams, List<List<BuildOrientedEdge>> orientedEdges, ref double maxEdgeTol, ref List<BuildVertex> loopVertices, ref int maxId, ref Plane plane, ref Nature nature)
        {
            BuildFace dummy = new BuildFace(null, -1, Plane.Unset);
            List<BrepTrim> trims = loop.Trims.ToList();
            VertexLoop result = new VertexLoop();
            bool closedU = face.IsClosed(0);
            bool closedV = face.IsClosed(1);
            Interval domainU = face.Domain(0);
            Interval domainV = face.Domain(1);
            // Parameter slack for seam detection is one thousandth of each domain: a domain from 0
            // to 6.28 gives 0.00628.
            double tolU = domainU.Length / 1000;
            double tolV = domainV.Length / 1000;
            int degreeU = face.Degree(0);
            int degreeV = face.Degree(1);
            // If nature is not already chosen, it follows the surface. Closed in u gives
            // NorthSouthFocus, else closed in v gives EastWestFocus, else degree 1 in u gives
            // EastWestFocus, and degree 1 in v gives NorthSouthFocus. A surface with none of these
            // stays General.
            if (nature == Nature.General)
            {
                if (closedU)
                    nature = Nature.NorthSouthFocus;
                else if (closedV)
                    nature = Nature.EastWestFocus;
                else if (degreeU == 1)
                    nature = Nature.EastWestFocus;
                else if (degreeV == 1)
                    nature = Nature.NorthSouthFocus;
            }
            // plane is reset on every call and set only by a singular trim.
            plane = Plane.Unset;
            for (int i = 0; i < trims.Count; i++)
            {
                BrepTrim trim = trims[i];
                // A singular trim has no edge. Its start point gives a surface point and normal
                // from which plane is built, with its y axis negated for a reversed face.
                if (trim.TrimType == BrepTrimType.Singular)
                {
                    double su = trim.PointAtStart.X, sv = trim.PointAtStart.Y;
                    Point3d pt = face.PointAt(su, sv);
                    Vector3d normal = face.NormalAt(su, sv);
                    plane = new Plane(pt, normal);
                    if (face.OrientationIsReversed)
                        plane = new Plane(plane.Origin, plane.XAxis, -plane.YAxis);
                    continue;
                }
                if (!includeSeams && trim.TrimType == BrepTrimType.Seam)
                    continue;
                BrepEdge edge = trim.Edge;
                if (edge == null)
                    continue;
                maxEdgeTol = Math.Max(maxEdgeTol, edge.Tolerance);
                // An edge shorter than tolerance is skipped, but only after its tolerance has been
                // counted in maxEdgeTol.
                if (edge.EdgeCurve.GetLength() < options.Tolerance)
                    continue;
                bool reversed = trim.IsReversed();
                List<BuildEdge> edges = createEdges(edge, context, dummy, options, mode, faceTree, vertices, edgeDict, ref maxId);
                if (edges == null || edges.Count == 0)
                    continue;
                List<BuildOrientedEdge> oriented = edges.ConvertAll(x => new BuildOrientedEdge(x, reversed));
                Curve trimCurve = trim.TrimCurve;
                bool atMinU = false, atMaxU = false, atMinV = false, atMaxV = false;
                // In a closed direction, a trim lying on the parameter boundary is detected from
                // its parameter-space bounding box: the whole trim sits at the minimum, or the
                // whole trim sits at the maximum.
                if (closedU)
                {
                    BoundingBox bb = trimCurve.GetBoundingBox(true);
                    if (Math.Abs(bb.Max.X - domainU.Min) < tolU)
                        atMinU = true;
                    else if (Math.Abs(bb.Min.X - domainU.Max) < tolU)
                        atMaxU = true;
                }
                if (closedV)
                {
                    BoundingBox bb = trimCurve.GetBoundingBox(true);
                    if (Math.Abs(bb.Max.Y - domainV.Min) < tolV)
                        atMinV = true;
                    else if (Math.Abs(bb.Min.Y - domainV.Max) < tolV)
                        atMaxV = true;
                }
                int count = oriented.Count;
                // For a reversed trim the edge list is reversed, so vertices are visited in trim
                // direction.
                if (reversed)
                    oriented.Reverse();
                for (int j = 0; j < count; j++)
                {
                    BuildOrientedEdge oe = oriented[j];
                    faceEdges[oe.Edge.Key] = oe.Edge;
                    BuildVertex vertex = oe.Start;
                    double u = 0, v = 0;
                    // The first vertex of each trim takes its parameters exactly from the trim
                    // start. Later vertices are projected onto the face and, on a seam side,
                    // snapped to the matching end of the domain so a seam point does not get the
                    // parameter of the opposite side.
                    if (j == 0)
                    {
                        u = trim.PointAtStart.X;
                        v = trim.PointAtStart.Y;
                    }
                    else
                    {
                        face.ClosestPoint(vertex.Point, out u, out v);
                        if (atMinU)
                            u = domainU.Min;
                        else if (atMaxU)
                            u = domainU.Max;
                        if (atMinV)
                            v = domainV.Min;
                        else if (atMaxV)
                            v = domainV.Max;
                    }
                    loopVertices.Add(vertex);
                    LoopVertex loopVertex = new LoopVertex(vertex.Point) { Parameter = new Point2d(u, v) };
                    // In an outer loop the first vertex of each trim keeps the default nature.
                    // Every other vertex, and every vertex of a non-outer loop, gets the surface
                    // nature.
                    if (loop.LoopType != BrepLoopType.Outer || j > 0)
                        loopVertex.Nature = nature;
                    result.Add(loopVertex);
                    // The node is inserted with a placeholder key and then given the vertex id, so
                    // nearest searches on faceTree return build vertex ids.
                    TreeNode<int, PointLocation> node = new TreeNode<int, PointLocation>(-1, new PointLocation(vertex.Point));
                    faceTree.insertNode(node);
                    node.data = vertex.Id;
                }
                orientedEdges.Add(oriented);
            }
            return result;
        }
        /// <summary>
        /// Meshes a face from its loops without interior points, using the deviation tolerance for
        /// both edge length limits. The tessellator and the plane actually used are discarded.
        /// </summary>
        internal static Mesh CreateFaceMesh(VertexLoop outer, List<VertexLoop> inner, BrepFace face, Plane plane, NodeOctree faceTree, Dictionary<int, BuildVertex> vertices, ref int maxId, BrepBuildContext context, ref List<int> vertexIndices, GeometryOptions options, double maxEdgeTol, Nature nature)
        {
            Tessellator tessellator = null;
            Plane meshPlane = Plane.Unset;
            return CreateFaceMeshFromLoop(face, outer, inner, null, plane, ref tessellator, ref meshPlane, options, nature);
        }
        /// <summary>
        /// Same as CreateFaceMesh but also takes interior points, and returns the tessellator and
        /// the plane used through the ref parameters.
        /// </summary>
        internal static Mesh CreateFaceMeshFromLoop(BrepFace face, VertexLoop outer, List<VertexLoop> inner, List<Point3d> interiorPoints, Plane plane, ref Tessellator tessellator, ref Plane meshPlane, GeometryOptions options, Nature nature)
        {
            return BuildFaceMesh(face, outer, inner, interiorPoints, plane, ref tessellator, ref meshPlane, options, options.DeviationTolerance, options.DeviationTolerance, nature);
        }
        /// <summary>
        /// Triangulates a face bounded by outer and its holes. It first tries a planar projection:
        /// the given plane, else a plane fitted to the boundary, else, for a General face, a
        /// best-fit plane if the face is flat enough. If projection fails or no plane is found, it
        /// triangulates in the face's (u, v) parameters using each vertex's nature. Mesh vertices
        /// are added in tessellation index order, so triangle indices address them directly.
        /// Returns null when triangulation fails.
        /// </summary>
        internal static Mesh BuildFaceMesh(BrepFace face, VertexLoop outer, List<VertexLoop> inner, List<Point3d> interiorPoints, Plane plane, ref Tessellator tessellator, ref Plane meshPlane, GeometryOptions options, double maxEdgeLength, double minEdgeLength, Nature nature)
        {
            double tol = options.Tolerance;
            double devTol = options.DeviationTolerance;
            meshPlane = plane;
            // boundary is closed by repeating its first point, while count still holds the number
            // of open outer vertices.
            Polyline boundary = new Polyline(outer.Select(x => x.Point));
            boundary.Add(boundary[0]);
            if (!meshPlane.IsValid)
                meshPlane = PlaneTools.FitPlane(boundary, devTol);
            // planar is created only when a best-fit plane is accepted. It then collects the
            // projected outline for a self-intersection check.
            Polyline planar = null;
            if (!meshPlane.IsValid && nature == Nature.General)
            {
                // The best-fit plane is kept only for shallow faces. With depth 1 and in-plane
                // extent 30, 25 × 1 = 25 does not exceed 30, so the plane is kept; depth 2 gives
                // 50 and the plane is rejected.
                meshPlane = PlaneTools.BestFitPlane(boundary, devTol, -1);
                BoundingBox bb = face.GetBoundingBox(meshPlane);
                double depth = Math.Max(bb.Max.Z, bb.Min.Z);
                Vector2d extent = new Vector2d(bb.Max.X - bb.Min.X, bb.Max.Y - bb.Min.Y);
                if (25 * depth > extent.Length)
                    meshPlane = Plane.Unset;
                else
                    planar = new Polyline();
            }
            tessellator = new Tessellator();
            List<Tuple<int, int, int>> triangles = new List<Tuple<int, int, int>>();
            Mesh mesh = new Mesh();
            int count = outer.Count;
            if (meshPlane.IsValid)
            {
                List<TessellationVertex> tessellationVertices = new List<TessellationVertex>();
                bool valid = true;
                int index = 0;
                for (int i = 0; i < count; i++)
                {
                    Point3d pt = boundary[i];
                    mesh.Vertices.Add(pt);
                    meshPlane.RemapToPlaneSpace(pt, out Point3d local);
                    Point2d pt2d = new Point2d(local.X, local.Y);
                    // Each outer vertex is mapped to plane coordinates, and its tessellation index
                    // equals its mesh vertex index.
                    tessellationVertices.Add(new TessellationVertex(index++, pt2d) { WorldLocation = pt });
                    if (planar != null)
                        planar.Add(new Point3d(local.X, local.Y, 0));
                }
                if (planar != null)
                {
                    planar.Add(planar[0]);
                    // A self-intersecting projected outline abandons the planar attempt.
                    if (PlaneTools.IsSelfIntersecting(planar, tol))
                        valid = false;
                }
                if (valid)
                {
                    TessellationMesh tessellationMesh = new TessellationMesh(tessellationVertices, tol);
                    if (inner.Count > 0)
                    {
                        List<TessellationLoop> holes = new List<TessellationLoop>();
                        foreach (VertexLoop loop in inner)
                        {
                            List<TessellationVertex> holeVertices = new List<TessellationVertex>();
                            for (int i = 0; i < loop.Count; i++)
                            {
                                Point3d pt = loop[i].Point;
                                mesh.Vertices.Add(pt);
                                meshPlane.RemapToPlaneSpace(pt, out Point3d local);
                                Point2d pt2d = new Point2d(local.X, local.Y);
                                holeVertices.Add(new TessellationVertex(index++, pt2d) { WorldLocation = pt });
                            }
                            holes.Add(new TessellationLoop(holeVertices, tol));
                        }
                        List<TessellationLoop> failed = new List<TessellationLoop>();
                        // Any hole that cannot be inserted marks the planar attempt invalid.
                        tessellationMesh.AddHoles(holes, tol, ref failed);
                        if (failed.Count > 0)
                            valid = false;
                    }
                    if (valid && interiorPoints != null && interiorPoints.Count > 0)
                    {
                        List<LoopVertex> points = new List<LoopVertex>();
                        foreach (Point3d pt in interiorPoints)
                        {
                            mesh.Vertices.Add(pt);
                            meshPlane.RemapToPlaneSpace(pt, out Point3d local);
                            points.Add(new LoopVertex(new Point2d(local.X, local.Y)));
                        }
                        // Interior points receive maxEdgeLength for both length arguments and
                        // continue the shared index counter.
                        tessellationMesh.AddInteriorPoints(points, nature, maxEdgeLength, maxEdgeLength, tol, ref index);
                    }
                    if (valid)
                    {
                        tessellator = new Tessellator();
                        triangles = tessellator.Triangulate(tessellationMesh, tol);
                        // A failed triangulation discards its triangles and clears meshPlane. This
                        // sends control to the parametric fallback and tells the caller that no
                        // plane was used.
                        if (tessellator.Failed)
                        {
                            triangles.Clear();
                            meshPlane = Plane.Unset;
                        }
                    }
                    else
                        meshPlane = Plane.Unset;
                }
            }
            // Parametric fallback: the mesh is rebuilt from scratch, and each vertex is
            // tessellated at its (u, v) parameters with its nature.
            if (triangles.Count == 0)
            {
                List<TessellationVertex> tessellationVertices = new List<TessellationVertex>();
                mesh = new Mesh();
                int index = 0;
                for (; index < count; index++)
                {
                    LoopVertex loopVertex = outer[index];
                    mesh.Vertices.Add(loopVertex.Point);
                    tessellationVertices.Add(new TessellationVertex(index, loopVertex.Parameter, loopVertex.Nature) { WorldLocation = loopVertex.Point });
                }
                TessellationMesh tessellationMesh = new TessellationMesh(tessellationVertices, tol);
                tessellator = new Tessellator();
                if (inner.Count > 0)
                {
                    List<TessellationLoop> holes = new List<TessellationLoop>();
                    foreach (VertexLoop loop in inner)
                    {
                        List<TessellationVertex> holeVertices = new List<TessellationVertex>();
                        for (int i = 0; i < loop.Count; i++)
                        {
                            LoopVertex loopVertex = loop[i];
                            mesh.Vertices.Add(loopVertex.Point);
                            holeVertices.Add(new TessellationVertex(index++, loopVertex.Parameter, loopVertex.Nature) { WorldLocation = loopVertex.Point });
                        }
                        holes.Add(new TessellationLoop(holeVertices, tol));
                    }
                    List<TessellationLoop> failed = new List<TessellationLoop>();
                    // Holes are aligned east-west for EastWestFocus faces and north-south for
                    // every other nature. Any failed hole returns null.
                    TessellationMode tessellationMode = nature == Nature.EastWestFocus ? TessellationMode.EastWest : TessellationMode.NorthSouth;
                    tessellationMesh.AddAlignedHoles(holes, tessellationMode, tol, ref failed);
                    if (failed.Count > 0)
                        return null;
                    if (interiorPoints != null && interiorPoints.Count > 0)
                    {
                        List<LoopVertex> points = new List<LoopVertex>();
                        foreach (Point3d pt in interiorPoints)
                        {
                            mesh.Vertices.Add(pt);
                            // Interior points are mapped to face parameters by closest point
                            // before they are inserted.
                            face.ClosestPoint(pt, out double u, out double v);
                            points.Add(new LoopVertex(new Point2d(u, v)));
                        }
                        tessellationMesh.AddInteriorPoints(points, nature, options.DeviationTolerance, options.DeviationTolerance, tol, ref index);
                    }
                }
                triangles = tessellator.Triangulate(tessellationMesh, tol);
                if (tessellator.Failed)
                    return null;
            }
            // If neither attempt produces triangles, the result is null.
            if (triangles.Count == 0)
                return null;
            foreach (Tuple<int, int, int> triangle in triangles)
                mesh.Faces.AddFace(triangle.Item1, triangle.Item2, triangle.Item3);
            return mesh;
        }
        /// <summary>
        /// Creates a build vertex with id maxId and then advances maxId, so consecutive new
        /// vertices get ids such as 8 and then 9. The vertex is registered in vertices, in context
        /// and in tree, and its id is appended to indices when that list is given.
        /// </summary>
        private static BuildVertex addVertex(Point3d pt, NodeOctree tree, Dictionary<int, BuildVertex> vertices, BrepBuildContext context, ref List<int> indices, ref int maxId)
        {
            BuildVertex vertex = new BuildVertex(maxId, pt);
            vertices[maxId] = vertex;
            maxId++;
            TreeNode<int, PointLocation> node = new TreeNode<int, PointLocation>(-1, new PointLocation(pt));
            tree.insertNode(node);
            context.Vertices[vertex.Id] = vertex;
            node.data = vertex.Id;
            if (indices != null)
                indices.Add(node.data);
            return vertex;
        }
        /// <summary>
        /// Reuses the build vertex nearest pt within the tree tolerance, or adds a new one. Either
        /// way, indices, when given, receives the vertex id, so it grows by exactly one per call.
        /// </summary>
        private static BuildVertex findOrAddVertex(Point3d pt, NodeOctree tree, Dictionary<int, BuildVertex> vertices, BrepBuildContext context, ref List<int> indices, ref int maxId)
        {
            TreeNode<int, PointLocation> node = tree.nearestSearchPoint(pt);
            if (node == null)
                return addVertex(pt, tree, vertices, context, ref indices, ref maxId);
            if (indices != null)
                indices.Add(node.data);
            return vertices[node.data];
        }
        /// <summary>
        /// Returns the chain of build edges along a brep edge, from its start vertex to its end
        /// vertex. Chains are cached in edgeDict by edge index. A later caller gets the same
        /// BuildEdge objects, reassigned to its face, in a new list that it can reorder freely.
        /// </summary>
        private static List<BuildEdge> createEdges(BrepEdge edge, BrepBuildContext context, BuildFace face, GeometryOptions options, int mode, NodeOctree tree, Dictionary<int, BuildVertex> vertices, Dictionary<int, List<BuildEdge>> edgeDict, ref int maxId)
        {
            int startIndex = edge.StartVertex.VertexIndex;
            int endIndex = edge.EndVertex.VertexIndex;
            double maxTol = options.DeviationTolerance;
            double tol = options.Tolerance;
            if (edgeDict.TryGetValue(edge.EdgeIndex, out List<BuildEdge> existing))
            {
                foreach (BuildEdge buildEdge in existing)
                    buildEdge.Face = face;
                List<BuildEdge> copy = new List<BuildEdge>();
                copy.AddRange(existing);
                return copy;
            }
            List<BuildEdge> result = new List<BuildEdge>();
            Curve curve = edge;
            // A null edge or one too short gives null, and callers skip it.
            if (curve == null)
                return null;
            if (PlaneTools.CurveLength(curve, tol) < options.Tolerance)
                return null;
            Polyline pl = null;
            // A polyline curve is used as it is, a near-straight curve becomes one segment, and
            // any other curve is sampled by PlaneTools.ToPolyline.
            PolylineCurve plc = curve as PolylineCurve;
            if (plc != null)
                pl = plc.ToPolyline();
            else if (PlaneTools.IsLinear(curve, options.DeviationTolerance))
            {
                Polyline line = new Polyline();
                line.Add(curve.PointAtStart);
                line.Add(curve.PointAtEnd);
                pl = line;
            }
            else
                pl = PlaneTools.ToPolyline(curve, maxTol / 2, tol, options.ShortLineLength, mode, options.AngleTolerance);
            if (pl == null)
                return null;
            BuildVertex start = vertices[startIndex];
            Plane plane = face.Plane;
            BuildVertex end = vertices[endIndex];
            // Interior polyline points are projected onto the face plane when the face has one,
            // then welded. Points that weld to the current start vertex or to the end vertex are
            // dropped, so no zero-length edge is created.
            for (int i = 1; i < pl.Count - 1; i++)
            {
                Point3d pt = pl[i];
                if (plane.IsValid)
                    pt = plane.ClosestPoint(pt);
                List<int> indices = null;
                BuildVertex vertex = findOrAddVertex(pt, tree, vertices, context, ref indices, ref maxId);
                if (start.Id != vertex.Id && end.Id != vertex.Id)
                {
                    result.Add(new BuildEdge(face, start, vertex));
                    start = vertex;
                }
            }
            // If every point welds into a single vertex, for example when the start and end
            // vertices coincide and no distinct interior point remains, the result is null.
            if (result.Count == 0 && start.Id == end.Id)
                return null;
            // The final edge reaches the brep end vertex, and the chain is cached before a copy is
            // returned.
            result.Add(new BuildEdge(face, start, end));
            edgeDict[edge.EdgeIndex] = result;
            List<BuildEdge> ret = new List<BuildEdge>();
            ret.AddRange(result);
            return ret;
        }
        /// <summary>
        /// Builds the BuildLoop of a brep loop for cFace: vertex ids, edges and a closed polyline,
        /// all in face winding. Fewer than three edges gives null. A circular inner loop shared
        /// with exactly one neighbouring face is handled separately, so both faces use the same
        /// ring of edges.
        /// </summary>
        private static BuildLoop createLoop(BrepLoop loop, BrepBuildContext cIfc, BuildFace cFace, bool reversed, GeometryOptions options, NodeOctree ocTree, Dictionary<int, BuildVertex> vertices, Dictionary<int, List<BuildEdge>> dictHalfEdges, ref int maxId)
        {
            List<BrepTrim> trims = loop.Trims.ToList();
            double maxTol = options.DeviationTolerance;
            double minTol = options.Tolerance;
            double angleTol = options.AngleTolerance;
            List<int> vids = new List<int>();
            Polyline pline = new Polyline();
            List<BuildEdge> edges = new List<BuildEdge>();
            if (loop.LoopType == BrepLoopType.Inner) //need to ensure edges are not coincident with other surfaces
            {
                int index = 0;
                BrepEdge be = trims[index].Edge;
                while (be == null)
                    be = trims[++index].Edge;
                // The special case applies when the first edge is curved and is recognised as an
                // arc within maxTol.
                if (trims.Count > 1 && !be.IsLinear(minTol))
                {
                    Arc arc = Arc.Unset, arc0 = Arc.Unset;
                    if (be.TryGetArc(out arc, maxTol) || PlaneTools.TryGetArc(be.ToNurbsCurve(), maxTol, minTol, angleTol, out arc))
                    {
                        int[] af = be.AdjacentFaces();
                        if (af.Length == 2)
                        {
                            // otherFace is the face across the first edge. Every later edge of the
                            // loop must also be an arc with the same centre and radius, and must
                            // touch no face other than these two.
                            int otherFace = af[0] == loop.Face.FaceIndex ? af[1] : af[0];
                            bool sameSurface = true;
                            List<BrepEdge> brepEdges = trims.Select(x => x.Edge).ToList();
                            foreach (BrepEdge brepEdgei in brepEdges.Skip(index + 1))
                            {
                                if (brepEdgei != null)
                                {
                                    Curve crv = brepEdgei;
                                    if (!brepEdgei.TryGetArc(out arc0, maxTol) && !PlaneTools.TryGetArc(crv, maxTol, minTol, angleTol, out arc0))
                                    {
                                        sameSurface = false;
                                        break;
                                    }
                                    Point3d p = arc.Center;
                                    if (p.DistanceTo(arc0.Center) > options.DeviationTolerance || Math.Abs(arc.Radius - arc0.Radius) > maxTol)
                                    {
                                        sameSurface = false;
                                        break;
                                    }
                                    foreach (int l in brepEdgei.AdjacentFaces())
                                    {
                                        if (l != otherFace && l != loop.Face.FaceIndex)
                                        {
                                            sameSurface = false;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (sameSurface)
                            {
                                edges = new List<BuildEdge>();
                                Polyline arcPolyline = new Polyline();
                                List<int> vIds = new List<int>();
                                // If the first edge already has half edges, the neighbour built
                                // the ring earlier. Its edges are reused in trim order, walked
                                // backwards when the trim, adjusted for a reversed face, runs
                                // against them, and reassigned to cFace. Edges registered with
                                // empty lists add nothing.
                                if (dictHalfEdges.ContainsKey(be.EdgeIndex))
                                {
                                    foreach (BrepTrim trim in trims)
                                    {
                                        BrepEdge trimEdgeInLoop = trim.Edge;
                                        if (trimEdgeInLoop != null)
                                        {
                                            List<BuildEdge> halfEdges = dictHalfEdges[trimEdgeInLoop.EdgeIndex];
                                            if (halfEdges.Count == 0)
                                                continue;
                                            bool isReversed = trim.IsReversed();
                                            if (reversed)
                                                isReversed = !isReversed;
                                            if (!isReversed)
                                            {
                                                foreach (BuildEdge edge in halfEdges)
                                                {
                                                    vIds.Add(edge.Start.Id);
                                                    arcPolyline.Add(edge.Start.Point);
                                                    edge.Face = cFace;
                                                    edges.Add(edge);
                                                }
                                            }
                                            else
                                            {
                                                foreach (BuildEdge edge in halfEdges.Reverse<BuildEdge>())
                                                {
                                                    vIds.Add(edge.End.Id);
                                                    arcPolyline.Add(edge.End.Point);
                                                    edge.Face = cFace;
                                                    edges.Add(edge);
                                                }
                                            }
                                        }
                                    }
                                    if (brepEdges.Count > 0)
                                    {
                                        arcPolyline.Add(arcPolyline[0]);
                                        return new BuildLoop(cFace, vIds, edges, arcPolyline);
                                    }
                                }
                                // Otherwise the ring is built from a seam trim of the neighbour's
                                // outer loop. A full circle with the arc's centre and radius
                                // starts at the seam end nearer the centre and is polylined within
                                // half the deviation tolerance.
                                BrepFace fa = loop.Brep.Faces[otherFace];
                                foreach (BrepTrim trim in fa.OuterLoop.Trims)
                                {
                                    if (trim.TrimType == BrepTrimType.Seam)
                                    {
                                        BrepEdge edge = trim.Edge;
                                        if(edge != null)
                                        {
                                            Point3d pta = edge.PointAtStart, e0a = edge.PointAtEnd;
                                            bool appended = pta.DistanceTo(arc.Center) < e0a.DistanceTo(arc.Center);
                                            Vector3d v = (appended ? edge.PointAtStart : edge.PointAtEnd) - arc.Center;
                                            arcPolyline = PlaneTools.ArcToPolyline(new Arc(new Circle(new Plane(arc.Center, v, Vector3d.CrossProduct(arc.Plane.Normal, v)), arc.Radius), ggBasic.TWOPI), 1, maxTol / 2.0);
                                            BuildVertex v1 = cIfc.Vertices[appended ? edge.StartVertex.VertexIndex : edge.EndVertex.VertexIndex];

                                            vIds.Add(appended ? edge.StartVertex.VertexIndex : edge.EndVertex.VertexIndex);
                                            // Circle points between the first and last polyline
                                            // points become new build vertices with consecutive
                                            // ids from maxId. The last edge ends at the seam
                                            // edge's end vertex.
                                            for (int j = 1; j < arcPolyline.Count-1; j++)
                                            {
                                                Point3d pt = arcPolyline[j];
                                                // New circle vertex ids come from the next free
                                                // id.
                                                BuildVertex v2 = new BuildVertex(maxId++, pt);
                                                cIfc.Vertices[v2.Id] = v2;
                                                edges.Add(new BuildEdge(cFace, v1, v2));
                                                vIds.Add(v2.Id);
                                                v1 = v2;
                                            }
                                            edges.Add(new BuildEdge(cFace, v1, cIfc.Vertices[edge.EndVertex.VertexIndex]));
                                            // The whole ring is stored under the first edge, and
                                            // every other edge of the loop gets an empty list, so
                                            // later lookups add nothing twice.
                                            dictHalfEdges[be.EdgeIndex] = edges;

                                            foreach(BrepEdge brepEdge1 in brepEdges.Skip(1))
                                            {
                                                if(brepEdge1 != null)
                                                    dictHalfEdges[brepEdge1.EdgeIndex] = new List<BuildEdge>();
                                            }

                                            // The polyline and ids are reversed when the first
                                            // trim runs reversed, while the edge list keeps its
                                            // order.
                                            if (trims[0].IsReversed())
                                            {
                                                arcPolyline.Reverse();
                                                vIds.Reverse();
                                            }
                                            return new BuildLoop(cFace, vIds, edges, arcPolyline);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // General path: each trim's edge chain is appended in trim direction. A reversed trim
            // walks the chain backwards and takes each edge's end vertex, so vids and pline list
            // each corner once.
            foreach (BrepTrim trim in trims)
            {
                BrepEdge edge = trim.Edge;
                if (edge == null || edge.EdgeCurve.GetLength() < options.Tolerance)
                    continue;
                List<BuildEdge> halfEdges = createEdges(edge, cIfc, cFace, options, 1, ocTree, vertices, dictHalfEdges, ref maxId);
                if (halfEdges != null)
                {
                    if (trim.IsReversed())
                    {
                        foreach (BuildEdge halfEdge in halfEdges.Reverse<BuildEdge>())
                        {
                            pline.Add(halfEdge.End.Point);
                            vids.Add(halfEdge.End.Id);
                            edges.Add(halfEdge);
                        }
                    }
                    else
                    {
                        foreach (BuildEdge halfEdge in halfEdges)
                        {
                            pline.Add(halfEdge.Start.Point);
                            vids.Add(halfEdge.Start.Id);
                            edges.Add(halfEdge);
                        }
                    }
                }
            }
            if (edges.Count < 3)
                return null;
            // The polyline is closed by repeating its first point, and the whole loop is reversed
            // for a reversed face.
            pline.Add(pline[0]);
            if (reversed)
            {
                pline.Reverse();
                vids.Reverse();
                edges.Reverse();
            }

            return new BuildLoop(cFace, vids, edges, pline);
        }
        /// <summary>
        /// Adds the vertices of every face to points, skipping any within the tree tolerance of a
        /// point already there. Each added point is indexed in ocTree by its position in points.
        /// </summary>
        internal void CollectPoints(List<Point3d> points, NodeOctree ocTree)
        {
            double tol = Database.Tolerance;
            foreach (IfcFace face in CfsFaces)
            {
                List<Point3d> ptss = face.getVerticesWorker(tol);
                foreach (Point3d pt1 in ptss)
                {
                    if (ocTree.nearestSearchPoint(pt1) == null)
                    {
                        ocTree.addPoint(points.Count, pt1);
                        points.Add(pt1);
                    }
                }
            }
        }
        /// <summary>
        /// Replaces the faces with a merged set when OptimizeFaces returns one. On the first call
        /// the current faces are recorded in mOriginalBrep and mOriginalFaces. Returns null in
        /// every case.
        /// </summary>
        internal override List<IfcRepresentationItem> Optimize(GeometryOptimizeOptions options)
        {
            Mesh mesh = getMesh(new MeshingParameters() { Tolerance = options.DeviationTolerance });
            if (mOriginalBrep == null)
            {
                mOriginalBrep = new BrepBuildContext(this);
                mOriginalFaces = CfsFaces;
            }
            if (mOriginalBrep != null)
            {
                NodeOctree ocTree = new NodeOctree(Database.Tolerance);
                List<IfcFace> faces = OptimizeFaces(options, ocTree);
                if (faces != null)
                    mCfsFaces = new SET<IfcFace>(faces);
            }
            return null;
        }
        /// <summary>
        /// Merges adjacent coplanar faces into larger polygonal faces, once per instance. Faces are
        /// welded into an edge graph: vertex ids come from an octree, edge records count the faces
        /// on each edge, and each face has an edge group and a plane. EdgeGraphTools.FindBorders
        /// then returns the border polylines of the merged regions. The new faces replace CfsFaces
        /// only when there are fewer of them than before.
        /// </summary>
        internal List<IfcFace> OptimizeFaces(GeometryOptimizeOptions options, NodeOctree ocTree)
        {
            if (mOptimized)
                return null;
            mOptimized = true;
            List<IfcFace> allIncluded = new List<IfcFace>();
            foreach (IfcFace face in CfsFaces)
            {
                if (face == null)
                    continue;
                // Each face computes its conceptual faces first. Faces whose first bound is a poly
                // loop of fewer than three points are left out.
                face.calcConceptualFaces(options, ocTree);
                IfcPolyLoop? pLoop = face.getBounds()[0].Bound as IfcPolyLoop;
                if (pLoop != null && pLoop.Polygon.Count < 3)
                    continue;
                allIncluded.Add(face);
            }
            double tol = Database.Tolerance;
            BrepBuildContext original = new BrepBuildContext(this);

            Dictionary<string, EdgeGraphTools.EdgeRecord> dictHalfEdges = new Dictionary<string, EdgeGraphTools.EdgeRecord>();
            List<Point3d> vs = new List<Point3d>();
            List<EdgeGraphTools.EdgeKey> hes = new List<EdgeGraphTools.EdgeKey>();
            List<List<int>> edges = new List<List<int>>();
            List<HashSet<int>> groupedLoop = new List<HashSet<int>>();
            List<Plane> facePlanes = new List<Plane>();
            int v = 1;
            BoundingBox bb = GetBoundingBox(false, tol);
            NodeOctree octTree = new NodeOctree(tol, bb);
            // vs starts with a placeholder at the origin because vertex ids start at 1, so vs[id]
            // is the point with that id.
            vs.Add(new Point3d(0, 0, 0));
            List<IfcFace> faces = new List<IfcFace>();
            HashSet<int> uncovered = new HashSet<int>();
            for (int iFace = 0; iFace < allIncluded.Count; iFace++)
            {
                IfcFace face = allIncluded[iFace];
                Polyline pline = face.Bounds.First().Bound.Polyline(tol);
                if (pline == null)
                    continue;
                // A face whose outer polyline cannot be fitted to a plane aborts the whole
                // optimization.
                Plane plane0 = PlaneTools.FitPlane(pline, tol);
                if (!plane0.IsValid)
                    return null;
                facePlanes.Add(plane0);
                HashSet<int> group = new HashSet<int>();
                List<int> pts = new List<int>(pline.Count);
                TreeNode<int, PointLocation>? t = octTree.nearestSearchPoint(pline[0]);
                if (t == null)
                {
                    t = octTree.addPoint(v++, pline[0]);
                    vs.Add(pline[0]);
                }
                pts.Add(t.data);
                for (int i = 1; i < pline.Count; i++)
                {
                    TreeNode<int, PointLocation> t1 = octTree.nearestSearchPoint(pline[i]);
                    if (t1 == null)
                    {
                        t1 = octTree.addPoint(v++, pline[i]);
                        vs.Add(pline[i]);
                    }
                    pts.Add(t1.data);
                    // Each pair of consecutive polyline points forms an edge key. Meeting an edge
                    // that already has two faces aborts with null.
                    EdgeGraphTools.EdgeKey hei = new EdgeGraphTools.EdgeKey(t.data, t1.data);
                    EdgeGraphTools.EdgeRecord? hei2 = null;
                    if (dictHalfEdges.TryGetValue(hei.Key, out hei2))
                    {
                        if (hei2.Faces.Count > 1)
                            return null;
                        hei2.Faces.Add(iFace);
                        group.Add(hei2.Index);
                    }
                    else
                    {
                        // A new edge records its length, its index in hes and the first face that
                        // uses it.
                        dictHalfEdges.Add(hei.Key, new EdgeGraphTools.EdgeRecord(t.point.Location.DistanceTo(t1.point.Location), hes.Count, iFace));
                        group.Add(hes.Count);
                        hes.Add(hei);
                    }
                    t = t1;
                }
                // Faces with inner bounds are kept as they are, and their position in groupedLoop
                // is marked as uncovered for FindBorders.
                if (face.Bounds.Count > 1)
                {
                    faces.Add(face);
                    uncovered.Add(groupedLoop.Count);
                }
                groupedLoop.Add(group);
                edges.Add(pts);
            }
            List<List<Polyline>> borders = null;
            if (edges.Count == 0)
                return null;
            try
            {
                // An exception from the border search leaves borders null, so the faces stay
                // unchanged.
                borders = EdgeGraphTools.FindBorders(dictHalfEdges, vs, hes, edges, groupedLoop, facePlanes, uncovered, bb, options.DeviationTolerance, options.Tolerance);
            }
            catch (Exception) { }
            // Results are applied only if the border regions plus the kept holed faces number
            // fewer than the faces included. For example, 12 triangles merging into 6 regions with
            // no holed faces gives 6 < 12.
            if (borders != null && borders.Count + faces.Count < allIncluded.Count)
            {
                List<IfcFace> newFaces = new List<IfcFace>();
                NodeOctree tree = new NodeOctree(tol);
                // Holed faces are rebuilt with new poly loops welded through tree. An outer
                // polyline that does not give exactly one loop aborts.
                foreach (IfcFace face in faces)
                {
                    List<IfcFaceBound> bds = face.getBounds();
                    List<IfcFaceBound> cfb = new List<IfcFaceBound>();
                    List<IfcPolyLoop> pLoops = IfcPolyLoop.create(Database, bds[0].Bound.Polyline(tol), tree, tol, null);
                    if (pLoops.Count != 1)
                        return null;
                    cfb.Add(new IfcFaceOuterBound(pLoops[0], true));
                    foreach (IfcFaceBound bd in bds.Skip(1))
                    {
                        pLoops = IfcPolyLoop.create(Database, bd.Bound.Polyline(tol), tree, tol, null);
                        foreach (IfcPolyLoop lp in pLoops)
                            cfb.Add(new IfcFaceBound(lp, true));
                    }
                    newFaces.Add(new IfcFace(cfb));
                }
                // In each border list the first polyline is the outer boundary and the rest are
                // holes. An outer boundary that splits into several loops becomes several separate
                // faces if it has no holes, and aborts otherwise.
                foreach (List<Polyline> polyline in borders)
                {
                    List<IfcPolyLoop> pLoops = IfcPolyLoop.create(Database, polyline[0], tree, tol, null);
                    if (pLoops.Count > 1)
                    {
                        if (polyline.Count > 1)
                            return null;
                        newFaces.AddRange(pLoops.ConvertAll(x => new IfcFace(new IfcFaceOuterBound(x, true))));
                    }
                    else if (pLoops.Count == 1)
                    {
                        IfcFaceOuterBound outerBd = new IfcFaceOuterBound(pLoops[0], true);
                        if (polyline.Count == 1)
                            newFaces.Add(new IfcFace(outerBd));
                        else
                        {
                            List<IfcFaceBound> bds = new List<IfcFaceBound>() { outerBd };
                            foreach (Polyline pl in polyline.Skip(1))
                            {
                                foreach (IfcPolyLoop pl1 in IfcPolyLoop.create(Database, pl, tree, tol, null))
                                    bds.Add(new IfcFaceBound(pl1, true));
                            }
                            newFaces.Add(new IfcFace(bds));
                        }
                    }

                }

                // The face list is changed in place.
                CfsFaces.Clear();
                CfsFaces.AddRange(newFaces);
                return newFaces;
            }
            return null;
        }
        /// <summary>
        /// Appends every face into the given mesh, welding points through the shared ocTree.
        /// </summary>
        public void setMesh(ref Mesh mesh, double tol, NodeOctree ocTree)
        {
            foreach (IfcFace face in CfsFaces)
                face.addMesh(mesh, tol, ocTree);
        }

        /// <summary>
        /// Returns one list per face, holding one boundary curve per bound in bound order.
        /// </summary>
        internal List<List<Curve>> GetFaceBoundCurves(double tol)
        {
            List<List<Curve>> ret = new List<List<Curve>>(mCfsFaces.Count);
            foreach (IfcFace face in CfsFaces)
                ret.Add(face.Bounds.ToList().ConvertAll(x => x.Bound.CalculateBoundaryCurve(tol)));
            return ret;
        }

        /// <summary>
        /// Builds one mesh from all faces, with one octree shared for welding; no faces gives null.
        /// A copy with planar n-gons added is returned when at least one n-gon was found and the
        /// copy is valid; otherwise the plain mesh is returned.
        /// </summary>
        protected override Mesh getMeshWorker(GeometryGenerateOptions options, IfcProduct.GeometryCache cache)
        {
            Mesh mesh = new Mesh();
            Double tol = options.Tolerance;
            NodeOctree nodeOctree = new NodeOctree(tol);
            foreach (IfcFace ff in CfsFaces)
                ff.addMesh(mesh, tol, nodeOctree);
            if (mesh.Faces.Count == 0)
                return null;
            Mesh clean = mesh.DuplicateMesh();
            if((clean.Ngons.AddPlanarNgons(tol) > 0) && clean.IsValid)
                return clean;
            return mesh;
        }
        /// <summary>
        /// Converts a mesh into poly-loop faces: either merged coplanar regions from
        /// EdgeGraphTools.FindMeshBoundaries, or one face per mesh face. An exception or a null
        /// result in the merge path falls back to per-face conversion.
        /// </summary>
        internal static List<IfcFace> CreateFacesFromMesh(DatabaseIfc db, Rhino.Geometry.Mesh mesh, GeometryToIfcOptions options)
        {
            List<IfcFace> cfsFaces = new List<IfcFace>();
            if (options.MergeMeshCoPlanarFaces)
            {
                try
                {
                    List<List<Rhino.Geometry.Polyline>> pls = EdgeGraphTools.FindMeshBoundaries(mesh, true, db.Tolerance, Math.Min(db.Tolerance, 1e-7));
                    if (pls != null)
                    {

                        NodeOctree tree = new NodeOctree(db.Tolerance);
                        foreach (List<Rhino.Geometry.Polyline> allPl in pls)
                        {
                            Rhino.Geometry.Polyline externalBoundPline = allPl[0];
                            // If the outer boundary splits into several poly loops, each becomes
                            // its own face and the boundary's holes are not added.
                            List<IfcPolyLoop> polyLoops = IfcPolyLoop.create(db, externalBoundPline, tree, options.DeviationTolerance, null);
                            if (polyLoops.Count > 1)
                                cfsFaces.AddRange(polyLoops.Select(x => new IfcFace(new IfcFaceOuterBound(x, true))));
                            else if (polyLoops.Count == 1)
                            {
                                IfcFaceOuterBound externalBound = new IfcFaceOuterBound(polyLoops[0], true);
                                if (allPl.Count == 1)
                                    cfsFaces.Add(new IfcFace(externalBound));
                                else
                                {
                                    List<IfcFaceBound> bounds = new List<IfcFaceBound>() { externalBound };
                                    foreach (Rhino.Geometry.Polyline pl in allPl.Skip(1))
                                    {
                                        foreach (IfcPolyLoop pLoop in IfcPolyLoop.create(db, pl, tree, options.DeviationTolerance, null))
                                            bounds.Add(new IfcFaceBound(pLoop, true));
                                    }
                                    cfsFaces.Add(new IfcFace(bounds));
                                }
                            }
                        }
                        return cfsFaces;
                    }
                }
                catch (Exception) { }
            }
            // Works on a copy with unused vertices culled, so the point list holds only vertices
            // that faces use and matches the copy's indices.
            mesh = mesh.DuplicateMesh();
            mesh.Vertices.CullUnused();
            List<IfcCartesianPoint> ifcVertices = new List<IfcCartesianPoint>(mesh.Vertices.Count);
            Point3d[] vertices = mesh.Vertices.ToPoint3dArray();
            double tol = db.Tolerance;
            // One cartesian point per mesh vertex, shared by every face that uses it.
            foreach (Point3d pt in vertices)
                ifcVertices.Add(new IfcCartesianPoint(db, pt));
            for (int iFace = 0; iFace < mesh.Faces.Count; iFace++)
            {
                MeshFace mf = mesh.Faces.GetFace(iFace);
                IfcPolyLoop pLoop = null;
                // A quad stays a four-point loop unless TriangulateNonPlanarQuads is set and D
                // lies farther than tol from the plane through A, B and C.
                if (mf.IsQuad)
                {
                    if (!options.TriangulateNonPlanarQuads)
                        pLoop = new IfcPolyLoop(ifcVertices[mf.A], ifcVertices[mf.B], ifcVertices[mf.C], ifcVertices[mf.D]);
                    else
                    {
                        Point3d pA = vertices[mf.A], pB = vertices[mf.B], pC = vertices[mf.C], pD = vertices[mf.D];
                        Plane pln = new Plane(pA, pB, pC);
                        if (pD.DistanceTo(pln.ClosestPoint(pD)) < tol)
                            pLoop = new IfcPolyLoop(ifcVertices[mf.A], ifcVertices[mf.B], ifcVertices[mf.C], ifcVertices[mf.D]);
                        else if (pA.DistanceTo(pC) < pB.DistanceTo(pD))
                        {
                            IfcFaceOuterBound fob = new IfcFaceOuterBound(new IfcPolyLoop(ifcVertices[mf.A], ifcVertices[mf.B], ifcVertices[mf.D]), true);
                            cfsFaces.Add(new IfcFace(fob));
                            pLoop = new IfcPolyLoop(ifcVertices[mf.B], ifcVertices[mf.C], ifcVertices[mf.D]);
                        }
                        else
                        {
                            IfcFaceOuterBound fob2 = new IfcFaceOuterBound(new IfcPolyLoop(ifcVertices[mf.A], ifcVertices[mf.B], ifcVertices[mf.C]), true);
                            cfsFaces.Add(new IfcFace(fob2));
                            pLoop = new IfcPolyLoop(ifcVertices[mf.C], ifcVertices[mf.D], ifcVertices[mf.A]);
                        }
                    }   
                }
                else
                    pLoop = new IfcPolyLoop(ifcVertices[mf.A], ifcVertices[mf.B], ifcVertices[mf.C]);
                IfcFaceOuterBound outer = new IfcFaceOuterBound(pLoop, true);
                cfsFaces.Add(new IfcFace(outer));
            }
            return cfsFaces;
        }

        /// <summary>
        /// Wraps ToBrepWithCache with options built from the arguments and no cache.
        /// </summary>
        internal Brep ToBrep(int facesAsRepItem, bool attemptSolid, double angleTol, double maxDeviation)
        {
            return ToBrepWithCache(new GeometryGenerateOptions(angleTol, angleTol, maxDeviation) { MaxFacesFacetedAsBrep = facesAsRepItem }, attemptSolid, null);
        }
        /// <summary>
        /// Returns the brep for this face set, using cache when one is given. A cached Brep is
        /// returned as stored, while a newly computed valid brep is cached and a duplicate
        /// returned. A set with more faces than a positive MaxFacesFacetedAsBrep is refused with a
        /// message.
        /// </summary>
        internal Brep ToBrepWithCache(GeometryGenerateOptions options, bool attemptSolid, IfcProduct.GeometryCache cache)
        {
            List<GeometryBase> gb = cache == null ? null : cache.getGeometryCache(this);
            if (gb != null && gb.First() is Brep cached)
                return cached;
            Brep brep = null;
            if (options.MaxFacesFacetedAsBrep > 0 && mCfsFaces.Count > options.MaxFacesFacetedAsBrep)
            {
                ggBasic.printMessage("Conversion of BREP to Rhino geometry omitted due to faces count: " + mCfsFaces.Count.ToString() + " > limit of " + options.MaxFacesFacetedAsBrep.ToString() + " allowed. (Step ID= " + StepId.ToString());
                return null;
            }
            else if (options.MaxFacesFacetedAsBrep < int.MaxValue && mCfsFaces.Count > 1000)
                ggBasic.printMessage("BREP conversion:" + mCfsFaces.Count.ToString() + " faces on object with Step ID = " + StepId.ToString() + " may take a long time, consider using MaxFacesFaceted option to break and trigger automatic creation of faceted brep (DPI)");
            // Above 1000 faces, a message warns that conversion may be slow unless the limit is
            // int.MaxValue, and conversion continues.
            brep = calcBrep(options, attemptSolid, cache);
            if (brep != null && brep.IsValid)
            {
                if (cache != null)
                    cache.setGeometryCache(this, new List<GeometryBase>() { brep });
                return brep.DuplicateBrep();
            }
            // If the first attempt gives no valid brep, the face list is snapshotted and the brep
            // computed again. The faces are then restored and mOptimized cleared, so OptimizeFaces
            // can run again later. A brep from this second attempt is accepted without the
            // validity check.
            List<IfcFace> original = mCfsFaces.ToList();
            NodeOctree ocTree = new NodeOctree(Database.Tolerance);

            brep = calcBrep(options, attemptSolid, cache);
            mOptimized = false;
            CfsFaces.Clear();
            CfsFaces.AddRange(original);
            if (brep == null)
                return null;
            if (cache != null)
                cache.setGeometryCache(this, new List<GeometryBase>() { brep });
            return brep.DuplicateBrep();
        }
        /// <summary>
        /// Converts each face to a brep, joins them within the deviation tolerance and flips
        /// inward-facing solids. A single joined piece is returned as it is. Several pieces are
        /// merged if there are fewer than the larger of 10 and a twentieth of the face count; 400
        /// faces allow up to 19 pieces. The merge is tried at the deviation tolerance and must be
        /// valid, then at the model tolerance without that check. Null if no face converts or
        /// merging gives nothing.
        /// </summary>
        private Brep calcBrep(GeometryGenerateOptions options, bool attemptSolid, IfcProduct.GeometryCache cache)
        {
            List<IfcFace> faces = CfsFaces.ToList();
            List<Brep> breps = new List<Brep>(mCfsFaces.Count);
            foreach (IfcFace ifcFace in faces)
            {
                Brep bb = ifcFace.getBrep(options, cache);
                if (bb != null)
                    breps.Add(bb);
            }
            if (breps.Count == 0)
                return null;
            Brep[] brps = Brep.JoinBreps(breps, options.DeviationTolerance);
            if (brps != null && brps.Length > 0)
            {
                for (int i = 0; i < brps.Length; i++)
                {
                    Brep brp = brps[i];
                    if (brp.IsSolid && brp.SolidOrientation == BrepSolidOrientation.Inward)
                        brp.Flip();
                }
                if (brps.Length == 1)
                    return brps[0];
                else if (brps.Length < Math.Max(10, mCfsFaces.Count / 20)) //avoids faceted brep
                {
                    Brep brep = Brep.MergeBreps(brps, options.DeviationTolerance);
                    if (brep != null && brep.IsValid)
                        return brep;
                    brep = Brep.MergeBreps(brps, options.Tolerance);
                    if (brep != null)
                        return brep;
                }
            }
            return null;
        }

    }
}
