/*
 * Base for geometry items. It holds style and layer back links and sends both bounding boxes and
 * meshes through one virtual getMeshWorker that subclasses override. The other conversions are
 * virtual hooks whose defaults do nothing: null for no tessellation or optimization, and true for
 * valid faces.
 */
using System;
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.Geometry;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract partial class IfcRepresentationItem : BaseClassIfc
	{
		internal IfcStyledItem mStyledByItem = null;
		internal IfcPresentationLayerAssignment mLayerAssignment = null;
		public IfcStyledItem StyledByItem { get { return mStyledByItem; } }
		public IfcPresentationLayerAssignment LayerAssignment { get { return mLayerAssignment; } }
		protected IfcRepresentationItem() : base() { }
		protected IfcRepresentationItem(DatabaseIfc db) : base(db) { }
		protected IfcRepresentationItem(DatabaseIfc db, IfcRepresentationItem item, DuplicateOptions options) : base(db, item, options) { }

		/// <summary>
		/// Null means this item has no tessellated form.
		/// </summary>
		internal virtual IfcRepresentationItem ToTessellatedFaceSet(IfcRoot.RepresentationOptions options) { return null; }
		/// <summary>
		/// Null means there is no optimized replacement.
		/// </summary>
		internal virtual List<IfcRepresentationItem> Optimize(GeometryOptimizeOptions options) { return null; }
		internal virtual bool ValidateFaces(double tol) { return true; }
		/// <summary>
		/// Uses the database tolerance both as the meshing deviation and as the geometric
		/// tolerance.
		/// </summary>
		public BoundingBox GetBoundingBox(bool accurate) { return GetBoundingBox(accurate, mDatabase.Tolerance); }
		public virtual BoundingBox GetBoundingBox(bool accurate, double tol)
		{
			// No mesh cache is passed. Deviation and tolerance both take tol, and the angle comes
			// from the database.
			Mesh mesh = getMeshWorker(new GeometryGenerateOptions(tol, tol, mDatabase.ToleranceAngleRadians), null);
			// An item without a mesh, as with the base worker's null, gives BoundingBox.Empty
			// rather than throwing.
			return mesh == null ? BoundingBox.Empty : mesh.GetBoundingBox(accurate);
		}
		/// <summary>
		/// The deviation comes from the meshing parameters' tolerance, while the geometric
		/// tolerance stays the database's.
		/// </summary>
		public Mesh getMesh(MeshingParameters mp) { return getMeshWorker(new GeometryGenerateOptions(mp.Tolerance, mDatabase.Tolerance, mDatabase.ToleranceAngleRadians), null); }
		protected virtual Mesh getMeshWorker(GeometryGenerateOptions options, IfcProduct.GeometryCache cache) { return null; }

		// How curves become IFC curves: within Tolerance, simple ones (polylines) when IsSimple, and
		// closed ones turned anticlockwise in their plane when AutoOrient.
		public class ConvertCurveOptions
		{
			public double Tolerance, AngleTolerance;
			public bool IsSimple = false, AutoOrient = true;
			/// <summary>
			/// Takes both tolerances from the database; IsSimple and AutoOrient keep their defaults
			/// of false and true.
			/// </summary>
			public ConvertCurveOptions(DatabaseIfc db) { Tolerance = db.Tolerance; AngleTolerance = db.ToleranceAngleRadians; }
			public ConvertCurveOptions(GeometryToIfcOptions options) { Tolerance = options.Tolerance; AngleTolerance = options.AngleTolerance; }
		}
	}
}
