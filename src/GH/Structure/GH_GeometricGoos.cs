/*
 * Wraps structural model objects as Grasshopper goo so they can pass through parameters, draw in
 * the viewport and be baked into Rhino. The wrapped objects are nodes, node lists, points, lines,
 * polylines, area attributes, axes, grid lines and a beam temperature-load enum. Each geometric
 * wrapper keeps a cached piece of Rhino geometry beside the wrapped value: a point, polyline or
 * curve. Bounding boxes, previews and casts read that cache, while baking hands the wrapped value
 * to pelnoVan helpers or adds the cached geometry to the document. Outgoing casts test Grasshopper
 * and RhinoCommon target types in a fixed order, so the first matching branch decides the result.
 * GH_RelocatedNode adds a translation vector that it turns into a RelocateNode model modification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Rhino.Display;
using Rhino.Collections;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;
using Rhino;
using GH_IO.Serialization;
using ZenviNia.Structure;
using KSA = KarambaCommon;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Wraps a StructNode and caches its position in mPoint; bounding boxes, preview, casts and
    /// baking all read mPoint, and CastFrom and BakeGeometry write it back into Value.Point so the
    /// two agree.
    /// </summary>
    internal class GH_Node : GH_GeometricGoo<StructNode>, IGH_BakeAwareData, IGH_PreviewData
    {
        /// <summary>
        /// Point3d is a struct, so this is an independent copy of the node position taken in the
        /// constructor; later changes to Value.Point are not seen here.
        /// </summary>
        internal Point3d mPoint;
        public GH_Node()
        {
        }

        /// <summary>
        /// The copy shares the source's StructNode instance through the base constructor and only
        /// re-reads its point.
        /// </summary>
        internal GH_Node(GH_Node node) : base(node.Value)
        {
            if (node != null)
                mPoint = node.Value.Point;
        }
        internal GH_Node(StructNode node) : base(node)
        {
            if (node != null)
                mPoint = node.Point;
        }

        /// <summary>
        /// Transforms a local copy of mPoint, leaving the cached point untouched; the result is a
        /// zero-size box, e.g. point (1,2,3) under a translation of (10,0,0) gives a box from
        /// (11,2,3) to (11,2,3).
        /// </summary>
        public override BoundingBox GetBoundingBox(Transform xform)
        {
            Point3d p = mPoint;
            p.Transform(xform);
            BoundingBox bb = new BoundingBox(p, p);
            bb.MakeValid();
            return bb;
        }
        public override IGH_GeometricGoo DuplicateGeometry()
        {
            return new GH_Node(this);
        }
        /// <summary>
        /// Returns null rather than a transformed goo; neither mPoint nor Value is moved.
        /// </summary>
        public override IGH_GeometricGoo Transform(Transform xform)
        {
            return null;
        }
        public override IGH_GeometricGoo Morph(SpaceMorph xMorph)
        {
            return null;
        }
        public override bool LoadGeometry()
        {
            return false;
        }
        public override bool LoadGeometry(RhinoDoc doc)
        {
            return false;
        }
        public BoundingBox CalculateBoundingBox()
        {
            return Boundingbox;
        }

        /// <summary>
        /// Built straight from mPoint without MakeValid, unlike GetBoundingBox; ClippingBox and
        /// CalculateBoundingBox return this same box.
        /// </summary>
        public override BoundingBox Boundingbox
        {
            get
            {
                return new BoundingBox(mPoint, mPoint);
            }

        }
        /// <summary>
        /// The wrapper is not tied to a Rhino document object: geometry counts as loaded, it is not
        /// referenced, ReferenceID is empty and assignments to it are discarded.
        /// </summary>
        public override bool IsGeometryLoaded
        {
            get { return true; }
        }
        public override bool IsReferencedGeometry
        {
            get { return false; }
        }
        public override Guid ReferenceID
        {
            get { return Guid.Empty; }
            set { }
        }

        /// <summary>
        /// Accepts anything Grasshopper can turn into a point under GH_Conversion.Both; it succeeds
        /// only when a node is already wrapped, and then updates mPoint and Value.Point together.
        /// With no Value it returns false even when the conversion worked.
        /// </summary>
        public override bool CastFrom(object source)
        {
            GH_Point pt = new GH_Point();
            if (GH_Convert.ToGHPoint(RuntimeHelpers.GetObjectValue(source), GH_Conversion.Both, ref pt))
            {
                if (Value != null)
                {
                    mPoint = pt.Value;
                    Value.Point = mPoint;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Branches are tested in order and typeof(T).IsAssignableFrom matches T itself or any base
        /// type or interface, so a request for object or IGH_Goo stops at the first branch and
        /// yields a GH_Point, never a Point3d or an ID.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_point))
            {
                object pt = new GH_Point(mPoint);
                target = (T)pt;
                return true;
            }

            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_point3d))
            {
                object pt = mPoint;
                target = (T)pt;
                return true;
            }
            // Integer targets receive the node ID, e.g. a node with ID 4 casts to GH_Integer(4) or
            // to int 4.
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_int))
            {
                object pt = new GH_Integer(Value.ID);
                target = (T)pt;
                return true;
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_int32))
            {
                object pt = Value.ID;
                target = (T)pt;
                return true;
            }
            // No supported target matched: the target is reset to its default and failure is
            // reported.
            target = default;
            return false;
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_Node(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription
        {
            get { return "Structural Node"; }
        }
        public override string TypeName
        {
            get { return "Node"; }
        }

        public bool Read(GH_IReader reader)
        {
            return true;
        }
        /// <summary>
        /// Stores only the text form of Value in a ReferenceData chunk under the NODE key; the
        /// point coordinates are not written separately.
        /// </summary>
        public bool Write(GH_IWriter writer)
        {
            writer.CreateChunk("ReferenceData").SetString("NODE", Value.ToString());
            return true;
        }
        /// <summary>
        /// Copies the cached point into Value first so the baked node sits where the preview drew
        /// it, then returns the Guid that pelnoVan.bakeNode produces.
        /// </summary>
        public bool BakeGeometry(RhinoDoc doc, ObjectAttributes att, out Guid obj_guid)
        {
            Value.Point = mPoint;
            obj_guid = pelnoVan.bakeNode(doc, Value);
            return true;
        }

        public BoundingBox ClippingBox
        {
            get
            {
                return this.Boundingbox;
            }
        }
        /// <summary>
        /// A wrapper with no node prints "Null Node" instead of failing on Value.
        /// </summary>
        public override string ToString()
        {
            if (Value == null) return "Null Node";
            return Value.ToString();
        }

        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
        {
            //do nothing
        }
        /// <summary>
        /// Draws an X marker of size 5 in the parameter's preview colour at the cached point.
        /// </summary>
        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            args.Pipeline.DrawPoint(mPoint, PointStyle.X, 5, args.Color);
        }
    }
    /// <summary>
    /// A node paired with a translation vector; GetModification packages both as a RelocateNode for
    /// a model.
    /// </summary>
    internal class GH_RelocatedNode : GH_Node, IGH_StructureModification
    {
        /// <summary>
        /// Stays Vector3d.Unset unless a constructor taking a translation supplies one, and that
        /// unset value is what GetModification then passes on.
        /// </summary>
        internal Vector3d mTranslation = Vector3d.Unset;
        internal GH_RelocatedNode() : base()
        {
        }
        internal GH_RelocatedNode(GH_RelocatedNode node, Vector3d translation) : base(node)
        {
            mTranslation = translation;
        }
        /// <summary>
        /// This overload leaves mTranslation at Vector3d.Unset; Duplicate uses the two-argument
        /// overload so the translation carries over.
        /// </summary>
        internal GH_RelocatedNode(GH_RelocatedNode node) : base(node)
        {
        }
        internal GH_RelocatedNode(StructNode node) : base(node)
        {
        }
        internal GH_RelocatedNode(StructNode node, Vector3d translation) : base(node)
        {
            mTranslation = translation;
        }

        /// <summary>
        /// Each call builds a new RelocateNode from the current node and translation.
        /// </summary>
        public ModifyModel GetModification()
        {
            return new RelocateNode(Value, mTranslation);
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_RelocatedNode(this, mTranslation);
        }
    }

    /// <summary>
    /// Wraps a NodeList, caching a polyline through the node points in list order and a text label
    /// of their IDs.
    /// </summary>
    internal class GH_NodeList : GH_GeometricGoo<StructMember2d.NodeList>, IGH_PreviewData
    {
        internal Polyline mPolyline;
        /// <summary>
        /// Starts empty and is filled only by the constructor that takes a NodeList, so ToString
        /// returns an empty string for other instances.
        /// </summary>
        internal string mString = "";
        public GH_NodeList()
        {
        }

        /// <summary>
        /// Shares the source's NodeList and takes its mPolyline reference; mString is not copied
        /// and keeps its empty default.
        /// </summary>
        internal GH_NodeList(GH_NodeList list) : base(list.Value)
        {
            mPolyline = list.mPolyline;
        }
        /// <summary>
        /// Walks the list once for the polyline and once for the label, e.g. nodes with IDs 3, 7
        /// and 12 give the label "3 7 12".
        /// </summary>
        internal GH_NodeList(StructMember2d.NodeList list) : base(list)
        {
            mPolyline = new Polyline();
            foreach (StructNode node in list)
                mPolyline.Add(node.Point);
            mString = String.Join(" ", list.ConvertAll(x => x.ID));
        }

        /// <summary>
        /// The polyline is copied before transforming so the cached mPolyline keeps its
        /// coordinates.
        /// </summary>
        public override BoundingBox GetBoundingBox(Transform xform)
        {
            Polyline p = new Polyline(mPolyline);
            p.Transform(xform);
            return p.BoundingBox;
        }
        public override IGH_GeometricGoo DuplicateGeometry()
        {
            return new GH_NodeList(this);
        }
        public override IGH_GeometricGoo Transform(Transform xform)
        {
            return null;
        }
        public override IGH_GeometricGoo Morph(SpaceMorph xMorph)
        {
            return null;
        }
        public override bool LoadGeometry()
        {
            return false;
        }
        public override bool LoadGeometry(RhinoDoc doc)
        {
            return false;
        }
        public BoundingBox CalculateBoundingBox()
        {
            return Boundingbox;
        }

        public override BoundingBox Boundingbox
        {
            get
            {
                return mPolyline.BoundingBox;
            }

        }
        public override bool IsGeometryLoaded
        {
            get { return true; }
        }
        public override bool IsReferencedGeometry
        {
            get { return false; }
        }
        public override Guid ReferenceID
        {
            get { return Guid.Empty; }
            set { }
        }

        /// <summary>
        /// Each successful cast builds a new PolylineCurve from the cache; as in GH_Node, an object
        /// or IGH_Goo request stops at the GH_Curve branch.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_curve))
            {
                object curve = new GH_Curve(new PolylineCurve(mPolyline));
                target = (T)curve;
                return true;
            }

            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_curve))
            {
                object pc = new PolylineCurve(mPolyline);
                target = (T)pc;
                return true;
            }
            target = default;
            return false;
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_NodeList(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription
        {
            get { return "Node List"; }
        }
        public override string TypeName
        {
            get { return "Node List"; }
        }

        /// <summary>
        /// Adds the cached polyline as an ordinary Rhino polyline object and returns its id; only
        /// geometry goes into the document, not the node data.
        /// </summary>
        public bool BakeGeometry(RhinoDoc doc, ObjectAttributes att, out Guid obj_guid)
        {
            obj_guid = doc.Objects.AddPolyline(mPolyline);
            return true;
        }

        public BoundingBox ClippingBox
        {
            get
            {
                return this.Boundingbox;
            }
        }
        public override string ToString()
        {
            return mString;
        }
        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
        {
            //do nothing
        }
        /// <summary>
        /// Draws the cached polyline with the parameter's preview colour and wire thickness.
        /// </summary>
        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            args.Pipeline.DrawPolyline(mPolyline, args.Color, args.Thickness);
        }
    }

    /// <summary>
    /// Wraps an IStructNode created from a Grasshopper point plus node attributes, with its
    /// position cached in mPoint as in GH_Node.
    /// </summary>
    internal class GH_SPoint : GH_GeometricGoo<IStructNode>, IGH_BakeAwareData, IGH_PreviewData
    {
        internal Point3d mPoint;
        internal GH_SPoint()
        {
        }
        /// <summary>
        /// The node is allocated by pelnoVan.allocatePoint from pt.Value before the body runs;
        /// mPoint is set only when pt is valid, otherwise it stays at the default origin.
        /// </summary>
        internal GH_SPoint(GH_Point pt, StructNodeAttributes atts, int lowID) : base(pelnoVan.allocatePoint(pt.Value, atts, lowID, 0))
        {
            if (pt.IsValid)
                mPoint = pt.Value;
        }

        /// <summary>
        /// Duplicates the underlying node, so edits to the copy do not reach the original. mPoint
        /// is copied from the source.
        /// </summary>
        internal GH_SPoint(GH_SPoint node) : base(pelnoVan.duplicateNode(node.Value))
        {
            mPoint = node.mPoint;
        }
        /// <summary>
        /// Same as GH_Node: a zero-size box around a transformed local copy of mPoint.
        /// </summary>
        public override BoundingBox GetBoundingBox(Transform xform)
        {
            Point3d p = mPoint;
            p.Transform(xform);
            BoundingBox bb = new BoundingBox(p, p);
            bb.MakeValid();
            return bb;
        }
        public override IGH_GeometricGoo DuplicateGeometry()
        {
            return new GH_SPoint(this);
        }
        public override IGH_GeometricGoo Transform(Transform xform)
        {
            return null;
        }
        public override IGH_GeometricGoo Morph(SpaceMorph xMorph)
        {
            return null;
        }
        public override bool LoadGeometry()
        {
            return false;
        }
        public override bool LoadGeometry(RhinoDoc doc)
        {
            return false;
        }
        public BoundingBox CalculateBoundingBox()
        {
            return Boundingbox;
        }

        public override BoundingBox Boundingbox
        {
            get
            {
                return new BoundingBox(mPoint, mPoint);
            }

        }
        public override bool IsGeometryLoaded
        {
            get { return true; }
        }
        public override bool IsReferencedGeometry
        {
            get { return false; }
        }
        public override Guid ReferenceID
        {
            get { return Guid.Empty; }
            set { }
        }

        /// <summary>
        /// On a successful point conversion, writes the new position into both mPoint and
        /// Value.Point, with no check for a missing Value as GH_Node has.
        /// </summary>
        public override bool CastFrom(object source)
        {
            GH_Point pt = new GH_Point();
            if (GH_Convert.ToGHPoint(RuntimeHelpers.GetObjectValue(source), GH_Conversion.Both, ref pt))
            {
                mPoint = pt.Value;
                Value.Point = mPoint;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Offers only point targets; unlike GH_Node there are no integer ID branches.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_point))
            {
                object pt = new GH_Point(mPoint);
                target = (T)pt;
                return true;
            }

            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_point3d))
            {
                object pt = mPoint;
                target = (T)pt;
                return true;
            }
            target = default;
            return false;
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_SPoint(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription
        {
            get { return "Structural Point"; }
        }
        public override string TypeName
        {
            get { return "StructPoint"; }
        }

        public override bool Read(GH_IReader reader)
        {
            return true;
        }
        /// <summary>
        /// Saves the text form of the node under the NODE key of a ReferenceData chunk; Read above
        /// consumes nothing.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            writer.CreateChunk("ReferenceData").SetString("NODE", Value.ToString());
            return true;
        }
        /// <summary>
        /// Pushes mPoint into the node before baking so the baked node matches the cached position.
        /// </summary>
        public bool BakeGeometry(RhinoDoc doc, ObjectAttributes att, out Guid obj_guid)
        {
            Value.Point = mPoint;
            obj_guid = pelnoVan.bakeNode(doc, Value);
            return true;
        }

        public BoundingBox ClippingBox
        {
            get
            {
                return this.Boundingbox;
            }
        }
        /// <summary>
        /// Relies on Value being present; there is no null fallback text here.
        /// </summary>
        public override string ToString()
        {
            return Value.ToString();
        }

        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
        {
            //do nothing
        }
        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            args.Pipeline.DrawPoint(mPoint, PointStyle.X, 5, args.Color);
        }
    }

    /// <summary>
    /// Wraps an IStructLine and caches its centre line in mCurve for bounding boxes, preview and
    /// curve casts.
    /// </summary>
    internal class GH_StructLine : GH_GeometricGoo<IStructLine>, IGH_BakeAwareData, IGH_PreviewData
    {
        internal Curve mCurve;

        internal GH_StructLine()
        {
        }
        /// <summary>
        /// mCurve stays null when there is no line or the line has no CentLine; every geometry
        /// member checks for that.
        /// </summary>
        internal GH_StructLine(IStructLine line) : base(line)
        {
            if (Value != null)
            {
                Curve crv = Value.CentLine;
                if (crv != null)
                    mCurve = crv;
            }
        }
        /// <summary>
        /// Re-wraps the same IStructLine, so the copy reads CentLine afresh rather than taking the
        /// source's mCurve.
        /// </summary>
        internal GH_StructLine(GH_StructLine beam) : this(beam.Value)
        {
            
        }

        /// <summary>
        /// The curve is duplicated before transforming so the cached centre line is not moved; with
        /// no curve the empty box is returned.
        /// </summary>
        public override BoundingBox GetBoundingBox(Transform xform)
        {
            if (mCurve != null)
            {
                Curve crv = mCurve.DuplicateCurve();
                crv.Transform(xform);
                return crv.GetBoundingBox(false);
            }
            return BoundingBox.Empty;
        }
        /// <summary>
        /// Returns this same instance unchanged; Transform below behaves the same, so morphing or
        /// moving leaves the line where it is.
        /// </summary>
        public override IGH_GeometricGoo Morph(SpaceMorph xMorph)
        {
            return this;
        }
        public override IGH_GeometricGoo DuplicateGeometry()
        {
            return new GH_StructLine(this);
        }
        public BoundingBox CalculateBoundingBox()
        {
            return Boundingbox;
        }
        public override IGH_GeometricGoo Transform(Transform xform)
        {
            return this;
        }

        public override bool LoadGeometry()
        {
            return false;
        }
        public override bool LoadGeometry(RhinoDoc doc)
        {
            return false;
        }
        /// <summary>
        /// Untransformed box of the cached curve, or BoundingBox.Empty when there is none.
        /// </summary>
        public override BoundingBox Boundingbox
        {
            get
            {
                if (mCurve != null)
                    return mCurve.GetBoundingBox(false);
                return BoundingBox.Empty;
            }

        }
        /// <summary>
        /// Clearing caches keeps the wrapped value and mCurve.
        /// </summary>
        public override void ClearCaches()
        {
        }
        public override bool IsGeometryLoaded
        {
            get { return true; }
        }
        public override bool IsReferencedGeometry
        {
            get { return false; }
        }
        public override Guid ReferenceID
        {
            get { return Guid.Empty; }
            set { }
        }

        public override bool CastFrom(object source)
        {
            GH_Curve line = new GH_Curve();
            GH_Convert.ToGHCurve(source, GH_Conversion.Both, ref line);
            return false;
        }
        /// <summary>
        /// The Rhino curve branch hands out the cached mCurve instance itself, not a duplicate,
        /// while the first branch wraps it in a GH_Curve.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_curve))
            {
                object pt = new GH_Curve(mCurve);
                target = (T)pt;
                return true;
            }

            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_curve))
            {
                object pt = mCurve;
                target = (T)pt;
                return true;
            }
            target = default;
            return false;
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_StructLine(this);
        }
        /// <summary>
        /// Validity depends only on a line being wrapped; Write, BakeGeometry and ToString all
        /// branch on it.
        /// </summary>
        public override bool IsValid { get { return Value != null; } }
        public override string TypeDescription
        {
            get { return "Structural Line"; }
        }
        public override string TypeName
        {
            get { return "StructLine"; }
        }
        public bool Read(GH_IReader reader)
        {
            return true;
        }
        /// <summary>
        /// Writes the line's text form under the Beam key only when valid; an invalid wrapper still
        /// reports success but stores nothing.
        /// </summary>
        public bool Write(GH_IWriter writer)
        {
            if (IsValid == true)
            {
                writer.CreateChunk("ReferenceData").SetString("Beam", Value.ToString());
            }
            return true;
        }

        /// <summary>
        /// Valid lines are baked through pelnoVan.bakeLine; invalid ones return Guid.Empty and
        /// false.
        /// </summary>
        public bool BakeGeometry(RhinoDoc doc, ObjectAttributes att, out Guid obj_guid)
        {
            if (IsValid == true)
            {
                obj_guid = pelnoVan.bakeLine(doc, Value);
                return true;
            }
            obj_guid = Guid.Empty;
            return false;
        }

        
        public BoundingBox ClippingBox
        {
            get
            {
                return this.Boundingbox;
            }
        }

        /// <summary>
        /// Draws nothing when there is no cached curve.
        /// </summary>
        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            if (mCurve != null)
            {
                args.Pipeline.DrawCurve(mCurve, args.Color, args.Thickness);
            }
        }
        public override string ToString()
        {
            if (this.IsValid == false)
                return "Invalid Beam";
            return Value.ToString();
        }
        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
        {
            //do nothing
        }
    }
    /// <summary>
    /// Wraps a StructPolyLine and caches a PolylineCurve built from its Polyline as mCentLine.
    /// </summary>
    internal class GH_SPolyline : GH_GeometricGoo<StructPolyLine>, IGH_BakeAwareData, IGH_PreviewData
    {
        internal Curve mCentLine;

        internal GH_SPolyline()
        {

        }
        /// <summary>
        /// A new PolylineCurve is built from Value.Polyline, so mCentLine is this wrapper's own
        /// curve.
        /// </summary>
        internal GH_SPolyline(StructPolyLine line) : base(line)
        {
            if (Value != null)
            {
                Curve crv = new PolylineCurve(Value.Polyline);
                if (crv != null)
                    mCentLine = crv;
            }
        }
        /// <summary>
        /// Re-wraps the same StructPolyLine and rebuilds the centre curve from its Polyline.
        /// </summary>
        internal GH_SPolyline(GH_SPolyline beam) : this(beam.Value)
        {

        }

        /// <summary>
        /// Duplicates mCentLine before transforming so the cache keeps its shape.
        /// </summary>
        public override BoundingBox GetBoundingBox(Transform xform)
        {
            if (mCentLine != null)
            {
                Curve crv = mCentLine.DuplicateCurve();
                crv.Transform(xform);
                return crv.GetBoundingBox(false);
            }
            return BoundingBox.Empty;
        }
        public override IGH_GeometricGoo Morph(SpaceMorph xMorph)
        {
            return this;
        }
        public override IGH_GeometricGoo DuplicateGeometry()
        {
            return new GH_SPolyline(this);
        }
        public BoundingBox CalculateBoundingBox()
        {
            return Boundingbox;
        }
        public override IGH_GeometricGoo Transform(Transform xform)
        {
            return this;
        }

        public override bool LoadGeometry()
        {
            return false;
        }
        public override bool LoadGeometry(RhinoDoc doc)
        {
            return false;
        }
        public override BoundingBox Boundingbox
        {
            get
            {
                if (mCentLine != null)
                    return mCentLine.GetBoundingBox(false);
                return BoundingBox.Empty;
            }

        }
        /// <summary>
        /// Does nothing, so the wrapped polyline and mCentLine survive a cache clear.
        /// </summary>
        public override void ClearCaches()
        {
        }
        public override bool IsGeometryLoaded
        {
            get { return true; }
        }
        public override bool IsReferencedGeometry
        {
            get { return false; }
        }
        public override Guid ReferenceID
        {
            get { return Guid.Empty; }
            set { }
        }

        public override bool CastFrom(object source)
        {
            GH_Curve line = new GH_Curve();
            GH_Convert.ToGHCurve(source, GH_Conversion.Both, ref line);
            return false;
        }
        /// <summary>
        /// Same order as GH_StructLine: a GH_Curve wrapper first, then the cached curve instance
        /// itself.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_curve))
            {
                object pt = new GH_Curve(mCentLine);
                target = (T)pt;
                return true;
            }

            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_curve))
            {
                object pt = mCentLine;
                target = (T)pt;
                return true;
            }
            target = default;
            return false;
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_SPolyline(this);
        }
        public override bool IsValid { get { return Value != null; } }
        public override string TypeDescription
        {
            get { return "Structural Polyline"; }
        }
        public override string TypeName
        {
            get { return "StructPolyline"; }
        }
        public bool Read(GH_IReader reader)
        {
            return true;
        }
        /// <summary>
        /// Writes the text form under the Beam key only when a polyline is wrapped.
        /// </summary>
        public bool Write(GH_IWriter writer)
        {
            if (IsValid == true)
            {
                writer.CreateChunk("ReferenceData").SetString("Beam", Value.ToString());
            }
            return true;
        }

        /// <summary>
        /// Always reports failure with Guid.Empty, so baking adds nothing to the document.
        /// </summary>
        public bool BakeGeometry(RhinoDoc doc, ObjectAttributes att, out Guid obj_guid)
        {
            obj_guid = Guid.Empty;
            return false;
        }

        public BoundingBox ClippingBox
        {
            get
            {
                return this.Boundingbox;
            }
        }

        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            if (mCentLine != null)
            {
                args.Pipeline.DrawCurve(mCentLine, args.Color, args.Thickness);
            }
        }
        public override string ToString()
        {
            if (this.IsValid == false)
                return "Invalid Polyline";
            return Value.ToString();
        }
        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
        {
            //do nothing
        }
    }
    /// <summary>
    /// Plain goo around StructAreaAtts, with no geometry, preview or casts.
    /// </summary>
    public class GH_AreaAtts : GH_Goo<StructAreaAtts>
    {
        /// <summary>
        /// The default constructor wraps a fresh StructAreaAtts rather than null, so Value is
        /// always set for this overload.
        /// </summary>
        public GH_AreaAtts() : base(new StructAreaAtts())
        { }
        /// <summary>
        /// The copy shares the source's StructAreaAtts instance, so edits through either wrapper
        /// reach both.
        /// </summary>
        public GH_AreaAtts(GH_AreaAtts ba) : base(ba.Value)
        { }
        public GH_AreaAtts(StructAreaAtts ba) : base(ba)
        { }
        public override string ToString()
        {
            return "MelmeBex Area Atts";
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_AreaAtts(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription => "Structural Area Attributes";
        public override string TypeName => "StrAreaAtts";
    }

    /// <summary>
    /// Enum goo for the beam temperature-load type; the parameterless constructor starts at LENGTH.
    /// </summary>
    public class GH_LoadTempBeamType : GH_SSIEnum<StructLoadBeamTemp.TYPE>
    {
        public GH_LoadTempBeamType() : base(StructLoadBeamTemp.TYPE.LENGTH) { }
        public GH_LoadTempBeamType(StructLoadBeamTemp.TYPE v) : base(v) { }
    }

    /// <summary>
    /// Plain goo around an IStructAxis that can be cast out as its plane or its ID.
    /// </summary>
    public class GH_StructAxis : GH_Goo<IStructAxis>
    {
        public GH_StructAxis()
        {
        }
        public GH_StructAxis(IStructAxis pl) : base(pl)
        {
        }
        /// <summary>
        /// Uses the GH_Goo copy constructor, which takes the other wrapper's Value without
        /// duplicating the axis.
        /// </summary>
        public GH_StructAxis(GH_StructAxis pl) : base(pl)
        {
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_StructAxis(this);
        }
        public override bool IsValid { get { return true; } }
        public override string ToString()
        {
            if (Value != null) return Value.ToString();
            return "";
        }
        public override string TypeDescription
        {
            get { return "Structural Axis"; }
        }
        public override string TypeName
        {
            get { return "StrAxis"; }
        }

        /// <summary>
        /// Plane targets receive Value.Axis, integer targets Value.ID; the branch order means an
        /// object request yields a GH_Plane.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_plane))
            {
                object ghp = new GH_Plane(this.Value.Axis);
                target = (T)ghp;
                return true;
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_plane))
            {
                object ghp = this.Value.Axis;
                target = (T)ghp;
                return true;
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_int))
            {
                object ghp = new GH_Integer(Value.ID);
                target = (T)ghp;
                return true;
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_int32))
            {
                object ghp = Value.ID;
                target = (T)ghp;
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Plain goo around a StructGridLine that can be cast out as a curve.
    /// </summary>
    public class GH_StructGridLine : GH_Goo<StructGridLine>
    {
        public GH_StructGridLine()
        {
        }
        public GH_StructGridLine(StructGridLine pl) : base(pl)
        {
        }
        public GH_StructGridLine(GH_StructGridLine pl) : base(pl)
        {
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_StructGridLine(this);
        }
        public override bool IsValid { get { return true; } }
        public override string ToString()
        {
            if (Value != null) return Value.ToString();
            return "";
        }
        public override string TypeDescription
        {
            get { return "Structural GridLine"; }
        }
        public override string TypeName
        {
            get { return "StrGridLine"; }
        }

        /// <summary>
        /// Asks the grid line for its curve with getCurve(true) and returns false when none comes
        /// back; otherwise the caller gets a DuplicateCurve copy, so edits to it do not reach the
        /// curve getCurve returned.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_curve))
            {
                Curve crv = Value.getCurve(true);
                if (crv == null) return false;
                object ghp = new GH_Curve(crv.DuplicateCurve());
                target = (T)ghp;
                return true;
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_curve))
            {
                Curve crv = Value.getCurve(true);
                if (crv == null) return false;
                object ghp = crv.DuplicateCurve();
                target = (T)ghp;
                return true;
            }
            return false;
        }
    }
}
