/*
 * Wraps a Rhino mesh and an integer id so that a structural load intensity can move through
 * Grasshopper as geometry. It can be previewed, baked into a Rhino document and cast to mesh
 * types. The mesh in Value is the only geometric state. Bounding boxes, drawing, baking and
 * casting all read it, and each of them handles a null mesh.
 */
using System;
using System.Windows.Forms;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_LoadIntensity : GH_GeometricGoo<Mesh>, IGH_BakeAwareData,IGH_PreviewData
    {
		/// <summary>
		/// Integer id given at construction; the copy constructor carries it into every duplicate.
		/// </summary>
		internal int mID;
		internal GH_LoadIntensity() { }
		internal GH_LoadIntensity(int id, Mesh m) : base(m) { mID = id; }
		internal GH_LoadIntensity(GH_LoadIntensity li) : this(li.mID, li.Value) { }
		/// <summary>
		/// Box of the mesh after applying xform, or an empty box if there is no mesh.
		/// </summary>
		public override BoundingBox GetBoundingBox(Transform xform) 
		{ 
			if (Value != null)
			{ 
				// The transform is applied to a duplicate, so the stored mesh itself is never
				// moved by a bounding-box query.
				Mesh m = Value.DuplicateMesh();
                m.Transform(xform);
                return m.GetBoundingBox(false);
			}
			return BoundingBox.Empty;
		}
		public override IGH_GeometricGoo Morph(SpaceMorph xMorph) { return this; }
		public override IGH_GeometricGoo DuplicateGeometry() { return new GH_LoadIntensity(this); }
        public BoundingBox CalculateBoundingBox() { return Boundingbox; }
        public override IGH_GeometricGoo Transform(Transform xform) { return new GH_LoadIntensity(this); }
        /// <summary>
        /// The goo holds its mesh directly and never refers to document objects, so there is
        /// nothing to load; IsGeometryLoaded is therefore fixed at true.
        /// </summary>
        public override bool LoadGeometry() { return false; } 
        public override bool LoadGeometry(RhinoDoc doc) { return false; }
        public override BoundingBox Boundingbox { get { return Value == null ? BoundingBox.Empty : Value.GetBoundingBox(false); } }
        /// <summary>
        /// Clearing caches keeps the mesh.
        /// </summary>
        public override void ClearCaches() { }
        public override bool IsGeometryLoaded { get { return true; } }
        public override bool IsReferencedGeometry { get { return false; } }
        public override Guid ReferenceID { get { return Guid.Empty; } set { } }
        public override bool CastFrom(object source) { return false; }
        public override bool CastTo<T>(ref T target)
        {
            // The Grasshopper wrapper is tested first. A target such as object, which GH_Mesh is
            // assignable to, takes this branch and receives a new GH_Mesh rather than the bare
            // mesh.
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_mesh))
            {
                GH_Mesh gm = new GH_Mesh(Value);
                target = (T)(object)gm;
                return true;
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_mesh))
            {
                // Hands out the stored mesh reference itself, not a duplicate.
                Mesh gm = Value;
                target = (T)(object)gm;
                return true;
            }
            // Any other target type is reset to its default and the cast reports failure.
            target = default;
            return false;
        }
        public override IGH_Goo Duplicate() { return new GH_LoadIntensity(this); }
        /// <summary>
        /// Valid only while a mesh is present; Write and BakeGeometry act only in that case.
        /// </summary>
        public override bool IsValid { get { return Value != null; } }
        public override string TypeDescription { get { return "Structural Load Intensity"; } }
        public override string TypeName{get { return "StructLoadIntensity"; } }
        public bool Read(GH_IReader reader)
        {
            return true;
        }
        public bool Write(GH_IWriter writer)
        {
            // Only a text form of the mesh is written, under chunk "ReferenceData" with key
            // "Beam". Success is reported even when nothing is written.
            if (IsValid)
                writer.CreateChunk("ReferenceData").SetString("Beam", Value.ToString());
            return true;
        }
        public bool BakeGeometry(RhinoDoc doc, ObjectAttributes att, out Guid obj_guid)
        {
            if (IsValid)
            {
                // The new object's id comes back through obj_guid; with no mesh, nothing is added
                // and Guid.Empty is returned.
                obj_guid = doc.Objects.AddMesh(Value, att);
                return true;
            }
            obj_guid = Guid.Empty;
            return false;
        }
        public BoundingBox ClippingBox { get { return Boundingbox; } }
        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
        {
            // False-color drawing uses the colors stored on the mesh vertices, so the intensity
            // shows as those colors.
            if (Value != null)
                args.Pipeline.DrawMeshFalseColors(Value);
        }
        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            if (Value != null)
                args.Pipeline.DrawMeshWires(Value, args.Color, args.Thickness);
        }
        public override string ToString() { return "StructuralLoadIntensity"; }
    }
}
