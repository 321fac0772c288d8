/*
 * Wraps a building storey as Grasshopper geometric data that previews and casts as the storey's
 * plane and bakes as a square plane surface. The plane is copied once in the constructor and the
 * preview and cast methods read that copy, while baking asks the storey for its plane again. The
 * wrapper reports no extent, so its bounding boxes and clipping box are empty and transforms
 * return it unchanged.
 */
using Grasshopper.Kernel;
using GH_IO.Serialization;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino;
using System;
using Grasshopper.Kernel.Types;
using ZenviNia.Ifc;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure;
using ZenviNia.GH.Structure;

namespace ZenviNia.GH.Structure
{
   internal class GH_Storey : GH_GeometricGoo<BuildingStory>, IGH_BakeAwareData, IGH_PreviewData
   {
      internal Plane mCentLine;
      /// <summary>
      /// Creates a fresh storey but does not fill mCentLine, so previews and casts use that field's
      /// default value.
      /// </summary>
      internal GH_Storey() : base()
      { Value = new BuildingStory(); }
      /// <summary>
      /// mCentLine is set from getPlane only here, so later changes to the storey's plane are not
      /// seen by preview or casting.
      /// </summary>
      internal GH_Storey(BuildingStory storey) : base(storey)
      {
         if (Value != null)
         {
            Plane p = Value.getPlane();
            mCentLine = new Plane(p);
         }
      }

      public override BoundingBox GetBoundingBox(Transform xform)
      { return BoundingBox.Empty; }

      public override IGH_GeometricGoo Morph(SpaceMorph xMorph)
      { return this; }
      public override IGH_GeometricGoo DuplicateGeometry()
      {
         // Wraps the same storey again, which rebuilds mCentLine from its current plane.
         return new GH_Storey(Value);
      }
      public BoundingBox CalculateBoundingBox()
      { return Boundingbox; }
      public override IGH_GeometricGoo Transform(Transform xform)
      { return this; }
      public override bool LoadGeometry()
      { return false; }
      public override bool LoadGeometry(RhinoDoc doc)
      { return false; }
      public override BoundingBox Boundingbox
      { get { return BoundingBox.Empty; } }
      /// <summary>
      /// Clearing caches keeps the wrapped value and the cached plane.
      /// </summary>
      public override void ClearCaches()
      { }
      public override bool IsGeometryLoaded
      { get { return true; } }
      public override bool IsReferencedGeometry
      { get { return false; } }
      public override Guid ReferenceID
      { get { return Guid.Empty; } set { } }

      public override bool CastFrom(object source)
      { return false; }
      /// <summary>
      /// Both plane targets receive mCentLine; any other target gets default(T) and false.
      /// </summary>
      public override bool CastTo<T>(ref T target)
      {
         if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_plane))
         {
            object ptr = new GH_Plane(mCentLine);
            target = (T)ptr;
            return true;
         }
         if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_plane))
         {
            object ptr = mCentLine;
            target = (T)ptr;
            return true;
         }
         target = default(T);
         return false;
      }
      public override IGH_Goo Duplicate()
      {
         return new GH_Storey(Value);
      }
      public override bool IsValid
      { get { return Value != null; } }
      public override string TypeDescription
      { get { return "Story"; } }
      public override string TypeName
      { get { return "Story"; } }

      /// <summary>
      /// Reads the plane from the storey at bake time and adds a PlaneSurface spanning 0 to 500
      /// along both plane axes; att is not applied.
      /// </summary>
      public bool BakeGeometry(RhinoDoc doc, ObjectAttributes att, out Guid obj_guid)
      {
         if (IsValid)
         {
            Plane pl = Value.getPlane();
            PlaneSurface pSrf = new PlaneSurface(pl, new Interval(0,500), new Interval(0, 500));
            obj_guid = doc.Objects.Add(pSrf);
            return true;
         }
         obj_guid = Guid.Empty;
         return false;
      }
      public BoundingBox ClippingBox
      { get { return Boundingbox; } }

      void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
      {
         if (mCentLine != null)
            GH_Plane.DrawPlane(args.Pipeline, mCentLine);
      }
      void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
      {
         if (mCentLine !=null)
            GH_Plane.DrawPlane(args.Pipeline, mCentLine);
      }

      #region overrides
      public override string ToString()
      {
         if (!IsValid)
            return "Invalid Storey";
         return Value.ToString();
      }
      #endregion

   }
}
