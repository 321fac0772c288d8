using System;
using Rhino.Geometry;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcLoop : IfcTopologicalRepresentationItem
	{
		protected IfcLoop() : base() { }
		protected IfcLoop(DatabaseIfc db) : base(db) { }
		// The loop as a closed polygon, null when it has fewer than three points.
		public abstract Polyline Polyline(double tol);
		public virtual Curve CalculateBoundaryCurve(double tol)
		{
			Polyline pl = Polyline(tol);
			return pl == null ? null : new PolylineCurve(pl);
		}
	}
}
