/*
 * Shows a SAPArea as Rhino geometry in Grasshopper: the constructor asks the element for a Brep,
 * scales it by GGRhino.GGRhino.mScaleToCAD and keeps it in mBRep, which then drives bounding
 * boxes, viewport drawing, baking and Brep casts. Without a Brep these give empty boxes, draw
 * nothing, bake nothing or refuse the cast, while IsValid depends only on the element.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Render;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.SAP;
using ZenviNia.GGRhino;
using static Grasshopper.Kernel.GH_TypeLib;

namespace ZenviNia.GH.Structure
{
    class GH_SAPArea : GH_GeometricGoo<SAPArea>, IGH_BakeAwareData, IGH_PreviewData
    {
        /// <summary>
        /// Shared by reference with any copy made by the copy constructor, so it must not be
        /// changed in place; GetBoundingBox and CastTo work on duplicates.
        /// </summary>
        internal Brep mBRep = null;
        internal GH_SAPArea(SAPArea b) : base(b) 
        {
            mBRep = b.GetBrep();
            // Scale multiplies about the world origin, so with a factor of 2 a corner at (1,3,0)
            // lands at (2,6,0); a null Brep is left null.
            if (mBRep != null)
                mBRep.Scale(GGRhino.GGRhino.mScaleToCAD);
        }
        public GH_SAPArea() { }
        internal GH_SAPArea(GH_SAPArea panel) 
        {
            // A source with null Value yields a copy with no element and no Brep; otherwise the
            // copy shares both objects.
            if (panel.IsValid)
            {
                mBRep = panel.mBRep;
                Value = panel.Value;
            }
        }
        public override IGH_Goo Duplicate() { return new GH_SAPArea(this); }
        public override IGH_GeometricGoo DuplicateGeometry() { return new GH_SAPArea(this); }
        public override string TypeDescription { get { return "Area Element"; } }
        public override string TypeName { get { return "Area Element"; } }
        public override BoundingBox GetBoundingBox(Transform xform)
        {
            if (mBRep != null)
            {
                // Duplicating first keeps the transform off the stored Brep; false asks for a
                // possibly looser box than the accurate one Boundingbox requests.
                Brep b = mBRep.DuplicateBrep();
                b.Transform(xform);
                return b.GetBoundingBox(false);
            }
            return BoundingBox.Empty;
        }
        public override IGH_GeometricGoo Morph(SpaceMorph xMorph)
        {
            return this;
        }
        public BoundingBox CalculateBoundingBox() { return Boundingbox; }
        public override IGH_GeometricGoo Transform(Transform xform)
        {
            return null;
        }
        public override bool LoadGeometry()
        {
            return false;
        }
        public override bool LoadGeometry(Rhino.RhinoDoc doc)
        {
            return false;
        }
        public override BoundingBox Boundingbox
        {
            get
            {
                if (mBRep != null)
                    return mBRep.GetBoundingBox(true);
                return BoundingBox.Empty;
            }
        }
        /// <summary>
        /// Clearing caches keeps the element and the Brep.
        /// </summary>
        public override void ClearCaches()
        {
        }
        /// <summary>
        /// The geometry lives only in mBRep, not in a Rhino document object, so it always counts as
        /// loaded and unreferenced, with ReferenceID fixed at Guid.Empty.
        /// </summary>
        public override bool IsGeometryLoaded
        {
            get { return true; }
        }
        public override bool IsReferencedGeometry
        {
            get { return false; }
        }
        public override System.Guid ReferenceID
        {
            get { return Guid.Empty; }
            set { }
        }
        public override bool CastFrom(object source)
        {
            return false;
        }
        public override bool CastTo<T>(ref T target)
        {
            // Tested before plain Brep, so an object or IGH_Goo target gets a GH_Brep; both
            // branches hand out a duplicate and fall through when mBRep is null.
            if(typeof(T).IsAssignableFrom(t_gh_brep) && mBRep != null)
            {
                object o = new GH_Brep(mBRep.DuplicateBrep());
                target = (T)o;
                return true;
            }
            if(typeof(T).IsAssignableFrom(t_rc_brep) && mBRep != null)
            {
                object o = mBRep.DuplicateBrep();
                target = (T)o;
                return true;
            }
            target = default(T);
            return false;
        }
        public override bool IsValid { get { return Value != null; } }
        public bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
        public bool BakeGeometry(Rhino.RhinoDoc doc, Rhino.DocObjects.ObjectAttributes att, out Guid obj_guid)
        {
            if (mBRep != null)
            {
                // Adds the stored, already scaled Brep with the caller's attributes; without a
                // Brep the id is Guid.Empty and the result false.
                obj_guid = doc.Objects.AddBrep(mBRep, att);
                return true;
            }
            obj_guid = Guid.Empty;
            return false;
        }
        public BoundingBox ClippingBox { get { return Boundingbox; } }
        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
        {
            if (mBRep != null)
                args.Pipeline.DrawBrepShaded(mBRep, args.Material);
        }
        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            if (mBRep != null)
                args.Pipeline.DrawBrepWires(mBRep, args.Color, args.Thickness);
        }
        public override string ToString()
        {
            return "SAP Area";
        }
    }
}
