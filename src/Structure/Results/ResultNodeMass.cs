using System.Collections.Generic;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Assembled mass of a node in a case.
    /// </summary>
    public class ResultNodeMass : ResultSet
    {
        public ResultNodeMass(int node, string resultcase) : base(new List<int> { node }, resultcase, "Mass", "")
        {
        }
    }
}
