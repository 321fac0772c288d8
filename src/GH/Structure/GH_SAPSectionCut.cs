/*
 * Wraps a SAPSectionCut as Grasshopper geometric goo so it can be previewed, baked and cast to a
 * plane. The constructor that takes a cut scales its quad outline into CAD units and keeps its
 * orientation plane; these two fields, not Value, drive bounding boxes, drawing and baking. Copies
 * made through Duplicate share the stored polyline, so every method that changes points works on a
 * fresh copy.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Special;
using GH_IO.Serialization;

using System;
using System.Linq;

using Rhino;
using Rhino.Geometry;

using ZenviNia.Structure;

using ZenviNia.Structure.SAP;
using Rhino.Geometry.Intersect;
using Grasshopper.GUI.Canvas;
using Grasshopper.GUI;
using ZenviNia.GGRhino;
using GH = Grasshopper.Kernel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNia.GH.Structure
{
    class GH_SAPSectionCut : GH_GeometricGoo<SAPSectionCut>, IGH_BakeAwareData, IGH_PreviewData
    {
        /// <summary>
        /// Quad outline of the cut in CAD units; it stays null when the wrapped cut has none, and
        /// then only the plane is drawn or baked.
        /// </summary>
        internal Polyline mQuadCut = null;
        internal Plane mPlane;
        internal GH_SAPSectionCut(SAPSectionCut b) : base(b)
        {
            if (b.mQuadCut != null)
            {
                // Each vertex is multiplied by this factor; with a factor of 1000, a vertex (0.5,
                // 2, 0) becomes (500, 2000, 0). The orientation plane below is taken without
                // scaling.
                double scale = GGRhino.GGRhino.mScaleToCAD;
                mQuadCut = new Polyline(b.mQuadCut.Select(x => x * scale));

            }
            mPlane = b.Orientation;
        }
        internal GH_SAPSectionCut() : base() { }
        /// <summary>
        /// Copies the fields only from a valid source, meaning one whose Value is not null;
        /// otherwise the new wrapper stays empty, with a null quad and a default plane.
        /// </summary>
        internal GH_SAPSectionCut(GH_SAPSectionCut cut) : base()
        {
            if (cut.IsValid)
            {
                mQuadCut = cut.mQuadCut;
                mPlane = cut.mPlane;
                this.Value = cut.Value;
            }
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_SAPSectionCut(this);
        }
        public override IGH_GeometricGoo DuplicateGeometry()
        {
            return new GH_SAPSectionCut(this);
        }
        public override string TypeDescription { get { return "Section Cut"; } }

        public override string TypeName { get { return "Section Cut"; } }
        public override BoundingBox GetBoundingBox(Transform xform)
        {
            if (mQuadCut != null)
            {
                // Works on a duplicate because the polyline can be shared with copies of this
                // wrapper, and transforming it in place would move the stored cut.
                Polyline p = mQuadCut.Duplicate();
                p.Transform(xform);
                return p.BoundingBox;
            }
            return BoundingBox.Empty;
        }
        public override IGH_GeometricGoo Morph(SpaceMorph xMorph) { return this; }
        public BoundingBox CalculateBoundingBox()
        {
            return Boundingbox;
        }
        public override IGH_GeometricGoo Transform(Transform xform) { return null; }
        public override bool LoadGeometry()
        {
            return false;
        }
        public override bool LoadGeometry(RhinoDoc doc)
        {
            return false;
        }
        /// <summary>
        /// Only the quad outline counts; a cut without one reports an empty box, and ClippingBox
        /// passes that on.
        /// </summary>
        public override BoundingBox Boundingbox
        {
            get
            {
                if (mQuadCut != null)
                    return mQuadCut.BoundingBox;
                return BoundingBox.Empty;
            }
        }
        /// <summary>
        /// Clearing caches keeps Value.
        /// </summary>
        public override void ClearCaches()
        {
        }
        public override bool IsGeometryLoaded { get { return true; } }
        public override bool IsReferencedGeometry { get { return false; } }
        public override Guid ReferenceID { get { return Guid.Empty; } set { return; } }
        public override bool CastFrom(object source) { return false; }
        /// <summary>
        /// IsAssignableFrom matches when T is the plane type or one of its bases. Asking for
        /// IGH_Goo or object therefore yields a GH_Plane, because that test runs first. Any other T
        /// gets default(T) and false.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_plane))
            {
                object ptr = new GH_Plane(mPlane);
                target = (T)ptr;
                return true;
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_plane))
            {
                object ptr = new Plane(mPlane);
                target = (T)ptr;
                return true;
            }
            target = default(T);
            return false;
        }
        public override bool IsValid { get { return Value != null; } }

        public bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return true;
        }

        public bool BakeGeometry(RhinoDoc doc, Rhino.DocObjects.ObjectAttributes att, out Guid obj_guid)
        {
            if (mQuadCut != null)
            {
                // A new polyline is built so the closing point is never added to the stored quad;
                // an open four-point outline is baked as five points that end on its start.
                Polyline p = new Polyline(mQuadCut);
                if (!p.IsClosed)
                    p.Add(p[0]);
                obj_guid = doc.Objects.AddPolyline(p, att);
                return true;
            }
            else
            {
                // Without a quad, this bakes a square surface on the cut plane spanning -250 to
                // 250 along both plane axes.
                PlaneSurface ps = new PlaneSurface(mPlane, new Interval(-250, 250), new Interval(-250, 250));
                obj_guid = doc.Objects.AddSurface(ps, att);
                return true;
            }
            obj_guid = Guid.Empty;
            return false;
        }

        public BoundingBox ClippingBox { get { return Boundingbox; } }

        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
        {
            GH_Plane.DrawPlane(args.Pipeline, mPlane);
        }
        /// <summary>
        /// Draws the closed outline when there is one, then always draws the plane.
        /// </summary>
        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            if (mQuadCut != null)
            {
                Polyline p = new Polyline(mQuadCut);
                if (!p.IsClosed)
                    p.Add(p[0]);
                args.Pipeline.DrawPolyline(p, args.Color, args.Thickness);
            }
            GH_Plane.DrawPlane(args.Pipeline, mPlane);
        }
        public override string ToString()
        {
            return "SAP Section Cut";
        }
    }
}
