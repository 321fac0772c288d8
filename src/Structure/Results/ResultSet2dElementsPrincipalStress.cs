using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Principal stresses at points of area elements: the points, the largest and smallest
    /// principal stress and their directions.
    /// </summary>
    public class ResultSet2dElementsPrincipalStress : ResultSet
    {
        public List<Point3d> mLocations = new List<Point3d>();
        public List<double> mStressMax = new List<double>(), mStressMin = new List<double>();
        public List<Vector3d> mDirMax = new List<Vector3d>(), mDirMin = new List<Vector3d>();

        public ResultSet2dElementsPrincipalStress() { }
        internal ResultSet2dElementsPrincipalStress(List<int> ids, string resultcase, string result, string unit) : base(ids, resultcase, result, unit) { }
    }
}
