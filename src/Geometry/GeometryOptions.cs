/*
 * Tolerances for geometry conversion. The short-line length starts equal to the tolerance and can
 * be set separately afterwards.
 */
namespace ZenviNia.Geometry
{
	public class GeometryOptions
	{
		public double DeviationTolerance, Tolerance, AngleTolerance, ShortLineLength;
		public GeometryOptions(double deviation, double tolerance, double angleTolerance)
		{
			DeviationTolerance = deviation;
			Tolerance = tolerance;
			AngleTolerance = angleTolerance;
			ShortLineLength = tolerance;
		}
	}
}
