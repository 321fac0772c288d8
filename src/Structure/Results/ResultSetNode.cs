using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// A vector result per node, with the component-wise largest and smallest vectors.
    /// </summary>
    public class ResultSetNode : ResultSet
    {
        public List<Vector3d> mResults = new List<Vector3d>();
        public Vector3d mMax = Vector3d.Zero, mMin = Vector3d.Zero;

        public ResultSetNode() { }
    }
}
