using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// A vector result per node, with the largest and smallest component.
    /// </summary>
    public class ResultSetNode : ResultSet
    {
        public List<Vector3d> mResults = new List<Vector3d>();
        public double mMax = 0, mMin = 0;

        public ResultSetNode() { }
    }
}
