/*
 * Wraps a structural beam as Grasshopper geometric data so it can flow between components, be
 * previewed, be baked into a Rhino document and be cast to curves, breps, meshes, planes, guids
 * and integers. The beam's mesh and centre line are copied into a cache the first time any
 * bounding-box, preview or curve cast needs them, and that cache is reused for the life of the
 * wrapper. Brep, mesh, plane, guid and ID casts read the beam directly instead of the cache.
 * Duplication copies the beam through pelnoVan.duplicateBeam and leaves the new wrapper to build
 * its own cache.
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
using System.Reflection;
using Grasshopper.Kernel.Geometry.Voronoi;
using ZenviNia.GGRhino;
using System.Runtime.CompilerServices;

namespace ZenviNia.GH.Structure
{
   internal class GH_Beam : GH_GeometricGoo<IStructBeam>, IGH_BakeAwareData, IGH_PreviewData
   {
      /// <summary>
      /// Set once getGeom has run; after that the cached shapes are not refreshed, even if Value
      /// changes or a shape was null.
      /// </summary>
      internal bool mInit = false;
      internal Mesh mMeshRep = null;
      internal Curve mCentLineRep = null;
      internal Curve mProfile = null;
      internal GH_Beam(IStructBeam b) : base(b)
      { }
      public GH_Beam() : base()
      { }

      /// <summary>
      /// Copies the beam through pelnoVan.duplicateBeam only when the source is valid; the cached
      /// shapes are not copied, so the new wrapper builds them on first use.
      /// </summary>
      internal GH_Beam(GH_Beam beam)
      {
         if (beam.IsValid)
            Value = pelnoVan.duplicateBeam(beam.Value);
      }

      /// <summary>
      /// mInit is set first so a beam without a mesh or curve is not asked again; each shape is
      /// duplicated so later edits to the beam's own geometry do not reach the cache.
      /// </summary>
      private void getGeom()
      {
         mInit = true;
         if (Value != null)
         {
            Mesh mesh = Value.MeshRep;
            if (mesh != null)
               mMeshRep = mesh.DuplicateMesh();
            Curve centLine = Value.Curve;
            if (centLine != null)
               mCentLineRep = centLine.DuplicateCurve();
         }
      }
      /// <summary>
      /// The first call of either accessor fills both caches.
      /// </summary>
      private Mesh getMesh()
      {
         if (!mInit)
            getGeom();
         return mMeshRep;
      }

      private Curve getCentLine()
      {
         if (!mInit)
            getGeom();
         return mCentLineRep;
      }

      /// <summary>
      /// Prefers the mesh, then the centre line, and transforms a duplicate so the cached shape
      /// keeps its own coordinates; with neither shape the result is BoundingBox.Empty.
      /// </summary>
      public override BoundingBox GetBoundingBox(Transform xform)
      {
         Mesh mesh = getMesh();
         if (mesh != null)
         {
            mesh = mesh.DuplicateMesh();
            mesh.Transform(xform);
            return mesh.GetBoundingBox(false);
         }
         Curve c = getCentLine();
         if (c != null)
         {
            c = c.DuplicateCurve();
            c.Transform(xform);
            return c.GetBoundingBox(false);
         }
         return BoundingBox.Empty;
      }
      public override IGH_GeometricGoo Morph(SpaceMorph xMorph)
      { return this; }
      public override IGH_GeometricGoo DuplicateGeometry()
      {
         return new GH_Beam(this);
      }
      public BoundingBox CalculateBoundingBox()
      { return Boundingbox; }
      public override IGH_GeometricGoo Transform(Transform xform)
      { return null; }
      public override bool LoadGeometry()
      { return false; }
      public override bool LoadGeometry(RhinoDoc doc)
      { return false; }
      /// <summary>
      /// Tries the centre line before the mesh, the reverse of GetBoundingBox, so for a beam with
      /// both shapes this box covers only the centre line.
      /// </summary>
      public override BoundingBox Boundingbox
      {
         get
         {
            Curve c = null;
            c = getCentLine();
            if (c != null)
               return c.GetBoundingBox(false);
            Mesh m = getMesh();
            if (m != null)
               return m.GetBoundingBox(false);
            return BoundingBox.Empty;
         }
      }
      /// <summary>
      /// Clearing caches keeps the Value and the cached shapes.
      /// </summary>
      public override void ClearCaches()
      { }
      public override bool IsGeometryLoaded
      { get { return true; } }
      public override bool IsReferencedGeometry
      { get { return false; } }
      public override Guid ReferenceID
      { get { return Guid.Empty; } set { } }

      /// <summary>
      /// Returns false for every source, so no input is turned into a beam.
      /// </summary>
      public override bool CastFrom(object source)
      {
         GH_Curve pKvar = new GH_Curve();
         GH_Convert.ToGHCurve(RuntimeHelpers.GetObjectValue(source), GH_Conversion.Both, ref pKvar);
         return false;
      }
      /// <summary>
      /// Each test asks whether T is the listed type or one of its bases, so a broad target such as
      /// object is served by the first branch that yields a value, which is the centre line as a
      /// GH_Curve when one is cached. Curve and brep branches fall through to the next test when
      /// their shape is null, and the guid branch answers only for beams that are StructObj.
      /// </summary>
      public override bool CastTo<T>(ref T target)
      {
         if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_curve))
         {
            Curve centLine = getCentLine();
            if (centLine != null)
            {
               object obj = new GH_Curve(centLine);
               target = (T)obj;
               return true;
            }
         }
         if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_curve))
         {
            Curve centLine = getCentLine();
            if (centLine != null)
            {
               object ip = centLine;
               target = (T)ip;
               return true;
            }
         }
         if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_brep))
         {
            // GetBrep(true) is called afresh on each cast.
            Brep brep = Value.GetBrep(true);
            if (brep != null)
            {
               object ip = brep;
               target = (T)ip;
               return true;
            }
         }
         if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_brep))
         {
            Brep brep = Value.GetBrep(true);
            if (brep != null)
            {
               object ip = new GH_Brep(brep);
               target = (T)ip;
               return true;
            }
         }
         if (typeof(T).IsAssignableFrom(GH_TypeLib.t_guid))
         {
            if (Value is StructObj ct)
            {
               object ip = ct.Guid;
               target = (T)ip;
               return true;
            }
         }
         if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_int))
         {
            // The ID and mesh branches return true whenever T matches.
            object ptr = new GH_Integer(Value.ID);
            target = (T)ptr;
            return true;
         }
         if (typeof(T).IsAssignableFrom(GH_TypeLib.t_int32))
         {
            object ptr = Value.ID;
            target = (T)ptr;
            return true;
         }
         if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_mesh))
         {
            object ptr = new GH_Mesh(Value.MeshRep);
            target = (T)ptr;
            return true;
         }
         if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_mesh))
         {
            object ptr = Value.MeshRep;
            target = (T)ptr;
            return true;
         }
         if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_plane))
         {
            // Only the origin is multiplied by GGRhino.GGRhino.mScaleToCAD; the axes are kept, so
            // with a factor of 1000 an origin of (1,2,0) becomes (1000,2000,0) and the orientation
            // does not change.
            Rhino.Geometry.Plane pl = Value.OrientationPlane();
            object ptr = new GH_Plane(new Rhino.Geometry.Plane(pl.Origin * GGRhino.GGRhino.mScaleToCAD, pl.XAxis, pl.YAxis));
            target = (T)ptr;
            return true;
         }
         if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_plane))
         {
            Rhino.Geometry.Plane pl = Value.OrientationPlane();
            object ptr = new Rhino.Geometry.Plane(pl.Origin * GGRhino.GGRhino.mScaleToCAD, pl.XAxis, pl.YAxis);
            target = (T)ptr;
            return true;
         }
         target = default(T);
         return false;
      }
      public override IGH_Goo Duplicate()
      {
         return new GH_Beam(this);
      }
      public override bool IsValid
      { get { return Value != null; } }
      public override string TypeDescription
      { get { return "Structural Beam"; } }
      public override string TypeName
      { get { return "Beam"; } }
      /// <summary>
      /// Stores only the beam's text form under the key Beam in a ReferenceData chunk; an invalid
      /// beam writes nothing but still reports success.
      /// </summary>
      public bool Write(GH_IO.Serialization.GH_IWriter writer)
      {
         if (IsValid)
         {
            GH_IWriter gh_IWriter = writer.CreateChunk("ReferenceData");
            gh_IWriter.SetString("Beam", Value.ToString());
         }
         return true;
      }
      /// <summary>
      /// Gives the new object's id and true for a valid beam, and Guid.Empty with false otherwise.
      /// </summary>
      public bool BakeGeometry(RhinoDoc rhinoDoc, ObjectAttributes att, out Guid obj_guid)
      {
         if (IsValid)
         {
            // pelnoVan.bakeElement chooses the geometry and ignores att, so the user's layer and
            // colour attributes are not applied.
            obj_guid = pelnoVan.bakeElement(rhinoDoc, Value);
            return true;
         }
         else
            obj_guid = Guid.Empty;
         return false;
      }
      /// <summary>
      /// Uses the same box as Boundingbox, so with a centre line present the viewport clips against
      /// the centre line rather than the mesh.
      /// </summary>
      public BoundingBox ClippingBox
      {
         get { return Boundingbox; }
      }

      void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
      {
         Mesh m = getMesh();
         if (m != null)
            args.Pipeline.DrawMeshShaded(m, args.Material);
      }
      /// <summary>
      /// Draws mesh edges when a mesh is cached; only without a mesh are the centre line and
      /// mProfile drawn, each when present.
      /// </summary>
      void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
      {
         Mesh m = getMesh();
         if (m != null)
            args.Pipeline.DrawMeshWires(m, args.Color, args.Thickness);
         else
         {
            Curve c = getCentLine();
            if (c != null)
               args.Pipeline.DrawCurve(c, args.Color, args.Thickness);
            if (mProfile != null)
               args.Pipeline.DrawCurve(mProfile, args.Color, args.Thickness);
         }
      }

      #region overrides
      public override string ToString()
      {
         if (!IsValid)
            return "Invalid Beam";
         return Value.ToString();
      }
      #endregion

   }
}
