using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Geometry;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcSurface : IfcGeometricRepresentationItem
	{
		protected IfcSurface() : base() { }
		protected IfcSurface(DatabaseIfc db) : base(db) { }
		// A plane for a surface flat within tolerance (null for any other), the ids of what is created
		// going to entities.
		internal static IfcSurface create(DatabaseIfc db, Surface srf, GeometryToIfcOptions options, List<int> entities)
		{
			if (!srf.IsPlanar(options.Tolerance))
				return null;
			Interval u = srf.Domain(0), v = srf.Domain(1);
			IfcAxis2Placement3D position = new IfcAxis2Placement3D(db, new Plane(srf.PointAt(u.Mid, v.Mid), srf.NormalAt(u.Mid, v.Mid)));
			IfcPlane plane = new IfcPlane(position);
			entities.AddRange(new BaseClassIfc[] { position.mLocation, position.mAxis, position.mRefDirection, position, plane }.Where(x => x != null).Select(x => x.StepId));
			return plane;
		}
	}
}
