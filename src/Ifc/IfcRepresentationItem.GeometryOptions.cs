using ZenviNia.Geometry;

namespace ZenviNia.Ifc
{
	public abstract partial class IfcRepresentationItem
	{
		public class GeometryGenerateOptions : GeometryOptions
		{
			// Precise breps take the exact bound curves, else their polygons.
			public bool Precise = false;
			// A face set with more faces gives no brep; zero or less is no limit.
			public int MaxFacesFacetedAsBrep = 0;
			public GeometryGenerateOptions(double deviation, double tolerance, double angleTolerance) : base(deviation, tolerance, angleTolerance) { }
		}
		public class GeometryOptimizeOptions : GeometryOptions
		{
			public GeometryOptimizeOptions(double deviation, double tolerance, double angleTolerance) : base(deviation, tolerance, angleTolerance) { }
		}
	}
}
