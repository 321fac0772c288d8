/*
 * Wraps an IStructArea as Grasshopper geometry. The constructor keeps its own duplicate of the
 * area's Face Brep in mCentLine, and bounding boxes, viewport drawing and casts to Brep all read
 * that cached copy rather than the area. Transform and Morph return the object unchanged, and
 * baking hands the area to pelnoVan.bakeArea.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.DocObjects;
using Rhino.Geometry;
using System;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
  class GH_SArea : GH_GeometricGoo<IStructArea>, IGH_BakeAwareData, IGH_PreviewData
  {
    internal Brep mCentLine;
    internal GH_SArea()
    { }
    /// <summary>
    /// Because the Face is duplicated, later edits to the area's Face do not reach this wrapper. A
    /// null area or a null Face leaves mCentLine null, and DuplicateGeometry and Duplicate rebuild
    /// the cache from Value.
    /// </summary>
    internal GH_SArea(IStructArea area) : base(area) { if (Value != null) { Brep b = Value.Face; if (b != null) mCentLine = b.DuplicateBrep(); } }

    public override BoundingBox GetBoundingBox(Transform xform)
    {
      if (mCentLine != null)
      {
        // The cached Brep is copied before transforming, so mCentLine itself never moves.
        Brep brep = mCentLine.DuplicateBrep();
        brep.Transform(xform);
        return brep.GetBoundingBox(false);
      }
      return BoundingBox.Empty;
    }

    public override IGH_GeometricGoo Morph(SpaceMorph xMorph) { return this; }

    public override IGH_GeometricGoo DuplicateGeometry() { return new GH_SArea(Value); }

    public BoundingBox CalculateBoundingBox() { return Boundingbox; }

    public override IGH_GeometricGoo Transform(Transform xform) { return this; }

    public override bool LoadGeometry() { return false; }
    public override bool LoadGeometry(Rhino.RhinoDoc doc) { return false; }

    public override BoundingBox Boundingbox { get { return mCentLine != null ? mCentLine.GetBoundingBox(false) : BoundingBox.Empty; } }

    /// <summary>
    /// Clearing caches keeps Value and mCentLine.
    /// </summary>
    public override void ClearCaches() { }

    public override bool IsGeometryLoaded { get { return true; } }
    public override bool IsReferencedGeometry { get { return false; } }
    public override Guid ReferenceID { get { return Guid.Empty; } set { } }

    public override bool CastFrom(object source) { return false; }

    public override bool CastTo<T>(ref T target)
    {
      // T qualifies when it is GH_Brep or any type a GH_Brep can be assigned to, so a request for
      // object or IGH_Goo also receives a GH_Brep. The RhinoCommon Brep check comes second and
      // returns the cached Brep itself.
      if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_brep))
      {
        object ghB = new GH_Brep(mCentLine);
        target = (T)ghB;  return true;
      }
      if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_brep))
      {
        object ghB = mCentLine;
        target = (T)ghB;  return true;
      }
      target = default(T);
      return false;
    }

    public override IGH_Goo Duplicate()
    {
      return new GH_SArea(Value);
    }
    public override bool IsValid { get { return Value != null; } }
    public override string TypeDescription { get { return "Structural Area"; } }
    public override string TypeName { get { return "StructArea"; } }

    public bool BakeGeometry(Rhino.RhinoDoc doc, ObjectAttributes att, out Guid obj_guid)
    {
      // The attributes are not used. Success depends only on Value being non-null, and the Guid
      // comes from pelnoVan.bakeArea.
      if (IsValid)
      {
        obj_guid = pelnoVan.bakeArea(doc, Value);
        return true;
      }
      obj_guid = Guid.Empty;
      return false;
    }

    public BoundingBox ClippingBox { get { return Boundingbox; } }

    void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
    {
      if (mCentLine != null)
        args.Pipeline.DrawBrepShaded(mCentLine, args.Material);
    }
    void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
    {
      if (mCentLine != null)
        args.Pipeline.DrawBrepWires(mCentLine, args.Color, args.Thickness);
    }
    public override string ToString()
    {
      if (!IsValid)
        return "Invalid Area";
      return Value.ToString();
    }
  }
}
