/*
 * Wraps a structural section property as Grasshopper geometric data that shows its profile as a
 * face brep, a mesh of that face and an outline curve, all built once in the constructor at the
 * active document's tolerance. The bounding-box, preview and cast methods read these cached
 * shapes, preferring the brep over the curve. Nothing is stored when written or read, baking adds
 * nothing, and the static convert turns any goo back into a property, either by unwrapping it or
 * by parsing its text.
 */
using System;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel;
using GH_IO.Serialization;
using Rhino.Geometry;
using Rhino.DocObjects;
using ZenviNia.Structure.Props;
using ZenviNia.Ifc;
using Rhino;
using System.Drawing;
using Grasshopper.Kernel.Parameters;
using Grasshopper.GUI.Canvas;
using Grasshopper.GUI;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
   public class GH_StructProfileShape : GH_GeometricGoo<StructBaseProperties>, IGH_BakeAwareData, IGH_PreviewData
   {
      public Curve mCurve = null;
      public Brep mBrep = null;
      public Mesh mMesh = null;

      public GH_StructProfileShape() { }
      /// <summary>
      /// Falls back to a tolerance of 0.0001 when no document is active; shapes are built about the
      /// MID cardinal point, and only the first mesh made from the face is kept. A null property
      /// leaves all three shapes null.
      /// </summary>
      public GH_StructProfileShape(StructBaseProperties v) : base(v)
      {
         double tol = 0.0001;
         RhinoDoc doc = RhinoDoc.ActiveDoc;
         if (doc != null)
            tol = doc.ModelAbsoluteTolerance;
         if (v != null)
         {
            mBrep = v.Face(tol, IfcCardinalPointReference.MID, true);
            if (mBrep != null)
               mMesh = Mesh.CreateFromBrep(mBrep, MeshingParameters.Minimal)[0];
            mCurve = v.Profile(tol, IfcCardinalPointReference.MID, true);
         }
      }
      /// <summary>
      /// Builds fresh shapes from the source's property instead of sharing its cached geometry.
      /// </summary>
      public GH_StructProfileShape(GH_StructProfileShape v) : this(v.Value)
      { }

      /// <summary>
      /// An invalid transform returns the untransformed box; otherwise a duplicate is transformed
      /// so the cache is untouched. Unset, not Empty, marks a shape with neither brep nor curve.
      /// </summary>
      public override BoundingBox GetBoundingBox(Transform xform)
      {
         if (mBrep != null)
         {
            if (!xform.IsValid)
               return mBrep.GetBoundingBox(false);
            Brep temp = mBrep.DuplicateBrep();
            temp.Transform(xform);
            return temp.GetBoundingBox(true);
         }
         if (mCurve != null)
         {
            if (!xform.IsValid)
               return mCurve.GetBoundingBox(false);
            Curve temp = mCurve.DuplicateCurve();
            temp.Transform(xform);
            return temp.GetBoundingBox(true);
         }
         return BoundingBox.Unset;
      }
      public override IGH_GeometricGoo DuplicateGeometry()
      {
         return new GH_StructProfileShape(this);
      }
      public override IGH_GeometricGoo Transform(Transform xform)
      { return null; }
      public override IGH_GeometricGoo Morph(SpaceMorph xMorph)
      { return null; }
      public override bool LoadGeometry()
      { return false; }
      public override bool LoadGeometry(RhinoDoc doc)
      { return false; }
      public BoundingBox CalculateBoundingBox()
      { return Boundingbox; }
      /// <summary>
      /// The identity transform is valid, so this box comes from a transformed duplicate.
      /// </summary>
      public override BoundingBox Boundingbox
      { get { return GetBoundingBox(Rhino.Geometry.Transform.Identity); } }

      public override bool IsGeometryLoaded
      { get { return true; } }
      public override bool IsReferencedGeometry
      { get { return false; } }
      public override Guid ReferenceID
      { get { return Guid.Empty; } set { } }

      public override bool CastFrom(object source)
      { return false; }
      /// <summary>
      /// Hands out duplicates so a receiver cannot alter the cached shapes; brep targets are tried
      /// only when a brep exists and curve targets only when a curve exists.
      /// </summary>
      public override bool CastTo<T>(ref T target)
      {
         if (mBrep != null)
         {
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_brep))
            {
               object ptr = new GH_Brep(mBrep.DuplicateBrep());
               target = (T)ptr;
               return true;
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_brep))
            {
               object ptr = mBrep.DuplicateBrep();
               target = (T)ptr;
               return true;
            }
         }
         if (mCurve != null)
         {
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_curve))
            {
               object ptr = new GH_Curve(mCurve.DuplicateCurve());
               target = (T)ptr;
               return true;
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_curve))
            {
               object ptr = mCurve.DuplicateCurve();
               target = (T)ptr;
               return true;
            }
         }
         target = default(T);
         return false;
      }
      public override IGH_Goo Duplicate()
      {
         return new GH_StructProfileShape(this);
      }
      /// <summary>
      /// Valid even when Value is null, so a shape without a property still passes along as data.
      /// </summary>
      public override bool IsValid
      { get { return true; } }
      /// <summary>
      /// The property's text is appended directly, so a property whose text is X gives
      /// GH_StructProfileX.
      /// </summary>
      public override string TypeDescription
      { get { return "GH_StructProfile" + (Value == null ? "" : Value.ToString()); } }
      public override string TypeName
      { get { return "GH_StructProfile" + (Value == null ? "" : Value.ToString()); } }

      /// <summary>
      /// Read and Write store and restore nothing and still report success.
      /// </summary>
      public override bool Read(GH_IO.Serialization.GH_IReader reader)
      { return true; }
      public override bool Write(GH_IO.Serialization.GH_IWriter writer)
      { return true; }

      public virtual bool BakeGeometry(RhinoDoc doc, ObjectAttributes att, out Guid obj_guid)
      {
         obj_guid = Guid.Empty;
         return false;
      }
      public override string ToString()
      {
         if (Value != null)
            return Value.ToString();
         return "";
      }

      BoundingBox IGH_PreviewData.ClippingBox
      {
         get { return Boundingbox; }
      }
      void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
      {
         if (mMesh != null)
            args.Pipeline.DrawMeshShaded(mMesh, args.Material);
      }
      /// <summary>
      /// Wires come from the brep edges when a brep exists, otherwise from the outline curve.
      /// </summary>
      void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
      {
         if (mBrep != null)
            args.Pipeline.DrawBrepWires(mBrep, args.Color);
         else if (mCurve != null)
            args.Pipeline.DrawCurve(mCurve, args.Color);
      }

      /// <summary>
      /// A GH_StructProfileShape gives its wrapped property directly; any other goo goes through
      /// StructBaseProperties.Parse on its ToString text, and a null goo throws on that ToString
      /// call.
      /// </summary>
      public static StructBaseProperties convert(IGH_Goo goo)
      {
         if (goo is GH_StructProfileShape)
            return (goo as GH_StructProfileShape).Value;
         else
            return StructBaseProperties.Parse(goo.ToString());
      }
   }
}
