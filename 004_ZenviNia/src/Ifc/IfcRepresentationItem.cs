using System;
using System.Collections.Generic;
using Rhino.Geometry;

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

		internal virtual IfcRepresentationItem ToTessellatedFaceSet(IfcRoot.RepresentationOptions options) { return null; }
		internal virtual List<IfcRepresentationItem> Optimize(GeometryOptimizeOptions options) { return null; }
		internal virtual bool ValidateFaces(double tol) { return true; }
		public BoundingBox GetBoundingBox(bool accurate) { return GetBoundingBox(accurate, mDatabase.Tolerance); }
		public virtual BoundingBox GetBoundingBox(bool accurate, double tol)
		{
			Mesh mesh = getMeshWorker(new GeometryGenerateOptions(tol, tol, mDatabase.ToleranceAngleRadians), null);
			return mesh == null ? BoundingBox.Empty : mesh.GetBoundingBox(accurate);
		}
		public Mesh getMesh(MeshingParameters mp) { return getMeshWorker(new GeometryGenerateOptions(mp.Tolerance, mDatabase.Tolerance, mDatabase.ToleranceAngleRadians), null); }
		protected virtual Mesh getMeshWorker(GeometryGenerateOptions options, IfcProduct.GeometryCache cache) { return null; }

		public class ConvertCurveOptions
		{
			public double Tolerance;
			public ConvertCurveOptions(DatabaseIfc db) { Tolerance = db.Tolerance; }
		}
	}
}
