using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Force-deformation curve of a link direction, as matching lists of points.
    /// </summary>
    public class SAPForceDeformationDefinition
    {
        internal List<double> Force = new List<double>();
        internal List<double> Deformation = new List<double>();

        public SAPForceDeformationDefinition(List<double> force, List<double> deformation)
        {
            Force.AddRange(force);
            Deformation.AddRange(deformation);
        }
    }
}
